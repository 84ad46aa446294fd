using UnityEngine;

/// <summary>
/// Scene singleton for the coin-fed statue.
/// </summary>
public class Dataforshijingshu : MonoBehaviour
{
    public static Dataforshijingshu _instance;

    public static Dataforshijingshu Instance
    {
        get
        {
            return _instance;
        }
    }

    private void Awake()
    {
        _instance = this;
    }
    public GameObject[] maplist;
    private int geiqiantime = 3;


    /// <summary>
    /// The statue pays out at most three times. Each payment takes one coin, refused with none
    /// left, then calls awardshuxing with a value in 1..5 and one in 5..9, since Range on ints
    /// excludes the upper bound.
    /// </summary>
    public void givemoneytome()
    {
        if (geiqiantime != 0 && Player.Instance.CoinAmount < 1)
        {
            clickmanager.Instance.talkfunction("你的碎灵石不够。", "red");
        }
        else if (geiqiantime != 0)
        {
            Player.Instance.CoinAmount -= 1;
            
            clickmanager.Instance.talkfunction("你往雕像上砸了一块钱。", "green");
            int aiwu = Random.Range(1, 6);
            int aiceng = Random.Range(5, 10);
            clickmanager.Instance.talkfunction("大风起兮嘿嘿一笑。", "yellow");
            Award.Instance.awardshuxing(aiwu, aiceng);
            geiqiantime--;
        }
        else
        {
            clickmanager.Instance.talkfunction("这个雕像已经不能起作用了。", "red");
        }
        
    }

    public void movetootherplace()
    {
        // Picks any entry of maplist; an empty array throws an index error.
        int mapnumber = Random.Range(0, this.maplist.Length);
        clickmanager.Instance.movetoaplace(this.maplist[mapnumber]);
    }
}
