/*
 * When the player touches a scene object, this component writes a line naming the object, empties
 * the shared action panel "场景物体操作模块", and fills that panel with one or two buttons chosen by the
 * object's name. The name is copied from the GameObject in Start, and ontouch compares it against
 * a fixed chain of string literals. Each matching branch clones the iteminmap prefab, parents the
 * clone to the panel, sets its label and attaches a click listener. That listener forwards to a
 * singleton (Operation, Controlpanel, Mapmanager, Player or one of the Datafor… classes) or to a
 * GetfromChest component on this same object. A name that matches no literal still gets the
 * message and the cleared panel, but no buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

public class MapitemUI : MonoBehaviour
{
    /// <summary>
    /// Prefab cloned for every action button. The code requires a Text on the clone itself or on
    /// one of its children, and a Button on the clone's root, because each branch fetches both
    /// right after instantiating and uses them without a null check.
    /// </summary>
    public GameObject iteminmap;
    /// <summary>
    /// Copy of gameObject.name taken by findthisinlist. Renaming the object later has no effect
    /// until findthisinlist runs again. The branches use string ==, an exact, case-sensitive
    /// ordinal match, so a name with extra characters matches nothing. For example, Unity's default
    /// "(Clone)" suffix turns "箱子" into "箱子(Clone)", which matches no branch.
    /// </summary>
    private string thisitemname;
    // Start is called before the first frame update
    void Start()
    {
        // The name must be cached before ontouch runs. If ontouch were called before Start,
        // thisitemname would be null. Concatenating null gives the bare message "你盯着看。", and no
        // branch would match.
        findthisinlist();
    }

    /// <summary>
    /// Every call rebuilds the panel from scratch: record the selection, print the message, destroy
    /// the old buttons, then create the new ones. Because of that order, a second touch replaces
    /// the first object's buttons instead of adding to them.
    /// </summary>
    public void ontouch()
    {
        // This runs before the name is checked, so Player.Instance.Objectget points at this object
        // even when the name matches no branch and no button is made.
        Player.Instance.Objectget = gameObject;
        // The name is put into a fixed sentence. For example, "菜地" produces "你盯着菜地看。".
        clickmanager.Instance.talkfunction("你盯着" + thisitemname + "看。");
        //销毁所有已有的可操作按钮。
        foreach (Transform buttontodes in GameObject.Find("场景物体操作模块").transform)
        {
            // Unity's Destroy takes effect at the end of the frame. So the loop can walk the
            // panel's children without the collection shrinking under it. For the rest of this
            // frame, the old buttons still sit in the panel next to the new ones.
            GameObject.Destroy(buttontodes.gameObject);
        }
  
            //实例化矿洞按钮。
        if (thisitemname == "露天矿坑")
        {
            // This is the pattern every branch repeats. Clone the prefab, then parent it with
            // SetParent's default of keeping the world position. Then reset localPosition to zero
            // so the button sits at the panel's local origin. The panel is found again by name for
            // each button, so it must exist and keep that exact name.
            GameObject newiteminmap = Instantiate(iteminmap);
            newiteminmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            newiteminmap.transform.localPosition = Vector3.zero;
            //修改Text。
            newiteminmap.GetComponentInChildren<Text>().text = "采矿";
            //添加操作。
            newiteminmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                // This delegate only runs when the button is clicked. The Operation singleton is
                // looked up at that moment, not when the button is built.
                Operation.Instance.digore();
            });
        }

        else if (thisitemname == "菜地")
        {
            // The "菜地" branch labels its button "种植". The click goes to Controlpanel rather than
            // Operation, so it toggles a panel instead of performing an action directly.
            GameObject newiteminmap = Instantiate(iteminmap);
            newiteminmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            newiteminmap.transform.localPosition = Vector3.zero;
            //修改Text。
            newiteminmap.GetComponentInChildren<Text>().text = "种植";
            //添加操作。
            newiteminmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                // Resolved at click time like the other listeners. This branch only calls a
                // Controlpanel method and stores nothing of its own.
                Controlpanel.Instance.showandhidelingtian();
            });
        }
        else if (thisitemname == "老旧的丹炉")
        {
            // The "老旧的丹炉", "破旧的熔炉", "破箱子", "合成台", "供奉灵台" and "淬炼台" branches all use the label
            // "打开". They differ only in which Controlpanel method the click calls, so the label
            // alone does not tell which panel opens.
            GameObject newiteminmap = Instantiate(iteminmap);
            newiteminmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            newiteminmap.transform.localPosition = Vector3.zero;
            //修改Text。
            newiteminmap.GetComponentInChildren<Text>().text = "打开";
            //添加操作。
            newiteminmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                // This is the furnace-style case. The click calls
                // Controlpanel.Instance.showandhidedanglu.
                Controlpanel.Instance.showandhidedanglu();
            });
        }
        else if (thisitemname == "破旧的熔炉")
        {
            GameObject newiteminmap = Instantiate(iteminmap);
            newiteminmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            newiteminmap.transform.localPosition = Vector3.zero;
            //修改Text。
            newiteminmap.GetComponentInChildren<Text>().text = "打开";
            //添加操作。
            newiteminmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                // Same shape as the previous branch, with showandhideronglu as the target.
                Controlpanel.Instance.showandhideronglu();
            });
        }

        else if (thisitemname == "破箱子")
        {
            GameObject newiteminmap = Instantiate(iteminmap);
            newiteminmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            newiteminmap.transform.localPosition = Vector3.zero;
            //修改Text。
            newiteminmap.GetComponentInChildren<Text>().text = "打开";
            //添加操作。
            newiteminmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                // Same shape again; the click calls showandhidechest.
                Controlpanel.Instance.showandhidechest();
            });
        }

        else if (thisitemname == "探险台")
        {
            GameObject newiteminmap = Instantiate(iteminmap);
            newiteminmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            newiteminmap.transform.localPosition = Vector3.zero;
            //修改Text。
            newiteminmap.GetComponentInChildren<Text>().text = "探险";
            //添加操作。
            newiteminmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                // The method name adeventrue is used exactly as it is declared on Operation.
                Operation.Instance.adeventrue();
            });
        }

        else if (thisitemname == "柜台")
        {
            GameObject newiteminmap = Instantiate(iteminmap);
            newiteminmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            newiteminmap.transform.localPosition = Vector3.zero;
            //修改Text。
            newiteminmap.GetComponentInChildren<Text>().text = "打工";
            //添加操作。
            newiteminmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                // The "柜台" branch shows "打工" and hands the click to Operation.Instance.work.
                Operation.Instance.work();
            });
        }

        else if (thisitemname == "野外灵地")
        {
            GameObject newiteminmap = Instantiate(iteminmap);
            newiteminmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            newiteminmap.transform.localPosition = Vector3.zero;
            //修改Text。
            newiteminmap.GetComponentInChildren<Text>().text = "采药";
            //添加操作。
            newiteminmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                // The "野外灵地" branch shows "采药" and calls collectherb.
                Operation.Instance.collectherb();
            });
        }
        else if (thisitemname == "兽群")
        {
            GameObject newiteminmap = Instantiate(iteminmap);
            newiteminmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            newiteminmap.transform.localPosition = Vector3.zero;
            //修改Text。
            newiteminmap.GetComponentInChildren<Text>().text = "打猎";
            //添加操作。
            newiteminmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                // The "兽群" branch shows "打猎" and calls hunt.
                Operation.Instance.hunt();
            });
        }
        else if (thisitemname == "钓鱼台")
        {
            GameObject newiteminmap = Instantiate(iteminmap);
            newiteminmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            newiteminmap.transform.localPosition = Vector3.zero;
            //修改Text。
            newiteminmap.GetComponentInChildren<Text>().text = "钓鱼";
            //添加操作。
            newiteminmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                // The "钓鱼台" branch shows "钓鱼" and calls fish.
                Operation.Instance.fish();
            });
        }
        else if (thisitemname == "合成台")
        {
            GameObject newiteminmap = Instantiate(iteminmap);
            newiteminmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            newiteminmap.transform.localPosition = Vector3.zero;
            //修改Text。
            newiteminmap.GetComponentInChildren<Text>().text = "打开";
            //添加操作。
            newiteminmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                // The "合成台" branch uses the shared "打开" label and toggles through
                // showandhidehecheng.
                Controlpanel.Instance.showandhidehecheng();
            });
        }
        else if (thisitemname == "供奉灵台")
        {
            GameObject newiteminmap = Instantiate(iteminmap);
            newiteminmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            newiteminmap.transform.localPosition = Vector3.zero;
            //修改Text。
            newiteminmap.GetComponentInChildren<Text>().text = "打开";
            //添加操作。
            newiteminmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                // The "供奉灵台" branch uses "打开" and calls showandhidexianji.
                Controlpanel.Instance.showandhidexianji();
            });
        }
        else if (thisitemname == "淬炼台")
        {
            GameObject newiteminmap = Instantiate(iteminmap);
            newiteminmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            newiteminmap.transform.localPosition = Vector3.zero;
            //修改Text。
            newiteminmap.GetComponentInChildren<Text>().text = "打开";
            //添加操作。
            newiteminmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                // The "淬炼台" branch uses "打开" and calls showandhidecuilian.
                Controlpanel.Instance.showandhidecuilian();
            });
        }
        else if (thisitemname == "黄泥洞")
        {
            // This starts the map-entrance cases. The first button passes the same literal as the
            // object's name to Mapmanager.tomap. Renaming this scene object therefore means
            // changing both the comparison and the argument.
            GameObject newiteminmap = Instantiate(iteminmap);
            newiteminmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            newiteminmap.transform.localPosition = Vector3.zero;
            //修改Text。
            newiteminmap.GetComponentInChildren<Text>().text = "钻入";
            //添加操作。
            newiteminmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                // The argument "黄泥洞" equals thisitemname here. Only a hard-coded copy is passed,
                // not the field, so a lookup of the name never reaches Mapmanager by another
                // route.
                Mapmanager.Instance.tomap("黄泥洞");
            });
            // A second clone is made for "查看" and also placed at local zero. Both buttons end up
            // at the same local position as far as this code is concerned.
            GameObject showitemmap = Instantiate(iteminmap);
            showitemmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            showitemmap.transform.localPosition = Vector3.zero;
            //修改Text。
            showitemmap.GetComponentInChildren<Text>().text = "查看";
            //添加操作。
            showitemmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                // The describe button uses the same literal key as the entry button above it.
                Mapmanager.Instance.showdescrible("黄泥洞");
            });
        }

        else if (thisitemname == "噬金鼠洞")
        {
            // "噬金鼠洞" follows the two-button entrance pattern: an entry button labeled "钻入" and a
            // "查看" button.
            GameObject newiteminmap = Instantiate(iteminmap);
            newiteminmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            newiteminmap.transform.localPosition = Vector3.zero;
            //修改Text。
            newiteminmap.GetComponentInChildren<Text>().text = "钻入";
            //添加操作。
            newiteminmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                Mapmanager.Instance.tomap("噬金鼠洞");
            });
            // Second button, describing the same map key.
            GameObject showitemmap = Instantiate(iteminmap);
            showitemmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            showitemmap.transform.localPosition = Vector3.zero;
            //修改Text。
            showitemmap.GetComponentInChildren<Text>().text = "查看";
            //添加操作。
            showitemmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                Mapmanager.Instance.showdescrible("噬金鼠洞");
            });
        }
        else if (thisitemname == "青色藤蔓")
        {
            // "青色藤蔓" uses the entrance pattern with the entry label "抓住".
            GameObject newiteminmap = Instantiate(iteminmap);
            newiteminmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            newiteminmap.transform.localPosition = Vector3.zero;
            //修改Text。
            newiteminmap.GetComponentInChildren<Text>().text = "抓住";
            //添加操作。
            newiteminmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                Mapmanager.Instance.tomap("青色藤蔓");
            });
            // The "查看" button for the vine case passes the same key to showdescrible.
            GameObject showitemmap = Instantiate(iteminmap);
            showitemmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            showitemmap.transform.localPosition = Vector3.zero;
            //修改Text。
            showitemmap.GetComponentInChildren<Text>().text = "查看";
            //添加操作。
            showitemmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                Mapmanager.Instance.showdescrible("青色藤蔓");
            });
        }
        else if (thisitemname == "水旋涡")
        {
            // "水旋涡" uses the entrance pattern with the entry label "跳入".
            GameObject newiteminmap = Instantiate(iteminmap);
            newiteminmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            newiteminmap.transform.localPosition = Vector3.zero;
            //修改Text。
            newiteminmap.GetComponentInChildren<Text>().text = "跳入";
            //添加操作。
            newiteminmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                Mapmanager.Instance.tomap("水旋涡");
            });
            // Its "查看" button follows.
            GameObject showitemmap = Instantiate(iteminmap);
            showitemmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            showitemmap.transform.localPosition = Vector3.zero;
            //修改Text。
            showitemmap.GetComponentInChildren<Text>().text = "查看";
            //添加操作。
            showitemmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                Mapmanager.Instance.showdescrible("水旋涡");
            });
        }
        else if (thisitemname == "泥窝")
        {
            // "泥窝" and "骸骨堆" build only the entry button. These two destinations get no "查看"
            // description button.
            GameObject newiteminmap = Instantiate(iteminmap);
            newiteminmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            newiteminmap.transform.localPosition = Vector3.zero;
            //修改Text。
            newiteminmap.GetComponentInChildren<Text>().text = "跳进";
            //添加操作。
            newiteminmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                Mapmanager.Instance.tomap("泥窝");
            });
        }
        else if (thisitemname == "骸骨堆")
        {
            // The entry label here is "冲进", and it calls tomap("骸骨堆").
            GameObject newiteminmap = Instantiate(iteminmap);
            newiteminmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            newiteminmap.transform.localPosition = Vector3.zero;
            //修改Text。
            newiteminmap.GetComponentInChildren<Text>().text = "冲进";
            //添加操作。
            newiteminmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                Mapmanager.Instance.tomap("骸骨堆");
            });
        }
        else if (thisitemname == "牛宅内门")
        {
            // "牛宅内门" is a full two-button entrance with the entry label "闯入".
            GameObject newiteminmap = Instantiate(iteminmap);
            newiteminmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            newiteminmap.transform.localPosition = Vector3.zero;
            //修改Text。
            newiteminmap.GetComponentInChildren<Text>().text = "闯入";
            //添加操作。
            newiteminmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                Mapmanager.Instance.tomap("牛宅内门");
            });
            // Its "查看" button uses the key "牛宅内门".
            GameObject showitemmap = Instantiate(iteminmap);
            showitemmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            showitemmap.transform.localPosition = Vector3.zero;
            //修改Text。
            showitemmap.GetComponentInChildren<Text>().text = "查看";
            //添加操作。
            showitemmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                Mapmanager.Instance.showdescrible("牛宅内门");
            });
        }

        else if (thisitemname == "草蒲团")
        {
            // "草蒲团" gets two Operation buttons, "升阶" calling shengji and "感悟" calling ganwu.
            // Neither button changes the map.
            GameObject newiteminmap = Instantiate(iteminmap);
            newiteminmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            newiteminmap.transform.localPosition = Vector3.zero;
            //修改Text。
            newiteminmap.GetComponentInChildren<Text>().text = "升阶";
            //添加操作。
            newiteminmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                Operation.Instance.shengji();
            });
            // Second button for the same object. It is also placed at local zero.
            GameObject showitemmap = Instantiate(iteminmap);
            showitemmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            showitemmap.transform.localPosition = Vector3.zero;
            //修改Text。
            showitemmap.GetComponentInChildren<Text>().text = "感悟";
            //添加操作。
            showitemmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                Operation.Instance.ganwu();
            });
        }
        else if (thisitemname == "箱子")
        {
            // "箱子" and "钱袋" call a GetfromChest component on this object rather than a singleton.
            GameObject newiteminmap = Instantiate(iteminmap);
            newiteminmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            newiteminmap.transform.localPosition = Vector3.zero;
            //修改Text。
            newiteminmap.GetComponentInChildren<Text>().text = "搜寻";
            //添加操作。
            newiteminmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                // GetComponent runs at click time, so the GetfromChest component must still be on
                // this object when the button is clicked.
                gameObject.GetComponent<GetfromChest>().getitem();
            });
        }
        else if (thisitemname == "传送法阵")
        {
            // "传送法阵" gets two Player buttons. "传送" calls moveposition and "茅屋" calls movetomaowu.
            GameObject newiteminmap = Instantiate(iteminmap);
            newiteminmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            newiteminmap.transform.localPosition = Vector3.zero;
            //修改Text。
            newiteminmap.GetComponentInChildren<Text>().text = "传送";
            //添加操作。
            newiteminmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                Player.Instance.moveposition();
            });
            // The second button's label "茅屋" differs from the "查看" used in the entrance cases, but
            // it is built in the same way.
            GameObject showitemmap = Instantiate(iteminmap);
            showitemmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            showitemmap.transform.localPosition = Vector3.zero;
            //修改Text。
            showitemmap.GetComponentInChildren<Text>().text = "茅屋";
            //添加操作。
            showitemmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                Player.Instance.movetomaowu();
            });
        }
        else if (thisitemname == "钱袋")
        {
            // "钱袋" reuses the GetfromChest component, calling getmoney instead of getitem.
            GameObject newiteminmap = Instantiate(iteminmap);
            newiteminmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            newiteminmap.transform.localPosition = Vector3.zero;
            //修改Text。
            newiteminmap.GetComponentInChildren<Text>().text = "打开";
            //添加操作。
            newiteminmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                gameObject.GetComponent<GetfromChest>().getmoney();
            });
        }
        else if (thisitemname == "长藤")
        {
            // The "长藤" branch shows "滑动" and calls Dataformap.Instance.movetootherplace.
            GameObject newiteminmap = Instantiate(iteminmap);
            newiteminmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            newiteminmap.transform.localPosition = Vector3.zero;
            //修改Text。
            newiteminmap.GetComponentInChildren<Text>().text = "滑动";
            //添加操作。
            newiteminmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                Dataformap.Instance.movetootherplace();
            });
        }
        else if (thisitemname == "妖树灵像")
        {
            // "妖树灵像" hands this very GameObject to Dataformap. The delegate captures this, so the
            // clicked object is what gets passed.
            GameObject newiteminmap = Instantiate(iteminmap);
            newiteminmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            newiteminmap.transform.localPosition = Vector3.zero;
            //修改Text。
            newiteminmap.GetComponentInChildren<Text>().text = "打破";
            //添加操作。
            newiteminmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                // this.gameObject is read when the click happens, which means after the touch that
                // built the button.
                Dataformap.Instance.setshuyaoboss(this.gameObject);
            });
        }

        else if (thisitemname == "鼠洞")
        {
            // "鼠洞" uses a different singleton, Dataforshijingshu. Its movetootherplace is
            // unrelated to Dataformap's method of the same name.
            GameObject newiteminmap = Instantiate(iteminmap);
            newiteminmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            newiteminmap.transform.localPosition = Vector3.zero;
            //修改Text。
            newiteminmap.GetComponentInChildren<Text>().text = "钻";
            //添加操作。
            newiteminmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                Dataforshijingshu.Instance.movetootherplace();
            });
            
        }

        else if (thisitemname == "血水神柱")
        {
            // "血水神柱" passes this object to Dataforxueshui.destroyzhuzi when clicked, the same way
            // the "妖树灵像" branch does.
            GameObject newiteminmap = Instantiate(iteminmap);
            newiteminmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            newiteminmap.transform.localPosition = Vector3.zero;
            //修改Text。
            newiteminmap.GetComponentInChildren<Text>().text = "击碎";
            //添加操作。
            newiteminmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                Dataforxueshui.Instance.destroyzhuzi(this.gameObject);
            });
        }
        else if (thisitemname == "稻草堆")
        {
            // The "稻草堆" branch shows "休息" and calls Operation.Instance.recover.
            GameObject newiteminmap = Instantiate(iteminmap);
            newiteminmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            newiteminmap.transform.localPosition = Vector3.zero;
            //修改Text。
            newiteminmap.GetComponentInChildren<Text>().text = "休息";
            //添加操作。
            newiteminmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                Operation.Instance.recover();
            });
        }

        else if (thisitemname == "石跳台")
        {
            // The "石跳台" branch shows "跳跃" and calls Operation.Instance.jump.
            GameObject newiteminmap = Instantiate(iteminmap);
            newiteminmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            newiteminmap.transform.localPosition = Vector3.zero;
            //修改Text。
            newiteminmap.GetComponentInChildren<Text>().text = "跳跃";
            //添加操作。
            newiteminmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                Operation.Instance.jump();
            });
        }

        else if(thisitemname == "巨石")
        {
            // The "巨石" branch shows "推动" and calls Operation.Instance.push.
            GameObject newiteminmap = Instantiate(iteminmap);
            newiteminmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            newiteminmap.transform.localPosition = Vector3.zero;
            //修改Text。
            newiteminmap.GetComponentInChildren<Text>().text = "推动";
            //添加操作。
            newiteminmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                Operation.Instance.push();
            });
        }

        else if (thisitemname == "剑冢")
        {
            // "剑冢" labels its entry button "打破", but the click still calls tomap("剑冢"). It is
            // followed by the usual "查看" button.
            GameObject newiteminmap = Instantiate(iteminmap);
            newiteminmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            newiteminmap.transform.localPosition = Vector3.zero;
            //修改Text。
            newiteminmap.GetComponentInChildren<Text>().text = "打破";
            //添加操作。
            newiteminmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                Mapmanager.Instance.tomap("剑冢");
            });
            GameObject showitemmap = Instantiate(iteminmap);
            showitemmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            showitemmap.transform.localPosition = Vector3.zero;
            //修改Text。
            showitemmap.GetComponentInChildren<Text>().text = "查看";
            //添加操作。
            showitemmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                Mapmanager.Instance.showdescrible("剑冢");
            });
        }
        else if (thisitemname == "血剑")
        {
            // "血剑" sends both of its buttons to Dataforcangjian: "拔" calls baichuxuejian and "查看"
            // calls chakan. Unlike the entrance cases, neither button goes through Mapmanager.
            GameObject newiteminmap = Instantiate(iteminmap);
            newiteminmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            newiteminmap.transform.localPosition = Vector3.zero;
            //修改Text。
            newiteminmap.GetComponentInChildren<Text>().text = "拔";
            //添加操作。
            newiteminmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                Dataforcangjian.Instance.baichuxuejian();
            });
            // The capitalized local Showitemmap is a separate variable scoped to this branch. It
            // plays the same role as showitemmap elsewhere.
            GameObject Showitemmap = Instantiate(iteminmap);
            Showitemmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            Showitemmap.transform.localPosition = Vector3.zero;
            //修改Text。
            Showitemmap.GetComponentInChildren<Text>().text = "查看";
            //添加操作。
            Showitemmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                Dataforcangjian.Instance.chakan();
            });
        }
        else if(thisitemname  == "神鬼佛像")
        {
            // "神鬼佛像" builds only a "查看" button, with no entry or action button.
            GameObject newiteminmap = Instantiate(iteminmap);
            newiteminmap.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            newiteminmap.transform.localPosition = Vector3.zero;
            //修改Text。
            newiteminmap.GetComponentInChildren<Text>().text = "查看";
            //添加操作。
            newiteminmap.GetComponent<Button>().onClick.AddListener(delegate
            {
                Mapmanager.Instance.showdescrible("神鬼佛像");
            });
        }


        
    }
    /// <summary>
    /// Public, so it can be called again to refresh the cached name after the object is renamed.
    /// </summary>
    public void findthisinlist()
    {
        // This reads only the GameObject's own name. No list is searched, and no other source
        // feeds thisitemname.
        thisitemname = gameObject.name;
    }
}
