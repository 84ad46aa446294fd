using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// A learned or equipped skill in the skill panel (Gongfapanel); it sits as child 0 of a skill slot.
/// Tapping it opens the tooltip with the ItemButton skill handlers, as Slot does for the bag.
/// </summary>
public class SkilitemUI : MonoBehaviour, IPointerDownHandler
{
    public GameObject tooltipprefab;
    public GameObject itembutton;
    public Skill Item { get; private set; }
    /// <summary>
    /// Marked by setstudy while ItemButton.xiulianfunction has this skill practised.
    /// </summary>
    private bool isstudy;

    public void SetItem(Skill skill)
    {
        Item = skill;
        string text = Item.Name;
        if (isstudy)
        {
            text = text + "<修炼中>";
        }
        GetComponentInChildren<Text>().text = text;
    }

    public void setstudy()
    {
        isstudy = !isstudy;
        SetItem(Item);
    }

    /// <summary>
    /// An equipped skill offers 卸下, a learned one 装备 and 遗忘; both offer 修炼, and 突破 only at
    /// the bottleneck.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        if (Skillpanel.Instance.GetComponent<CanvasGroup>().alpha == 1)
        {
            GameObject tooltipposition = GameObject.Find("tooltippositiongongfa");
            // Only one tooltip is kept per anchor, so the previous one and its AskPanel go first.
            if (tooltipposition.transform.childCount > 0)
            {
                Destroy(tooltipposition.transform.GetChild(0).gameObject);
                if (GameObject.Find("AskPanel(Clone)"))
                {
                    Destroy(GameObject.Find("AskPanel(Clone)"));
                }
            }
            GameObject tooltipobj = Instantiate(tooltipprefab);
            tooltipobj.transform.SetParent(tooltipposition.transform);
            tooltipobj.transform.localPosition = Vector3.zero;
            tooltipobj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            tooltipobj.GetComponent<tooltip>().showtext(Item.GetToolTipText());

            bool isequiped = false;
            foreach (GameObject slot in Skillpanel.Instance.skillequimentlist)
            {
                if (transform.parent == slot.transform)
                {
                    isequiped = true;
                }
            }
            if (isequiped)
            {
                GameObject sgbuttoninstance = addbutton(tooltipobj, "卸下");
                sgbuttoninstance.GetComponent<Button>().onClick.AddListener(() =>
                {
                    sgbuttoninstance.GetComponent<ItemButton>().sgfunction();
                });
            }
            else
            {
                GameObject ygbuttoninstance = addbutton(tooltipobj, "装备");
                ygbuttoninstance.GetComponent<Button>().onClick.AddListener(() =>
                {
                    ygbuttoninstance.GetComponent<ItemButton>().ygfunction();
                });
            }
            GameObject xlbuttoninstance = addbutton(tooltipobj, "修炼");
            xlbuttoninstance.GetComponent<Button>().onClick.AddListener(() =>
            {
                xlbuttoninstance.GetComponent<ItemButton>().xiulian();
            });
            if (Item.isatpingjing)
            {
                GameObject tpbuttoninstance = addbutton(tooltipobj, "突破");
                tpbuttoninstance.GetComponent<Button>().onClick.AddListener(() =>
                {
                    tpbuttoninstance.GetComponent<ItemButton>().tupofunction();
                });
            }
            if (!isequiped)
            {
                GameObject ywbuttoninstance = addbutton(tooltipobj, "遗忘");
                ywbuttoninstance.GetComponent<Button>().onClick.AddListener(() =>
                {
                    ywbuttoninstance.GetComponent<ItemButton>().yiwangfuntion();
                });
            }
        }
    }

    /// <summary>
    /// Child 1 of the tooltip prefab is the button row, as in Slot.
    /// </summary>
    private GameObject addbutton(GameObject tooltipobj, string text)
    {
        GameObject buttoninstance = Instantiate(itembutton);
        buttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
        buttoninstance.GetComponent<ItemButton>().getskillfuncton(this);
        buttoninstance.GetComponentInChildren<Text>().text = text;
        return buttoninstance;
    }
}
