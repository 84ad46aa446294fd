/*
 * Holds one creature's data in plain settable properties: a category from AItype, integer stats,
 * attack speed, text fields and two id arrays of possible drops. The long constructor fills every
 * property in one call. The death handling in Monstershiti reads Name, BootyItemId and
 * BootyMaterialId to word its message and choose a drop.
 */
using UnityEngine;

public class AI
{
    public AI() {
        // An ID of -1 marks an instance built without data. Every other property keeps its type
        // default, so the strings and both arrays are null.
        this.ID = -1;
    }
    public enum AItype{
        beastmonster,
        npcmonster,
        perimonster,
        npcfriend,
        npcformission
    }
        public AI(int id,string name,AI.AItype theaitype, string describtion,  int jingli,  int lingdong,  int huti,  int gedang,  int kuangbao,  int jingzhun,  int maxhp,  int maxmp,  float attackspeed ,string hudongcontent,int canattacked,int thejinjie,int[] bootyitemid, int[] bootymaterialid,int dengji)
        {
            this.ID = id;
            this.Name = name;
            this.Jingli = jingli;
            this.Lingdong = lingdong;
            this.Huti = huti;
            this.Gedang = gedang;
            this.Kuangbao = kuangbao;
            this.Jingzhun = jingzhun;
            this.Maxhp = maxhp;
            this.Maxmp = maxmp;
            this.Describtion = describtion;
            this.Theaitype=theaitype;
            this.Attackspeed = attackspeed;
            this.Hudongcontent = hudongcontent;
            // Parameter and property names differ here: canattacked fills Cansetaproray, and
            // thejinjie fills Thejingjie.
            this.Cansetaproray = canattacked;
            this.Thejingjie = thejinjie;
            // Arrays are reference types, so these keep the caller's arrays rather than copies.
            this.BootyItemId = bootyitemid;
            this.BootyMaterialId = bootymaterialid;
            this.Dengji = dengji;


        }
        public int ID { get; set; }
        public string Name { get; set; }
        public string Hudongcontent { get; set; }
        public int Jingli { get; set; }
        public int Lingdong { get; set; }
        public int Huti { get; set; }
        public int Gedang { get; set; }
        public int Kuangbao { get; set; }
        public int Jingzhun { get; set; }
        public int Maxhp { get; set; }
        public int Maxmp { get; set; }
        public string Describtion { get; set; }

        public AI.AItype Theaitype { get; set; }
        public float Attackspeed { get; set; }
        public int Cansetaproray { get; set; }
        public int Thejingjie { get; set; }
        public int[] BootyItemId { get; set; }
        public int[] BootyMaterialId { get; set; }
        public int Dengji { get; set; }

    

}
