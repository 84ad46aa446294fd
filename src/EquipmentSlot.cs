using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A slot of the character panel (StatePanel) that takes one kind of equipment, a pet or an
/// artifact, as equipType says. Tapping what it holds shows the tooltip with a 卸下 button.
/// </summary>
public class EquipmentSlot : Slot
{
    public Equipment.EquipmentType equipType;

    /// <summary>
    /// Equipment of this slot's type.
    /// </summary>
    public bool IsRightItem(Item item)
    {
        return item is Equipment && ((Equipment)item).EquipType == equipType;
    }

    public bool IsrightItemforpet(Item item)
    {
        return item is Pet && equipType == Equipment.EquipmentType.Pet;
    }

    public bool IsrightItemforfabao(Item item)
    {
        return item is Fabao && equipType == Equipment.EquipmentType.Fabao;
    }

    /// <summary>
    /// Built the way Slot.OnPointerDown builds the bag's tooltip, under the anchor
    /// "tooltippositionstate", while the character panel is shown.
    /// </summary>
    public override void OnPointerDown(PointerEventData eventData)
    {
        if (GameObject.Find("StatePanel").GetComponent<CanvasGroup>().alpha == 1 && this.transform.childCount > 0)
        {
            GameObject tooltipposition = GameObject.Find("tooltippositionstate");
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

            GameObject txbuttoninstance = Instantiate(itembutton);
            txbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
            txbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
            txbuttoninstance.GetComponentInChildren<Text>().text = "卸下";
            txbuttoninstance.GetComponent<Button>().onClick.AddListener(() => {
                txbuttoninstance.GetComponent<ItemButton>().txfunciton();
            });
        }
    }
}
