/*
 * Defines a book as an Item with two extra integers, BookType and ReturnId; every other argument
 * goes straight to the Item constructor.
 */
using UnityEngine;

public class Book : Item {

    public Book(int id,string name,Item.ItemType type,Item.ItemQuality quality,string des,int capacity,int buyPrice,int sellPrice,int booktype,int returnid)
        : base(id, name, type, quality, des, capacity, buyPrice, sellPrice)
    {
        BookType = booktype;
        ReturnId = returnid;


        

    }

	
	
	public int BookType{get;set;}

    public int ReturnId { get; set; }


    /// <summary>
    /// Joins seven base values with no separators, so an ID of 12 and a Capacity of 5 run into each
    /// other. Name, BookType and ReturnId are left out.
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
