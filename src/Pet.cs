/*
 * Holds an item that adds six integer stats, named in the comment above the constructor, to the
 * base Item fields. The constructor sets them once, and they stay settable afterwards.
 */
using UnityEngine;

using System;

/// <summary>
/// 象征法宝
/// </summary>
public class Pet:Item {
    //悟道，命悟，财缘，福缘，言志（修炼意义），功速（灵力成长速度）
    
    public Pet(int id, string name, ItemType type, ItemQuality quality, string des, int capacity, int buyPrice, int sellPrice,
       int wudao, int mingwu, int caiyuan, int fuyun, int yanzhi, int gongsu)
        : base(id, name, type, quality, des, capacity, buyPrice, sellPrice)
    {
        this.Wudao = wudao;
        this.Mingwu = mingwu;
        this.Caiyuan = caiyuan;
        this.Fuyun = fuyun;
        this.Yanzhi = yanzhi;
        this.Gongsu = gongsu;
     
    }
  
    public int Wudao { get; set; }
    public int Mingwu { get; set; }
    public int Caiyuan { get; set; }
    public int Fuyun{ get; set; }
    public int Yanzhi { get; set; }
    public int Gongsu { get; set; }
    /// <summary>
    /// 用于矿洞法宝的拾取
    /// </summary>
    public override string ToString()
    {
        // Joins ID, Type, Quality, Description, Capacity, BuyPrice and SellPrice with no
        // separators. Name and the six stats are left out, so two pets that differ only in those
        // give the same string.
        string allinfo = string.Empty;
        allinfo += ID.ToString();
        allinfo += this.Type;
        allinfo += this.Quality;
        allinfo += this.Description;
        allinfo += this.Capacity;
        allinfo += this.BuyPrice;
        allinfo += this.SellPrice;
        
        return allinfo;
    }
}
