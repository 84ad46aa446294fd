/*
 * Tooltip component whose showtext writes the given string into showdescrition; VendorSlot calls
 * it on each new tooltip instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class tooltip : MonoBehaviour {

    public Text showdescrition;

    void Start () {
		
	}
	public void showtext(string detext)
    {
        showdescrition.text = detext;
    }
	void Update () {
		
	}
}
