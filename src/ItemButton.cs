/*
 * Carries out the action picked from an item's or skill's context buttons, always on whichever
 * ItemUI or SkilitemUI was last handed in through getfunction or getskillfuncton, so one of those
 * must be called before the action. Item actions sell, buy, put on or take off, discard after a
 * confirmation dialog, or move the clicked UI object into the Forge, HechengPanel, XianjiPanel,
 * DzForge, CuilianPanel, Chest, Chest1, Plantpanel or Knapsack panels. When the target panel
 * already holds the same item, the stack is merged there instead of taking a new slot. Skill
 * actions put a skill on or take it off and keep the matching cast buttons under the skill bar
 * object in step. Most actions finish by destroying the tooltip object that Update keeps looking
 * up by name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class ItemButton : MonoBehaviour
{
    //在unity编辑会设置的东西
    public ItemUI getitem;
    /// <summary>
    /// Prefab cloned by ygfunction for each equipped skill; it needs a child Text, a SkillCD and a
    /// Button component.
    /// </summary>
    public GameObject buttonforskill;
    //脚本内部确定的东西
    private SkilitemUI getskill;
    /// <summary>
    /// Refreshed every frame by Update, so it holds whatever tooltip clone exists at that moment,
    /// or null when none does.
    /// </summary>
    private GameObject tooltipobj;
    private Player player;

    /// <summary>
    /// Prefab for the yes/no dialog; its first two children must be the confirm and cancel Buttons
    /// and its third a Text.
    /// </summary>
    public GameObject foryichoice;

    void Start()
    {
        // Needs a scene object named Player that carries a Player component when this script
        // starts.
        player = GameObject.Find("Player").GetComponent<Player>();
    }
    void Update()
    {
        // Found by the clone name Unity gives an instantiated tooltip, so the actions below can
        // remove the tooltip without being handed it.
        tooltipobj = GameObject.Find("提示信息块(Clone)");
    }
    /// <summary>
    /// Every item action works on whatever ItemUI was set here last.
    /// </summary>
    public void getfunction(ItemUI item)
    {
        getitem = item;

    }
    public void getskillfuncton(SkilitemUI skill)
    {
        getskill = skill;
    }




    //物品部分
    public void mcfunction()
    {
        // SendMessage calls a method named SellItem1 on every script of the vendor's GameObject
        // and passes the ItemUI itself. The destroy below takes effect only at the end of the
        // frame, so the vendor can still read the item.
        Vendor.Instance.SendMessage("SellItem1", getitem);
        Destroy(getitem.gameObject);
        Destroy(tooltipobj);
    }
    public void gmfunction()
    {
        // Buying passes only the item data and leaves this UI object in place.
        Vendor.Instance.SendMessage("BuyItem", getitem.Item);
    }

    public void txfunciton()
    {
        // Taking an item off removes its UI object here, so PutOff is responsible for creating
        // whatever represents it afterwards; a full bag refuses it and it stays on.
        if (CharacterPanel.Instance.PutOff(getitem.Item))
        {
            Destroy(getitem.gameObject);
            Destroy(tooltipobj);
        }
    }
    public void zbfunciton()
    {
        // The bag slot is emptied before a swap, so even a full bag takes back what is taken off.
        if (getitem.Item is Equipment)
        {
            DestroyImmediate(getitem.gameObject);
            CharacterPanel.Instance.PutOn(getitem.Item);
            Destroy(tooltipobj);
        }

        else if (getitem.Item is linggen)
        {
            DestroyImmediate(getitem.gameObject);
            linggenpanel.Instance.PutOn(getitem.Item);
            Destroy(tooltipobj);
        }

        else if (getitem.Item is Pet)
        {
            DestroyImmediate(getitem.gameObject);
            CharacterPanel.Instance.Putonpet(getitem.Item);
            Destroy(tooltipobj);
        }
        else if (getitem.Item is Fabao)
        {
            // Unlike the other branches, the bag object is removed only when Putonfabao reports
            // success, so a refused fabao stays in the bag.
            if (CharacterPanel.Instance.Putonfabao(getitem.Item) == true)
            {
                Destroy(getitem.gameObject);
                Destroy(tooltipobj);

            }
            // Runs whether or not the fabao went on; after Destroy the object lives on until the
            // frame ends, so the component is still found.
            getitem.gameObject.GetComponent<fabaofunction>().judgename(getitem.Item.Name);

        }

    }
    public void ygfunction()
    {
        // A skill slot with no Item makes the equip do nothing.
        if (getskill.Item != null)
        {
            Skillpanel.Instance.PutOn(getskill.Item);
            // Each equip clones a new cast button under the skill bar object, labelled with the
            // skill's ZhaoshiName; sgfunction later finds the button by that label.
            GameObject newButton = Instantiate(buttonforskill);
            newButton.transform.SetParent(GameObject.Find("技能模块").transform);
            newButton.transform.localPosition = Vector3.zero;
            newButton.GetComponentInChildren<Text>().text = getskill.Item.ZhaoshiName;

            (newButton.GetComponent<SkillCD>()).setcdtime(getskill.Item.CD);

            // Copied to a local so the listener keeps this skill's name even after getskill points
            // at another skill or its object is destroyed.
            string zhaoshiname = getskill.Item.ZhaoshiName;
            newButton.GetComponent<Button>().onClick.AddListener(() => Skillmanager.Instance.skillallforplayer(zhaoshiname));

            // getskill.Item is still read below; Destroy is deferred to the end of the frame, so
            // the reference stays usable here.
            Destroy(getskill.gameObject);
            Destroy(tooltipobj);
            Skillpanel.Instance.setskillbuttonforxinfa(getskill.Item);
            Skillpanel.Instance.setskillbuttonforqinggong(getskill.Item);

        }
    }
    public void sgfunction()
    {
        if (getskill.Item != null)
        {
            Skillpanel.Instance.PutOff(getskill.Item);

            // Every button whose label equals the skill's ZhaoshiName is removed, so two skills
            // sharing that name would both lose their buttons.
            foreach (Transform child in GameObject.Find("技能模块").transform)
            {
                if (child.GetComponentInChildren<Text>().text == getskill.Item.ZhaoshiName)
                {
                    Destroy(child.gameObject);
                }
            }
            Destroy(getskill.gameObject);
            Destroy(tooltipobj);
            Skillpanel.Instance.recyclexinfa(getskill.Item);
        }
    }


    //删除弹出框部分
    public void diuqifuntion1()
    {
        // Only one dialog is kept: any open one is removed before a new clone is made.
        if (GameObject.Find("AskPanel(Clone)"))
        {
            Destroy(GameObject.Find("AskPanel(Clone)"));
        }
        GameObject newAskPanel = Instantiate(foryichoice);
        newAskPanel.transform.SetParent(InventoryManager.Instance.tipposition.transform);
        newAskPanel.transform.localPosition = Vector3.zero;
        // Child 0 confirms and runs dqfunction, and child 1 cancels by closing the dialog; the
        // prefab's children must stay in this order.
        newAskPanel.gameObject.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() => dqfunction());

        newAskPanel.gameObject.transform.GetChild(1).GetComponent<Button>().onClick.AddListener(() => yiwangfuntion1());


        newAskPanel.gameObject.transform.GetChild(2).GetComponent<Text>().text = "确定丢弃物品吗？";

    }

    public void dqfunction()
    {
        Destroy(getitem.gameObject);
        // The item's name is read after Destroy, which works because the removal happens at the
        // end of the frame.
        clickmanager.Instance.talkfunction("你丢弃了" + getitem.Item.Name + ".", "green");
        Destroy(tooltipobj);
        Destroy(GameObject.Find("AskPanel(Clone)"));
    }

    public void yiwangfuntion()
    {
        if (GameObject.Find("AskPanel(Clone)"))
        {
            Destroy(GameObject.Find("AskPanel(Clone)"));
        }
        GameObject newAskPanel = Instantiate(foryichoice);
        newAskPanel.transform.SetParent(InventoryManager.Instance.tipposition.transform);
        newAskPanel.transform.localPosition = Vector3.zero;
        // Same dialog as diuqifuntion1, but confirming runs ywfunction, and the prompt Text is
        // left as the prefab has it.
        newAskPanel.gameObject.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() => ywfunction());


        newAskPanel.gameObject.transform.GetChild(1).GetComponent<Button>().onClick.AddListener(() => yiwangfuntion1());

    }
    public void yiwangfuntion1()
    {

        // Shared cancel handler for both dialogs.
        Destroy(GameObject.Find("AskPanel(Clone)"));
    }
    public void ywfunction()
    {
        // Removes only the skill's UI object, the tooltip and the dialog; Skillpanel is not called
        // here.
        Destroy(getskill.gameObject);
        Destroy(tooltipobj);
        Destroy(GameObject.Find("AskPanel(Clone)"));
    }

    //技能按钮
    public void xiulianfunction()
    {

        // Works as a toggle. From idle with shizhanglilian at zero or more it enters the xiulian
        // state, and from xiulian it returns to idle. Any other state, or a negative
        // shizhanglilian while idle, does nothing. setstudy is called on both transitions.
        if (Player.Instance.shizhanglilian >= 0 && Player.Instance.state == Player.zhuantaiputong.idle)
        {
            Player.Instance.state = Player.zhuantaiputong.xiulian;
            getskill.setstudy();
            InventoryManager.Instance.tiptalk("你开始修炼功法。");
        }
        else if (Player.Instance.state == Player.zhuantaiputong.xiulian)
        {
            Player.Instance.state = Player.zhuantaiputong.idle;
            getskill.setstudy();
            InventoryManager.Instance.tiptalk("你停止修炼功法。");
        }
    }

    public void xiulian()
    {
        // These handlers only check the item or skill and leave the actual work to Operation.
        if(getskill.Item != null)
        {
            Operation.Instance.xiulian(getskill);
            InventoryManager.Instance.tiptalk("你开始修炼功法。");
        }
    }
    public void lianhua()
    {
        if (getitem.Item is linggen)
        {
            Operation.Instance.lianhua(getitem);
            InventoryManager.Instance.tiptalk("你开始炼化灵根。");
        }
    }

    public void dantian()
    {
        if (getitem.Item is linggen)
        {
            Operation.Instance.dantian(getitem);
            InventoryManager.Instance.tiptalk("你开始修炼丹田。");
        }

    }

    public void tupofunction()
    {
        // No check is made on getskill.Item before handing the skill over.
        Operation.Instance.tuposkill(getskill);
        InventoryManager.Instance.tiptalk("你开始尝试突破瓶颈。");
    }

    //工台部分

    public void rulufuntion()
    {
        //是herb
        if (getitem.Item != null && (getitem.Item is Material) && ((Material)getitem.Item).Typeofmaterial == Material.MaterialType.herb)
        {

            //找到此物品所在格子
            Slot newslot = Forge.Instance.FindSameIdSlotinforge(getitem.Item);

            //非空则叠加 存在同名物品
            if (newslot != null)
            {

                // Merging moves the whole stack: the clicked amount is added to the existing one
                // and the clicked object is destroyed. For example, 3 herbs already in the forge
                // plus 5 clicked leaves one stack of 8 and none in the bag.
                newslot.gameObject.transform.GetChild(0).GetComponent<ItemUI>().AddAmountTo(getitem.Amount);


                Destroy(getitem.gameObject);
                Destroy(tooltipobj);

            }
            else
            {
                // A free slot of its own is needed only when the forge holds no stack with the
                // same id.
                Slot slotforintor = Forge.Instance.FindEmptySlotinforge();
                //有空的物品槽
                if (slotforintor != null)
                {
                    // SetParent keeps the world position and scale by default, so both are reset
                    // to seat the moved object at the slot's centre at normal size.
                    getitem.gameObject.transform.SetParent(slotforintor.gameObject.transform);
                    getitem.gameObject.transform.localScale = Vector3.one;
                    getitem.gameObject.transform.localPosition = Vector3.zero;
                    Destroy(tooltipobj);

                }
                else
                {
                    // A full forge leaves the item where it was. An item that is not a herb is
                    // passed over with no message.
                    InventoryManager.Instance.tiptalk("没有位置了。");
                    Debug.LogWarning("没有空的物品槽");
                }




            }

        }

    }

    /// <summary>
    /// Accepts any Material whose Iswangzhen is 0; every other item gets a red chat line and a tip
    /// instead.
    /// </summary>
    public void ruhechengfuntion()
    {

        if (getitem.Item != null && (getitem.Item is Material)
            && ((Material)getitem.Item).Iswangzhen == 0)
        {

            //找到此物品所在格子
            Slot newslot = HechengPanel.Instance.FindSameIdSlotinhecheng(getitem.Item);
            //非空则叠加 存在同名物品
            if (newslot != null)
            {

                newslot.gameObject.transform.GetChild(0).GetComponent<ItemUI>().AddAmountTo(getitem.Amount);

                Destroy(tooltipobj);
                Destroy(getitem.gameObject);
                Debug.Log("没有位置。");

            }
            else
            {
                Slot slotforintor = HechengPanel.Instance.FindEmptySlotinhecheng();
                //有空的物品槽
                if (slotforintor != null)
                {
                    getitem.gameObject.transform.SetParent(slotforintor.gameObject.transform);
                    getitem.gameObject.transform.localScale = Vector3.one;
                    getitem.gameObject.transform.localPosition = Vector3.zero;
                    Destroy(tooltipobj);
                    Debug.Log("放入。");
                }
                else
                {
                    Debug.LogWarning("没有空的物品槽");
                    InventoryManager.Instance.tiptalk("合成台已经放满了。");
                }

            }

        }
        else
        {
            clickmanager.Instance.talkfunction("这个不能放入合成台。", "red");
            InventoryManager.Instance.tiptalk("这个没法放入合成台。");
        }
    }

    public void ruxianjifuntion()
    {

        // Needs an Iswangzhen of 1 and approval from XianjiPanel.isrightitem. Because && stops at
        // the first false test, isrightitem is consulted only for materials with that flag.
        if (getitem.Item != null && (getitem.Item is Material)
            && ((Material)getitem.Item).Iswangzhen == 1
            && XianjiPanel.Instance.isrightitem(getitem))
        {

            //找到此物品所在格子
            Slot newslot = XianjiPanel.Instance.FindSameIdSlotinxianji(getitem.Item);
            //非空则叠加 存在同名物品
            if (newslot != null)
            {

                newslot.gameObject.transform.GetChild(0).GetComponent<ItemUI>().AddAmountTo(getitem.Amount);

                Destroy(tooltipobj);
                Destroy(getitem.gameObject);
                Debug.Log("没有位置。");

            }
            else
            {
                Slot slotforintor = XianjiPanel.Instance.FindEmptySlotinxianji();
                //有空的物品槽
                if (slotforintor != null)
                {
                    getitem.gameObject.transform.SetParent(slotforintor.gameObject.transform);
                    getitem.gameObject.transform.localScale = Vector3.one;
                    getitem.gameObject.transform.localPosition = Vector3.zero;
                    Destroy(tooltipobj);
                    Debug.Log("放入。");
                }
                else
                {
                    Debug.LogWarning("没有空的物品槽");
                    InventoryManager.Instance.tiptalk("献祭台已经放满了。");
                }

            }

        }
        else
        {
            clickmanager.Instance.talkfunction("这个不能放入献祭台。", "red");
            InventoryManager.Instance.tiptalk("这个没法放入献祭台。");
        }
    }

    public void ruronglufuntion()
    {

        // Both the DzForge furnace and the cuilian furnace accept only ore, while the forge above
        // takes only herbs.
        if (getitem.Item != null && (getitem.Item is Material)
            && ((Material)getitem.Item).Typeofmaterial == Material.MaterialType.ore)
        {

            //找到此物品所在格子
            Slot newslot = DzForge.Instance.FindSameIdSlotinforge(getitem.Item);
            //非空则叠加 存在同名物品
            if (newslot != null)
            {

                newslot.gameObject.transform.GetChild(0).GetComponent<ItemUI>().AddAmountTo(getitem.Amount);

                Destroy(tooltipobj);
                Destroy(getitem.gameObject);

            }
            else
            {
                Slot slotforintor = DzForge.Instance.FindEmptySlotinforge();
                //有空的物品槽
                if (slotforintor != null)
                {
                    getitem.gameObject.transform.SetParent(slotforintor.gameObject.transform);
                    getitem.gameObject.transform.localScale = Vector3.one;
                    getitem.gameObject.transform.localPosition = Vector3.zero;
                    Destroy(tooltipobj);


                }
                else
                {
                    // Unlike the forge and HechengPanel cases, a full furnace only logs a warning
                    // and tells the player nothing.
                    Debug.LogWarning("没有空的物品槽");
                }


            }

        }

        else
        {
            clickmanager.Instance.talkfunction("这个不能放入熔炉。", "red");
            InventoryManager.Instance.tiptalk("这个不能放入熔炉。");

        }

    }

    public void rucuilianfuntion()
    {

        // Same flow as ruronglufuntion, aimed at CuilianPanel.
        if (getitem.Item != null && (getitem.Item is Material)
            && ((Material)getitem.Item).Typeofmaterial == Material.MaterialType.ore)
        {

            //找到此物品所在格子
            Slot newslot = CuilianPanel.Instance.FindSameIdSlotincuilian(getitem.Item);
            //非空则叠加 存在同名物品
            if (newslot != null)
            {

                newslot.gameObject.transform.GetChild(0).GetComponent<ItemUI>().AddAmountTo(getitem.Amount);

                Destroy(tooltipobj);
                Destroy(getitem.gameObject);

            }
            else
            {
                Slot slotforintor = CuilianPanel.Instance.FindEmptySlotincuilian();
                //有空的物品槽
                if (slotforintor != null)
                {
                    getitem.gameObject.transform.SetParent(slotforintor.gameObject.transform);
                    getitem.gameObject.transform.localScale = Vector3.one;
                    getitem.gameObject.transform.localPosition = Vector3.zero;
                    Destroy(tooltipobj);
                }
                else
                {
                    Debug.LogWarning("没有空的物品槽");
                }

            }

        }
        else
        {
            clickmanager.Instance.talkfunction("这个不能放入淬炼炉。", "red");
            InventoryManager.Instance.tiptalk("这个不能放入淬炼炉。");
        }
    }

    public void ruchucunfuntion()
    {


        // Any item type may be stored, since the only test is for a null Item.
        if (getitem.Item != null)
        {

            //找到此物品所在格子
            Slot newslot = Chest.Instance.FindSameIdSlotinchest(getitem.Item);

            //非空则叠加 存在同名物品
            if (newslot != null)
            {

                newslot.gameObject.transform.GetChild(0).GetComponent<ItemUI>().AddAmountTo(getitem.Amount);


                Destroy(tooltipobj);
                Destroy(getitem.gameObject);

            }
            else
            {
                Slot slotforintor = Chest.Instance.FindEmptySlotinchest();
                //有空的物品槽
                if (slotforintor != null)
                {
                    getitem.gameObject.transform.SetParent(slotforintor.gameObject.transform);
                    getitem.gameObject.transform.localScale = Vector3.one;
                    getitem.gameObject.transform.localPosition = Vector3.zero;
                    Destroy(tooltipobj);
                }
                else
                {
                    Debug.LogWarning("没有空的物品槽");
                }

            }

        }
    }
    public void ruchucun1funtion()
    {


        // Same as ruchucunfuntion, but for Chest1.
        if (getitem.Item != null)
        {

            //找到此物品所在格子
            Slot newslot = Chest1.Instance.FindSameIdSlotinchest(getitem.Item);

            //非空则叠加 存在同名物品
            if (newslot != null)
            {

                newslot.gameObject.transform.GetChild(0).GetComponent<ItemUI>().AddAmountTo(getitem.Amount);


                Destroy(tooltipobj);
                Destroy(getitem.gameObject);

            }
            else
            {
                Slot slotforintor = Chest1.Instance.FindEmptySlotinchest();
                //有空的物品槽
                if (slotforintor != null)
                {
                    getitem.gameObject.transform.SetParent(slotforintor.gameObject.transform);
                    getitem.gameObject.transform.localScale = Vector3.one;
                    getitem.gameObject.transform.localPosition = Vector3.zero;
                    Destroy(tooltipobj);
                }
                else
                {
                    Debug.LogWarning("没有空的物品槽");
                }

            }

        }
    }

    public void plantfuntion()
    {

        // Only seeds are planted, one per call. Anything else gets a tip, while a full plant panel
        // is passed over silently.
        if (getitem.Item is Seed)
        {
            //找空的种植槽
            Slot slotforintor = Plantpanel.Instance.FindEmptySlotinplant();
            //有空的物品槽
            if (slotforintor != null)
            {
                // A single seed moves its own object into the plot. With a stack, one seed is
                // split off, so a stack of 4 leaves 3 in the bag and puts one in the plot. An
                // Amount of zero or less does nothing.
                if (getitem.Amount == 1)
                {
                    getitem.gameObject.transform.SetParent(slotforintor.gameObject.transform);
                    getitem.gameObject.transform.localScale = Vector3.one;
                    getitem.gameObject.transform.localPosition = Vector3.zero;
                    getitem.Setitemplant();

                    Destroy(tooltipobj);
                }
                else if (getitem.Amount > 1)
                {
                    getitem.ReduceAmountfixed(1);
                    slotforintor.StoreItem(getitem.Item);
                    // Relies on StoreItem leaving the new ItemUI as the slot's first child, which
                    // is then marked as planted.
                    slotforintor.transform.GetChild(0).GetComponent<ItemUI>().Setitemplant();
                }

            }
        }
        else
        {
            InventoryManager.Instance.tiptalk("这个没法种植。");
        }


    }




    //背包界面部分

    public void quhuifunction()
    {
        // Returns an item to the Knapsack with the same merge-or-move steps as the panels above. A
        // full bag leaves the item where it is and only logs a warning.
        if (getitem.Item != null)
        {

            //找到此物品所在格子
            Slot newslot = Knapsack.Instance.FindSameIdSlot(getitem.Item);

            //非空则叠加 存在同名物品
            if (newslot != null)
            {

                newslot.gameObject.transform.GetChild(0).GetComponent<ItemUI>().AddAmountTo(getitem.Amount);


                Destroy(tooltipobj);
                Destroy(getitem.gameObject);

            }
            else
            {
                Slot slotforintor = Knapsack.Instance.FindEmptySlot();
                //有空的物品槽
                if (slotforintor != null)
                {
                    getitem.gameObject.transform.SetParent(slotforintor.gameObject.transform);
                    getitem.gameObject.transform.localScale = Vector3.one;
                    getitem.gameObject.transform.localPosition = Vector3.zero;
                    Destroy(tooltipobj);
                }
                else
                {
                    Debug.LogWarning("没有空的物品槽");
                }


            }
        }
    }
}
