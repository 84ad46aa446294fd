/*
 * Models a trainable technique item with stat bonuses, a layer count and a bottleneck flag.
 * Experience comes in through setExp, which also charges the player and posts a message, or
 * directly through GetExp. Update runs Practiseskill, which compares CurrentExp against a
 * threshold that grows 15% per layer. Once the threshold is reached it advances the layer, may set
 * the bottleneck flag, resets experience and grows the stats. While isatpingjing is true setExp
 * takes no more experience, and this class never clears the flag. GetToolTipText renders the whole
 * state as rich text.
 */
using UnityEngine;

public class Skill : Item {
    /// <summary>
    /// Layers start at 1. NextcengExp stays 0 until Practiseskill first runs, and the tooltip shows
    /// that 0 until then.
    /// </summary>
    public int Currentcengshu = 1;
    public int CurrentExp;//当前层修炼的Exp
    public int NextcengExp;//下层需要的Exp
    public bool isatpingjing;
    #region 属性
    //招式，武功，绝学，仙法，灵技，神通
    public Skill(int id, string name, ItemType type, ItemQuality quality, string des, int capacity, int buyPrice, int sellPrice,
         int jingli, int lingdong, int jingzhun, int huti, int gedang, int kuangbao,SkillType skilltype,int maxcengshu,int chengzhang,int cd,string zhaoshiname,int hp,int mp,
         string zhaoshides)
         : base(id, name, type, quality, des, capacity, buyPrice, sellPrice)
    {
        this.Jingli = jingli;
        this.Lingdong = lingdong;
        this.Jingzhun = jingzhun;
        this.Huti = huti;
        this.Gedang = gedang;
        this.Kuangbao = kuangbao;
        this.Theskilltype = skilltype;
        this.MAXcengshu = maxcengshu;
        this.Chengzhang = chengzhang;
        this.CD = cd;
        this.ZhaoshiName = zhaoshiname;
        this.Hp = hp;
        this.Mp = mp;
        this.Zhaoshides = zhaoshides;
    }

    public int Jingli { get; set; }
    public int Lingdong { get; set; }
    public int Jingzhun { get; set; }
    public int Huti { get; set; }
    public int Gedang { get; set; }
    public int Kuangbao { get; set; }
    /// <summary>
    /// 为招式提供
    /// </summary>
    public int Hp { get; set; }
    public int Mp { get; set; }
    public enum SkillType
    {
        Quanjiao,
        Wuqi,
        Xinfa,
        Shengfa,
        Fanhu,
        Beidong,
        Zashu,
    }
    public SkillType Theskilltype { get; set; }
    /// <summary>
    /// 最大层数
    /// </summary>
    public int MAXcengshu { get; set; }
    /// <summary>
    /// 成长
    /// </summary>
    public int Chengzhang { get; set; }
    public int CD { get; set; }
    public string ZhaoshiName { get; set; }
    public string Zhaoshides { get; set; }
    #endregion
    #region 加属性
    /// <summary>
    /// Each stat grows by Chengzhang only if it is already positive, so stats a skill never had
    /// stay at 0. Growth also stops at the cap: callers raise Currentcengshu before calling this,
    /// so with MAXcengshu 5 the step onto layer 5 gives nothing, because 5 &lt; 5 is false.
    /// Example: Jingli 10 with Chengzhang 2 becomes 12.
    /// </summary>
    public void Addproperty()
    {
        if (Jingli > 0 && Currentcengshu < MAXcengshu)
        {
            Jingli = Jingli + Chengzhang;
        }
        if (Lingdong > 0 && Currentcengshu < MAXcengshu)
        {
            Lingdong = Lingdong + Chengzhang;
        }
        if (Gedang > 0 && Currentcengshu < MAXcengshu)
        {
            Gedang = Gedang + Chengzhang;
        }
        if (Kuangbao > 0 && Currentcengshu < MAXcengshu)
        {
            Kuangbao = Kuangbao + Chengzhang;
        }
        if (Jingzhun > 0 && Currentcengshu < MAXcengshu)
        {
            Jingzhun = Jingzhun + Chengzhang;
          
        }
        if (Huti > 0 && Currentcengshu < MAXcengshu)
        {
            Huti = Huti + Chengzhang;
        }
        if (Hp > 0 && Currentcengshu < MAXcengshu)
        {
            Hp = Hp + Chengzhang;
        }
        if (Mp > 0 && Currentcengshu < MAXcengshu)
        {
            Mp = Mp + Chengzhang;
        }
        
    }
    /// <summary>
    /// Delegates to Practiseskill, so each call can advance at most one layer.
    /// </summary>
    public void Update()
    {
        this.Practiseskill();
    }
    /// <summary>
    /// Advances a layer without spending experience. It does not touch CurrentExp or isatpingjing
    /// and does not check MAXcengshu, so it can push Currentcengshu past the cap.
    /// </summary>
    public void leveladd1()
    {
        this.Currentcengshu++;
        this.Addproperty();
    }
    /// <summary>
    /// 通过修炼增加功法熟练度
    /// </summary>
    public void Practiseskill()
    {
        // The threshold is 100·1.15^layer, truncated to an int: layer 1 needs 115, layer 2 needs
        // 132 and layer 3 needs 152.
        NextcengExp = (int)(100 * Mathf.Pow(1.15f, Currentcengshu));
        // This check does not look at MAXcengshu or isatpingjing; setExp applies those gates
        // before experience is added.
        if (CurrentExp >= NextcengExp)
        {
            
            this.Currentcengshu++;
            // This runs after the increment, so the flag is set when the new layer is 3, 6, 9 and
            // so on.
            this.tuposkill();
            // Experience beyond the threshold is lost: 200 at a threshold of 115 drops to 0, not
            // 85.
            CurrentExp = 0;
            this.Addproperty();
        }
    }
   
    /// <summary>
    /// 突破功法瓶颈
    /// </summary>
    public void tuposkill()
    {
        // Only ever sets the flag. Layers that are not multiples of 3 leave it as it was.
        if ( Currentcengshu% 3== 0)
        {
            isatpingjing = true;
        }
    }
    public void GetExp(int exp)
    {
        // No bounds are checked here; the cap and the bottleneck are enforced only in setExp.
        CurrentExp = CurrentExp + exp;
    }
    public void setExp(int number)
    {
        // The branches are checked in order. Below the cap with no bottleneck, number is added to
        // CurrentExp and CharacterPanel.Instance.Ternalwudao is taken from Player.shizhanglilian.
        // At exactly the cap, the skill is reported complete. Any bottleneck blocks training. A
        // layer above the cap with no bottleneck, reachable through leveladd1, matches no branch
        // and does nothing.
        if (Currentcengshu < MAXcengshu && isatpingjing == false)
        {
            GetExp(number);
            Player.Instance.shizhanglilian -= CharacterPanel.Instance.Ternalwudao;
            clickmanager.Instance.talkfunction("你消耗了" + number + "点实战历练转化为功法熟练度。","yellow");
        }
        else if(Currentcengshu == MAXcengshu && isatpingjing == false)
        {
          
            clickmanager.Instance.talkfunction(Name+"已经修炼圆满！");
            // The refusal branches put the player back to idle, while the accepting branch leaves
            // the state unchanged, so ongoing training continues.
            Player.Instance.state =Player.zhuantaiputong.idle;
        }
        else if (isatpingjing == true)
        {
            
            clickmanager.Instance.talkfunction(Name + "已经到达了修炼瓶颈，请先突破瓶颈！");
            Player.Instance.state = Player.zhuantaiputong.idle;
        }
    }
    #endregion
    /// <summary>
    /// Same rule as the other stat builders, with Hp and Mp added last: positive values only and no
    /// separators.
    /// </summary>
    private string returnshuxing()
    {
        string tempshuxing = string.Empty;
        if (Jingli > 0)
        {
            tempshuxing = tempshuxing + "气力+" + Jingli;
        }
        if (Lingdong > 0)
        {
            tempshuxing = tempshuxing + "灵动+" + Lingdong;
        }
        if (Jingzhun > 0)
        {
            tempshuxing = tempshuxing + "精准+" + Jingzhun;
        }
        if (Gedang > 0)
        {
            tempshuxing = tempshuxing + "格挡+" + Gedang;
        }
        if (Huti > 0)
        {
            tempshuxing = tempshuxing + "护体+" + Huti;
        }
        if (Kuangbao > 0)
        {
            tempshuxing = tempshuxing + "狂暴+" + Kuangbao;
        }
        if (Hp > 0)
        {
            tempshuxing = tempshuxing + "气血+" + Hp;
        }
        if (Mp > 0)
        {
            tempshuxing = tempshuxing + "真气+" + Mp;
        }
        return tempshuxing;
    }
    public override string GetToolTipText()
    {
        string tempshuxing = returnshuxing();
        string skilltypestring = string.Empty;//剩余类型
        switch (this.Theskilltype)
        {
            case SkillType.Quanjiao:
                skilltypestring = "拳脚";
                break;
            case SkillType.Wuqi:
                skilltypestring = "武器";
                break;
            case SkillType.Xinfa:
                skilltypestring = "心法";
                break;
            case SkillType.Shengfa:
                skilltypestring = "身法";
                break;
            case SkillType.Fanhu:
                skilltypestring = "防护";
                break;
            case SkillType.Beidong:
                skilltypestring = "被动";
                break;
            case SkillType.Zashu:
                skilltypestring = "杂术";
                break;
        }
        string colorstring = string.Empty;//颜色
        string levelstring = string.Empty;//剩余档次
        // Quality chooses both the color of the name and the tier word. Any quality not listed
        // leaves both empty, which produces "<color=>" and a blank 品级 line.
        switch (this.Quality)
        {
            case ItemQuality.Damaged :
                colorstring = "grey";
                levelstring = "招式";
                break;
            case ItemQuality.Common:
                colorstring = "white";
                levelstring = "武功";
                break;
            case ItemQuality.Rare :
                colorstring = "navy";
                levelstring = "绝学";
                break;
            case ItemQuality.Epic:
                colorstring = "magenta";
                levelstring = "仙法";
                break;
            case ItemQuality.Legendary:
                colorstring = "orange";
                levelstring = "灵技";
                break;
            case ItemQuality.Artifact :
                colorstring = "red";
                levelstring = "神通";
                break;
        }
        // {0} is the name in color {2}, {11} is the tier word, {5}–{8} show max layer, current
        // layer and progress, {4} is the stat list, and {10} is the move description with the
        // cooldown in seconds appended.
        return string.Format("<color={2}>{0}</color>\n品级:{11}\n<color=yellow>{1}</color>\n<color=white>功法类型：{3}\n最大层数:{5}\t\t\t当前层数:{6}({7}/{8})\n{4}\n</color><color=yellow>{9}:{10}</color>"
            , Name,Description,colorstring,skilltypestring,tempshuxing,MAXcengshu,Currentcengshu,CurrentExp,NextcengExp,ZhaoshiName,Zhaoshides+"冷却时间:"+CD+"s。",levelstring);
    }
    

}
