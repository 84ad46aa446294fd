/*
 * Manages one shortcut button per treasure inside the UI container named 法宝栏目模块. judgename first
 * destroys any button whose label already equals the given name. Then, for 乾坤袋 or 灵空戒指 only, it
 * instantiates funbutton under the container, labels it and wires its click to toggle the matching
 * chest panel on Controlpanel.
 */
using UnityEngine;
using UnityEngine.UI;
public class fabaofunction : MonoBehaviour {
    public GameObject funbutton;
    public void judgename(string name)
    {
        // The container is looked up by name on every call, and every child must have a Text
        // somewhere below it for the label comparison.
        foreach (Transform tran in GameObject.Find("法宝栏目模块").transform)
        {
            if (tran.GetComponentInChildren<Text>().text == name)
            {
                // Destroy takes effect at the end of the frame, so removing a child does not
                // disturb this loop over the container's children.
                Destroy(tran.gameObject);
            }
        }
        // Any other name only removes its old button and adds nothing.
        switch (name)
        {
            case "乾坤袋":
                GameObject button = Instantiate(funbutton);
                button.transform.SetParent(GameObject.Find("法宝栏目模块").transform);
                // SetParent keeps the world position by default, so the local position is reset to
                // put the button at the container's origin.
                button.transform.localPosition = Vector3.zero;
                button.GetComponentInChildren<Text>().text = "乾坤袋";
                button.GetComponent<Button>().onClick.AddListener(delegate {
                    Controlpanel.Instance.showandhidechest1();
                });
                break;
            case "灵空戒指":
                GameObject button1 = Instantiate(funbutton);
                button1.transform.SetParent(GameObject.Find("法宝栏目模块").transform);
                button1.transform.localPosition = Vector3.zero;
                button1.GetComponentInChildren<Text>().text = "灵空戒指";
                button1.GetComponent<Button>().onClick.AddListener(delegate {
                    Controlpanel.Instance.showandhidechest();
                });
                break;
        }
    }
}
