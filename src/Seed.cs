/*
 * Seed item type that adds a maturing time, Planttime, and an AchievementID, both set through its
 * constructor alongside the base Item fields.
 */
using UnityEngine;

public class Seed : Item
{
    public Seed(int id, string name, ItemType type, ItemQuality quality, string des, int capacity, int buyPrice, int sellPrice, int planttime,int achievementid)
    : base(id, name, type, quality, des, capacity, buyPrice, sellPrice)
    {
        Planttime = planttime;
        AchievementID = achievementid;
    }

    // 新增的种子成熟时长属性
    public int Planttime { get; set; }

    public int AchievementID { get; set; }
}
