using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player: state, realm and layer, stats, money and the clocks of BaiKe. The singleton is the
/// component on the object named (and tagged) "Player".
/// </summary>
public class Player : MonoBehaviour
{
    private static Player _instance;

    public static Player Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.Find("Player").GetComponent<Player>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// What the player is busy with; idle is the state Statemanager labels 空闲.
    /// </summary>
    public enum zhuantaiputong
    {
        idle,
        wakuang,
        diaoyu,
        caiyao,
        zhangdou,
        tuna,
        liaoshang,
        dagong,
        xiulian,
        advantrue,
        hunt,
        tuposkill,
        lianhua,
        die,
        dantian,
        shengji,
        xishou,
        lingwu,
        qiecuo,
        ganwu,
    }

    /// <summary>
    /// The realms in the order of CharacterPanel.translationjingjie. Operation.judgeifcanxishou
    /// compares them with >=, so the order matters.
    /// </summary>
    public enum Jingjie
    {
        Fanren,
        Lianti,
        Lianqi,
        Zhuji,
        Jingdang,
        Yuanying,
        Huasheng,
        Dongxu,
        Dujie,
        Dacheng,
    }

    public zhuantaiputong state = zhuantaiputong.idle;
    public Jingjie myjingjie = Jingjie.Fanren;
    /// <summary>
    /// Realm times ten plus the layer (0 to 9), as InventoryManager.huodejingjie sets it.
    /// </summary>
    public int duan = 0;
    //当前层的境界值，到shengjifc(duan)升一层
    public int currentjinjiezhi = 0;
    /// <summary>
    /// 1 while the layers can rise; 0 once the tenth layer is reached (停滞), until a realm break.
    /// </summary>
    public int iscanshengji = 1;

    public string Playername = string.Empty;
    public string xingbie = "男";
    public int age = 16;
    public int nian = 0;
    public int dengji = 1;
    public int yanzhi = 0;

    // Under the 300 qi and blood that BaiKe.jingjie asks for 炼体, which a 心法 makes up.
    public int maxhp = 250;
    public int currenthp = 250;
    public int maxneiyuan = 250;
    public int currentneiyuan = 250;
    public float attackpeed = 3f;

    public int basicQili;
    public int basicLingdong;
    public int basicDongcha;
    public int basicHuti;
    public int basicGedang;
    public int basicKuangbao;
    public int basicfuyun;
    public int basiccaiyuan;
    public int basicmingwu;
    public int basicwudao;

    public int coinAmount = 0;
    //灵气
    public int lingyuan = 0;
    //实战历练
    public int shizhanglilian = 0;
    //体力
    public int basictili = 5;
    public int currentili = 5;
    //药效
    public int basicdanyaorongliang = 10;
    public int currentdanyaoronglang = 10;
    //1可以献祭，献祭后为0，一个月后恢复
    public int canxianji = 1;

    /// <summary>
    /// Game-time clocks in seconds (Time.deltaTime in Update); they are saved with the player.
    /// </summary>
    public float tilitime = 0;
    public float yaoxiaotime = 0;
    public float xianjitime = 0;

    //状态列表，如<濒死>
    public List<string> idlelist = new List<string>();
    public bool attacking = false;
    public bool iscompeting = false;
    public bool isinfuben = false;

    //点中的物品，场景物体和攻击对象
    public GameObject Itemget;
    public GameObject Objectget;
    public GameObject Attackobject;

    public Vector3 currentpositon;
    //传送法阵送回的位置
    public Vector3 beforeposition;
    public string currenttime = string.Empty;

    public Text characteridletext;
    //茅屋的地图格子
    public GameObject maowu;

    public int CoinAmount
    {
        get
        {
            return coinAmount;
        }
        set
        {
            coinAmount = value;
            GameObject.Find("moneypart").GetComponentInChildren<Text>().text = coinAmount.ToString();
        }
    }

    void Awake()
    {
        // The player starts on the tile where the scene puts it.
        currentpositon = transform.position;
    }

    /// <summary>
    /// BaiKe's clocks on game time: one stamina point every 30 minutes and one point of potion
    /// tolerance every 30 minutes while below their maximum, and the offering again a month (30
    /// days) after the last one.
    /// </summary>
    void Update()
    {
        if (currentili < basictili)
        {
            tilitime += Time.deltaTime;
            if (tilitime >= 1800)
            {
                tilitime = 0;
                currentili++;
            }
        }
        if (currentdanyaoronglang < basicdanyaorongliang)
        {
            yaoxiaotime += Time.deltaTime;
            if (yaoxiaotime >= 1800)
            {
                yaoxiaotime = 0;
                currentdanyaoronglang++;
            }
        }
        if (canxianji == 0)
        {
            xianjitime += Time.deltaTime;
            if (xianjitime >= 2592000)
            {
                xianjitime = 0;
                canxianji = 1;
            }
        }
    }

    /// <summary>
    /// The layer within the realm, 0 to 9; 9 is the tenth layer.
    /// </summary>
    public int allduannumber(int duan)
    {
        return duan % 10;
    }

    public string showduan(int duan)
    {
        string[] cengshu = new string[] { "一层", "二层", "三层", "四层", "五层", "六层", "七层", "八层", "九层", "十层" };
        return cengshu[allduannumber(duan)];
    }

    /// <summary>
    /// The realm value that a layer needs to rise: 20 for the first layer of 凡人, 20 more for
    /// every layer after it.
    /// </summary>
    public int shengjifc(int duan)
    {
        return 20 * (duan + 1);
    }

    //吸收，领悟，突破技能成功时增加境界值
    public void randomjinjiezhi()
    {
        addjinjiezhi(Random.Range(10, 31));
    }

    //感悟时增加境界值
    public void randomjingjiezhi1()
    {
        addjinjiezhi(Random.Range(1, 11));
    }

    /// <summary>
    /// Adds realm value; a full layer rises one layer and starts again from 0. At the tenth layer
    /// the layers stop (停滞) until Award.awardjingjietupo breaks into the next realm.
    /// </summary>
    void addjinjiezhi(int number)
    {
        if (iscanshengji == 0 || allduannumber(duan) == 9)
        {
            iscanshengji = 0;
            clickmanager.Instance.talkfunction("你的境界已经停滞，需要突破到下一个境界。", "red");
            return;
        }
        currentjinjiezhi += number;
        clickmanager.Instance.talkfunction(string.Format("你的境界值增加了<color=yellow>{0}</color>。", number), "green");
        if (currentjinjiezhi >= shengjifc(duan))
        {
            currentjinjiezhi = 0;
            duan++;
            clickmanager.Instance.talkfunction("你的境界提升到了" + CharacterPanel.Instance.translationjingjie(myjingjie) + showduan(duan) + "。", "yellow");
            if (allduannumber(duan) == 9)
            {
                iscanshengji = 0;
                clickmanager.Instance.talkfunction("你的境界已经停滞，需要突破到下一个境界。", "red");
            }
        }
    }

    /// <summary>
    /// The realm-break conditions of BaiKe.jingjie: the tenth layer, the realm's values, then a
    /// full dantian that fits the realm (linggenpanel.returndantian, which tells what is wrong).
    /// 金丹 and beyond are not open.
    /// </summary>
    public bool cantupo()
    {
        CharacterPanel panel = CharacterPanel.Instance;
        if (allduannumber(duan) != 9)
        {
            clickmanager.Instance.talkfunction("你的境界还没有到达第十层，无法突破。", "red");
            return false;
        }
        bool isok = false;
        string need = string.Empty;
        switch (myjingjie)
        {
            case Jingjie.Fanren:
                isok = panel.TernalHp >= 300 && lingyuan >= 500;
                need = "突破炼体需要气血值到达300，残留灵气500点。";
                break;
            case Jingjie.Lianti:
                isok = allshuxing(100) && panel.TernalMp >= 500 && lingyuan >= 2000;
                need = "突破炼气需要全属性到达100，内元值到达500，残留灵气2000点。";
                break;
            case Jingjie.Lianqi:
                isok = allshuxing(200) && panel.TernalHp > 1000 && panel.TernalMp > 1000 && lianhualinggen() >= 3 && lingyuan >= 10000;
                need = "突破筑基需要气血内元都超过1000，全属性到达200，炼化三根灵根，残留灵气10000点。";
                break;
            default:
                clickmanager.Instance.talkfunction("你的境界已经到达了天道的限制，目前无法突破。", "red");
                return false;
        }
        if (!isok)
        {
            clickmanager.Instance.talkfunction(need, "red");
            return false;
        }
        return linggenpanel.Instance.returndantian();
    }

    //六项战斗属性都到达number
    bool allshuxing(int number)
    {
        CharacterPanel panel = CharacterPanel.Instance;
        return panel.TernalJingli >= number && panel.TernalLingdong >= number && panel.TernalJingzhun >= number
            && panel.TernalHuti >= number && panel.TernalGedang >= number && panel.TernalKuangbao >= number;
    }

    /// <summary>
    /// Roots in the root panel that were refined at least once (past their first year); the
    /// dantian's Qi root does not count.
    /// </summary>
    int lianhualinggen()
    {
        int number = 0;
        foreach (Slot slot in linggenpanel.Instance.slotList)
        {
            if (slot.transform.childCount > 0)
            {
                linggen root = slot.transform.GetChild(0).GetComponent<ItemUI>().Item as linggen;
                if (root != null && root.Leixing != linggen.linggenleixing.Qi && root.Currentnianfeng > 1)
                {
                    number++;
                }
            }
        }
        return number;
    }

    /// <summary>
    /// The thunder tribulation after a failed break: one time in ten a bolt takes a tenth of the
    /// greatest qi and blood, and it can kill.
    /// </summary>
    public void judgementleijie()
    {
        if (Random.Range(1, 11) == 1)
        {
            int shanghai = (int)(0.1f * CharacterPanel.Instance.TernalHp);
            currenthp -= shanghai;
            clickmanager.Instance.talkfunction(string.Format("你冲击境界引来天劫，一道天雷劈在你身上，气血减少了<color=red>{0}</color>。", shanghai), "red");
            if (currenthp <= 0)
            {
                judgedile();
            }
        }
    }

    //传送法阵：回到之前的位置
    public void moveposition()
    {
        clickmanager.Instance.simulationmove(beforeposition);
    }

    //传送法阵：去茅屋
    public void movetomaowu()
    {
        clickmanager.Instance.movetoaplace(maowu);
    }

    /// <summary>
    /// The data row of the character last chosen through AIButton.getmonster.
    /// </summary>
    public AI monstergetdata;

    /// <summary>
    /// The player's blow on the target in Attackobject, with the Ternal* stats of CharacterPanel
    /// against the target's row.
    /// </summary>
    public void IfIclickforplayer()
    {
        CharacterUI other = Attackobject.GetComponent<CharacterUI>();
        int shanghai = CharacterUI.attackonce("你", other.characterget.Name, CharacterPanel.Instance.TernalJingli, CharacterPanel.Instance.TernalJingzhun, CharacterPanel.Instance.TernalKuangbao,
            other.characterget.Lingdong, other.characterget.Huti, other.characterget.Gedang, "white");
        other.currenthp -= shanghai;
    }

    /// <summary>
    /// The target's blow on the player, unless the player's blow has already brought it down.
    /// </summary>
    public void IfIclickforohter()
    {
        CharacterUI other = Attackobject.GetComponent<CharacterUI>();
        if (other.currenthp > 0)
        {
            other.attackplayer();
        }
    }

    /// <summary>
    /// A move while busy is a flight only in a fight, and only with a 身法 equipped (BaiKe.gongfa);
    /// the fight then ends here, and the characters stop striking once they see the player idle.
    /// </summary>
    public bool judgementistaopao()
    {
        if (state == zhuantaiputong.zhangdou && Skillpanel.Instance.canqinggong)
        {
            state = zhuantaiputong.idle;
            attacking = false;
            Attackobject = null;
            clickmanager.Instance.talkfunction("你施展身法，从战斗中脱身而去。", "yellow");
            return true;
        }
        return false;
    }

    /// <summary>
    /// Hp at zero or below is death.
    /// </summary>
    public void judgedile()
    {
        if (currenthp <= 0)
        {
            currenthp = 0;
            state = zhuantaiputong.die;
            clickmanager.Instance.talkfunction("你气血耗尽，倒在了地上。", "red");
            ifstateisdie();
        }
    }

    /// <summary>
    /// A dead player leaves the fight and any dungeon, and wakes <濒死> in the void, where 虚空灵魂
    /// revives him (Award.recoverformbinsi) and the 传送法阵 leads back to beforeposition: the place
    /// he fell, or outside the dungeon he died in.
    /// </summary>
    public void ifstateisdie()
    {
        if (state == zhuantaiputong.die)
        {
            attacking = false;
            iscompeting = false;
            Attackobject = null;
            if (idlelist.Find(a => a == "<濒死>") == null)
            {
                idlelist.Add("<濒死>");
            }
            if (isinfuben)
            {
                Mapmanager.Instance.dieleftmap();
            }
            else
            {
                beforeposition = currentpositon;
            }
            clickmanager.Instance.talkfunction("你的魂魄飘飘荡荡，坠入了虚空界。", "grey");
            clickmanager.Instance.simulationmove(new Vector3(-18f, 8f, -0.2f));
            state = zhuantaiputong.idle;
        }
    }

    /// <summary>
    /// Two things are on the same map when they hang under the same parent.
    /// </summary>
    public bool judgementisatsamemap(GameObject a, GameObject b)
    {
        if (a == null || b == null)
        {
            return false;
        }
        return a.transform.parent == b.transform.parent;
    }
}
