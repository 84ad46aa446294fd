/*
 * Each public handler toggles one panel's RectTransform between a pair of mirrored local positions
 * and turns the shared tankuantubiao icon to match the direction it moved. A handler reads the
 * panel's current localPosition, compares it with its two known positions, and writes the other
 * one. A panel at neither position is left where it is. Three handlers move renwukaung, each with
 * a different position pair. Start and Update are empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class tanchuruScripts : MonoBehaviour {
	public GameObject jinengkaung;
	public GameObject tankuantubiao;
	public GameObject menukuang;
	public GameObject renwukaung;
	public GameObject monsterkuang;

	
	void Start () {
		
	}
	/// <summary>
	/// At x -538, jinengkaung jumps to 536 and the icon turns to -90 degrees; at 536 it goes back
	/// with 90 degrees. Unity's Vector3 equality tolerates tiny float drift, but any other
	/// position, such as one left halfway by an animation, makes the call do nothing.
	/// </summary>
	public void IfIclickjineng (){
		if (jinengkaung.GetComponent<RectTransform>().localPosition == new Vector3(-538,2,0)){
			Vector3 fuzhi = new Vector3(536,2,0);
			jinengkaung.GetComponent<RectTransform>().localPosition = fuzhi;
			// This sets world rotation, so any rotation on the icon's parent is overridden rather
			// than added.
			tankuantubiao.GetComponent<RectTransform>().rotation = Quaternion.Euler(0,0,-90);
			
		}
		else if(jinengkaung.GetComponent<RectTransform>().localPosition == new Vector3(536,2,0)){
			Vector3 fuzhi = new Vector3(-538,2,0);
			jinengkaung.GetComponent<RectTransform>().localPosition = fuzhi;
			tankuantubiao.GetComponent<RectTransform>().rotation = Quaternion.Euler(0,0,90);
		}
		}

	/// <summary>
	/// Uses the same coordinates as jinengkaung; since the icon is shared, its angle reflects
	/// whichever panel was toggled last.
	/// </summary>
	public void IfIclickmenu (){
		if (menukuang.GetComponent<RectTransform>().localPosition == new Vector3(-538,2,0)){
			Vector3 fuzhi = new Vector3(536,2,0);
			menukuang.GetComponent<RectTransform>().localPosition = fuzhi;
			tankuantubiao.GetComponent<RectTransform>().rotation = Quaternion.Euler(0,0,-90);
			
		}
		else if(menukuang.GetComponent<RectTransform>().localPosition == new Vector3(536,2,0)){
			Vector3 fuzhi = new Vector3(-538,2,0);
			menukuang.GetComponent<RectTransform>().localPosition = fuzhi;
			tankuantubiao.GetComponent<RectTransform>().rotation = Quaternion.Euler(0,0,90);
		}
		}
	/// <summary>
	/// The ±235 pair at y 0.
	/// </summary>
	public void IfIclickrenwu (){
		if (renwukaung.GetComponent<RectTransform>().localPosition == new Vector3(-235,0,0)){
			Vector3 fuzhi = new Vector3(235,0,0);
			renwukaung.GetComponent<RectTransform>().localPosition = fuzhi;
			tankuantubiao.GetComponent<RectTransform>().rotation = Quaternion.Euler(0,0,-90);
			
		}
		else if(renwukaung.GetComponent<RectTransform>().localPosition == new Vector3(235,0,0)){
			Vector3 fuzhi = new Vector3(-235,0,0);
			renwukaung.GetComponent<RectTransform>().localPosition = fuzhi;
			tankuantubiao.GetComponent<RectTransform>().rotation = Quaternion.Euler(0,0,90);
		}
		}
	/// <summary>
	/// Also moves renwukaung, here with the ±530 pair at y 10. The panel holds one position at a
	/// time, so at most one of the three renwukaung handlers acts on a call.
	/// </summary>
	public void IfIclicktongzhi (){
		if (renwukaung.GetComponent<RectTransform>().localPosition == new Vector3(-530,10,0)){
			Vector3 fuzhi = new Vector3(530,10,0);
			renwukaung.GetComponent<RectTransform>().localPosition = fuzhi;
			tankuantubiao.GetComponent<RectTransform>().rotation = Quaternion.Euler(0,0,-90);
			
		}
		else if(renwukaung.GetComponent<RectTransform>().localPosition == new Vector3(530,10,0)){
			Vector3 fuzhi = new Vector3(-530,10,0);
			renwukaung.GetComponent<RectTransform>().localPosition = fuzhi;
			tankuantubiao.GetComponent<RectTransform>().rotation = Quaternion.Euler(0,0,90);
		}
		}
	/// <summary>
	/// The ±270 pair at y 0.
	/// </summary>
	public void IfIclickfabao (){
		if (renwukaung.GetComponent<RectTransform>().localPosition == new Vector3(-270,0,0)){
			Vector3 fuzhi = new Vector3(270,0,0);
			renwukaung.GetComponent<RectTransform>().localPosition = fuzhi;
			tankuantubiao.GetComponent<RectTransform>().rotation = Quaternion.Euler(0,0,-90);
			
		}
		else if(renwukaung.GetComponent<RectTransform>().localPosition == new Vector3(270,0,0)){
			Vector3 fuzhi = new Vector3(-270,0,0);
			renwukaung.GetComponent<RectTransform>().localPosition = fuzhi;
			tankuantubiao.GetComponent<RectTransform>().rotation = Quaternion.Euler(0,0,90);
		}
		}

	/// <summary>
	/// Checks +235 first and moves left with a 90 degree icon.
	/// </summary>
	public void IfIclickmonsterkuang (){
		if (monsterkuang.GetComponent<RectTransform>().localPosition == new Vector3(235,0,0)){
			Vector3 fuzhi = new Vector3(-235,0,0);
			monsterkuang.GetComponent<RectTransform>().localPosition = fuzhi;
			tankuantubiao.GetComponent<RectTransform>().rotation = Quaternion.Euler(0,0,90);
			
		}
		else if(monsterkuang.GetComponent<RectTransform>().localPosition == new Vector3(-235,0,0)){
			Vector3 fuzhi = new Vector3(235,0,0);
			monsterkuang.GetComponent<RectTransform>().localPosition = fuzhi;
			tankuantubiao.GetComponent<RectTransform>().rotation = Quaternion.Euler(0,0,-90);
		}
		}

	// Update is called once per frame
	void Update () {
	
	}
}
