using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A slot of the root panel (LingenPanel) that takes the roots of one kind, leixing; the dantian
/// slot takes the Qi roots. Tapping what it holds shows the tooltip with 炼化 for a root and 修炼
/// for the dantian's Qi.
/// </summary>
public class LingenSlot : Slot
{
    public linggen.linggenleixing leixing;

    /// <summary>
    /// A root of this slot's kind.
    /// </summary>
    public bool IsRightItem(Item item)
    {
        return item is linggen && ((linggen)item).Leixing == leixing;
    }

    /// <summary>
    /// Built the way Slot.OnPointerDown builds the bag's tooltip, under the anchor
    /// "tooltippositionlinggen", while the root panel is shown.
    /// </summary>
    public override void OnPointerDown(PointerEventData eventData)
    {
        if (GameObject.Find("LingenPanel").GetComponent<CanvasGroup>().alpha == 1 && this.transform.childCount > 0)
        {
            GameObject tooltipposition = GameObject.Find("tooltippositionlinggen");
            if (tooltipposition.transform.childCount > 0)
            {
                Destroy(tooltipposition.transform.GetChild(0).gameObject);
            }
            Player.Instance.Itemget = this.transform.GetChild(0).gameObject;
            tooltipobj = Instantiate(tooltipprefab);
            tooltipobj.transform.SetParent(tooltipposition.transform);
            tooltipobj.transform.localPosition = Vector3.zero;
            tooltipobj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            string text = this.transform.GetChild(0).GetComponent<ItemUI>().Item.GetToolTipText();
            tooltipobj.GetComponent<tooltip>().showtext(text);

            GameObject buttoninstance = Instantiate(itembutton);
            buttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
            buttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
            if (((linggen)this.transform.GetChild(0).GetComponent<ItemUI>().Item).Leixing == linggen.linggenleixing.Qi)
            {
                buttoninstance.GetComponentInChildren<Text>().text = "修炼";
                buttoninstance.GetComponent<Button>().onClick.AddListener(() => {
                    buttoninstance.GetComponent<ItemButton>().dantian();
                });
            }
            else
            {
                buttoninstance.GetComponentInChildren<Text>().text = "炼化";
                buttoninstance.GetComponent<Button>().onClick.AddListener(() => {
                    buttoninstance.GetComponent<ItemButton>().lianhua();
                });
            }
        }
    }
}
