/*
 * Represents a treasure item that adds six attribute bonuses, a grade and a level to the base
 * Item, and turns them into tooltip text. GetToolTipText starts from the base Item tooltip, maps
 * EquipPJ to a display word and appends the bonus list from returnshuxing. returnshuxing also
 * recomputes the shard count for the next level, so Nextfabaosuipian is only current once a
 * tooltip has been built.
 */
using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// 象征法宝
/// </summary>
public class Fabao:Item {

    public Fabao(int id, string name, ItemType type, ItemQuality quality, string des, int capacity, int buyPrice, int sellPrice,
        int jingli, int lingdong, int jingzhun, int huti, int gedang, int kuangbao,EquipmentPinJi equippj,int dengji)
         : base(id, name, type, quality, des, capacity, buyPrice, sellPrice)
    {
        this.Jingli = jingli;
        this.Lingdong = lingdong;
        this.Jingzhun = jingzhun;
        this.Huti = huti;
        this.Gedang = gedang;
        this.Kuangbao = kuangbao;
        this.EquipPJ = equippj;
        this.Dengji = dengji;
    }
    
    public int Jingli { get; set; }
    public int Lingdong { get; set; }
    public int Jingzhun { get; set; }
    public int Huti { get; set; }
    public int Gedang { get; set; }
    public int Kuangbao { get; set; }
   
    public EquipmentPinJi EquipPJ { get; set; }
    public int Dengji { get; set; }
    /// <summary>
    /// The constructor does not set this; it stays 0 until returnshuxing runs.
    /// </summary>
    public int Nextfabaosuipian { get; set; }
    
    private string returnshuxing()
    {
        // The shard count doubles with each level: Dengji 0 gives 1 and Dengji 3 gives 8.
        Nextfabaosuipian = (int)Mathf.Pow(2, Dengji);
        string tempshuxing = string.Empty;
        // Only positive bonuses are listed, in a fixed order and with no separator, so Jingli 5
        // with Huti 3 gives "气力+5护体+3".
        if (Jingli > 0)
        {
            tempshuxing = tempshuxing + "气力+" + Jingli;
        }
        if (Lingdong > 0)
        {
            tempshuxing = tempshuxing + "灵动+"+Lingdong;
        }
        if (Jingzhun > 0)
        {
            tempshuxing = tempshuxing + "精准+" + Jingzhun;
        }
        if (Gedang > 0)
        {
            tempshuxing = tempshuxing + "格挡+"+Gedang;
        }
        if (Huti > 0)
        {
            tempshuxing = tempshuxing + "护体+"+Huti;
        }
        if (Kuangbao > 0)
        {
            tempshuxing = tempshuxing + "狂暴+"+Kuangbao;
        }
        return tempshuxing;
    }
   

    public override string GetToolTipText()
    {
        string temp = base.GetToolTipText();
        string pinji = string.Empty;
        
        switch (EquipPJ)
        {
            case EquipmentPinJi.FANGQI:
                pinji = "凡器";
                break;
            case EquipmentPinJi.BAOQI:
                pinji = "宝器";
                break;
            case EquipmentPinJi.XIANQI:
                pinji = "仙器";
                break;
            case EquipmentPinJi.LINQI:
                pinji = "灵器";
                break;
            case EquipmentPinJi.SHENQI:
                pinji = "神器";
                break;
            case EquipmentPinJi.FAQI:
                pinji = "法器";
                break;
                
        }
        // Arguments are evaluated left to right, so returnshuxing refreshes Nextfabaosuipian
        // before {4} reads it, while the bonus list {2} is placed last in the text.
        return string.Format("{0}\n品级:{1}\n等级:{3}\n下等级需要法宝碎片:{4}\n{2}", temp,pinji,returnshuxing(),Dengji,Nextfabaosuipian);
    }
    /// <summary>
    /// Members count from 0 in declaration order, which differs from the order of the switch above.
    /// Newtonsoft.Json writes enums as these integers by default, so reordering them changes how
    /// saved items load.
    /// </summary>
    public enum EquipmentPinJi
    {
        FANGQI,
        FAQI,
        BAOQI,
        XIANQI,
        LINQI,
        SHENQI,
    }
}
