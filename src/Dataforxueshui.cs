/*
 * Runs a fight against a water spirit guarded by four pillars, through a singleton set in Awake.
 * Each destroyed pillar hurts the player, and when the count reaches zero the spirit's health is
 * set to 1000. setshiti spawns 1 to 3 copies of a prefab into a scene object found by name.
 */
using UnityEngine;
using UnityEngine.UI;

public class Dataforxueshui : MonoBehaviour
{
    public static Dataforxueshui _instance;

    public static Dataforxueshui Instance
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
    public GameObject shiti;
    public GameObject wangzuo;
    public CharacterUI shuiling;
    private int zhuzi = 4;

    public void destroyzhuzi(GameObject zhuziget)
    {
        // Turns the remaining count into the pillar's ordinal: with 4 left it prints 1, and with 1
        // left it prints 4.
        int henijiance = 4 - zhuzi + 1;
        clickmanager.Instance.talkfunction("你打破了第"+henijiance+ "根柱子。","red");
        zhuzi--;
        int shanghai = Random.Range(100, 400);
        Player.Instance.currenthp = Player.Instance.currenthp - shanghai;
        // Only a negative result kills; health of exactly zero takes the survival message branch.
        if (Player.Instance.currenthp < 0)
        {
            Player.Instance.currenthp = 0;
            Player.Instance.state = Player.zhuantaiputong.die;
            clickmanager.Instance.talkfunction("你被血水神柱击中，当场死亡。","red");
            Player.Instance.ifstateisdie();
        }
        else
        {
            clickmanager.Instance.talkfunction("你被血水神柱击中，失去"+shanghai+"点气血。","red");
        }

        Destroy(zhuziget);
        if (zhuzi == 0)
        {
            shuiling.uimaxhp = 1000;
            shuiling.currenthp = 1000;
            clickmanager.Instance.talkfunction("失去了血水神柱的支撑，青溪水灵的力量被削弱了。","yellow");
        }
    }
    public void setshiti()
    {
        int number = Random.Range(1, 4);
        for(int i = 0; i < number; i++)
        {
            GameObject ref_object = GameObject.Instantiate(shiti);
            ref_object.transform.SetParent(GameObject.Find("场景物体模块").transform);
            ref_object.transform.localPosition = Vector3.zero;
        }

    }
}
