/*
 * Hides the assigned bag panel at startup by setting its CanvasGroup alpha to 0 and turning off
 * raycast blocking, so it neither shows nor catches clicks.
 */
using UnityEngine;

public class other : MonoBehaviour {


    public GameObject bagpanel;
	void Start () {
        bagpanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
        bagpanel.GetComponent<CanvasGroup>().alpha = 0;
    }
	
	void Update () {
		
	}
}
