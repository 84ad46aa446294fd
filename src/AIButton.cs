/*
 * Links a clicked character's UI to the player's attack, info and loot actions. getmonster caches
 * the CharacterUI and copies its data into Player.monstergetdata, and every other method except
 * getitem reads that cached reference, so getmonster must run first. The attack methods check the
 * player's current state, then set the player's state, target and flags along with the target's
 * flags, and report through clickmanager. The info methods build text from the target's data and
 * from InventoryManager lookups, and getitem allows a pickup only once per Monstershiti counter.
 */
using UnityEngine;

public class AIButton : MonoBehaviour
{
    /// <summary>
    /// Only getmonster sets this field, and no other method here checks it for null, so calling
    /// them before getmonster throws a NullReferenceException.
    /// </summary>
    CharacterUI characterget;
    // Start is called before the first frame update
    void Start()
    {
        
    }

   /// <summary>
   /// Besides caching the reference, it pushes the target's data object to the player singleton, so
   /// Player.monstergetdata and the cached CharacterUI refer to the same target data.
   /// </summary>
   public void getmonster(CharacterUI getmonster)
    {
        characterget = getmonster;
        Player.Instance.monstergetdata = characterget.characterget;
    }

    public void startattack()
    {
        // Two states can start a fight. From idle it begins one, and from zhangdou it only
        // switches the target. Both branches set the same fields and differ only in the message.
        // Any other state, such as qiecuo, is refused with a message and nothing changes.
        if (Player.Instance.state==Player.zhuantaiputong.idle)
        {
            Player.Instance.Attackobject = characterget.transform.gameObject;
            Player.Instance.state = Player.zhuantaiputong.zhangdou;
            Player.Instance.attacking = true;
            characterget.attacking = true;
            clickmanager.Instance.talkfunction(string.Format("你朝{0}发动袭击，{0}大怒，朝你攻杀过来！", characterget.characterget.Name), "red");
            Player.Instance.IfIclickforplayer();
            Player.Instance.IfIclickforohter();
        }
       else if(Player.Instance.state == Player.zhuantaiputong.zhangdou)
        {
            Player.Instance.Attackobject = characterget.transform.gameObject;
            Player.Instance.state = Player.zhuantaiputong.zhangdou;
            Player.Instance.attacking = true;
            characterget.attacking = true;
            clickmanager.Instance.talkfunction(string.Format("你出其不意，转而朝{0}发动袭击。", characterget.characterget.Name), "red");
            Player.Instance.IfIclickforplayer();
            Player.Instance.IfIclickforohter();
        }
           
        else
        {
            clickmanager.Instance.talkfunction("你正在忙别的事情，没有办法开始。");
        }
    }

    /// <summary>
    /// Only idle can start this mode. Unlike startattack, it enters qiecuo and sets iscompeting on
    /// both sides. A call made while already in qiecuo or zhangdou is refused.
    /// </summary>
    public void starttryattack()
    {
        if (Player.Instance.state == Player.zhuantaiputong.idle)
        {
            Player.Instance.Attackobject = characterget.transform.gameObject;
            Player.Instance.state = Player.zhuantaiputong.qiecuo;
            Player.Instance.attacking = true;
            characterget.attacking = true;
            Player.Instance.iscompeting = true;
            characterget.iscompeting = true;
            clickmanager.Instance.talkfunction(string.Format("你朝{0}鞠了一躬，笑道，“请赐教！”", characterget.characterget.Name), "green");
            clickmanager.Instance.talkfunction(string.Format("{0}笑道，那多有得罪了！", characterget.characterget.Name), "green");
            Player.Instance.IfIclickforplayer();
            Player.Instance.IfIclickforohter();
        }
       
        else
        {
            clickmanager.Instance.talkfunction("你正在忙别的事情，没有办法开始。");
        }
    }

    public void showobjectinformation()
    {
        clickmanager.Instance.talkfunction
            (characterget.characterget.Name+"\n境界:"
            + characterget.returnjingjiebytype(characterget.characterget.Theaitype, characterget.characterget)
            + "\t\t等级:" + characterget.characterget.Dengji + "\n" + characterget.characterget.Describtion,"yellow");
        showwhatcanweget();
    }

    /// <summary>
    /// Each id is looked up twice, and ids whose lookup returns null are skipped. Every name found
    /// gets a trailing period. For example, item ids {3, 999} with only 3 known yield "Name3.". An
    /// empty result is replaced by a placeholder before posting.
    /// </summary>
    public void showwhatcanweget()
    {
        int[] itemarray=characterget.characterget.BootyItemId;
        int[] materialarray=characterget.characterget.BootyMaterialId;
        string itemgetstring = string.Empty;
        for (int i = 0; i < itemarray.Length; i++)
        {
            if (InventoryManager.Instance.GetItemById(itemarray[i])!=null)
            {
                itemgetstring = itemgetstring + InventoryManager.Instance.GetItemById(itemarray[i]).Name + ".";
            }
        }


        string getmaterial = string.Empty;
        for (int i = 0; i < materialarray.Length; i++)
        {
            if (InventoryManager.Instance.GetMaterialById(materialarray[i])!=null)
            {
                getmaterial = getmaterial + InventoryManager.Instance.GetMaterialById(materialarray[i]).Name + ".";
            }
        }
        if (itemgetstring==string.Empty)
        {
            itemgetstring = "无";
        }
        if (getmaterial==string.Empty)
        {
            getmaterial = "无";
        }
        clickmanager.Instance.talkfunction("物品掉落：" + itemgetstring, "yellow");
        clickmanager.Instance.talkfunction("材料掉落：" + getmaterial, "yellow");
    }

    public void hudong()
    {
        clickmanager.Instance.talkfunction(characterget.characterget.Name+":"+characterget.characterget.Hudongcontent, "green");
    }

    /// <summary>
    /// shiti.times acts as a once-only latch. On the first call (times 0) the message is posted,
    /// the item is stored if it is non-null, and times becomes 1. Later calls only post the
    /// already-searched message. A null item still uses up the search.
    /// </summary>
    public void getitem(string content,Item item,Monstershiti shiti,int level,int havechance)
    {
        if (shiti.times == 0)
        {
            if (item != null)
            {
                clickmanager.Instance.talkfunction(content, "green");
                Knapsack.Instance.StoreItem(item);
                shiti.times++;
            }
            else
            {
                clickmanager.Instance.talkfunction(content, "green");
                shiti.times++;
            }
        }
        else
        {
            clickmanager.Instance.talkfunction("这里你已经搜刮过了。", "green");
        }
    }
}
