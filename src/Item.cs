using System.Collections.Generic;

/// <summary>
/// Base of every item kind. The properties below are what the saves write with
/// JsonConvert.SerializeObject and read back into the subclasses, so each has a public setter.
/// </summary>
public class Item
{
    public int ID { get; set; }
    public string Name { get; set; }
    public ItemType Type { get; set; }
    public ItemQuality Quality { get; set; }
    public string Description { get; set; }
    /// <summary>
    /// How many of the item one slot can hold.
    /// </summary>
    public int Capacity { get; set; }
    public int BuyPrice { get; set; }
    public int SellPrice { get; set; }

    public Item()
    {
    }

    public Item(int id, string name, ItemType type, ItemQuality quality, string des, int capacity, int buyPrice, int sellPrice)
    {
        this.ID = id;
        this.Name = name;
        this.Type = type;
        this.Quality = quality;
        this.Description = des;
        this.Capacity = capacity;
        this.BuyPrice = buyPrice;
        this.SellPrice = sellPrice;
    }

    /// <summary>
    /// 物品类型
    /// </summary>
    public enum ItemType
    {
        Consumable,
        Equipment,
        Material,
        LinggenEquipment,
        SkillEquipment,
        Seed,
        Book,
        Pet,
        Fabao
    }

    /// <summary>
    /// 品质
    /// </summary>
    public enum ItemQuality
    {
        Damaged,
        Common,
        Rare,
        Epic,
        Legendary,
        Artifact
    }

    /// <summary>
    /// The name in its quality's colour (the same colours as Skill's tooltip), the description and
    /// the prices; the subclasses add their own lines after it.
    /// </summary>
    public virtual string GetToolTipText()
    {
        string color = string.Empty;
        switch (Quality)
        {
            case ItemQuality.Damaged:
                color = "grey";
                break;
            case ItemQuality.Common:
                color = "white";
                break;
            case ItemQuality.Rare:
                color = "navy";
                break;
            case ItemQuality.Epic:
                color = "magenta";
                break;
            case ItemQuality.Legendary:
                color = "orange";
                break;
            case ItemQuality.Artifact:
                color = "red";
                break;
        }
        return string.Format("<color={0}>{1}</color>\n<color=yellow>{2}</color>\n<color=green>购买价格:{3}\t\t出售价格:{4}</color>", color, Name, Description, BuyPrice, SellPrice);
    }

    /// <summary>
    /// Splits a panel's save text into its records ("x", or "type*amount*json"), each ended by a
    /// '-' that stands outside the item's JSON, so a '-' inside it (a negative number, a hyphen in
    /// a text) stays in its record. The last piece is what follows the final '-'.
    /// </summary>
    public static string[] SplitRecords(string save)
    {
        List<string> records = new List<string>();
        int start = 0;
        int depth = 0;
        bool inString = false;
        for (int i = 0; i < save.Length; i++)
        {
            char c = save[i];
            if (inString)
            {
                if (c == '\\')
                {
                    i++;
                }
                else if (c == '"')
                {
                    inString = false;
                }
            }
            else if (c == '"')
            {
                inString = true;
            }
            else if (c == '{')
            {
                depth++;
            }
            else if (c == '}')
            {
                depth--;
            }
            else if (c == '-' && depth == 0)
            {
                records.Add(save.Substring(start, i - start));
                start = i + 1;
            }
        }
        records.Add(save.Substring(start));
        return records.ToArray();
    }
}
