using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A character standing on a map, from monsters to mission NPCs. Its data row is the one in
/// allcharacter that bears the object's name; touching it shows the AIButton actions, and while it
/// is attacking, it and the player strike each other at their attack speeds until one side falls.
/// </summary>
public class CharacterUI : MonoBehaviour
{
    public AI characterget;
    public int currenthp;
    public int uimaxhp;
    public bool attacking;
    public bool iscompeting;
    public List<string> idlelist = new List<string>();

    public GameObject AIbutton;
    public GameObject shiti;

    float attacktime;
    float playerattacktime;
    float recovertime;

    /// <summary>
    /// The row is looked up in Start rather than Awake, because the spawners rename the copy after
    /// Instantiate, which drops the "(Clone)" suffix.
    /// </summary>
    void Start()
    {
        characterget = InventoryManager.Instance.GetaiByname(gameObject.name);
        uimaxhp = characterget.Maxhp;
        currenthp = uimaxhp;
    }

    void Update()
    {
        if (attacking)
        {
            fight();
        }
        else
        {
            recover();
        }
    }

    /// <summary>
    /// The player strikes every TernalAttackspeed seconds while this is the target, and this
    /// character every Attackspeed seconds. The fight stops here once the player has stopped
    /// fighting (won elsewhere, fled, fallen).
    /// </summary>
    void fight()
    {
        if (Player.Instance.state != Player.zhuantaiputong.zhangdou && Player.Instance.state != Player.zhuantaiputong.qiecuo)
        {
            attacking = false;
            iscompeting = false;
            attacktime = 0;
            playerattacktime = 0;
            return;
        }
        // Checked every frame, so a move of the player's that brings it down ends the fight too.
        if (currenthp <= 0)
        {
            befeated();
            return;
        }
        if (Player.Instance.Attackobject == gameObject)
        {
            playerattacktime += Time.deltaTime;
            if (playerattacktime >= CharacterPanel.Instance.TernalAttackspeed)
            {
                playerattacktime = 0;
                Player.Instance.IfIclickforplayer();
            }
        }
        attacktime += Time.deltaTime;
        if (attacktime >= characterget.Attackspeed)
        {
            attackplayer();
        }
    }

    /// <summary>
    /// Out of a fight, a tenth of the maximum comes back every 5 seconds.
    /// </summary>
    void recover()
    {
        if (currenthp < uimaxhp)
        {
            recovertime += Time.deltaTime;
            if (recovertime >= 5)
            {
                recovertime = 0;
                Award.Instance.recoverlifeformonster(uimaxhp / 10, this);
            }
        }
    }

    /// <summary>
    /// This character's blow on the player, with its row's stats against the player's Ternal*
    /// stats. A spar lost by the player ends with 1 hp left; a real fight lost kills the player.
    /// </summary>
    public void attackplayer()
    {
        attacktime = 0;
        int shanghai = attackonce(characterget.Name, "你", characterget.Jingli, characterget.Jingzhun, characterget.Kuangbao,
            CharacterPanel.Instance.TernalLingdong, CharacterPanel.Instance.TernalHuti, CharacterPanel.Instance.TernalGedang, "red");
        Player.Instance.currenthp -= shanghai;
        if (Player.Instance.currenthp <= 0)
        {
            attacking = false;
            attacktime = 0;
            playerattacktime = 0;
            if (iscompeting)
            {
                iscompeting = false;
                Player.Instance.currenthp = 1;
                clickmanager.Instance.talkfunction(string.Format("你败给了{0}。{0}收手笑道，承让了！", characterget.Name), "green");
                stopplayer();
            }
            else
            {
                Player.Instance.judgedile();
            }
        }
    }

    /// <summary>
    /// Either way the winner gets the flag of this character and some 实战历练 by its level. A spar
    /// leaves it standing at 1 hp; a real fight leaves a corpse in its place.
    /// </summary>
    void befeated()
    {
        attacking = false;
        attacktime = 0;
        playerattacktime = 0;
        if (Player.Instance.Attackobject == gameObject)
        {
            stopplayer();
        }
        if (iscompeting)
        {
            iscompeting = false;
            currenthp = 1;
            clickmanager.Instance.talkfunction(string.Format("{0}收手认输，笑道，阁下好身手，在下佩服！", characterget.Name), "green");
            MissionData.Instance.changemissionidlebykill(characterget.Name);
            Award.Instance.awardexp(characterget.Dengji, 0, CharacterPanel.Instance.Ternalwudao);
        }
        else
        {
            clickmanager.Instance.talkfunction(string.Format("{0}倒在地上，没了气息。", characterget.Name), "red");
            MissionData.Instance.changemissionidlebykill(characterget.Name);
            Award.Instance.awardexp(characterget.Dengji, 0, CharacterPanel.Instance.Ternalwudao);
            GameObject corpse = Instantiate(shiti);
            corpse.transform.SetParent(transform.parent);
            corpse.transform.localPosition = Vector3.zero;
            corpse.name = characterget.Name + "的尸体";
            corpse.GetComponentInChildren<Text>().text = corpse.name;
            // Luck (福运) is the equipment chance; the loot chance grows with the level.
            corpse.GetComponent<Monstershiti>().CropseneedDo(characterget.Name, CharacterPanel.Instance.Ternalfuyun, characterget.Dengji * 10, characterget.Dengji, gameObject.name, characterget);
            // The buttons shown for this character go with it.
            if (Player.Instance.Objectget == gameObject)
            {
                foreach (Transform tf in GameObject.Find("场景物体操作模块").transform)
                {
                    Destroy(tf.gameObject);
                }
                Player.Instance.Objectget = null;
            }
            Destroy(gameObject);
        }
    }

    void stopplayer()
    {
        Player.Instance.state = Player.zhuantaiputong.idle;
        Player.Instance.attacking = false;
        Player.Instance.iscompeting = false;
        Player.Instance.Attackobject = null;
    }

    /// <summary>
    /// One blow, told in the story log; returns the damage, 0 on a miss. 精准 against 灵动 decides
    /// the hit (精准 0 never hits, BaiKe.debuff <失明>), 力道 against 护体 the damage (at least 1),
    /// 格挡 may halve it, and 狂暴 may double it: 3% and one more for every 10 狂暴, at most 25%
    /// (BaiKe.baojilv).
    /// </summary>
    public static int attackonce(string attacker, string defender, int jingli, int jingzhun, int kuangbao, int lingdong, int huti, int gedang, string color)
    {
        if (Random.Range(0, 2 * jingzhun + lingdong) >= 2 * jingzhun)
        {
            clickmanager.Instance.talkfunction(string.Format("{0}的攻击被{1}躲开了。", attacker, defender), color);
            return 0;
        }
        int shanghai = 0;
        if (jingli + huti > 0)
        {
            shanghai = 2 * jingli * jingli / (jingli + huti);
        }
        string content = string.Format("{0}击中了{1}", attacker, defender);
        if (Random.Range(0, jingli + gedang) < gedang / 2)
        {
            shanghai = shanghai / 2;
            content = string.Format("{1}格挡住了{0}的攻击", attacker, defender);
        }
        int baoji = 3 + kuangbao / 10;
        if (baoji > 25)
        {
            baoji = 25;
        }
        if (Random.Range(0, 100) < baoji)
        {
            shanghai = shanghai * 2;
            content = "暴击！" + content;
        }
        if (shanghai < 1)
        {
            shanghai = 1;
        }
        clickmanager.Instance.talkfunction(string.Format("{0}，造成{1}点伤害。", content, shanghai), color);
        return shanghai;
    }

    /// <summary>
    /// People go by the realms of cultivation; beasts and spirits by their rank, one for each realm.
    /// </summary>
    public string returnjingjiebytype(AI.AItype type, AI ai)
    {
        switch (type)
        {
            case AI.AItype.beastmonster:
                return (ai.Thejingjie + 1) + "阶妖兽";
            case AI.AItype.perimonster:
                return (ai.Thejingjie + 1) + "阶妖灵";
            default:
                return CharacterPanel.Instance.translationjingjie((Player.Jingjie)ai.Thejingjie);
        }
    }

    //事件处理：

    /// <summary>
    /// Selects this character and puts its buttons in the operation panel, each AIButton given this
    /// character first. 攻击 is offered only to characters whose row can be attacked.
    /// </summary>
    public void ontouch()
    {
        foreach (Transform tf in GameObject.Find("场景物体操作模块").transform)
        {
            Destroy(tf.gameObject);
        }
        Player.Instance.Objectget = gameObject;
        if (characterget.Cansetaproray == 1)
        {
            AIButton gongji = setaibutton("攻击");
            gongji.GetComponent<Button>().onClick.AddListener(() => gongji.startattack());
        }
        AIButton qiecuo = setaibutton("切磋");
        qiecuo.GetComponent<Button>().onClick.AddListener(() => qiecuo.starttryattack());
        AIButton chakan = setaibutton("查看");
        chakan.GetComponent<Button>().onClick.AddListener(() => chakan.showobjectinformation());
        AIButton hudong = setaibutton("互动");
        hudong.GetComponent<Button>().onClick.AddListener(() => hudong.hudong());
    }

    AIButton setaibutton(string text)
    {
        GameObject newbutton = Instantiate(AIbutton);
        newbutton.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
        newbutton.transform.localPosition = Vector3.zero;
        newbutton.GetComponentInChildren<Text>().text = text;
        AIButton aibutton = newbutton.GetComponent<AIButton>();
        aibutton.getmonster(this);
        return aibutton;
    }
}
