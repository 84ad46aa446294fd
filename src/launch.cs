/*
 * Handles character creation in two steps. randomall rolls innate and combat attributes and shows
 * them. originshuxing then validates the typed name and copies the name and rolls into the Player
 * singleton, then posts the opening story lines. Start sets the static instance and finds the name
 * field, so Instance is null until Start has run. The ishaveoriginshuxing flag links the steps:
 * confirmation is refused until a roll has happened.
 */
using UnityEngine;
using UnityEngine.UI;

public class launch : MonoBehaviour {

    public static launch _instance;
    public Text zhandoutext;
    public Text xiantiantext;
    public Text playersname;
    public Text playershowname;
    //判定属性是否被随机
    private bool ishaveoriginshuxing;
    /// <summary>
    /// Combat rolls; once a roll is accepted, the six always sum to 70.
    /// </summary>
    private int qili, lingdong, dongcha, kuangbao, huti, gedang;
    /// <summary>
    /// Innate rolls; the four always sum to 15.
    /// </summary>
    private int fuyun, caiyuan, wudao, mingwu;

    public static launch Instance
    {
        get
        {
            return _instance;
        }
    }


    private void Start()
    {
        _instance = this;
        playersname = GameObject.Find("Setname").GetComponent<Text>();
        ishaveoriginshuxing = false;
        
    }
    //随机战斗属性
    void randomzhandoushuxing() {
        // Rerolls until gedang is at least 10. Each roll is 10 to 14, since the integer Range
        // excludes its maximum, so gedang lands between 10 and 20. For example, rolls 12, 11, 14,
        // 10 and 13 sum to 60 and leave gedang at 10.
        while (true)
        {
            qili = Random.Range(10, 15);
            lingdong = Random.Range(10, 15);
            dongcha = Random.Range(10, 15);
            kuangbao = Random.Range(10, 15);
            huti = Random.Range(10, 15);
            gedang = 70 - qili - lingdong - dongcha - kuangbao - huti;
            if (gedang >= 10)
            {
                zhandoutext.text = string.Format("气力:{0}    灵动:{1}    洞察:{2}\n\n狂暴:{3}    护体:{4}    格挡:{5}", qili, lingdong, dongcha, kuangbao, huti, gedang);
                break;
            }
        }
    }
    //随机先天属性
    void randomxiantianshuxing()
    {
        fuyun = Random.Range(2, 6);
        caiyuan = Random.Range(2, 6);
        wudao = Random.Range(2, 6);
        // Three rolls of 2 to 5 sum to 6 to 15, so mingwu ranges from 0 to 9; rolls of 5, 5 and 5
        // leave it at 0.
        mingwu = 15 - fuyun - caiyuan - wudao;
        xiantiantext.text= string.Format("福运:{0}    财缘:{1}\n\n武道:{2}    明悟:{3}", fuyun, caiyuan, wudao, mingwu);
        // The flag is set only here; randomall always runs this together with the combat roll.
        ishaveoriginshuxing = true;
    }

    public void randomall() {
        randomxiantianshuxing();
        randomzhandoushuxing();
    }

    public bool originshuxing()
    {
        bool temp=false;
        // The checks run in order: empty name, then a name over 5 characters, then a missing roll.
        // The first failure shows a tip and returns false, and nothing is written to Player.
        if (playersname.text == string.Empty)
        {
            InventoryManager.Instance.tiptalk("请写下尊姓大名！");
        }
        else if (playersname.text.Length > 5)
        {
            InventoryManager.Instance.tiptalk("名字不规范。");
        }
        else if (!ishaveoriginshuxing)
        {
            InventoryManager.Instance.tiptalk("请随机属性！");
        }
        else
        {
            Player.Instance.Playername = playersname.text;
            playershowname.text = playersname.text;
            Player.Instance.basicQili = qili;
            Player.Instance.basicLingdong = lingdong;
            Player.Instance.basicDongcha = dongcha;
            Player.Instance.basicKuangbao = kuangbao;
            Player.Instance.basicHuti = huti;
            Player.Instance.basicGedang = gedang;
            Player.Instance.basicfuyun = fuyun;
            Player.Instance.basiccaiyuan = caiyuan;
            Player.Instance.basicwudao = wudao;
            Player.Instance.basicmingwu = mingwu;
            temp = true;
            clickmanager.Instance.talkfunction("你神魂刺痛，忽然浑身战栗，从一处偏僻的野外醒过来，身上一丝不挂，再看向四周景色，不免陷入无尽茫然之中。", "green");
            clickmanager.Instance.talkfunction("你看到南方似乎有一处破茅屋有袅袅炊烟。", "yellow");
        }
        return temp;
    }
}
