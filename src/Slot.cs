/*
 * Keeps one stack of an item in an inventory cell and, when the cell is pressed, builds that
 * item's tooltip with action buttons. The item lives as the slot's first child, an itemPrefab
 * instance carrying an ItemUI. StoreItem creates that child for an empty slot and otherwise raises
 * its count, and the getters and IsFilled read back through the same child. OnPointerDown walks a
 * fixed list of panels and uses the first whose CanvasGroup alpha is exactly 1. It clears the old
 * tooltip under that panel's anchor object, places a new one there and fills it with itembutton
 * copies chosen by panel, parent container name and, in the bag, item type. Each press also stores
 * the pressed item's GameObject in Player.Instance.Itemget.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Implementing IPointerDownHandler makes the EventSystem call OnPointerDown when this slot's UI is
/// pressed. The parent's name (Allbagpart, liandanmodel, chestmodel and the rest) decides which
/// buttons the tooltip offers.
/// </summary>
public class Slot : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Prefab cloned by StoreItem for an empty slot; it must carry an ItemUI, since every read in
    /// this class goes through GetComponent&lt;ItemUI&gt;() on the first child.
    /// </summary>
    public GameObject itemPrefab;
    /// <summary>
    /// Set to the tooltip created by the latest press on this slot; each press replaces it with a
    /// new instance.
    /// </summary>
    public GameObject tooltipobj;
    /// <summary>
    /// Tooltip prefab; it needs a tooltip component and at least two children, because buttons are
    /// parented under GetChild(1).
    /// </summary>
    public GameObject tooltipprefab;
    /// <summary>
    /// Anchor the current panel's tooltip is placed under; each OnPointerDown branch looks it up
    /// again before using it.
    /// </summary>
    private GameObject tooltippposition;
    /// <summary>
    /// Button prefab cloned once per action; it needs ItemButton, Button and a child Text
    /// component.
    /// </summary>
    public GameObject itembutton;
    /// <summary>
    /// Stacks by count: an empty slot gets one new child, while an occupied slot only has its
    /// amount raised by one. Capacity is not checked here, and IsFilled is the test for a full
    /// stack.
    /// </summary>
    public void StoreItem(Item item)
    {
        if(transform.childCount==0)
        {
            // Instantiate with no parent creates the object at the scene root, so it is moved
            // under the slot next.
            GameObject newItemGo = Instantiate(itemPrefab);
            newItemGo.transform.SetParent(transform);
            // SetParent(Transform) keeps the world position, so zeroing the local position centres
            // the item on the slot.
            newItemGo.transform.localPosition = Vector3.zero;

            // Binds the item data to the new UI object; later reads of Type, ID, Amount and
            // Capacity come from this ItemUI.
            newItemGo.GetComponent<ItemUI>().SetItem(item);
        }
        else
        {
            // Adds the one item to the amount already there; the passed item is not used.
            transform.GetChild(0).GetComponent<ItemUI>().AddAmountTo(1);
        }
    }
   
    void Start()
    {
        tooltippposition = GameObject.Find("tooltippositionbag");
    }

    /// <summary>
    /// Requires an occupied slot, because GetChild(0) on a transform with no children raises an
    /// error.
    /// </summary>
    public Item.ItemType GetItemType()
    {
        return transform.GetChild(0).GetComponent<ItemUI>().Item.Type;
    }

     /// <summary>
     /// Same precondition as GetItemType: the slot must hold an item child.
     /// </summary>
     public int GetItemId(){
        return transform.GetChild(0).GetComponent<ItemUI>().Item.ID;
     }

    /// <summary>
    /// True once the stack has reached its capacity. For example Amount 5 with Capacity 5 gives
    /// true, and Amount 3 gives false. An empty slot raises an error on GetChild(0).
    /// </summary>
    public bool IsFilled()
    {
        ItemUI itemUI = transform.GetChild(0).GetComponent<ItemUI>();
        return itemUI.Amount >= itemUI.Item.Capacity;
    }
    /// <summary>
    /// Virtual, so a subclass can replace the whole dispatch. Only the first matching branch in the
    /// else-if chain runs, and a press while no listed panel has alpha exactly 1 does nothing.
    /// </summary>
    public virtual void OnPointerDown(PointerEventData eventData)
    {
        // Both tests must pass. While the bag is visible, a slot under any other parent skips this
        // branch and goes on to the DealPanel and later checks.
        if(GameObject.Find("BagPanel").GetComponent<CanvasGroup>().alpha==1&&this.transform.parent.name=="Allbagpart"){
                // An empty slot opens no tooltip, and Itemget is left as it was.
                if(this.transform.childCount>0){
            tooltippposition = GameObject.Find("tooltippositionbag");
            // Keeps one tooltip per anchor. Destroy is deferred to the end of the frame, so the
            // old and new tooltip exist together briefly, with the new one as the second child.
            if(tooltippposition.transform.childCount>0){
                Destroy(tooltippposition.transform.GetChild(0).gameObject);
                // Only the bag branch also removes a leftover AskPanel instance when a previous
                // tooltip existed.
                if(GameObject.Find("AskPanel(Clone)")){
                    Destroy(GameObject.Find("AskPanel(Clone)"));
                }
            }
             // Records the pressed item's GameObject on the Player singleton before any button is
             // built.
             Player.Instance.Itemget=this.transform.GetChild(0).gameObject;
            // Created without a parent first, then moved under the bag anchor found by name.
            tooltipobj=Instantiate(tooltipprefab);
            tooltipobj.transform.SetParent(GameObject.Find("tooltippositionbag").transform);
            // SetParent keeps world position and world scale, so local position and scale are
            // reset. The tooltip then sits on the anchor at its own size, whatever the canvas
            // scale.
            tooltipobj.transform.localPosition=Vector3.zero;
            tooltipobj.GetComponent<RectTransform>().localScale=new Vector3(1,1,1);
            // The tooltip text comes from the item itself, read through the slot's first child.
            string text=this.transform.GetChild(0).GetComponent<ItemUI>().Item.GetToolTipText();
        tooltipobj.GetComponent<tooltip>().showtext(text);
        
         // The bag's first button is always the one calling diuqifuntion1; the type-specific
         // buttons below are added after it, in creation order, under the tooltip's second child.
         GameObject dqbuttoninstance=Instantiate(itembutton);
             dqbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
            // getfunction hands the button the ItemUI as it is now, so its handler acts on that
            // item even if the slot changes later.
            dqbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
            dqbuttoninstance.GetComponentInChildren<Text>().text="丢弃";
            // The listener uses the captured local, so each button calls the handler on its own
            // ItemButton.
            dqbuttoninstance.GetComponent<Button>().onClick.AddListener(()=>{
                dqbuttoninstance.GetComponent<ItemButton>().diuqifuntion1();
        });
        // Item type selects the extra bag buttons. Equipment, Pet and Fabao each get the same
        // button calling zbfunciton, and types not listed get only the first button.
        if(this.transform.GetChild(0).GetComponent<ItemUI>().Item.Type==Item.ItemType.Equipment){
            GameObject zbbuttoninstance=Instantiate(itembutton);
            zbbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
            zbbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
            zbbuttoninstance.GetComponentInChildren<Text>().text="装备";
            zbbuttoninstance.GetComponent<Button>().onClick.AddListener(()=>{
                zbbuttoninstance.GetComponent<ItemButton>().zbfunciton();
        });
        }
        else if(this.transform.GetChild(0).GetComponent<ItemUI>().Item.Type==Item.ItemType.Consumable){
            // Consumables get two extra buttons, one calling returnitemeffect and one calling
            // setkuaijie.
            GameObject dqbuttoninstance1=Instantiate(itembutton);
             dqbuttoninstance1.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
            dqbuttoninstance1.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
            dqbuttoninstance1.GetComponentInChildren<Text>().text="使用";
            dqbuttoninstance1.GetComponent<Button>().onClick.AddListener(()=>{
                // This listener reads this.transform.GetChild(0) again when clicked, not when
                // built. It acts on whatever item the slot holds at that moment and needs the slot
                // to be occupied then.
                Itemmanager.Instance.returnitemeffect(this.transform.GetChild(0).GetComponent<ItemUI>());
        });
              GameObject dqbuttoninstance2=Instantiate(itembutton);
             dqbuttoninstance2.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
            dqbuttoninstance2.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
            dqbuttoninstance2.GetComponentInChildren<Text>().text="快捷";
            dqbuttoninstance2.GetComponent<Button>().onClick.AddListener(()=>{
                // Also reads the slot's first child when clicked and passes it to setkuaijie along
                // with the fixed argument 10.
                Itemmanager.Instance.setkuaijie(this.transform.GetChild(0).GetComponent<ItemUI>(),10);
        });
        }
        else if(this.transform.GetChild(0).GetComponent<ItemUI>().Item.Type==Item.ItemType.Book){
              // Books get one extra button, which calls returnbookeffect on the Itemmanager
              // singleton with the slot's current item.
              GameObject lwbuttoninstance=Instantiate(itembutton);
             lwbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
            lwbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
            lwbuttoninstance.GetComponentInChildren<Text>().text="领悟";
            lwbuttoninstance.GetComponent<Button>().onClick.AddListener(()=>{
                Itemmanager.Instance.returnbookeffect(this.transform.GetChild(0).GetComponent<ItemUI>());
        });
        }
        else if(this.transform.GetChild(0).GetComponent<ItemUI>().Item.Type==Item.ItemType.LinggenEquipment){
              // LinggenEquipment gets one extra button, which calls xishou on the Operation
              // singleton with the slot's current item.
              GameObject xsbuttoninstance=Instantiate(itembutton);
             xsbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
            xsbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
            xsbuttoninstance.GetComponentInChildren<Text>().text="吸收";
            xsbuttoninstance.GetComponent<Button>().onClick.AddListener(()=>{
                Operation.Instance.xishou(this.transform.GetChild(0).GetComponent<ItemUI>());
        });
        }
         else if(this.transform.GetChild(0).GetComponent<ItemUI>().Item.Type==Item.ItemType.Pet){
              // Pets use the same equip button and zbfunciton handler as Equipment.
              GameObject zbbuttoninstance=Instantiate(itembutton);
            zbbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
            zbbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
            zbbuttoninstance.GetComponentInChildren<Text>().text="装备";
            zbbuttoninstance.GetComponent<Button>().onClick.AddListener(()=>{
                zbbuttoninstance.GetComponent<ItemButton>().zbfunciton();
        });
        }
        else if(this.transform.GetChild(0).GetComponent<ItemUI>().Item.Type==Item.ItemType.Fabao){
              // Fabao items also use the equip button and zbfunciton handler.
              GameObject zbbuttoninstance=Instantiate(itembutton);
            zbbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
            zbbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
            zbbuttoninstance.GetComponentInChildren<Text>().text="装备";
            zbbuttoninstance.GetComponent<Button>().onClick.AddListener(()=>{
                zbbuttoninstance.GetComponent<ItemButton>().zbfunciton();
        });
        }
        }
        }
        
       else if(GameObject.Find("DealPanel").GetComponent<CanvasGroup>().alpha==1){
                // Reached only when the bag test fails: BagPanel is not fully visible or this slot
                // is not under Allbagpart. From here on each panel has its own anchor, and no
                // AskPanel instance is removed.
                if(this.transform.childCount>0){
            tooltippposition = GameObject.Find("tooltippositiondeal");
            if(tooltippposition.transform.childCount>0){
                Destroy(tooltippposition.transform.GetChild(0).gameObject);
            }
             // Itemget is updated in every panel branch, whatever the parent, as long as the slot
             // holds an item.
             Player.Instance.Itemget=this.transform.GetChild(0).gameObject;
            tooltipobj=Instantiate(tooltipprefab);
            tooltipobj.transform.SetParent(GameObject.Find("tooltippositiondeal").transform);
            tooltipobj.transform.localPosition=Vector3.zero;
            tooltipobj.GetComponent<RectTransform>().localScale=new Vector3(1,1,1);
            string text=this.transform.GetChild(0).GetComponent<ItemUI>().Item.GetToolTipText();
            // Writes the tooltip text to the Unity console on each press; the bag branch does not.
            Debug.Log(text);
        tooltipobj.GetComponent<tooltip>().showtext(text);
        // Only bag slots get the mcfunction button; a slot under any other parent shows the
        // tooltip with no buttons.
        if(this.transform.parent.name=="Allbagpart"){
            GameObject mcbuttoninstance=Instantiate(itembutton);
             mcbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
            mcbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
            mcbuttoninstance.GetComponentInChildren<Text>().text="卖出";
            mcbuttoninstance.GetComponent<Button>().onClick.AddListener(()=>{
                mcbuttoninstance.GetComponent<ItemButton>().mcfunction();
        });
        }
        }
        }

        else if(GameObject.Find("LdanPanel").GetComponent<CanvasGroup>().alpha==1){
                // LdanPanel branch. Bag slots can be sent in with rulufuntion, and slots under
                // liandanmodel can be taken back with quhuifunction.
                if(this.transform.childCount>0){
            // Each panel uses its own anchor, so the tooltip removed here is only the one left
            // under this panel.
            tooltippposition = GameObject.Find("tooltippositionldan");
            if(tooltippposition.transform.childCount>0){
                Destroy(tooltippposition.transform.GetChild(0).gameObject);
            }
             Player.Instance.Itemget=this.transform.GetChild(0).gameObject;
            tooltipobj=Instantiate(tooltipprefab);
            tooltipobj.transform.SetParent(GameObject.Find("tooltippositionldan").transform);
            tooltipobj.transform.localPosition=Vector3.zero;
            tooltipobj.GetComponent<RectTransform>().localScale=new Vector3(1,1,1);
            string text=this.transform.GetChild(0).GetComponent<ItemUI>().Item.GetToolTipText();
            Debug.Log(text);
        tooltipobj.GetComponent<tooltip>().showtext(text);
        // Bag items get the furnace button. Consumables also get a use button, which is placed after
        // it.
        if(this.transform.parent.name=="Allbagpart"){
            GameObject mcbuttoninstance=Instantiate(itembutton);
             mcbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
            mcbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
            mcbuttoninstance.GetComponentInChildren<Text>().text="入炉";
            mcbuttoninstance.GetComponent<Button>().onClick.AddListener(()=>{
                mcbuttoninstance.GetComponent<ItemButton>().rulufuntion();
        });
        // Nested inside the Allbagpart case, so consumables in liandanmodel slots do not get this
        // button.
        if(this.transform.GetChild(0).GetComponent<ItemUI>().Item.Type==Item.ItemType.Consumable){
            GameObject mcbuttoninstance1=Instantiate(itembutton);
             mcbuttoninstance1.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
            mcbuttoninstance1.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
            mcbuttoninstance1.GetComponentInChildren<Text>().text="使用";
            mcbuttoninstance1.GetComponent<Button>().onClick.AddListener(()=>{
                // As in the bag branch, the item is looked up again at click time.
                Itemmanager.Instance.returnitemeffect(this.transform.GetChild(0).GetComponent<ItemUI>());
        });
        }
        }
        else if(this.transform.parent.name=="liandanmodel"){
              // Slots under liandanmodel get only the quhuifunction button; items in other
              // containers show the tooltip alone.
              GameObject mcbuttoninstance=Instantiate(itembutton);
             mcbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
            mcbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
            mcbuttoninstance.GetComponentInChildren<Text>().text="取回";
            mcbuttoninstance.GetComponent<Button>().onClick.AddListener(()=>{
                mcbuttoninstance.GetComponent<ItemButton>().quhuifunction();
        });
        }
        }
        }

          else if(GameObject.Find("DzaoPanel").GetComponent<CanvasGroup>().alpha==1){
                // DzaoPanel branch: bag slots get the ruronglufuntion button, and duanzaomodel
                // slots the quhuifunction button.
                if(this.transform.childCount>0){
            tooltippposition = GameObject.Find("tooltippositiondzao");
            if(tooltippposition.transform.childCount>0){
                Destroy(tooltippposition.transform.GetChild(0).gameObject);
            }
             Player.Instance.Itemget=this.transform.GetChild(0).gameObject;
            tooltipobj=Instantiate(tooltipprefab);
            tooltipobj.transform.SetParent(GameObject.Find("tooltippositiondzao").transform);
            tooltipobj.transform.localPosition=Vector3.zero;
            tooltipobj.GetComponent<RectTransform>().localScale=new Vector3(1,1,1);
            string text=this.transform.GetChild(0).GetComponent<ItemUI>().Item.GetToolTipText();
            Debug.Log(text);
        tooltipobj.GetComponent<tooltip>().showtext(text);
        // This branch has no item-type test, so every bag item gets this button while DzaoPanel is
        // visible.
        if(this.transform.parent.name=="Allbagpart"){
            GameObject mcbuttoninstance=Instantiate(itembutton);
             mcbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
            mcbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
            mcbuttoninstance.GetComponentInChildren<Text>().text="熔炼";
            mcbuttoninstance.GetComponent<Button>().onClick.AddListener(()=>{
                mcbuttoninstance.GetComponent<ItemButton>().ruronglufuntion();
        });
        }
        else if(this.transform.parent.name=="duanzaomodel"){
              // The same quhuifunction handler is used in every panel; the ItemUI given through
              // getfunction tells it which item to return.
              GameObject mcbuttoninstance=Instantiate(itembutton);
             mcbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
            mcbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
            mcbuttoninstance.GetComponentInChildren<Text>().text="取回";
            mcbuttoninstance.GetComponent<Button>().onClick.AddListener(()=>{
                mcbuttoninstance.GetComponent<ItemButton>().quhuifunction();
        });
        }
        }
        }

          else if(GameObject.Find("ChestPanel").GetComponent<CanvasGroup>().alpha==1){
                // ChestPanel branch: bag slots get the ruchucunfuntion button, and chestmodel
                // slots the quhuifunction button.
                if(this.transform.childCount>0){
            tooltippposition = GameObject.Find("tooltippositionchuwu");
            if(tooltippposition.transform.childCount>0){
                Destroy(tooltippposition.transform.GetChild(0).gameObject);
            }
             Player.Instance.Itemget=this.transform.GetChild(0).gameObject;
            tooltipobj=Instantiate(tooltipprefab);
            tooltipobj.transform.SetParent(GameObject.Find("tooltippositionchuwu").transform);
            tooltipobj.transform.localPosition=Vector3.zero;
            tooltipobj.GetComponent<RectTransform>().localScale=new Vector3(1,1,1);
            string text=this.transform.GetChild(0).GetComponent<ItemUI>().Item.GetToolTipText();
            Debug.Log(text);
        tooltipobj.GetComponent<tooltip>().showtext(text);
        // Bag slots here call ruchucunfuntion, while the matching case under ChestPanel1 calls
        // ruchucun1funtion.
        if(this.transform.parent.name=="Allbagpart"){
            GameObject mcbuttoninstance=Instantiate(itembutton);
             mcbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
            mcbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
            mcbuttoninstance.GetComponentInChildren<Text>().text="储存";
            mcbuttoninstance.GetComponent<Button>().onClick.AddListener(()=>{
                mcbuttoninstance.GetComponent<ItemButton>().ruchucunfuntion();
        });
        }
        else if(this.transform.parent.name=="chestmodel"){
              // Only slots whose parent is named chestmodel get the quhuifunction button here;
              // chestmodel1 slots are handled in the ChestPanel1 branch.
              GameObject mcbuttoninstance=Instantiate(itembutton);
             mcbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
            mcbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
            mcbuttoninstance.GetComponentInChildren<Text>().text="取回";
            mcbuttoninstance.GetComponent<Button>().onClick.AddListener(()=>{
                mcbuttoninstance.GetComponent<ItemButton>().quhuifunction();
        });
        }
        }
        }

          else if(GameObject.Find("ChestPanel1").GetComponent<CanvasGroup>().alpha==1){
                // ChestPanel1 is checked only after ChestPanel. If both had alpha 1, the
                // ChestPanel branch would run and this one would not.
                if(this.transform.childCount>0){
            tooltippposition = GameObject.Find("tooltippositionchuwu1");
            if(tooltippposition.transform.childCount>0){
                Destroy(tooltippposition.transform.GetChild(0).gameObject);
            }
             Player.Instance.Itemget=this.transform.GetChild(0).gameObject;
            tooltipobj=Instantiate(tooltipprefab);
            tooltipobj.transform.SetParent(GameObject.Find("tooltippositionchuwu1").transform);
            tooltipobj.transform.localPosition=Vector3.zero;
            tooltipobj.GetComponent<RectTransform>().localScale=new Vector3(1,1,1);
            string text=this.transform.GetChild(0).GetComponent<ItemUI>().Item.GetToolTipText();
            Debug.Log(text);
        tooltipobj.GetComponent<tooltip>().showtext(text);
        // Bag slots call ruchucun1funtion here, not ruchucunfuntion, and the tooltip goes under
        // its own anchor.
        if(this.transform.parent.name=="Allbagpart"){
            GameObject mcbuttoninstance=Instantiate(itembutton);
             mcbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
            mcbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
            mcbuttoninstance.GetComponentInChildren<Text>().text="储存";
            mcbuttoninstance.GetComponent<Button>().onClick.AddListener(()=>{
                mcbuttoninstance.GetComponent<ItemButton>().ruchucun1funtion();
        });
        }
        else if(this.transform.parent.name=="chestmodel1"){
              // Slots under chestmodel1 get the quhuifunction button.
              GameObject mcbuttoninstance=Instantiate(itembutton);
             mcbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
            mcbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
            mcbuttoninstance.GetComponentInChildren<Text>().text="取回";
            mcbuttoninstance.GetComponent<Button>().onClick.AddListener(()=>{
                mcbuttoninstance.GetComponent<ItemButton>().quhuifunction();
        });
        }
        }
        }

          else if(GameObject.Find("Hechengpanel").GetComponent<CanvasGroup>().alpha==1){
                // Hechengpanel branch: bag slots get the ruhechengfuntion button, and hechengmodel
                // slots the quhuifunction button.
                if(this.transform.childCount>0){
            tooltippposition = GameObject.Find("tooltippositionhecheng");
            if(tooltippposition.transform.childCount>0){
                Destroy(tooltippposition.transform.GetChild(0).gameObject);
            }
             Player.Instance.Itemget=this.transform.GetChild(0).gameObject;
            tooltipobj=Instantiate(tooltipprefab);
            tooltipobj.transform.SetParent(GameObject.Find("tooltippositionhecheng").transform);
            tooltipobj.transform.localPosition=Vector3.zero;
            tooltipobj.GetComponent<RectTransform>().localScale=new Vector3(1,1,1);
            string text=this.transform.GetChild(0).GetComponent<ItemUI>().Item.GetToolTipText();
            Debug.Log(text);
        tooltipobj.GetComponent<tooltip>().showtext(text);
        // Every bag item gets this button while this panel is visible, whatever its type.
        if(this.transform.parent.name=="Allbagpart"){
            GameObject mcbuttoninstance=Instantiate(itembutton);
             mcbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
            mcbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
            mcbuttoninstance.GetComponentInChildren<Text>().text="放入";
            mcbuttoninstance.GetComponent<Button>().onClick.AddListener(()=>{
                mcbuttoninstance.GetComponent<ItemButton>().ruhechengfuntion();
        });
        }
        else if(this.transform.parent.name=="hechengmodel"){
              // Slots under hechengmodel get the quhuifunction button.
              GameObject mcbuttoninstance=Instantiate(itembutton);
             mcbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
            mcbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
            mcbuttoninstance.GetComponentInChildren<Text>().text="取回";
            mcbuttoninstance.GetComponent<Button>().onClick.AddListener(()=>{
                mcbuttoninstance.GetComponent<ItemButton>().quhuifunction();
        });
        }
        }
        }

        else if(GameObject.Find("XianjiPanel").GetComponent<CanvasGroup>().alpha==1){
                // XianjiPanel branch: bag slots get the ruxianjifuntion button, and xianjimodel
                // slots the quhuifunction button.
                if(this.transform.childCount>0){
            tooltippposition = GameObject.Find("tooltippositionxianji");
            if(tooltippposition.transform.childCount>0){
                Destroy(tooltippposition.transform.GetChild(0).gameObject);
            }
             Player.Instance.Itemget=this.transform.GetChild(0).gameObject;
            tooltipobj=Instantiate(tooltipprefab);
            tooltipobj.transform.SetParent(GameObject.Find("tooltippositionxianji").transform);
            tooltipobj.transform.localPosition=Vector3.zero;
            tooltipobj.GetComponent<RectTransform>().localScale=new Vector3(1,1,1);
            string text=this.transform.GetChild(0).GetComponent<ItemUI>().Item.GetToolTipText();
            Debug.Log(text);
        tooltipobj.GetComponent<tooltip>().showtext(text);
        // As in the other panels, the button choice depends only on the parent's name, not on the
        // item type.
        if(this.transform.parent.name=="Allbagpart"){
            GameObject mcbuttoninstance=Instantiate(itembutton);
             mcbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
            mcbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
            mcbuttoninstance.GetComponentInChildren<Text>().text="放入";
            mcbuttoninstance.GetComponent<Button>().onClick.AddListener(()=>{
                mcbuttoninstance.GetComponent<ItemButton>().ruxianjifuntion();
        });
        }
        else if(this.transform.parent.name=="xianjimodel"){
              // Slots under xianjimodel get the quhuifunction button.
              GameObject mcbuttoninstance=Instantiate(itembutton);
             mcbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
            mcbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
            mcbuttoninstance.GetComponentInChildren<Text>().text="取回";
            mcbuttoninstance.GetComponent<Button>().onClick.AddListener(()=>{
                mcbuttoninstance.GetComponent<ItemButton>().quhuifunction();
        });
        }
        }
        }

          else if(GameObject.Find("CuilianPanel").GetComponent<CanvasGroup>().alpha==1){
                // CuilianPanel branch: bag slots get the rucuilianfuntion button, and cuilianmodel
                // slots the quhuifunction button.
                if(this.transform.childCount>0){
            tooltippposition = GameObject.Find("tooltippositioncuilian");
            if(tooltippposition.transform.childCount>0){
                Destroy(tooltippposition.transform.GetChild(0).gameObject);
            }
             Player.Instance.Itemget=this.transform.GetChild(0).gameObject;
            tooltipobj=Instantiate(tooltipprefab);
            tooltipobj.transform.SetParent(GameObject.Find("tooltippositioncuilian").transform);
            tooltipobj.transform.localPosition=Vector3.zero;
            tooltipobj.GetComponent<RectTransform>().localScale=new Vector3(1,1,1);
            string text=this.transform.GetChild(0).GetComponent<ItemUI>().Item.GetToolTipText();
            Debug.Log(text);
        tooltipobj.GetComponent<tooltip>().showtext(text);
        // Every bag item gets the rucuilianfuntion button here.
        if(this.transform.parent.name=="Allbagpart"){
            GameObject mcbuttoninstance=Instantiate(itembutton);
             mcbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
            mcbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
            mcbuttoninstance.GetComponentInChildren<Text>().text="放入";
            mcbuttoninstance.GetComponent<Button>().onClick.AddListener(()=>{
                mcbuttoninstance.GetComponent<ItemButton>().rucuilianfuntion();
        });
        }
        else if(this.transform.parent.name=="cuilianmodel"){
              // Slots under cuilianmodel get the quhuifunction button.
              GameObject mcbuttoninstance=Instantiate(itembutton);
             mcbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
            mcbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
            mcbuttoninstance.GetComponentInChildren<Text>().text="取回";
            mcbuttoninstance.GetComponent<Button>().onClick.AddListener(()=>{
                mcbuttoninstance.GetComponent<ItemButton>().quhuifunction();
        });
        }
        }
        }

           else if(GameObject.Find("PlantPanel").GetComponent<CanvasGroup>().alpha==1){
              // Last panel checked. Here the anchor is looked up before the empty-slot test, so it
              // is updated even when the slot is empty.
              tooltippposition = GameObject.Find("tooltippositionltian");
              if(this.transform.childCount>0){
            if(tooltippposition.transform.childCount>0){
                Destroy(tooltippposition.transform.GetChild(0).gameObject);
            }
             Player.Instance.Itemget=this.transform.GetChild(0).gameObject;
            tooltipobj=Instantiate(tooltipprefab);
            tooltipobj.transform.SetParent(GameObject.Find("tooltippositionltian").transform);
            tooltipobj.transform.localPosition=Vector3.zero;
            tooltipobj.GetComponent<RectTransform>().localScale=new Vector3(1,1,1);
            string text=this.transform.GetChild(0).GetComponent<ItemUI>().Item.GetToolTipText();
            Debug.Log(text);
        tooltipobj.GetComponent<tooltip>().showtext(text);
        // Only bag slots get the plantfuntion button, and no other container gets any button while
        // this panel is the one visible.
        if(this.transform.parent.name=="Allbagpart"){
            GameObject mcbuttoninstance=Instantiate(itembutton);
             mcbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
            mcbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
            mcbuttoninstance.GetComponentInChildren<Text>().text="种植";
            mcbuttoninstance.GetComponent<Button>().onClick.AddListener(()=>{
                mcbuttoninstance.GetComponent<ItemButton>().plantfuntion();
        });
        }
        }
        }
        
    }
}
