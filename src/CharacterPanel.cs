/*
 * Runs the character status panel. It places items into equipment, pet and treasure slots and
 * sends any item it replaces to the knapsack. Every frame it rebuilds the attribute totals shown
 * on screen. The totals start from the player's base values and add bonuses from the root slots in
 * linggenpanel, the equipped skills in Skillpanel and the panel's own slots. A combat score is
 * taken from them, then the status tags in player.idlelist are applied in a fixed order and the
 * results are kept in the public Ternal fields. SaveInventory and LoadInventory write and read one
 * record per slot in slot order, and loading ends by re-running the treasure slots' setup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using Newtonsoft.Json;
using System.Text;
using System;

/// <summary>
/// 角色界面脚本
/// </summary>
public class CharacterPanel:Inventory
{
    /// <summary>
    /// Filled by Instance on its first use and reused after that.
    /// </summary>
    private static CharacterPanel _instance;
    /// <summary>
    /// 更新角色属性的文本
    /// </summary>
    private Text propertyText;
    /// <summary>
    /// Gets the appearance description every frame from showrongmao1.
    /// </summary>
    public Text desrongmao;
    /// <summary>
    /// 角色物品栏里的出战宠物槽
    /// </summary>
    public EquipmentSlot[] fabaolist;
    /// <summary>
    /// Player对象
    /// </summary>
    private Player player;
    /// <summary>
    /// These hold the final values from the last UpdatePropertyText call, after bonuses and status
    /// tags. They are rewritten every frame, so an edit made to them elsewhere lasts only until the
    /// next Update.
    /// </summary>
    public int TernalJingli;
    public int TernalLingdong;
    public int TernalJingzhun;
    public int TernalHuti;
    public int TernalGedang;
    public int TernalKuangbao;
    public int TernalHp;
    public int TernalMp;
    public float TernalAttackspeed;
    public int Ternalrongmao;
    public int Ternalwudao;
    public int Ternalfuyun;
    public int Ternalcaiyun;
    public int Ternalmingwu;
    private int InitialQili;
    private int InitialLingdong;
    private int InitialJingzhun;
    private int InitialHuti;
    private int InitialGedang;
    private int InitialKuangbao;
    /// <summary>
    /// The combat score is computed before status tags are applied, so buffs and debuffs never
    /// change it.
    /// </summary>
    public int TernalZhanLi;
    public static CharacterPanel Instance
    {
        get
        {
            // The panel is found once by the scene object name "StatePanel" and then cached. If no
            // such object exists, Find returns null and the GetComponent call on it throws.
            if (_instance == null)
            {
                _instance = GameObject.Find("StatePanel").GetComponent<CharacterPanel>();
            }
            return CharacterPanel._instance;
        }
    }
    public override void Start()
    {
        // The Inventory startup runs first. The text and player lookups below use the object name
        // "updatestate" and the tag "Player", so both objects must exist before the first Update,
        // which uses them.
        base.Start();
        propertyText = GameObject.Find("updatestate").GetComponent<Text>();
        player =GameObject.FindGameObjectWithTag ("Player").GetComponent<Player>();
    }
    public void Update()
    {
        // The order matters: showrongmao1 reads Ternalrongmao, which UpdatePropertyText has just
        // set for this frame.
        UpdatePropertyText();
        showrongmao1();
    }
    public void chongxingzhuanbeifabao(){
		// For each treasure slot that holds an item, this passes the item's name to the
		// fabaofunction component on the slot's child, which re-runs its per-name setup.
		// LoadInventory calls this after it refills the slots.
		foreach (EquipmentSlot slot in fabaolist){
			if (slot.transform.childCount > 0){
				slot.transform.GetChild(0).GetComponent<fabaofunction>().judgename(slot.transform.GetChild(0).GetComponent<ItemUI>().Item.Name);		
			}
		}
	}
    /// <summary>
    /// 向出战宠物槽里添加宠物物品
    /// </summary>
    /// <param name="item"></param>
    public void Putonpet(Item item)
    {
        print("调用了。");
         Item item2 = null;
        // Only the first slot whose IsrightItemforpet accepts the item is used. If no slot accepts
        // it, nothing is placed.
        foreach (Slot s in slotList)
        {
            EquipmentSlot slot = s as EquipmentSlot;
            if (slot.IsrightItemforpet(item))
            {
                // An occupied slot is swapped: the existing ItemUI is reused with the new item and
                // amount 1, and its former item is kept in item2.
                if (slot.transform.childCount > 0)
                {
                    ItemUI oldItemUI = slot.transform.GetChild(0).GetComponent<ItemUI>();
                    item2 = oldItemUI.Item;
                    
                    oldItemUI.SetItem(item, 1);
                    
                }
                else
                {
                    slot.StoreItem(item);
                }
                //脱掉的装备放入背包
                break;
            }
        }
        // The replaced pet goes to the knapsack only after the slot already shows the new one.
        if (item2!=null)
        {
            Knapsack.Instance.StoreItem(item2);
        }
    }
    public bool Putonfabao(Item item){
	
		bool shifou = true;
        // Unlike pets and equipment, a treasure never replaces an occupant. Only an empty slot
        // accepted by IsrightItemforfabao takes the item, and the method returns true at once. If
        // every fitting slot is full or none fits, a tip is shown and false is returned.
        foreach (Slot s in slotList)
        {
            EquipmentSlot slot = s as EquipmentSlot;
            if (slot.IsrightItemforfabao(item)&&slot.transform.childCount==0)
            {
                slot.StoreItem(item);
                shifou = false;
                return true;
            }
           
        }
        if (shifou){
			InventoryManager.Instance.tiptalk("法宝槽满了。");
		}
		
		return false;
	}
    /// <summary>
    /// 向装备槽中添加装备
    /// </summary>
    /// <param name="item"></param>
    public void PutOn(Item item)
    {
        Item item2 = null;
        // This uses the same swap logic as Putonpet but checks with IsRightItem. For example,
        // equipping a new helmet over an old one leaves the new helmet in the slot UI and stores
        // the old one in the knapsack.
        foreach (Slot s in slotList)
        {
            EquipmentSlot slot = s as EquipmentSlot;
            if (slot.IsRightItem(item))
            {
                if (slot.transform.childCount > 0)
                {
                    ItemUI oldItemUI = slot.transform.GetChild(0).GetComponent<ItemUI>();
                    item2 = oldItemUI.Item;
                    oldItemUI.SetItem(item, 1);
                }
                else
                {
                    slot.StoreItem(item);
                }
                //脱掉的装备放入背包
                break;
            }
        }
        if (item2 != null)
        {
            Knapsack.Instance.StoreItem(item2);
        }
    }
    /// <summary>
    /// 脱下装备，直接放入背包; false when the bag has no room for it.
    /// </summary>
    /// <param name="item"></param>
    public bool PutOff(Item item)
    {
        // This only stores the item in the knapsack. It does not touch any slot itself.
        return Knapsack.Instance.StoreItem(item);
    }
    /// <summary>
    /// 更新人物属性文本
    /// </summary>
    private void UpdatePropertyText()
    {
        // The totals start from Player.Instance base values. The attack speed and the four innate
        // values ending in temp come from the cached player field instead.
        int strength = Player.Instance.basicQili;
        int dexterity =Player.Instance .basicLingdong ;
        int crit =Player.Instance.basicKuangbao ;
        int defense =Player.Instance.basicHuti ;
        int block =Player.Instance.basicGedang ;
        int accuracy =Player.Instance.basicDongcha ;
        int fuyun =Player.Instance.basicfuyun;
        int caiyun=Player.Instance.basiccaiyuan ;
        int mingwu=Player.Instance.basicmingwu ;
        int wudao = Player.Instance.basicwudao;
        int level =Player.Instance.dengji;
        string Playername = Player.Instance.Playername;
        Player.Jingjie jingjie = Player.Instance.myjingjie;
        // The displayed age is the sum of the player's age and nian.
        int age = Player.Instance.age+Player.Instance .nian;
        string xingbie = Player.Instance.xingbie;
        int zhanglilian = Player.Instance.shizhanglilian;
        int lingyuan = Player.Instance.lingyuan;
        int maxhp = Player.Instance.maxhp;
        int currenthp = Player.Instance.currenthp;
        int maxneiyuan = Player.Instance.maxneiyuan;
        int currenneiyuan = Player.Instance.currentneiyuan;
        int yanzhi = Player.Instance.yanzhi;
        float attackspeed = player.attackpeed;
        int wudaotemp = player.basicwudao;
        int caiyuntemp = player.basiccaiyuan;
        int mingwutemp = player.basicmingwu;
        int fuyuntemp = player.basicfuyun;
        //玩家物品栏中的装备的属性加成
        foreach (Slot s in linggenpanel.Instance.slotList)
        {
            // Only linggen items in the root panel count, and they add only to the six combat
            // stats; hp, mp and innate values are untouched here.
            LingenSlot eslot = s as LingenSlot;
          
            if (eslot.transform.childCount > 0)
            {
                Item item = eslot.transform.GetChild(0).GetComponent<ItemUI>().Item;
                   if (item is linggen)
                {
                    linggen e = (linggen)item;
                    strength += e.Jingli;
                    dexterity +=e.Lingdong;
                    accuracy += e.Jingzhun;
                    defense += e.Huti;
                    block += e.Gedang;
                    crit += e.Kuangbao;
                }
                 
            }
            
        }
        // Equipped skills also raise max hp and max neiyuan, which no other source in this method
        // changes.
        foreach (var item1 in Skillpanel.Instance.skillequimentlist) {
			if (item1.transform.childCount > 0) {
				Skill skill = item1.transform.GetChild(0).GetComponent<SkilitemUI>().Item;
				if (skill != null) {
					strength = strength + skill.Jingli;
					dexterity = dexterity + skill.Lingdong;
					accuracy = accuracy + skill.Jingzhun;
					defense = defense + skill.Huti;
					block = block + skill.Gedang;
					crit = crit + skill.Kuangbao;
					maxhp=maxhp+skill.Hp;
					maxneiyuan=maxneiyuan+skill.Mp;
					
				}

			}
		}
		
		// In the panel's own slots, Equipment and Fabao add the six combat stats. Pet adds the
		// four innate values and yanzhi, and lowers attack speed by its Gongsu.
		foreach (Slot s in slotList)
        {
            EquipmentSlot eslot = s as EquipmentSlot;
            if (eslot.transform.childCount > 0)
            {
                Item item = eslot.transform.GetChild(0).GetComponent<ItemUI>().Item;
                //装备的加成
                if (item is Equipment)
                {
                        Equipment equiep = (Equipment)item;
                   
                        strength += equiep.Jingli;
                        dexterity += equiep.Lingdong;
                        accuracy += equiep.Jingzhun;
                        defense += equiep.Huti;
                        block += equiep.Gedang;
                        crit += equiep.Kuangbao;
                }
                //宠物加成
               
                if (item is Pet)
                {
                    Pet pet=(Pet)item;
                    wudaotemp = wudaotemp +pet.Wudao;
                    mingwutemp = mingwutemp + pet.Mingwu;
                    
                    caiyuntemp = caiyuntemp + pet.Caiyuan;
                    fuyuntemp = fuyuntemp + pet.Fuyun;
                    attackspeed -= pet.Gongsu;
                    yanzhi += pet.Yanzhi;
                }
                //法宝加成
                if (item is Fabao)
                {
                    Fabao cz = (Fabao)item;
                    
                    strength += cz.Jingli;
                    dexterity += cz.Lingdong;
                    accuracy += cz.Jingzhun;
                    defense += cz.Huti;
                    block += cz.Gedang;
                    crit += cz.Kuangbao;
                }
            }
        }
        // The score is the sum of the six combat stats plus max hp and max neiyuan, each divided
        // by 100 with integer division. For example, stats totalling 30 with maxhp 250 and
        // maxneiyuan 199 give 30 + 2 + 1 = 33.
        int zhanli = 0;
        
        zhanli = zhanli + strength;
        zhanli = zhanli + dexterity;
        zhanli = zhanli + accuracy;
        zhanli = zhanli + defense;
        zhanli = zhanli + block;
        zhanli = zhanli + crit;
        zhanli = zhanli +  maxhp / 100;
        zhanli = zhanli + maxneiyuan / 100;
        TernalZhanLi = zhanli;
        //处理buff，刷新属性
        if (player.idlelist.Find(a => a == "<死亡>") != null)
        {
            player.state = Player.zhuantaiputong.die;
        }
        if (player.idlelist.Find(a => a == "<混乱>") != null)
        {
            accuracy = (int)(0.8f * accuracy);
        }
        if (player.idlelist.Find(a => a == "<昏迷>") != null)
        {
            strength = 0;
            dexterity = 0;
            block = 0;
            defense = 0;
            accuracy = 0;
            crit = 0;
            // Several tags set attack speed to a fixed value instead of scaling it, so the last
            // matching tag decides. For example, "<轻伤>" sets 6 but a later "<剑气>" leaves 0.5.
            attackspeed = 1000;
        }
        if (player.idlelist.Find(a => a == "<失明>") != null)
        {

            accuracy = 0;
        }
        if (player.idlelist.Find(a => a == "<重伤>") != null)
        {
            strength = (int)(0.4f * strength);
            dexterity = (int)(0.4f * dexterity);
            block = (int)(0.4f * block);
            defense = (int)(0.4f * defense);
            accuracy = (int)(0.4f * accuracy);
            crit = (int)(0.4f * crit);

            attackspeed = 10f;
        }
        if (player.idlelist.Find(a => a == "<轻伤>") != null)
        {
            strength = (int)(0.7f * strength);
            dexterity = (int)(0.7f * dexterity);
            block = (int)(0.7f * block);
            defense = (int)(0.7f * defense);
            accuracy = (int)(0.7f * accuracy);
            crit = (int)(0.7f * crit);
            attackspeed = 6f;
        }
        if (player.idlelist.Find(a => a == "<虚弱>") != null)
        {
            strength = (int)(0.7f * strength);
        }
        if (player.idlelist.Find(a => a == "<破防>") != null)
        {
            defense = 0;
            block = 0;
        }
        if (player.idlelist.Find(a => a == "<围困>") != null)
        {
            dexterity = 0;
        }
        if (player.idlelist.Find(a => a == "<濒死>") != null)
        {
            strength = 1;
            dexterity = 1;
            block = 1;
            accuracy = 1;
            defense = 1;
            crit = 1;
            attackspeed = 20;
        }
        // The boosting tags come after all the weakening ones, so they multiply the reduced
        // values. A defense already set to 0 by "<破防>" stays 0 under "<厚土>".
        if (player.idlelist.Find(a => a == "<厚土>") != null)
        {
            defense = defense * 2;
        }
        if (player.idlelist.Find(a => a == "<窜云>") != null)
        {
            dexterity = (int)(1.4f * dexterity);
        }
        if (player.idlelist.Find(a => a == "<雀落>") != null)
        {
            strength = (int)(1.1f * strength);
        }
        if (player.idlelist.Find(a => a == "<剑气>") != null)
        {
            attackspeed = 0.5f;
        }
        if (player.idlelist.Find(a => a == "<血剑气>") != null)
        {
            attackspeed = 0.5f;
            strength = (int)(1.3f * strength);
        }
            if (player.idlelist.Find(a => a == "<剑气护身>") != null)
        {
            // Defense here comes from dexterity and replaces any earlier defense result: a
            // dexterity of 50 gives a defense of 60.
            defense = (int)(1.2f * dexterity);
        }
        
        //在Inspector面板修改相应text的值
        TernalJingli = strength;
        TernalJingzhun = accuracy;
        TernalHuti = defense;
        TernalGedang = block;
        TernalLingdong = dexterity;
        TernalKuangbao = crit;
        // Hp and mp totals are not changed by any status tag.
        TernalHp = maxhp;
        TernalMp = maxneiyuan;
        TernalAttackspeed = attackspeed;
        Ternalrongmao = yanzhi;
        Ternalwudao = wudaotemp;
        Ternalmingwu = mingwutemp;
        Ternalfuyun = fuyuntemp;
        Ternalcaiyun = caiyuntemp;
        // Placeholders are positional: {0}-{5} are the six combat stats, {6}-{9} are name, realm,
        // age and gender, {13}-{16} are current and max hp and neiyuan, and {17}-{20} are the
        // innate values. {21}-{26} are base tili, attack speed, score, appearance and the two
        // danyao values. {27} is the stage text, {28} is currentjinjiezhi and {29} is shengjifc's
        // result followed by the jugtetingzhi tag.
        string propertyString = string.Format("姓名:<color=white>{6}</color>\t\t\t境界:<color=white>{7}{27}</color>({28}/{29})\n战力:<color=white>{23}</color>\n年龄:<color=white>{8}</color>\t\t\t性别:<color=white>{9}</color>\t       容貌:<color=white>{24}</color>\t\n体力:<color=white>{10}/{21}</color>\t\t\t药效:<color=white>{25}/{26}</color>\t\t\t攻击速度:<color=white>{22}</color>\n实战历练:<color=white>{11}</color>\t       灵气:<color=white>{12}</color>\n气血:<color=red>{13}/{14}</color>\t       内元:<color=blue>{15}/{16}</color>\n\n战斗属性:\n灵动:<color=white>{0}</color>\t     精准:<color=white>{1}</color>\t     格挡:<color=white>{2}</color>\n力道:<color=white>{3}</color>\t     护体:<color=white>{4}</color>\t     狂暴:<color=white>{5}</color>\n\n先天属性:\n福运:<color=orange>{17}</color>\t     明悟:<color=orange>{18}</color>\n财缘:<color=orange>{19}</color>\t     武道:<color=orange>{20}</color>", TernalLingdong, TernalJingzhun, TernalGedang, TernalJingli, TernalHuti, TernalKuangbao, Playername, translationjingjie(jingjie),age,xingbie, player.currentili, zhanglilian, lingyuan, currenthp, TernalHp, currenneiyuan, TernalMp, Ternalfuyun, Ternalmingwu, Ternalcaiyun, Ternalwudao, player.basictili, TernalAttackspeed, TernalZhanLi, Ternalrongmao, player.currentdanyaoronglang, player.basicdanyaorongliang, player.showduan(player.duan),player.currentjinjiezhi,string.Concat(player.shengjifc(player.duan), jugtetingzhi()));
        propertyText.text = propertyString;
    }
    private string jugtetingzhi() {
		// The green tag is returned unless allduannumber for the current duan is exactly 9, in
		// which case the red tag is returned.
		string datgtebanshi="<color=green>(通明)</color>";
		if (Player.Instance.allduannumber(Player.Instance.duan)==9) {
			datgtebanshi="<color=red>(停滞)</color>";
		}
		return datgtebanshi;
	}

    public string translationjingjie(Player.Jingjie jingjie)
    {
        // A realm value with no case returns an empty string.
        string panduan = string.Empty;
        
        switch (jingjie)
        {
            case Player.Jingjie.Fanren: panduan = "凡人";
                break;
            case Player.Jingjie.Lianti: panduan = "炼体";
                break;
            case Player.Jingjie.Lianqi: panduan = "炼气";
                break;
            case Player.Jingjie.Zhuji: panduan = "筑基";
                break;
            case Player.Jingjie.Jingdang: panduan = "金丹";
                break;
            case Player.Jingjie.Yuanying: panduan = "元婴";
                break;
            case Player.Jingjie.Huasheng: panduan = "化神";
                break;
            case Player.Jingjie.Dongxu: panduan = "洞虚";
                break;
            case Player.Jingjie.Dujie: panduan = "渡劫";
                break;
            case Player.Jingjie.Dacheng: panduan = "大乘";
                break;
        }
        return panduan;
    }
	 public string showrongmao(int yanzhi){
		// The ranges include their upper bound: 0, 1-3, 4-8, 9-15, 16-24, 25-73, 74-82, 83-89,
		// 90-94, 95-98 and 99-100. A negative value or anything above 100 falls to the last
		// branch. For example, a pet raising yanzhi from 70 to 80 moves the text from the 25-73
		// band to the 74-82 band.
		string miaoshu=string.Empty;
		if (yanzhi==0) {
			miaoshu="你长得模模糊糊，不清不楚，脸上似乎蒙上了一层纱布，叫人无法捉摸。";
		}else if (yanzhi>0&&yanzhi<=3) {
			miaoshu="你丑如无盐，身材矮小如猕猴，四肢短促无力，真乃造物之败笔！";
		}else if (yanzhi>3&&yanzhi<=8) {
			miaoshu="你鼻塌眼陷，身躯干瘦如枯木，四肢短小，畸形怪状，好似一阵风便能吹倒。";
		}else if (yanzhi>8&&yanzhi<=15) {
			miaoshu="你眼大如蛋，面似磨盘，四肢不调，腿粗如柱，好似一个铁憨憨。";
		}else if (yanzhi>15&&yanzhi<=24) {
			miaoshu="你毛发旺盛，体味随风飘散，胸粗腿细，实在称不上是普通相貌。";
		}else if (yanzhi>24&&yanzhi<=73) {
			miaoshu="你五官匀称，身躯壮实，相貌平平，不丑不帅。";
		}else if (yanzhi>73&&yanzhi<=82) {
			miaoshu="你眉浓鼻挺，唇红齿白，五官立体，相貌堂堂,叫小姑娘看了心头乱跳。";
		}else if (yanzhi>82&&yanzhi<=89) {
			miaoshu="你面冠如玉，身躯匀称，四肢协调，好一个美男子，方圆十里的女子慕名来看你。";
		}else if (yanzhi>89&&yanzhi<=94) {
			miaoshu="你发丝随风摇动，狭长的丹凤眼配上斜插在眼眶上的剑眉，散发着浑然天成的英气。";
		}else if(yanzhi>94&&yanzhi<=98) {
			miaoshu="你形貌昳丽不似人间之人，举手投足都有夺人心魄的魅力，真乃是天人之姿！";
		}else if (yanzhi>98&&yanzhi<=100) {
			miaoshu="你的容貌已经超然凡尘了，世上无一词可以来形容，眉目一动，足以牵动尘俗。";
		}else{
			miaoshu="你的容颜难以描述，非常的独特，不知道怎么长出来的。";
		}
		
		
		return miaoshu;
	}
	private void showrongmao1(){
		desrongmao.text=showrongmao(Ternalrongmao);
	}
     /// <summary>
     /// 判断装备栏中是否已穿戴改装备
     /// </summary>
     /// <param name="equimentname"></param>
     /// <returns></returns>
    public bool returnifeuqiment(String equimentname){
		// Names are compared across every slot in slotList, with pets and treasures included.
		// Empty slots are skipped, and the first match returns true.
		foreach (Slot slot in slotList){
			if (slot.transform.childCount > 0 && slot.transform.GetChild(0).GetComponent<ItemUI>().Item.Name == equimentname) {
				return true;
			}
		}
		return false;
	}
    public void SaveInventory()
    {
        // One record is written per slot, in slotList order. An empty slot gives "x-"; otherwise
        // the record is the type code, the amount and the item JSON joined by '*' and ended by
        // '-', so one equipment item becomes "2*1*{...}-". The codes 1-9 must stay in step with
        // the switch in LoadInventory.
        StringBuilder content = new StringBuilder();
        foreach (Slot slot in slotList)
        {
            if (slot.transform.childCount > 0)
            {
                ItemUI itemUI = slot.transform.GetChild(0).GetComponent<ItemUI>();
                string jsonString = JsonConvert.SerializeObject(itemUI.Item);
                switch (itemUI.Item.Type)
                {
                    case Item.ItemType.Consumable:
                        content.Append(1 + "*" + itemUI.Amount + "*" + jsonString + "-");
                        break;
                    case Item.ItemType.Equipment:
                        content.Append(2 + "*" + itemUI.Amount + "*" + jsonString + "-");
                        break;
                    case Item.ItemType.Material:
                        content.Append(3 + "*" + itemUI.Amount + "*" + jsonString + "-");
                        break;
                    case Item.ItemType.LinggenEquipment:
                        content.Append(4 + "*" + itemUI.Amount + "*" + jsonString + "-");
                        break;
                    case Item.ItemType.SkillEquipment:
                        content.Append(5 + "*" + itemUI.Amount + "*" + jsonString + "-");
                        break;
                    case Item.ItemType.Seed:
                        content.Append(6 + "*" + itemUI.Amount + "*" + jsonString + "-");
                        break;
                    case Item.ItemType.Book:
                        content.Append(7 + "*" + itemUI.Amount + "*" + jsonString + "-");
                        break;
                    case Item.ItemType.Pet:
                        content.Append(8 + "*" + itemUI.Amount + "*" + jsonString + "-");
                        break;
                    case Item.ItemType.Fabao:
                        content.Append(9 + "*" + itemUI.Amount + "*" + jsonString + "-");
                        break;
                }
            }
            else
            {
                content.Append("x-");
            }
        }

        string path= String.Empty;
        path = Application.persistentDataPath + "/CharacterData.Json";
        FileInfo file = new FileInfo(path);
         {
            // CreateText creates or overwrites the file in persistentDataPath. WriteLine adds a
            // line terminator after the final '-'.
            StreamWriter sw = file.CreateText();
            sw.WriteLine(content);
            sw.Close();
            sw.Dispose();
        }
    }

    public void LoadInventory()
    {
        string NowPath = string.Empty;
        string loadString = string.Empty;
        NowPath = "file:///" + Application.persistentDataPath + "/CharacterData.Json";
        WWW www = new WWW(NowPath);
        while (!www.isDone){}
        loadString=www.text;
        string[] parts = Item.SplitRecords(loadString);
        // The final piece after the last "-" is skipped. Piece i is stored into slotList[i], so
        // the order and count of slots must match what was saved.
        for (int i = 0; i < parts.Length - 1; i++)
        {
            string part = parts[i];
            if (part != "x")
            {
                // The split is capped at three parts, so any '*' inside the JSON stays in
                // jsonString. int.Parse throws if either code field is not a number.
                string[] itemParts = part.Split(new char[] { '*' }, 3);
                int type = int.Parse(itemParts[0]);
                int amount = int.Parse(itemParts[1]);
                string jsonString = itemParts[2];
                // A type code outside 1-9 leaves this plain Item in place.
                Item item = new Item();
                switch (type)
                {
                    case 1:
                        item = JsonConvert.DeserializeObject<Consumable>(jsonString);
                        break;
                    case 2:
                        item = JsonConvert.DeserializeObject<Equipment>(jsonString);
                        break;
                    case 3:
                        item = JsonConvert.DeserializeObject<Material>(jsonString);
                        break;
                    case 4:
                        item = JsonConvert.DeserializeObject<linggen>(jsonString);
                        break;
                    case 5:
                        item = JsonConvert.DeserializeObject<Skill>(jsonString);
                        break;
                    case 6:
                        item = JsonConvert.DeserializeObject<Seed>(jsonString);
                        break;
                    case 7:
                        item = JsonConvert.DeserializeObject<Book>(jsonString);
                        break;
                    case 8:
                        item = JsonConvert.DeserializeObject<Pet>(jsonString);
                        break;
                    case 9:
                        item = JsonConvert.DeserializeObject<Fabao>(jsonString);
                        break;
                }
                // StoreItem is called once per saved unit with the same deserialized object, so an
                // amount of 3 means three calls on slotList[i].
                for (int j = 0; j < amount; j++)
                {
                    slotList[i].StoreItem(item);
                }
            }
        }
        // This runs after all slots are filled, so every restored treasure gets its setup.
        chongxingzhuanbeifabao();
    }
}
