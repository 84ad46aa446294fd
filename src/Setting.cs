/*
 * Has empty Start and Update methods, so it adds no behaviour at runtime.
 */
using UnityEngine;
using UnityEngine.UI;

public class Setting : MonoBehaviour {


	void Start () {
		
	}

	void Update () {
	}
}
