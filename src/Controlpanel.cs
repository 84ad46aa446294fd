/*
 * Shows and hides the game's UI panels by switching each panel's CanvasGroup between alpha 0 with
 * raycasts off and alpha 1 with raycasts on, and each toggle reads the current alpha to decide
 * whether to open or close. Many panels share one bag view: opening one of them reparents the
 * scene object bagpart under an anchor for that panel, resizes it and resets the bag scrollbar, so
 * the panel opened last holds the bag. Closing most panels also destroys one active tip-block
 * clone. The start and create panels chain into new-game setup and saved-game loading, and a few
 * panels open only after a player-state check or an Operation check passes.
 */
using System.IO;
using UnityEngine;

public class Controlpanel : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so Instance is null until this component has awoken, and a second
    /// Controlpanel in the scene would replace the first as the shared instance.
    /// </summary>
    public static Controlpanel _instance;
    public static Controlpanel Instance { 
        get
        {
            return _instance;
        }
    }
    /// <summary>
    /// 这个area就是专门存放这些面板，要不然直接使用FindObjectByTag就可以找到复杂度为n次方
    /// </summary>
    public GameObject Bagpanel;
    public GameObject Gongfapanel;
    public GameObject Lingenpanel;
    public GameObject Statepanel;
    public GameObject lingtianpanel;
    public GameObject danglupanel;
    public GameObject ronglupanel;
    public GameObject shangrenpanel;
    public GameObject startPanel;
    public GameObject createPanel;
    public GameObject TemprorayPanel;
    public GameObject ChestPanel;
    public GameObject HechengPanel;
    public GameObject SettingPanel;
    public GameObject BaikePanel;
    public GameObject XianjiPanel;
    public GameObject CuilianPanel;
    /// <summary>
    /// A second chest panel with its own bag anchor, toggled by showandhidechest1 separately from
    /// ChestPanel.
    /// </summary>
    public GameObject ChestPanel1;
    /// <summary>
    /// Indexed directly by showjuqing and hidejuqing with indexes supplied by callers; nothing here
    /// checks the range.
    /// </summary>
    public GameObject[] juqingbgs;
    private void Awake()
    {
        _instance = this;
    }

    //看看背包里的物品
    public void showandhidebag()
    {
        // The bag opens only while the player is in the idle state. The alpha == 1 check comes
        // second, so closing works in any state.
        if(Bagpanel.GetComponent<CanvasGroup>().alpha == 0 && Player.Instance.state == Player.zhuantaiputong.idle)
        {
            // Alpha 1 and blocksRaycasts true together make the panel both visible and clickable,
            // and the close branch clears both, so a hidden panel does not catch clicks meant for
            // UI beneath it.
            Bagpanel.GetComponent<CanvasGroup>().alpha = 1;
            Bagpanel.GetComponent<CanvasGroup>().blocksRaycasts = true;

            // bagpart is one shared object, and reparenting moves it out of whichever panel held
            // it last. GameObject.Find only returns active objects, so bagpart and the anchor must
            // be active or the transform access throws a NullReferenceException.
            GameObject.Find("bagpart").transform.SetParent(GameObject.Find("bagpositoninbag").transform);
            // SetParent keeps the world position by default, so localPosition is zeroed afterwards
            // to centre bagpart on its new anchor.
            GameObject.Find("bagpart").transform.localPosition = Vector3.zero;
            // The bag panel shows the tall bag layout of 979 by 802; every other panel that
            // borrows bagpart sets 979 by 348.
            GameObject.Find("bagpart").GetComponent<RectTransform>().sizeDelta = new Vector2(979, 802);

            // Only this panel and the merchant panel move moneypart; the other panels that borrow
            // the bag leave it where it was.
            GameObject.Find("moneypart").transform.SetParent(GameObject.Find("moneypositionbag").transform);
            GameObject.Find("moneypart").transform.localPosition = Vector3.zero;
        }
        else if(Bagpanel.GetComponent<CanvasGroup>().alpha == 1)
        {
            Bagpanel.GetComponent<CanvasGroup>().alpha = 0;
            Bagpanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
            // Find returns only the first active object with that clone name, so each close
            // removes at most one tip block.
            Destroy(GameObject.Find("提示信息块(Clone)"));
        }
        else
        {
            // Reached when the bag is hidden and the player is not idle, or when alpha holds some
            // value other than exactly 0 or 1.
            clickmanager.Instance.talkfunction("你正在干别的事，没有办法打开背包。", "red");
        }
    }
    //技能面板
    public void showandhidegongfa()
    {
        // The skill panel can open while the player is idle or in the xiulian state, which is a
        // wider gate than the bag's idle-only check.
        if(Gongfapanel.GetComponent<CanvasGroup>().alpha == 0 && (Player.Instance.state == Player.zhuantaiputong.idle|| Player.Instance.state == Player.zhuantaiputong.xiulian))
        {
            Gongfapanel.GetComponent<CanvasGroup>().alpha = 1;
            Gongfapanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
        else if(Gongfapanel.GetComponent<CanvasGroup>().alpha == 1)
        {
            Gongfapanel.GetComponent<CanvasGroup>().alpha = 0;
            Gongfapanel.GetComponent<CanvasGroup>().blocksRaycasts= false;
            Destroy(GameObject.Find("提示信息块(Clone)"));
        }
        else if(Gongfapanel.GetComponent<CanvasGroup>().alpha == 0&&Player.Instance.state != Player.zhuantaiputong.idle)
        {
            clickmanager.Instance.talkfunction("你正在干别的事，没有办法查看技能。", "red");
        }
    }
    //灵根属性
    public void showandhidelinggen()
    {
        // This toggle has no gate. Any alpha other than exactly 0 counts as open, so the panel is
        // closed.
        if(Lingenpanel.GetComponent<CanvasGroup>().alpha == 0)
        {
            Lingenpanel.GetComponent<CanvasGroup>().alpha = 1;
            Lingenpanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
        else
        {
            Lingenpanel.GetComponent<CanvasGroup>().alpha = 0;
            Lingenpanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
            Destroy(GameObject.Find("提示信息块(Clone)"));
        }
    }
    //状态面板,用来切换角色修炼心境，和灵游方式
    public void showandhideState()
    {
        // Same ungated toggle as the root panel: alpha 0 opens, anything else closes and removes
        // the tip block.
        if(Statepanel.GetComponent<CanvasGroup>().alpha == 0)
        {
            Statepanel.GetComponent<CanvasGroup>().alpha = 1;
            Statepanel.GetComponent<CanvasGroup>().blocksRaycasts = true;

        }
        else
        {
            Statepanel.GetComponent<CanvasGroup>().alpha = 0;
            Statepanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
            Destroy(GameObject.Find("提示信息块(Clone)"));
        }
    }
    //灵田,显示背包界面
    public void showandhidelingtian()
    {
        // Follows the bag panel's pattern but uses the short layout and resets the scrollbar; only
        // the anchor name changes from panel to panel, and a missing anchor makes Find return
        // null.
        if(lingtianpanel.GetComponent<CanvasGroup>().alpha == 0)
        {
            lingtianpanel.GetComponent<CanvasGroup>().alpha = 1;
            lingtianpanel.GetComponent<CanvasGroup>().blocksRaycasts = true;

            GameObject.Find("bagpart").transform.SetParent(GameObject.Find("bagpositoninltian").transform);
            GameObject.Find("bagpart").transform.localPosition = Vector3.zero;
            GameObject.Find("bagpart").GetComponent<RectTransform>().sizeDelta = new Vector2(979, 348);

            // Sets the shared bag scrollbar to 1, one end of its 0 to 1 range, so each opening
            // starts at the same scroll position wherever the previous panel left it.
            GameObject.Find("bagscroll").GetComponent<UnityEngine.UI.Scrollbar>().value = 1;
        }
        else
        {
            lingtianpanel.GetComponent<CanvasGroup>().alpha = 0;
            lingtianpanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
            Destroy(GameObject.Find("提示信息块(Clone)"));
        }
    }
    //出窝,显示背包界面
    public void showandhidechest()
    {
        // Same bag-borrowing toggle, with bagpart anchored under bagpositoninchuwu.
        if (ChestPanel.GetComponent<CanvasGroup>().alpha == 0)
        {
            ChestPanel.GetComponent<CanvasGroup>().alpha = 1;
            ChestPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;

            GameObject.Find("bagpart").transform.SetParent(GameObject.Find("bagpositoninchuwu").transform);
            GameObject.Find("bagpart").transform.localPosition = Vector3.zero;
            GameObject.Find("bagpart").GetComponent<RectTransform>().sizeDelta = new Vector2(979, 348);

            GameObject.Find("bagscroll").GetComponent<UnityEngine.UI.Scrollbar>().value = 1;
        }
        else
        {
            ChestPanel.GetComponent<CanvasGroup>().alpha = 0;
            ChestPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
            Destroy(GameObject.Find("提示信息块(Clone)"));
        }
    }
    //出窝,显示背包界面
    public void showandhidechest1()
    {
        // Mirrors showandhidechest but drives ChestPanel1 and anchors bagpart under
        // bagpositoninchuwu1, so the two chest panels can each hold the bag in turn.
        if (ChestPanel1.GetComponent<CanvasGroup>().alpha == 0)
        {
            ChestPanel1.GetComponent<CanvasGroup>().alpha = 1;
            ChestPanel1.GetComponent<CanvasGroup>().blocksRaycasts = true;

            GameObject.Find("bagpart").transform.SetParent(GameObject.Find("bagpositoninchuwu1").transform);
            GameObject.Find("bagpart").transform.localPosition = Vector3.zero;
            GameObject.Find("bagpart").GetComponent<RectTransform>().sizeDelta = new Vector2(979, 348);

            GameObject.Find("bagscroll").GetComponent<UnityEngine.UI.Scrollbar>().value = 1;
        }
        else
        {
            ChestPanel1.GetComponent<CanvasGroup>().alpha = 0;
            ChestPanel1.GetComponent<CanvasGroup>().blocksRaycasts = false;
            Destroy(GameObject.Find("提示信息块(Clone)"));
        }
    }
    //炼丹,显示背包界面
    public void showandhidedanglu()
    {
        // Because && short-circuits, returnisok is only evaluated while the panel is hidden, so
        // closing never calls it. If it returns false, control falls to the else branch, which
        // sets the already hidden panel's alpha to 0 again and removes a tip block.
        if (danglupanel.GetComponent<CanvasGroup>().alpha == 0&&Operation.Instance.returnisok("炼丹术","丹炉盖"))
        {
            danglupanel.GetComponent<CanvasGroup>().alpha = 1;
            danglupanel.GetComponent<CanvasGroup>().blocksRaycasts = true;

            GameObject.Find("bagpart").transform.SetParent(GameObject.Find("bagpositoninldan").transform);
            GameObject.Find("bagpart").transform.localPosition = Vector3.zero;
            GameObject.Find("bagpart").GetComponent<RectTransform>().sizeDelta = new Vector2(979, 348);

            GameObject.Find("bagscroll").GetComponent<UnityEngine.UI.Scrollbar>().value = 1;
        }
        else
        {
            danglupanel.GetComponent<CanvasGroup>().alpha = 0;
            danglupanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
            Destroy(GameObject.Find("提示信息块(Clone)"));
        }
    }
    //熔炉,显示背包界面
    public void showandhideronglu()
    {
        // Same gating as showandhidedanglu, with a different argument pair passed to returnisok
        // and bagpart anchored under bagpositonindzao.
        if (ronglupanel.GetComponent<CanvasGroup>().alpha == 0&&Operation.Instance.returnisok("锻造术","小锤子"))
        {
            ronglupanel.GetComponent<CanvasGroup>().alpha = 1;
            ronglupanel.GetComponent<CanvasGroup>().blocksRaycasts = true;

            GameObject.Find("bagpart").transform.SetParent(GameObject.Find("bagpositonindzao").transform);
            GameObject.Find("bagpart").transform.localPosition = Vector3.zero;
            GameObject.Find("bagpart").GetComponent<RectTransform>().sizeDelta = new Vector2(979, 348);

            GameObject.Find("bagscroll").GetComponent<UnityEngine.UI.Scrollbar>().value = 1;
        }
        else
        {
            ronglupanel.GetComponent<CanvasGroup>().alpha = 0;
            ronglupanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
            Destroy(GameObject.Find("提示信息块(Clone)"));
        }
    }
    //淬炼,显示背包界面
    public void showandhidecuilian()
    {
        // Ungated bag-borrowing toggle anchored under bagpositonincuilian.
        if (CuilianPanel.GetComponent<CanvasGroup>().alpha == 0)
        {
            CuilianPanel.GetComponent<CanvasGroup>().alpha = 1;
            CuilianPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;

            GameObject.Find("bagpart").transform.SetParent(GameObject.Find("bagpositonincuilian").transform);
            GameObject.Find("bagpart").transform.localPosition = Vector3.zero;
            GameObject.Find("bagpart").GetComponent<RectTransform>().sizeDelta = new Vector2(979, 348);

            GameObject.Find("bagscroll").GetComponent<UnityEngine.UI.Scrollbar>().value = 1;
        }
        else
        {
            CuilianPanel.GetComponent<CanvasGroup>().alpha = 0;
            CuilianPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
            Destroy(GameObject.Find("提示信息块(Clone)"));
        }
    }
    //合成面板，显示背包界面
    public void showandhidehecheng()
    {
        // Ungated bag-borrowing toggle anchored under bagpositoninhecheng.
        if (HechengPanel.GetComponent<CanvasGroup>().alpha == 0)
        {
            HechengPanel.GetComponent<CanvasGroup>().alpha = 1;
            HechengPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;

            GameObject.Find("bagpart").transform.SetParent(GameObject.Find("bagpositoninhecheng").transform);
            GameObject.Find("bagpart").transform.localPosition = Vector3.zero;
            GameObject.Find("bagpart").GetComponent<RectTransform>().sizeDelta = new Vector2(979, 348);

            GameObject.Find("bagscroll").GetComponent<UnityEngine.UI.Scrollbar>().value = 1;
        }
        else
        {
            HechengPanel.GetComponent<CanvasGroup>().alpha = 0;
            HechengPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
            Destroy(GameObject.Find("提示信息块(Clone)"));
        }
    }
    //仙籍,显示背包界面
    public void showandhidexianji()
    {
        // Ungated bag-borrowing toggle anchored under bagpositoninxianji.
        if (XianjiPanel.GetComponent<CanvasGroup>().alpha == 0)
        {
            XianjiPanel.GetComponent<CanvasGroup>().alpha = 1;
            XianjiPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;

            GameObject.Find("bagpart").transform.SetParent(GameObject.Find("bagpositoninxianji").transform);
            GameObject.Find("bagpart").transform.localPosition = Vector3.zero;
            GameObject.Find("bagpart").GetComponent<RectTransform>().sizeDelta = new Vector2(979, 348);

            GameObject.Find("bagscroll").GetComponent<UnityEngine.UI.Scrollbar>().value = 1;
        }
        else
        {
            XianjiPanel.GetComponent<CanvasGroup>().alpha = 0;
            XianjiPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
            Destroy(GameObject.Find("提示信息块(Clone)"));
        }
    }
    //开始面板显示隐藏的处理方案，涉及到预制体的生成是否并行，那个应该先执行的问题
    public void showandhidestartpanelforfirst()
    {

        // Unlike the other toggles, closing the start panel destroys no tip block.
        if (startPanel.GetComponent<CanvasGroup>().alpha == 0)
        {
            startPanel.GetComponent<CanvasGroup>().alpha = 1;
            startPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;

        }
        else
        {
            startPanel.GetComponent<CanvasGroup>().alpha = 0;
            startPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
        }
        // Runs on every call, after the start panel has flipped. With the create panel hidden it
        // opens it; otherwise it tries to finish creation through launch.originshuxing.
        showandhidecreatepanel();
        /**在这里为什么先生成背包物品在还原，因为预制体加载的问题，先生成，在生成物品*/

        Award.Instance.firstitems();
    }
    //载入面板
    public void showandhidestartpanelforload()
    {

        string path = string.Empty;
        // The save file sits under Unity's per-user persistent data folder, and the check below
        // only tests whether the file exists, not whether it can be read.
        path = Application.persistentDataPath + "/PlayerData.Json";
        bool isExist = File.Exists(path);
        if (isExist)
        {
            // The start panel flips and Loadgame runs only when the save file exists; otherwise
            // the panel stays as it was and the player only gets the tip message.
            if (startPanel.GetComponent<CanvasGroup>().alpha == 0)
            {
                startPanel.GetComponent<CanvasGroup>().alpha = 1;
                startPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
            }
            else
            {
                startPanel.GetComponent<CanvasGroup>().alpha = 0;
                startPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
            }
            // Loadgame runs in the same call, right after the panel flip.
            InventoryManager.Instance.Loadgame();
        }
        else
        {
            InventoryManager.Instance.tiptalk("没有保存记录。");
        }
        
    }
    public void showandhidecreatepanel()
    {
        // Opening is ungated, but closing goes through the originshuxing check in the next branch.
        if (createPanel.GetComponent<CanvasGroup>().alpha == 0)
        {
            createPanel.GetComponent<CanvasGroup>().alpha = 1;
            createPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
        else if (launch.Instance.originshuxing())
        {
                InventoryManager.Instance.loadgamefirst();

                createPanel.GetComponent<CanvasGroup>().alpha = 0;
                createPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
        }
    }
    //商人,显示背包界面
    public void showandhideshangren()
    {
        if (shangrenpanel.GetComponent<CanvasGroup>().alpha == 0)
        {
            // Stock is filled before the panel becomes visible and cleared on close, so every
            // visit calls setitemtobuy again.
            Vendor.Instance.setitemtobuy();
            shangrenpanel.GetComponent<CanvasGroup>().alpha = 1;
            shangrenpanel.GetComponent<CanvasGroup>().blocksRaycasts = true;

            GameObject.Find("bagpart").transform.SetParent(GameObject.Find("bagpositonindeal").transform);
            GameObject.Find("bagpart").transform.localPosition = Vector3.zero;
            GameObject.Find("bagpart").GetComponent<RectTransform>().sizeDelta = new Vector2(979, 348);

            GameObject.Find("bagscroll").GetComponent<UnityEngine.UI.Scrollbar>().value = 1;

            // The money display follows the bag into the deal layout, as it does for the bag
            // panel.
            GameObject.Find("moneypart").transform.SetParent(GameObject.Find("moneypositiondeal").transform);
            GameObject.Find("moneypart").transform.localPosition = Vector3.zero;
        }
        else
        {
            // clearshop runs before the panel is hidden, on every close.
            Vendor.Instance.clearshop();
            shangrenpanel.GetComponent<CanvasGroup>().alpha = 0;
            shangrenpanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
            Destroy(GameObject.Find("提示信息块(Clone)"));
        }
    }
    //打开临时面板
    public void showandhideTemprory()
    {
        // Like the setting and encyclopedia toggles below, this one borrows no bag and destroys no
        // tip block on close.
        if (TemprorayPanel.GetComponent<CanvasGroup>().alpha == 0)
        {
            TemprorayPanel.GetComponent<CanvasGroup>().alpha = 1;
            TemprorayPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
        else
        {
            TemprorayPanel.GetComponent<CanvasGroup>().alpha = 0;
            TemprorayPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
        }
    }
    //设置界面
    public void showandhideSetting()
    {
        // Plain ungated toggle: alpha 0 opens, any other value closes.
        if (SettingPanel.GetComponent<CanvasGroup>().alpha == 0)
        {
            SettingPanel.GetComponent<CanvasGroup>().alpha = 1;
            SettingPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
        else
        {
            SettingPanel.GetComponent<CanvasGroup>().alpha = 0;
            SettingPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
        }
    }
    //百科界面
    public void showandhideBaike()
    {
        // Plain ungated toggle with the same rule as the setting panel.
        if (BaikePanel.GetComponent<CanvasGroup>().alpha == 0)
        {
            BaikePanel.GetComponent<CanvasGroup>().alpha = 1;
            BaikePanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
        else
        {
            BaikePanel.GetComponent<CanvasGroup>().alpha = 0;
            BaikePanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
        }
    }
    public void showjuqing(int index)
    {
        // An index outside juqingbgs throws IndexOutOfRangeException. Only the chosen entry is
        // activated, and the others keep their current state.
        juqingbgs[index].SetActive(true);
    }
    public void hidejuqing(int index)
    {
        // Deactivates the chosen entry under the same index rule as showjuqing.
        juqingbgs[index].SetActive(false);
    }

}
