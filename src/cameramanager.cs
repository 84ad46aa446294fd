using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Empty behaviour; Start and Update hold no logic.
/// </summary>
public class Cameramanager : MonoBehaviour {

    
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
  
}
