/*
 * Toggles the same object's CanvasGroup between shown and hidden. It switches blocksRaycasts along
 * with alpha, so a hidden panel also stops catching clicks.
 */
using UnityEngine;

public class Showandhideinskills : MonoBehaviour {

    public void showandhidethreepanel()
    {
        // Any alpha other than exactly 0 counts as shown, so the panel gets hidden.
        if (GetComponent<CanvasGroup>().alpha == 0)
        {
            GetComponent<CanvasGroup>().alpha = 1;
			GetComponent<CanvasGroup> ().blocksRaycasts = true;
        }
        else
        {
            GetComponent<CanvasGroup>().alpha = 0;
			GetComponent<CanvasGroup> ().blocksRaycasts = false;
        }
    }
}
