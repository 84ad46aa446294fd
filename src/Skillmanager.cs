using UnityEngine;

/// <summary>
/// Uses the moves of the equipped skills in the current fight; the move buttons under "技能模块"
/// call skillallforplayer with their move's name.
/// </summary>
public class Skillmanager : MonoBehaviour
{
    public static Skillmanager _instance;
    public static Skillmanager Instance
    {
        get { return _instance; }
    }
    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Strikes the fight's target (Player.Attackobject) once: the player's 气力 plus the move's own
    /// 气力 and 狂暴, less the target's 护体, at least 1. The target's own CharacterUI ends the fight
    /// when its 气血 is gone.
    /// </summary>
    public void skillallforplayer(string zhaoshiname)
    {
        Skill skill = null;
        foreach (GameObject slot in Skillpanel.Instance.skillequimentlist)
        {
            if (slot.transform.childCount > 0 && slot.transform.GetChild(0).GetComponent<SkilitemUI>().Item.ZhaoshiName == zhaoshiname)
            {
                skill = slot.transform.GetChild(0).GetComponent<SkilitemUI>().Item;
            }
        }
        if (skill != null && Player.Instance.Attackobject != null
            && (Player.Instance.state == Player.zhuantaiputong.zhangdou || Player.Instance.state == Player.zhuantaiputong.qiecuo))
        {
            CharacterUI target = Player.Instance.Attackobject.GetComponent<CharacterUI>();
            int damage = CharacterPanel.Instance.TernalJingli + skill.Jingli + skill.Kuangbao - target.characterget.Huti;
            if (damage < 1)
            {
                damage = 1;
            }
            target.currenthp -= damage;
            clickmanager.Instance.talkfunction(string.Format("你使出一招{0}，{1}受到了<color=red>{2}</color>点伤害。", zhaoshiname, target.characterget.Name, damage), "yellow");
        }
        else
        {
            clickmanager.Instance.talkfunction("你现在没有在战斗，无法施展" + zhaoshiname + "。", "red");
        }
    }
}
