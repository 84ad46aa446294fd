using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every panel that keeps items in Slots: the bag, the character and root panels, the
/// crafting stations, the field, the chests and the shop. The saves walk slotList in order.
/// </summary>
public class Inventory : MonoBehaviour
{
    public List<Slot> slotList;

    /// <summary>
    /// Collects the Slots under this object in hierarchy order; the subclasses call it first.
    /// </summary>
    public virtual void Start()
    {
        slotList = new List<Slot>(GetComponentsInChildren<Slot>());
    }

    public bool StoreItem(int id)
    {
        Item itemToStore = InventoryManager.Instance.GetItemById(id);
        return StoreItem(itemToStore);
    }

    /// <summary>
    /// Stacks onto a slot of the same id that is not full, else takes the first empty slot. False
    /// when there is no room (with a tip) or when item is null (an id with no item).
    /// </summary>
    public bool StoreItem(Item item)
    {
        if (item == null)
        {
            Debug.LogWarning("要存储的物品不存在");
            return false;
        }
        Slot slot = FindSameIdSlot(item);
        if (slot == null)
        {
            slot = FindEmptySlot();
        }
        if (slot == null)
        {
            InventoryManager.Instance.tiptalk("没有空的物品槽了。");
            Debug.LogWarning("没有空的物品槽");
            return false;
        }
        slot.StoreItem(item);
        return true;
    }

    /// <summary>
    /// Items, materials and seeds are numbered in separate tables, so the type is compared as well
    /// as the id (as HechengPanel does).
    /// </summary>
    public Slot FindSameIdSlot(Item item)
    {
        foreach (Slot slot in slotList)
        {
            if (slot.transform.childCount >= 1 && slot.GetItemId() == item.ID && slot.GetItemType() == item.Type && !slot.IsFilled())
            {
                return slot;
            }
        }
        return null;
    }

    //用来找空槽
    public Slot FindEmptySlot()
    {
        foreach (Slot slot in slotList)
        {
            if (slot.transform.childCount == 0)
            {
                return slot;
            }
        }
        return null;
    }
}
