/*
 * A vendor slot that, when pressed, clears any tooltip already in the shared tooltippositiondeal
 * container and builds a new one for its item. Slots whose parent is AllvenderSlot also get a buy
 * button bound to that item. Start hides the base Start and caches the container once, so presses
 * before Start runs would fail.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class VendorSlot : Slot {

    public GameObject gmbutton;
    GameObject tooltippposition4;

    public new void Start()
    {
        //格子信息展示位置
        tooltippposition4 = GameObject.Find("tooltippositiondeal");
    }
    public override void OnPointerDown(PointerEventData eventData)
    {

        // An empty slot has no item child, so pressing it does nothing.
        if (transform.childCount > 0)
        {
            if (tooltippposition4.transform.childCount > 0)
            {
                // Only one tooltip is kept: the old one is destroyed, along with any open AskPanel
                // clone, before the new one is built.
                Destroy(tooltippposition4.transform.GetChild(0).gameObject);
                if (GameObject.Find("AskPanel(Clone)"))
                {
                    Destroy(GameObject.Find("AskPanel(Clone)"));

                }
            }

            Player.Instance.Itemget = transform.GetChild(0).gameObject;
            tooltipobj = Instantiate(tooltipprefab);
            tooltipobj.transform.SetParent(tooltippposition4.transform);

            tooltipobj.transform.localPosition = Vector3.zero;
            // Scale is reset because SetParent keeps world scale by default, which can leave the
            // tooltip scaled under the container.
            tooltipobj.GetComponent<RectTransform>().localScale=new Vector3(1, 1, 1);
            string tooltiptext = transform.GetChild(0).GetComponent<ItemUI>().Item.GetToolTipText();
            Debug.Log(tooltiptext);
            tooltipobj.GetComponent<tooltip>().showtext(tooltiptext);

            if (transform.parent.name == "AllvenderSlot")
            { 
                GameObject mcbuttoninstance = Instantiate(gmbutton);
                // The button goes under the tooltip's second child, so the tooltip prefab needs at
                // least two children.
                mcbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
                mcbuttoninstance.GetComponent<ItemButton>().getfunction(transform.GetChild(0).GetComponent<ItemUI>());
                mcbuttoninstance.GetComponentInChildren<Text>().text = "购买";
                // The lambda captures this button instance, so a click calls gmfunction on the
                // ItemButton that was set up with this slot's item.
                mcbuttoninstance.GetComponent<Button>().onClick.AddListener(() =>
                {
                    mcbuttoninstance.GetComponent<ItemButton>().gmfunction();
                });
            }
            

        }
    }
}
