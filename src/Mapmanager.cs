/*
 * Moves the player into and out of instanced maps. tomap charges one stamina point, spawns the
 * chosen map prefab under position, adds a leave button, records where the player stood and which
 * place object clickmanager held, then teleports the player to a fixed spot. leftfunction reverses
 * this by restoring the position and the place, while dieleftmap removes the map and button and
 * passes the saved position to Player instead of moving the player. The fields map, leftbutton,
 * beforeposition and beforegameobject carry state from entry to exit, so one map is tracked at a
 * time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class Mapmanager : MonoBehaviour
{
    public static Mapmanager _instance;
    public static Mapmanager Instance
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
    public GameObject position;
    public GameObject operationbutton;
    private GameObject map;
    private GameObject beforegameobject;
    private Vector3 beforeposition = Vector3.zero;
    private GameObject leftbutton;
    //传送到map
    public void tomap(string mapname)
    {
        // A map already under position is kept and no second one is entered. Stamina is deducted
        // before the map is made, so a failed entry with zero stamina costs nothing.
        if (position.transform.childCount > 0)
        {
            return;
        }
        if(reducetili()==true)
        {
            Player.Instance.isinfuben = true;

            // The leave button is created before the map is chosen, and its listener calls
            // leftfunction, which destroys this same button.
            leftbutton = Instantiate(operationbutton);
            leftbutton.transform.SetParent(GameObject.Find("可用操作模块").transform);
            leftbutton.transform.localPosition = Vector3.zero;
            leftbutton.GetComponentInChildren<Text>().text = "离开";
            leftbutton.GetComponent<Button>().onClick.AddListener(() =>
            {
                leftfunction();
            });
            // mapname must be one of these eight labels, each mapping to a maplist index from 0 to
            // 7 and a starting place. Any other name leaves map unassigned by this call before it
            // is used below.
            switch (mapname)
            {
                case "黄泥洞":
                    map = Instantiate(maplist[0]);
                    clickmanager.Instance.movetoavirtalplace("黄泥洞口");
                    break;
                case "牛宅内门":
                    map = Instantiate(maplist[1]);
                    clickmanager.Instance.movetoavirtalplace("牛宅前厅");
                    break;
                case "噬金鼠洞":
                    map = Instantiate(maplist[2]);
                    clickmanager.Instance.movetoavirtalplace("噬金鼠洞口");
                    break;
                case "青色藤蔓":
                    map = Instantiate(maplist[3]);
                    clickmanager.Instance.movetoavirtalplace("青色藤蔓尖端");
                    break;
                case "水旋涡":
                    map = Instantiate(maplist[4]);
                    clickmanager.Instance.movetoavirtalplace("水旋中心");
                    break;
                case "泥窝":
                    map = Instantiate(maplist[5]);
                    clickmanager.Instance.movetoavirtalplace("泥洞穴");
                    break;
                case "骸骨堆":
                    map = Instantiate(maplist[6]);
                    clickmanager.Instance.movetoavirtalplace("白骨路");
                    break;
                case "剑冢":
                    map = Instantiate(maplist[7]);
                    clickmanager.Instance.movetoavirtalplace("藏剑路");

                    break;

            }
            map.transform.SetParent(position.transform);
            // Saved before the teleport below, so leftfunction can put the player back where they
            // entered from.
            beforeposition = Player.Instance.transform.position;
            map.transform.localPosition = Vector3.zero;

            Player.Instance.transform.position = new Vector3(-18, -9, -0.2f);



            // Read after movetoavirtalplace has run in the switch; leftfunction later passes this
            // object back to movetoaplace.
            beforegameobject = clickmanager.Instance.beforegetanyting;
        }
        else
        {
            clickmanager.Instance.talkfunction("你的体力已经为零，没有办法前去地图。", "red");
        }
    }
    //减少人物体战力1
    private bool reducetili()
    {
        // Example: currentili 1 passes the check, drops to 0 and returns true; the next call
        // returns false and leaves it at 0.
        if (Player.Instance.currentili > 0)
        {
            clickmanager.Instance.talkfunction("你扣除了<color=yellow>1</color>点体力。", "green");
            Player.Instance.currentili--;

            return true;
        }
        return false;
    }
    public void leftfunction()
    {
        Player.Instance.isinfuben = false;
        Player.Instance.transform.position = beforeposition;
      

        // Destroy takes effect at the end of the frame, so position still holds the map as a child
        // until then, and a tomap call in the same frame would return early.
        Destroy(map);
        Destroy(leftbutton);
        clickmanager.Instance.movetoaplace(beforegameobject);




    }
    /// <summary>
    /// Unlike leftfunction, this neither moves the player nor calls movetoaplace; the saved entry
    /// position goes to Player.beforeposition instead.
    /// </summary>
    public void dieleftmap()
    {
        Player.Instance.isinfuben = false;
        Destroy(map);
        Destroy(leftbutton);
        clickmanager.Instance.talkfunction("你因为在副本中死亡，丧失了地图中的进度,副本被重置。", "red");
        Player.Instance.beforeposition = beforeposition;




    }
    public void showdescrible(string fubenname)
    {

        // Names without a case print nothing. 泥窝 and 骸骨堆 have map cases in tomap but no
        // description here, and 神鬼佛像 has a description but no map case.
        switch (fubenname)
        {
            case "黄泥洞":
                clickmanager.Instance.talkfunction("泥巴沟里的黄泥洞，相传黄泥大王藏身于此。洞里满是淤泥，如果没有一点保护措施，恐怕没有办法穿过淤泥。", "yellow");
                break;
            case "噬金鼠洞":
                clickmanager.Instance.talkfunction("废弃矿场的噬金鼠洞穴。噬金鼠的老巢，相传噬金鼠王藏身于此。洞里九曲十八弯，寻常人进入恐怕会迷昏了头脑，找不到出路，需要万分小心才是。", "yellow");
                break;
            case "青色藤蔓":
                clickmanager.Instance.talkfunction("荒野之中一根通天藤蔓，直达妖树的顶端，相传是枯藤老妖的藏身所在。妖树高达百丈，如果身法不出众，不要爬上这藤蔓冒险。", "yellow");
                break;
            case "水旋涡":
                clickmanager.Instance.talkfunction("青河溪里的诡异水旋涡，乃是此地的青溪水灵在作怪。青溪水灵实力深不可测，不要贸然前往，葬送了性命。", "yellow");
                break;
            case "牛宅内门":
                clickmanager.Instance.talkfunction("云外村牛财主家的内门，进入牛财主家的宅院。牛财主平日里欺男霸女，养了一群打手，自身实力也不容小觑。", "yellow");
                break;
            case "剑冢":
                clickmanager.Instance.talkfunction("进入藏剑阵，与外面不同，此地阴气重重，阵阵阴风直扑面门，阳光也难穿破阵阵的瘴气，天色阴暗。地面黑色夹杂着残破古剑，长久岁月作用之下，古剑生锈风吹雨淋暗红色铁锈便也渗入此地泥土之中。", "yellow");
                break;
            case "神鬼佛像":
                clickmanager.Instance.talkfunction("这一佛像却不似平常一般慈眉善目，却倒是面目狰狞，看的人暗暗心惊，你将手轻轻摩挲佛像表面，发现有一丝晃动。", "yellow");
                break;

        }
    }
}
