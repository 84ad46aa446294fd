/*
 * Describes a crafting material. Besides the base item fields it carries the units needed per
 * product (Tocompletenumber), the product ID (TocompleteId), a material kind, a per-unit sacrifice
 * value (Xianjizhi) and a flag (Iswangzhen). The flag decides whether the tooltip lists the
 * crafting recipe.
 */
using UnityEngine;
using UnityEngine.UI;

public class Material : Item
{
    public enum MaterialType { herb,ore,fish,book,xianji }

    public Material(int id, string name, ItemType type, ItemQuality quality, string des, int capacity, int buyPrice, int sellPrice, int tocompletenumber, int tocompleteid, MaterialType typeofmarterial,int iswangzhen,int xianjizhi)
        : base(id, name, type, quality, des, capacity, buyPrice, sellPrice)
    {
        TocompleteId = tocompleteid;
        Tocompletenumber = tocompletenumber;
        Typeofmaterial = typeofmarterial;
        Iswangzhen = iswangzhen;
        Xianjizhi = xianjizhi;
    }
    public int Tocompletenumber { get; set; }
    public MaterialType Typeofmaterial { get; set; }

    public int TocompleteId { get; set; }

    public int Xianjizhi { get; set; }

    public int Iswangzhen { get; set; }

    /// <summary>
    /// Book materials resolve the product name through GetItemById, all other kinds through
    /// GetMaterialById, matching how HechengPanel stores the product.
    /// </summary>
    public string gethechengitemname()
    {
        string hechengname = string.Empty;
        if (Typeofmaterial == MaterialType.book)
        {
            hechengname = InventoryManager.Instance.GetItemById(TocompleteId).Name;
        }
        else
        {
            hechengname = InventoryManager.Instance.GetMaterialById(TocompleteId).Name;
        }
        return hechengname;
    }
    public override string GetToolTipText()
    {
        string item = base.GetToolTipText();

        string typeString = string.Empty;
        string desString = string.Empty;
        // A kind with no case leaves both strings empty, though the line breaks are still added.
        switch (Typeofmaterial)
        {
            case MaterialType.herb:
                typeString = "药材";
                desString = "可以炼丹的药材。";
                break;
            case MaterialType.ore:
                typeString = "锻材";
                desString = "可以锻造的锻材料。";
                break;
            case MaterialType.fish:
                typeString = "食材";
                desString = "可以烹饪的食材。";
                break;
            case MaterialType.book:
                typeString = "残页";
                desString = "可以合成的残页。";
                break;
            case MaterialType.xianji:
                typeString = "献祭物";
                desString = "可以献祭的献祭物,献祭值:" + Xianjizhi;
                break;
            default:
                break;
        }
        // Only a value of 0 appends the needed count and product name; any other value omits them.
        if (Iswangzhen == 0)
        {
            desString += "\n需要合成份数:" + Tocompletenumber + "\n合成物:" + gethechengitemname();
        }
        return item + "\n" + typeString + "\n" + desString;
    }

}
