/*
 * Handles one area's map actions through a singleton set in Awake: breaking statue buttons,
 * spawning a boss, and sliding between four locations. maplist is indexed directly, so slots 0 to
 * 4 must be assigned, and the boss goes into slot 4.
 */
using UnityEngine;
using UnityEngine.UI;

public class Dataformap : MonoBehaviour
{
    public static Dataformap _instance;

    public static Dataformap Instance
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


    /// <summary>
    /// Counts only up to one. The first break sets it to 1, and since it is never raised again,
    /// each later break spawns another boss copy.
    /// </summary>
    int iskillshadow = 0;
    public GameObject[] maplist;
    public GameObject shuyaoboss;



    public void setshuyaoboss(GameObject button)
    {
        if (iskillshadow == 0)
        {
            //第一次摔
            iskillshadow++;
            clickmanager.Instance.talkfunction("你打碎了一个妖树雕像，一股妖气尖叫着飞了出去。","green");
        }
        else
        {
            this.reproducemonster(this.shuyaoboss, this.maplist[4]);
            clickmanager.Instance.talkfunction("你打碎了又一个妖树雕像，妖树忽然震动起来，似乎树顶发生了什么。", "green");
        }
        // The button is destroyed in both branches, so each statue can be broken only once.
        Destroy(button);
    }

    public void reproducemonster(GameObject monsterget, GameObject map) //生成信息版
    {
        //读取物体的相信信息。
        GameObject ref_object = GameObject.Instantiate(monsterget);
        ref_object.transform.SetParent(map.transform);
        ref_object.transform.localPosition = Vector3.zero;
        // Copying the prefab name drops Unity's "(Clone)" suffix. The child Text then shows that
        // name, so the prefab needs a Text in its hierarchy.
        ref_object.name = monsterget.name;
        ref_object.GetComponentInChildren<Text>().text = monsterget.name;
    }
    public void movetootherplace()
    {
        if (CharacterPanel.Instance.TernalLingdong >= 100)
        {
            // Unity's Vector3 == compares approximately, so the player must stand on one of these
            // four points to move. Any other position does nothing.
            if (Player.Instance.transform.position == new Vector3(-19f, -10f, -0.2f))
            {
                clickmanager.Instance.movetoaplace(this.maplist[0]);

            }
            else if (Player.Instance.transform.position == new Vector3(-17f, -10f, -0.2f))
            {
                clickmanager.Instance.movetoaplace(this.maplist[1]);

            }
            else if (Player.Instance.transform.position == new Vector3(-19f, -12f, -0.2f))
            {
                clickmanager.Instance.movetoaplace(this.maplist[2]);

            }
            else if (Player.Instance.transform.position == new Vector3(-17f, -12f, -0.2f))
            {
                clickmanager.Instance.movetoaplace(this.maplist[3]);

            }
        }
        else
        {
            clickmanager.Instance.talkfunction("你的身法太低了，没有办法滑过去。", "red");
        }
    }


}
