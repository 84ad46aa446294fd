/*
 * Holds a LineRenderer field and two prefab references; Awake and Update are empty.
 */
using UnityEngine;

public class Mapwriteline : MonoBehaviour
{

    LineRenderer line;
    public GameObject hengxian;
    public GameObject shuxian;
   
    void Awake()
    {
    }
    void Update()
    {
    }
}
