using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rolls a piece of equipment from the item table for the equipment chests and the corpses.
/// </summary>
public class RandomEquipment
{
    private static RandomEquipment _instance;
    public static RandomEquipment Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new RandomEquipment();
            }
            return _instance;
        }
    }

    /// <summary>
    /// chance is the percent that anything comes out (100 or more always). The piece is drawn
    /// evenly from the equipment whose grade is below dengji (level 1 gives 凡器, level 2 凡器 and
    /// 法器, ...), leaving out the one-of-a-kind pieces. Null when the roll fails.
    /// </summary>
    public Item getEquipment(int dengji, int chance)
    {
        int roll = Random.Range(0, 100);
        if (roll >= chance)
        {
            return null;
        }
        List<Item> equipmentlist = new List<Item>();
        foreach (Item item in InventoryManager.Instance.itemList)
        {
            if (item is Equipment && ((Equipment)item).Isspecial == 0 && (int)((Equipment)item).EquipPJ < dengji)
            {
                equipmentlist.Add(item);
            }
        }
        if (equipmentlist.Count == 0)
        {
            return null;
        }
        return equipmentlist[Random.Range(0, equipmentlist.Count)];
    }
}
