/*
 * Holds a player Transform reference; its one method has an empty body.
 */
using UnityEngine;
using UnityEngine.UI;

public class mapinformation : MonoBehaviour
{
    public Transform playertransform;

    void judgementforoperatebutton()
    {
    }
}
