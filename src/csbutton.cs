/*
 * Moves the "Player" object back and forth between its current spot and a point at the "虚无法阵"
 * object, using the button label as the state. The "入神" label saves the current position and jumps
 * in; "出神" jumps back to the saved position. Any other label does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class csbutton : MonoBehaviour {
    Vector3 currenposition;
    private GameObject Player;
    Vector3 targetposition;

    // Use this for initialization
    void Start () {
        this.Player = GameObject.Find("Player");
        Vector3 origintarget = GameObject.Find("虚无法阵").transform.position;
        // The target is computed once here; its z is 0.1 lower than that of the "虚无法阵" object.
        targetposition = new Vector3(origintarget.x, origintarget.y, origintarget.z-0.1f);

    }
	
	// Update is called once per frame
	void Update () {
		
	}
    public void changgeposition()
    {
        if (GetComponentInChildren<Text>().text == "入神")
        {
            // The position must be saved before the jump, because the "出神" branch restores exactly
            // this value.
            currenposition = Player.transform.position;
            Player.transform.position = targetposition;
            GetComponentInChildren<Text>().text = "出神";
            move.Instance.SendMessage("talkfunction", "唰——的一声，你身形一晃，落入了虚空法阵之中。");
        }
        else if(GetComponentInChildren<Text>().text == "出神")
        {
            Player.transform.position = currenposition;
            GetComponentInChildren<Text>().text = "入神";
            move.Instance.SendMessage("talkfunction", "唰——的一声，你身形一晃，再度回到了现实的世界里。");

        }
    }
}
