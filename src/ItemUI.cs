using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The item prefab's component. The Text on the same object reads the item's name (Knapsack.removeitems
/// compares it), and the Text on its first child reads the amount of a stackable item.
/// </summary>
public class ItemUI : MonoBehaviour
{
    public Item Item { get; private set; }
    public int Amount { get; set; }

    /// <summary>
    /// Set once the seed is planted; it then grows for its Planttime in seconds.
    /// </summary>
    private bool isplant = false;
    private float planttimer = 0f;

    private Text ItemText
    {
        get
        {
            return GetComponent<Text>();
        }
    }

    private Text AmountText
    {
        get
        {
            return transform.GetChild(0).GetComponent<Text>();
        }
    }

    public void SetItem(Item item, int amount = 1)
    {
        this.Item = item;
        this.Amount = amount;
        ItemText.text = item.Name;
        UpdateAmountText();
    }

    public void SetAmount(int amount)
    {
        this.Amount = amount;
        UpdateAmountText();
    }

    public void AddAmountTo(int amount)
    {
        this.Amount += amount;
        UpdateAmountText();
    }

    /// <summary>
    /// Takes amount away; the callers remove the object themselves when it reaches 0.
    /// </summary>
    public void ReduceAmount(int amount)
    {
        this.Amount -= amount;
        UpdateAmountText();
    }

    public void ReduceAmountfixed(int amount)
    {
        ReduceAmount(amount);
    }

    /// <summary>
    /// Only items that stack show their amount.
    /// </summary>
    private void UpdateAmountText()
    {
        if (Item.Capacity > 1)
        {
            AmountText.text = Amount.ToString();
        }
        else
        {
            AmountText.text = string.Empty;
        }
    }

    /// <summary>
    /// The seed starts growing. A seed that is already growing keeps its time, so the Plantslot
    /// holding it can call this every frame.
    /// </summary>
    public void Setitemplant()
    {
        if (isplant == false)
        {
            isplant = true;
            planttimer = 0f;
        }
    }

    /// <summary>
    /// Once a planted seed has grown for its Planttime, it leaves its slot and the material it
    /// yields (AchievementID) goes into the bag.
    /// </summary>
    void Update()
    {
        if (isplant)
        {
            planttimer += Time.deltaTime;
            Seed seed = (Seed)Item;
            if (planttimer >= seed.Planttime)
            {
                isplant = false;
                Knapsack.Instance.StoreMaterial(seed.AchievementID);
                clickmanager.Instance.talkfunction("你种下的" + seed.Name + "成熟了，你收获了" + InventoryManager.Instance.GetMaterialById(seed.AchievementID).Name + "。", "yellow");
                Destroy(gameObject);
            }
        }
    }
}
