/*
 * Defines a consumable as an Item that adds nothing; the constructor forwards every argument to
 * Item.
 */
using UnityEngine;

public class Consumable : Item {

    public Consumable(int id,string name,Item.ItemType type,Item.ItemQuality quality,string des,int capacity,int buyPrice,int sellPrice)
        : base(id, name, type, quality, des, capacity, buyPrice, sellPrice)
    {
        

    }

    /// <summary>
    /// Joins the same seven base values as Book.ToString, with no separators and without Name.
    /// </summary>
    public override string ToString()
    {
        string mytext = string.Empty;
        mytext = mytext + ID;
        mytext = mytext + Type;
        mytext = mytext + Quality;
        mytext = mytext + Description;
        mytext = mytext + Capacity;
        mytext = mytext + BuyPrice;
        mytext = mytext + SellPrice;
        return mytext;
    }
}
