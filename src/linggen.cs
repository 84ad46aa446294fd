/*
 * Models a spiritual-root item whose attributes grow with training, plus a Qi type that acts as a
 * fillable reservoir. For ordinary types, SetExp adds experience and Update runs Practiselingen.
 * On reaching a threshold that grows 15% per year, Practiselingen advances Currentnianfeng, resets
 * experience and adds 1–4 to each positive attribute. For the Qi type, the threshold is Content
 * and experience is clamped to it, so SetExp refuses once it is full. GetToolTipText follows the
 * same Qi / non-Qi split.
 */
using UnityEngine;
public class linggen : Item
{
    public int CurrentExp;
    /// <summary>
    /// Stays 0 until Practiselingen or, for the Qi type, the tooltip fills it in; SetExp treats 0
    /// as no limit yet.
    /// </summary>
    public int NextnianExp;//当前境界修炼充盈度
    public int Content;//灵气容量
    /// <summary>
    /// 表示年份
    /// </summary>
    public int Currentnianfeng=1;
    public linggendengji Dengji { get; set; }
    public linggenleixing Leixing { get; set; }
    public int Jingli { get; set; }
    public int Lingdong { get; set; }
    public int Jingzhun { get; set; }
    public int Huti { get; set; }
    public int Gedang { get; set; }
    public int Kuangbao { get; set; }
    public  enum linggendengji
    {
        shinian,
        bainian,
        qiannian,
        wangnian,
        shanggu,
        tiandi,
    }
    public enum linggenleixing
    {
        Huo,
        Jing,
        Mu,
        Shui,
        Tu,
        Za,
        Qi,
    }
    public linggen(int id, string name, ItemType type, ItemQuality quality, string des, int capacity, int buyPrice, int sellPrice,
         int jingli, int lingdong, int jingzhun, int huti, int gedang, int kuangbao,linggendengji dengji,linggenleixing leixing,int content)
         : base(id, name, type, quality, des, capacity, buyPrice, sellPrice)
    {
        this.Jingli = jingli;
        this.Lingdong = lingdong;
        this.Jingzhun = jingzhun;
        this.Huti = huti;
        this.Gedang = gedang;
        this.Kuangbao = kuangbao;
        this.Dengji = dengji;
        this.Leixing = leixing;
        this.Content = content;
    }
    /// <summary>
    /// 灵根修炼会增加灵气充盈度，越高会持续增加灵根的属性增量
    /// </summary>
    public void Update()
    {
        this.Practiselingen();
    }
    /// <summary>
    /// 灵根修炼，指升级，灵气充盈会增加灵根属性增量，突破会增加灵根属性
    /// </summary>
    public void Addproperty()
    {
     
        if (this.Jingli > 0)
        {
            // Random here is UnityEngine.Random, whose int Range excludes the upper bound, so each
            // positive attribute gains 1 to 4. Attributes at 0 never start growing.
            this.Jingli += Random.Range(1,5);
        }
        if (this.Lingdong > 0)
        {
            this.Lingdong += Random.Range(1, 5);
        }
        if (this.Gedang > 0)
        {
            this.Gedang += Random.Range(1, 5);
        }
        if (this.Kuangbao > 0)
        {
            this.Kuangbao += Random.Range(1, 5);
        }
        if (this.Jingzhun > 0)
        {
            this.Jingzhun += Random.Range(1, 5);
        }
        if (this.Huti > 0)
        {
            this.Huti += Random.Range(1, 5);
          
        }
    }
    public void Practiselingen()
    {
        if (Leixing != linggenleixing.Qi)
        {
            // 100·1.15^year, truncated: year 1 needs 115 and year 2 needs 132.
            NextnianExp = (int)(100 * Mathf.Pow(1.15f, Currentnianfeng));
            if (CurrentExp >= NextnianExp)
            {
                // Advances at most one year per call, and any surplus experience is lost when
                // CurrentExp is reset.
                Currentnianfeng++;
                CurrentExp = 0;
                Addproperty();
            }
        }
        else
        {
            // A Qi root never levels up; its experience only fills up to Content.
            NextnianExp = Content;
            if (CurrentExp >= NextnianExp)
            {
                // Clamping to exactly the cap matters because linggenpanel.returndantian treats
                // the dantian as full only when CurrentExp equals NextnianExp.
                CurrentExp = NextnianExp;
            }
        }
    }
  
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
        return tempshuxing;
        
    }
    public void GetExp(int exp)
    {
        // No bounds are checked here; the clamp happens later in Practiselingen.
        CurrentExp = CurrentExp + exp;
    }
    public void SetExp(int exp)
    {
        
        // The check runs before adding, so a single call can overshoot the threshold until
        // Practiselingen clamps or levels. The message and the deduction from Player.lingyuan both
        // use CharacterPanel.Instance.Ternalmingwu, not exp.
        if (CurrentExp < NextnianExp || NextnianExp == 0)
        {
           
                GetExp(exp);
            
            clickmanager.Instance.talkfunction("你消耗了" + CharacterPanel.Instance.Ternalmingwu + "点灵气，填入丹田。", "yellow");
            Player.Instance.lingyuan -= CharacterPanel.Instance.Ternalmingwu;
        }
        else
        {
            // Once full, the player is put back to idle, which ends the filling.
            Player.Instance.state = Player.zhuantaiputong.idle;
            clickmanager.Instance.talkfunction("丹田已经充满了。", "yellow");
        }
    }
    public override string GetToolTipText()
    {
        if (Leixing != linggenleixing.Qi)
        {
            string temp = base.GetToolTipText();
            string refnianfeng = Currentnianfeng.ToString();
            string refleixin = string.Empty;
            // Qi never reaches this switch because of the branch above. Dengji is never shown in
            // either branch.
            switch (Leixing)
            {
                case linggenleixing.Huo:
                    refleixin = "火";
                    break;
                case linggenleixing.Jing:
                    refleixin = "金";
                    break;
                case linggenleixing.Mu:
                    refleixin = "木";
                    break;
                case linggenleixing.Shui:
                    refleixin = "水";
                    break;
                case linggenleixing.Tu:
                    refleixin = "土";
                    break;
                case linggenleixing.Za:
                    refleixin = "杂";
                    break;
            }
            return string.Format("{0}\n<color=blue>灵根年份：{1}({4}/{5})\n灵根类型:{3}\n{2}</color>", temp,refnianfeng,returnshuxing(),refleixin,CurrentExp,NextnianExp);
        }
        else
        {
            // Building the tooltip also sets the Qi cap, so SetExp sees a real limit even before
            // Practiselingen has run.
            NextnianExp = Content;
            string temp = string.Empty;
            // This uses the same test as SetExp, so the label reports whether SetExp would still
            // accept more.
            if (CurrentExp < NextnianExp || NextnianExp == 0)
            {
                temp = "(没有充盈)";
            }
            else
            {
                temp = "(已充盈)";
            }
            string tempbegin = base.GetToolTipText();
            return string.Format("{0}\n<color=blue>灵气充盈度:({2}/{3}){4}\n{1}</color>", tempbegin,returnshuxing(),CurrentExp,NextnianExp,temp);
        }
    }
  
}
