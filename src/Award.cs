/*
 * Hands out rewards and runs scripted one-off events for a cultivation game: random payouts of
 * spirit energy, combat experience and coins, item and material drops, stat and realm gains,
 * healing, and NPC exchanges. It is a scene singleton reached through Instance. It works by
 * changing Player fields, storing items through Knapsack, Chest and slot components, and reporting
 * most outcomes through clickmanager.talkfunction. One-time events read 0/1 flags in
 * MissionData.Instance.missiondic and set them to 1, after which the event shows its repeat text.
 * Random.Range with integer bounds excludes the upper bound, and that sets every chance below.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Award : MonoBehaviour {
	/// <summary>
	/// Inspector-assigned Player. Some methods change it, while others go through Player.Instance.
	/// </summary>
	public Player player;
    /// <summary>
    /// Assigned in Awake, so Instance returns null to any caller that runs before this component
    /// has awoken.
    /// </summary>
    public static Award _instance;
	/// <summary>
	/// Slot whose first child is destroyed and replaced with a new item on each realm breakthrough
	/// in awardjingjietupo.
	/// </summary>
	public GameObject dantianslot;
	public static Award Instance{
		get{
			return _instance;
		}
	}
	
	void Awake () {
		_instance = this;
	}
	/// <summary>
	/// Adds lingyuan of a + level*b*savvy, where a is 1..29. The table maps havechance
	/// 70/60/40/30/20/10 to b of 4/3/2/1.5/1/0.5, and any other value leaves b at 0, so only a is
	/// paid. Example: level 5, havechance 40, savvy 3 gives b=2 and c = a+30, so 31..59.
	/// </summary>
	public void awardmana(int level,int havechance,int savvy){
		int a = Random.Range (1,30);
		float b=0;
		switch (havechance){
		case 70:
			b=4f;
			break;
		case 60:
			b=3f;
			break;
		case 40:
			b=2f;
			break;
		case 30:
			b=1.5f;
			break;
		case 20:
			b=1f;
			break;
		case 10:
			b=0.5f;
			break;
		default:
			break;
		}
		// The float product is truncated toward zero, so 1.5*level*savvy drops its fraction. For
		// example, a=10, level 3, b=1.5, savvy 1 gives 14.5, which becomes 14.
		int c =(int)(a+level*b*savvy);
		Player.Instance.lingyuan+=c;
		clickmanager.Instance.talkfunction(string.Format("体内的灵气提升了<color=yellow>{0}</color>！", c),"green");
		
	}
	/// <summary>
	/// Same formula and multiplier table as awardmana, scaled by kongfu and credited to
	/// shizhanglilian. Unlike awardmana, an unlisted havechance falls back to b=0.8 rather than 0.
	/// </summary>
	public void awardexp(int level,int havechance,int kongfu){
		int a = Random.Range (1,30);
		float b=0;
		switch (havechance){
		case 70:
			b=4f;
			break;
		case 60:
			b=3f;
			break;
		case 40:
			b=2f;
			break;
		case 30:
			b=1.5f;
			break;
		case 20:
			b=1f;
			break;
		case 10:
			b=0.5f;
			break;
		default:
			break;
		}
		// A havechance outside the table is the only way b stays 0 here, so this line alone
		// decides the fallback multiplier.
		if(b==0){
			b=0.8f;
		}
		int c =(int)(a+level*b*kongfu);
		Player.Instance.shizhanglilian+=c;
		clickmanager.Instance.talkfunction(string.Format("你得到了<color=yellow>{0}</color>的实战历练。",c),"green");
	}
	/// <summary>
	/// Adds the player's basicmingwu to the caller's chance before the roll. For example, chance 20
	/// with basicmingwu 5 passes 25 to getEquipment.
	/// </summary>
	public Item awardequipment(int dengji,int chance){
		int newchance = chance + Player.Instance.basicmingwu;
		return RandomEquipment.Instance.getEquipment (dengji,newchance);
	}
	/// <summary>
	/// Picks one entry uniformly by index from 0 to Length-1, so the array needs at least one
	/// entry. A picked id of -1 means no drop and returns null, so callers must handle null.
	/// </summary>
	public Item awarditembyarry(int[] itemarray){
		int count = Random.Range (0, itemarray.Length);
		int itemid = itemarray [count];
		Item newitem = null;
		if(itemid!=-1){
			newitem = InventoryManager.Instance.GetItemById(itemid);
		}
		return newitem;
	}
	/// <summary>
	/// Material counterpart of awarditembyarry: the same uniform pick, with -1 giving null.
	/// </summary>
	public Item awardmaterialbyarry(int[] materialarray){
		int count = Random.Range (0, materialarray.Length);
		int materialid = materialarray [count];
		Item newmateria = null;
		if(materialid!=-1){
			newmateria = InventoryManager.Instance.GetMaterialById(materialid);
		}
		return newmateria;
	}
	/// <summary>
	/// Adding 1 to right makes both bounds inclusive. The roll is used directly as a material id,
	/// so every id in left..right must exist for the name lookup in the message.
	/// </summary>
	public void getorematerial(int left,int right){
		int count = Random.Range (left, right+1);
		Knapsack.Instance.StoreMaterial (count);
		clickmanager.Instance.talkfunction (string.Format("你获得了{0}。",InventoryManager.Instance.GetMaterialById(count).Name),"yellow");
	}
	public void getitemintiems(int id){
		Knapsack.Instance.StoreItem (id);
	}
	/// <summary>
	/// Rolls 1..100: above 85 stores c (16 of 100), 61..85 stores b (25 of 100), and anything else
	/// stores a (60 of 100).
	/// </summary>
	public void getiteminitemsforchest(int a,int b,int c){
		int chance=Random.Range(1,101);
		if(chance>85){
			Knapsack.Instance.StoreItem(c);
		}else if(chance>60){
			Knapsack.Instance.StoreItem(b);
		}else{
			Knapsack.Instance.StoreItem(a);
		}
	}
	/// <summary>
	/// Stores one randomly chosen seed id and then looks up the same id again to name it in the
	/// message.
	/// </summary>
	public void getmaterialseed(int[] materialarray){
		int count = Random.Range (0, materialarray.Length);
		Knapsack.Instance.StoreSeed (materialarray[count]);
		clickmanager.Instance.talkfunction (string.Format("你获得了{0}。",InventoryManager.Instance.GetSeedById(materialarray[count]).Name),"yellow");
	}
	/// <summary>
	/// Same pick-store-announce sequence for materials. It is also used with a one-element array to
	/// give a fixed material, because Range(0,1) always returns 0.
	/// </summary>
	public void getmaterial(int[] materialarray){
		int count = Random.Range (0, materialarray.Length);
		Knapsack.Instance.StoreMaterial (materialarray[count]);
		clickmanager.Instance.talkfunction (string.Format("你获得了{0}。",InventoryManager.Instance.GetMaterialById(materialarray[count]).Name),"yellow");
	}
	/// <summary>
	/// Pays 1..29 plus lucky*times to the inspector player. For example, times 3 and lucky 10 pay
	/// 31..59. The format string puts the amount in {0} and the count in {1}.
	/// </summary>
	public void awardmoneyall(int times, int lucky){
		int a = Random.Range (1,30);
		a += lucky*times;
		player.CoinAmount+=a;
		clickmanager.Instance.talkfunction(string.Format("你总共工作了{1}次，得到了<color=yellow>{0}</color>的金钱。",a,times),"green");
	}
	/// <summary>
	/// Coin version of awardmana: the same multiplier table with b=0 for unlisted values, scaled by
	/// lucky, and paid to the player field rather than Player.Instance.
	/// </summary>
	public void awardmoney(int level, int havechance, int lucky){
		int a = Random.Range (1,30);
		float b=0;
		switch (havechance){
		case 70:
			b=4f;
			break;
		case 60:
			b=3f;
			break;
		case 40:
			b=2f;
			break;
		case 30:
			b=1.5f;
			break;
		case 20:
			b=1f;
			break;
		case 10:
			b=0.5f;
			break;
		default:
			break;
		}
		int c = (int)(a + level * b*lucky);
		player.CoinAmount+=c;
		clickmanager.Instance.talkfunction(string.Format("你得到了<color=yellow>{0}</color>的金钱",c),"green");
	}
	/// <summary>
	/// Rolls a discovery for the named map. The first discovery of a place sets its flag and shows
	/// the find text, and later rolls only show the already-found text. Any unlisted map name does
	/// nothing.
	/// </summary>
	public void awardnewmap(string mainmapname){
		switch(mainmapname){
		case "泥巴沟":
			// Range(1,3) yields 1 or 2, so each of the two places has a one-in-two chance.
			int yunwai = Random.Range (1, 3);
			if(yunwai==1){
				if(MissionData.Instance.missiondic["isfindyunwai"]==0){
					clickmanager.Instance.talkfunction("你发现了云外村！","yellow");
					MissionData.Instance.missiondic["isfindyunwai"]=1;
				}else{
					clickmanager.Instance.talkfunction("你到达了云外村，可惜你早就发现了这里。","yellow");
				}
			}else if(yunwai==2){
				if(MissionData.Instance.missiondic["isfingxuanya"]==0){
					clickmanager.Instance.talkfunction("你发现了断崖！","yellow");
					MissionData.Instance.missiondic["isfingxuanya"]=1;
				}else{
					clickmanager.Instance.talkfunction("你到达了断崖，可惜你早就发现了这里。","yellow");
				}
			}
			break;
		case "云外村":
			// Range(1,5) yields 1..4, so each of the four places has a one-in-four chance, and one
			// of the four branches always runs.
			int shili = Random.Range (1, 5);
			if(shili==1){
				if(MissionData.Instance.missiondic["isfindfeiqi"]==0){
					clickmanager.Instance.talkfunction("你发现了废弃矿场！","yellow");
					MissionData.Instance.missiondic["isfindfeiqi"]=1;
				}else{
					clickmanager.Instance.talkfunction("你到达了废弃矿场，可惜你早就发现了这里。","yellow");
				}
			}else if(shili==2){
				if(MissionData.Instance.missiondic["isfinddahuang"]==0){
					clickmanager.Instance.talkfunction("你发现了大荒野！","yellow");
					MissionData.Instance.missiondic["isfinddahuang"]=1;
				}else{
					clickmanager.Instance.talkfunction("你到达了大荒野，可惜你早就发现了这里。","yellow");
				}
			}else if(shili==3){
				if(MissionData.Instance.missiondic["isfindqinghe"]==0){
					clickmanager.Instance.talkfunction("你发现了青河溪！","yellow");
					MissionData.Instance.missiondic["isfindqinghe"]=1;
				}else{
					clickmanager.Instance.talkfunction("你到达了青河溪，可惜你早就发现了这里。","yellow");
				}
			}else if(shili==4){
				if(MissionData.Instance.missiondic["isfindshili"]==0){
					clickmanager.Instance.talkfunction("你发现了十里荒山！","yellow");
					MissionData.Instance.missiondic["isfindshili"]=1;
				}else{
					clickmanager.Instance.talkfunction("你到达了十里荒山，可惜你早就发现了这里。","yellow");
				}
			}
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// Heals only while current hp is below the total from CharacterPanel. It adds the full amount,
	/// reports it, and then clamps any overshoot back to the maximum. At full hp it does nothing
	/// and shows no message.
	/// </summary>
	public void recoverlife(int number){
		if (Player.Instance.currenthp < CharacterPanel.Instance.TernalHp) {
			Player.Instance.currenthp+=number;
			clickmanager.Instance.talkfunction("你恢复了"+number+"点气血。","green");
			if(Player.Instance.currenthp>CharacterPanel.Instance.TernalHp){
				clickmanager.Instance.talkfunction("气血恢复了满了。","yellow");
				Player.Instance.currenthp=CharacterPanel.Instance.TernalHp;
			}
		}
	}
	/// <summary>
	/// Same clamp logic for a monster's UI hp, but it shows a message only when the heal reaches
	/// full.
	/// </summary>
	public void recoverlifeformonster(int number,CharacterUI monster){
		if (monster.currenthp < monster.uimaxhp) {
			monster.currenthp+=number;
			if(monster.currenthp>monster.uimaxhp){
				clickmanager.Instance.talkfunction(monster.characterget.Name+"气血恢复了满了。","yellow");
				monster.currenthp=monster.uimaxhp;
			}
		}
	}
	/// <summary>
	/// Inner-energy counterpart of recoverlife, checked and clamped against TernalMp.
	/// </summary>
	public void recoverzhenqi(int number){
		if (Player.Instance.currentneiyuan < CharacterPanel.Instance.TernalMp) {
			Player.Instance.currentneiyuan+=number;
			clickmanager.Instance.talkfunction("你恢复了"+number+"点内元。","green");
			if(Player.Instance.currentneiyuan>CharacterPanel.Instance.TernalMp){
				clickmanager.Instance.talkfunction("真气恢复了满了。","yellow");
				Player.Instance.currentneiyuan=CharacterPanel.Instance.TernalMp;
			}
		}
	}
	/// <summary>
	/// Passing each maximum as the amount means any value below full overshoots and is clamped to
	/// exactly full.
	/// </summary>
	public void recoverall(){
		recoverlife (CharacterPanel.Instance.TernalHp);
		recoverzhenqi (CharacterPanel.Instance.TernalMp);
	}
	/// <summary>
	/// Clears the bottleneck flag before adding the level, so the skill can be trained again.
	/// </summary>
	public void awardtuposkill(SkilitemUI skillitemui){
		skillitemui.Item.isatpingjing = false;
		skillitemui.Item.leveladd1 ();
		clickmanager.Instance.talkfunction ("你闭关多日，终于突破了"+skillitemui.Item.Name+"的瓶颈，功法层数加一，可以继续修炼。","yellow");
	}
	/// <summary>
	/// The bag slot is emptied first, so even a full bag takes back a root that is swapped out;
	/// the Item itself stays readable after its GameObject is gone.
	/// </summary>
	public void awardxishoulinggen(ItemUI itemuiget){
		DestroyImmediate (itemuiget.gameObject);
		linggenpanel.Instance.PutOn (itemuiget.Item);
		clickmanager.Instance.talkfunction ("你成功将"+itemuiget.Item.Name+"吸收!","yellow");
	}
	/// <summary>
	/// Maps a key string to one stat field and its display name. An unrecognized key changes
	/// nothing, but the message still prints with an empty stat name.
	/// </summary>
	public void awardshuxing(string shuxing,int number){
		string ShuXingFromString = string.Empty;
		switch (shuxing) {
		case "qili":
			player.basicQili+=number;
			ShuXingFromString = "气力";
			break;
		case "lingdong":
			player.basicLingdong+=number;
			ShuXingFromString = "灵动";
			break;
		case "dongcha":
			player.basicDongcha+=number;
			ShuXingFromString = "洞察";
			break;
		case "huti":
			player.basicHuti+=number;
			ShuXingFromString = "护体";
			break;
		case "gedang":
			player.basicGedang+=number;
			ShuXingFromString = "格挡";
			break;
		case "kuangbao":
			player.basicKuangbao+=number;
			ShuXingFromString = "狂暴";
			break;
		case "qixue":
			player.maxhp+=number;
			ShuXingFromString = "最大气血";
			break;
		case "neiyuan":
			player.maxneiyuan+=number;
			ShuXingFromString = "最大内元";
			break;
		case "lingyuan":
			player.lingyuan+=number;
			ShuXingFromString = "灵气";
			break;
		case "lilian":
			player.shizhanglilian+=number;
			ShuXingFromString="实战历练";
			break;
		default:
			break;
		}
		clickmanager.Instance.talkfunction ("你的"+ShuXingFromString+"增加了"+number+"。","green");
		
	}
	/// <summary>
	/// Numeric form covering only the six combat stats, coded 1 to 6. Any other code leaves every
	/// stat unchanged but still prints the message.
	/// </summary>
	public void awardshuxing(int shuxing,int number){
		string ShuXingFromString = string.Empty;
		switch (shuxing) {
		case 1:
			player.basicQili+=number;
			ShuXingFromString = "气力";
			break;
		case 2:
			player.basicLingdong+=number;
			ShuXingFromString = "灵动";
			break;
		case 3:
			player.basicDongcha+=number;
			ShuXingFromString = "洞察";
			break;
		case 4:
			player.basicHuti+=number;
			ShuXingFromString = "护体";
			break;
		case 5:
			player.basicGedang+=number;
			ShuXingFromString = "格挡";
			break;
		case 6:
			player.basicKuangbao+=number;
			ShuXingFromString = "狂暴";
			break;
		default:
			break;
		}
		clickmanager.Instance.talkfunction ("你的"+ShuXingFromString+"增加了"+number+"。","green");
	}
	/// <summary>
	/// Advances exactly one realm per call along Fanren, Lianti, Lianqi, Zhuji, Jingdang, and
	/// grants that step's stat bonuses. Each successful step also increments duan, sets
	/// iscanshengji to 1, swaps the dantian item for id 19, 20, 21 or 22, and returns the state to
	/// idle. Any other realm only prints the limit message and returns to idle.
	/// </summary>
	public void awardjingjietupo(){
		if(player.myjingjie==Player.Jingjie.Fanren){
			player.basicQili+=20;
			player.basictili+=1;
			player.basicDongcha+=20;
			player.maxhp+=200;
			player.myjingjie=Player.Jingjie.Lianti;
			clickmanager.Instance.talkfunction("你正冲击丹田，忽而感到丹田一热，一股热浪涌向全身，四肢百骸都浸润在暖流之中——","green");
			clickmanager.Instance.talkfunction("你踏入炼体境界。气力+20，洞察+20，最大体力+1，最大气血+200。","yellow");
			clickmanager.Instance.talkfunction("一口浊气豁然清明，变成混沌灵气。","yellow");
			Player.Instance.duan+=1;
			Player.Instance.iscanshengji=1;
			// DestroyImmediate removes the old child at once, unlike Destroy, which waits until
			// the end of the frame. This means the slot is empty when StoreItem runs. GetChild(0)
			// needs the slot to already hold a child.
			DestroyImmediate(dantianslot.transform.GetChild(0).gameObject);
			dantianslot.GetComponent<LingenSlot>().StoreItem(InventoryManager.Instance.GetItemById(19));
			Player.Instance.state=Player.zhuantaiputong.idle;
		}else if(player.myjingjie==Player.Jingjie.Lianti){
			player.basicQili+=30;
			player.basictili+=1;
			player.basicDongcha+=30;
			player.basicGedang+=30;
			player.basicHuti+=30;
			player.maxhp+=100;
			player.maxneiyuan+=200;
			player.myjingjie=Player.Jingjie.Lianqi;
			clickmanager.Instance.talkfunction("你正冲击丹田，忽而感到丹田一热，一股热浪涌向全身，四肢百骸都浸润在暖流之中——","green");
			clickmanager.Instance.talkfunction("你踏入炼气境界。气力+30，洞察+30，格挡+30，护体+30，最大气血+100，最大内元+200，最大体力+1","yellow");
			clickmanager.Instance.talkfunction("混沌灵气陡然清明，除却杂质，幻化成一团仙气。","yellow");
			Player.Instance.duan+=1;
			Player.Instance.iscanshengji=1;
			DestroyImmediate(dantianslot.transform.GetChild(0).gameObject);
			dantianslot.GetComponent<LingenSlot>().StoreItem(InventoryManager.Instance.GetItemById(20));
			Player.Instance.state=Player.zhuantaiputong.idle;
		}else if(player.myjingjie==Player.Jingjie.Lianqi){
			player.basicKuangbao+=40;
			player.basicLingdong+=40;
			player.basicQili+=40;
			player.basicDongcha+=40;
			player.basicGedang+=40;
			player.basicHuti+=40;
			player.basictili+=2;
			player.maxhp+=250;
			player.maxneiyuan+=250;
			player.myjingjie=Player.Jingjie.Zhuji;
			clickmanager.Instance.talkfunction("你正冲击丹田，忽而感到丹田一热，一股热浪涌向全身，四肢百骸都浸润在暖流之中——","green");
			clickmanager.Instance.talkfunction("你踏入筑基境界。全战斗属性+40，最大气血+250，最大内元+250，最大体力+2","yellow");
			clickmanager.Instance.talkfunction("一团灵气忽而猛地聚集，凝结出一颗金丹胚胎。","yellow");
			Player.Instance.duan+=1;
			Player.Instance.iscanshengji=1;
			DestroyImmediate(dantianslot.transform.GetChild(0).gameObject);
			dantianslot.GetComponent<LingenSlot>().StoreItem(InventoryManager.Instance.GetItemById(21));
			Player.Instance.state=Player.zhuantaiputong.idle;
		}else if(player.myjingjie==Player.Jingjie.Zhuji){
			player.basicKuangbao+=100;
			player.basicLingdong+=100;
			player.basicQili+=100;
			player.basicDongcha+=100;
			player.basicGedang+=100;
			player.basicHuti+=100;
			player.basictili+=4;
			player.maxhp+=500;
			player.maxneiyuan+=500;
			player.myjingjie=Player.Jingjie.Jingdang;
			clickmanager.Instance.talkfunction("你正冲击丹田，忽而感到丹田一热，一股热浪涌向全身，四肢百骸都浸润在暖流之中——","green");
			clickmanager.Instance.talkfunction("你踏入金丹境界。全战斗属性+100，最大气血+500，最大内元+500，最大体力+4","yellow");
			clickmanager.Instance.talkfunction("金丹胚胎发生巨变，竟然在丹田之中凝结出一枚金丹。","yellow");
			Player.Instance.duan+=1;
			Player.Instance.iscanshengji=1;
			DestroyImmediate(dantianslot.transform.GetChild(0).gameObject);
			dantianslot.GetComponent<LingenSlot>().StoreItem(InventoryManager.Instance.GetItemById(22));
			Player.Instance.state=Player.zhuantaiputong.idle;
		}else{
			clickmanager.Instance.talkfunction("你的境界已经到达了天道的限制，目前无法突破。","red");
			Player.Instance.state=Player.zhuantaiputong.idle;
		}
	}
	/// <summary>
	/// The message is shown before the skill is stored in the skill panel.
	/// </summary>
	public void awardlingwujineng(string skillname){
		clickmanager.Instance.talkfunction("你已经领悟了"+skillname+"!","yellow");
		Skillpanel.Instance.StoreSkill (skillname);
	}
	/// <summary>
	/// Guards only on a positive lingyuan. It then deducts Ternalmingwu, adds the same amount as
	/// experience to the root, lets the root update, and refreshes its UI. When nothing is left, it
	/// returns the player to idle.
	/// </summary>
	public void awardlianhua(ItemUI linggenitemui){
		if(Player.Instance.lingyuan>0){
			clickmanager.Instance.talkfunction("你消耗了"+CharacterPanel.Instance.Ternalmingwu+"点灵气，融入灵根。","yellow");
			Player.Instance.lingyuan-=CharacterPanel.Instance.Ternalmingwu;
			((linggen)linggenitemui.Item).GetExp(CharacterPanel.Instance.Ternalmingwu);
			((linggen)linggenitemui.Item).Update();
			linggenitemui.SetItem(linggenitemui.Item,1);
		}else{
			Player.Instance.state=Player.zhuantaiputong.idle;
			clickmanager.Instance.talkfunction("你体内的灵气已经消耗殆尽，无法炼化灵根。","red");
		}
	}
	/// <summary>
	/// Continues only while lingyuan is strictly greater than Ternalmingwu. For example, 12 against
	/// 12 stops and returns to idle. On success it sets the root's experience to Ternalmingwu
	/// through SetExp.
	/// </summary>
	public void awardantian(ItemUI linggenitemui){
		if(Player.Instance.lingyuan-CharacterPanel.Instance.Ternalmingwu>0){
			((linggen)linggenitemui.Item).SetExp(CharacterPanel.Instance.Ternalmingwu);
			((linggen)linggenitemui.Item).Update();
			linggenitemui.SetItem(linggenitemui.Item,1);
		}else{
			Player.Instance.state=Player.zhuantaiputong.idle;
			clickmanager.Instance.talkfunction("你体内的灵气已经消耗殆尽。","red");
		}
	}
	/// <summary>
	/// Same strict check against shizhanglilian and Ternalwudao for skill training. It passes
	/// Ternalwudao to setExp, updates the skill, and redraws its UI item.
	/// </summary>
	public void awardxiulian(SkilitemUI skillitemui){
		if(Player.Instance.shizhanglilian-CharacterPanel.Instance.Ternalwudao>0){
			skillitemui.Item.setExp(CharacterPanel.Instance.Ternalwudao);
			skillitemui.Item.Update();
			skillitemui.SetItem(skillitemui.Item);
		}else{
			Player.Instance.state=Player.zhuantaiputong.idle;
			clickmanager.Instance.talkfunction("你体内的实战历练已经消耗殆尽。","red");
		}
	}
	public void recoverformbinsi(){
		// Find returns null when no entry matches, so the revival runs only when the dying marker
		// is in idlelist. In that case the marker is removed and 10 hp and 10 inner energy are
		// restored through the usual clamped heals.
		if(player.idlelist.Find(a=>a=="<濒死>")!=null){
			player.idlelist.Remove("<濒死>");
			clickmanager.Instance.talkfunction("虚空灵魂：怎么回事小老弟，怎么搞成这个样子？","green");
			clickmanager.Instance.talkfunction("虚空灵魂朝你眉心一点，你从濒死状态恢复过来。","yellow");
			recoverlife(10);
			recoverzhenqi(10);
			clickmanager.Instance.talkfunction("气血和真气恢复了少许。","yellow");
		}else{
			clickmanager.Instance.talkfunction("虚空灵魂：武道之途要潜心修炼，没事别来烦我。");
		}
	}
	/// <summary>
	/// The first search gives items 19 and 99 and sets isgetfromshiti. Later searches give nothing.
	/// </summary>
	public void isfindbody(){
		if(MissionData.Instance.missiondic["isgetfromshiti"]==0){
			getitemintiems(19);
			getitemintiems(99);
			clickmanager.Instance.talkfunction("一团<color=yellow>混沌灵气</color>从尸骨中飞散出来。你找到一本<color=yellow>王八心法</color>。");
			MissionData.Instance.missiondic["isgetfromshiti"]=1;
		}else{
			clickmanager.Instance.talkfunction("这不过剩余一堆枯骨，你还想要得到什么呢？","green");
		}
	}
	/// <summary>
	/// Stores one random item id from 28..30 plus five fixed ids in Chest, and two ids in Knapsack.
	/// It checks no flag, so every call adds the full set again.
	/// </summary>
	public void firstitems(){
		int a=Random.Range(28,31);
		Chest.Instance.StoreItem(a);
		Chest.Instance.StoreItem(127);
		Chest.Instance.StoreItem(128);
		Chest.Instance.StoreItem(32);
		Chest.Instance.StoreItem(17);
		Chest.Instance.StoreItem(140);
		Knapsack.Instance.StoreItem(18);
		Knapsack.Instance.StoreItem(141);
	}
	public void firstgetmoney(){
		if(MissionData.Instance.missiondic["isgivemoney"]==0){
			// The first greeting pays 60..119 coins.
			int a = Random.Range(60,120);
			player.CoinAmount+=a;
			clickmanager.Instance.talkfunction("你朝老婆婆问好，不料老婆婆忽然哭泣起来。","green");
			clickmanager.Instance.talkfunction("婆婆：那边说话的是谁，是不是我的小阿福？","yellow");
			clickmanager.Instance.talkfunction("你连忙道：不是，不是，我不是什么阿福——","green");
			clickmanager.Instance.talkfunction("婆婆哭道:你想要离开这小地方，想要成为修真者，婆婆再也不拦你，婆婆让你走，拿走，这是盘缠——","yellow");
			clickmanager.Instance.talkfunction("你得到"+a+"碎灵石，一脸茫然。","green");
			MissionData.Instance.missiondic["isgivemoney"]=1;
		}else{
			// Later visits roll 1..19. Only 3 pays 1..3 coins (1 in 19), 15..19 gives the warning
			// (5 in 19), and the rest give the no-money line.
			int z= Random.Range(1,20);
			if(z==3){
				int b=Random.Range(1,4);
				player.CoinAmount+=b;
				clickmanager.Instance.talkfunction("婆婆：阿福啊——婆婆这里还有"+b+"个碎灵石,你去给自己买点好吃的","yellow");
			}else if(z>=15){
				clickmanager.Instance.talkfunction("婆婆：这南边的黄泥洞你可别乱走，洞里有妖怪。","green");
			}else{
				clickmanager.Instance.talkfunction("婆婆：阿福啊——婆婆老了，一分钱也没有了。","green");
			}
		}
	}
	public void ishavehammer(){
		// The hammer is only checked, not removed. Once isgivehamer is 1, the final branch runs
		// whether or not the hammer is held.
		if(Knapsack.Instance.returnifeuqiment("小锤子")&&MissionData.Instance.missiondic["isgivehamer"]==0){
			MissionData.Instance.missiondic["isgivehamer"]=1;
			clickmanager.Instance.talkfunction("金大锤：没想到你真的帮我找回来了，既然如此这把小锤子就送给你了，后院的破熔炉你可以随便用了。","yellow");
		}else if(!Knapsack.Instance.returnifeuqiment("小锤子")&&MissionData.Instance.missiondic["isgivehamer"]==0){
			clickmanager.Instance.talkfunction("金大锤：我丢弃了一把小锤子在矿场里，那可是我当初才学打铁就带在身上的,不知道谁能帮我找到","yellow");
		}else{
			clickmanager.Instance.talkfunction("金大锤：嘿嘿，你这小子真不错！","green");
		}
	}
	/// <summary>
	/// On the first rescue the flag is set and the NPC's object is destroyed. Destroy takes effect
	/// at the end of the frame.
	/// </summary>
	public void issongdoctor(CharacterUI characterui){
		if(MissionData.Instance.missiondic["isfinddocter"]==0){
			MissionData.Instance.missiondic["isfinddocter"]=1;
			clickmanager.Instance.talkfunction("赤脚大夫：救命啊——救命啊，我被困在这里了！还好有你来救我了，我是这一代的赤脚医生，溜了，溜了。","yellow");
			clickmanager.Instance.talkfunction("赤脚大夫一溜烟似的跑了。","yellow");
			Destroy(characterui.gameObject);
		}else{
			clickmanager.Instance.talkfunction("赤脚大夫：幸好有你救了我，那妖怪把我困在那里，我都要吓尿了。","yellow");
		}
	}
	public void isgivemeaat(){
		// The reward is given only when the meat is both found and actually removed. A failed
		// removal gives no message at all.
		if(Knapsack.Instance.returnifeuqiment("野狗肉")){
			if(Knapsack.Instance.removeitems("野狗肉",1)){
				clickmanager.Instance.talkfunction("屠三：哈哈，这下子我有口福了,给你一份杀猪刀法残页。","yellow");
				int[] a={54};
				getmaterial(a);
			}
		}else{
			clickmanager.Instance.talkfunction("屠三：这两天村里的野狗叫的很凶，你要是给我带点狗肉来，我就教你一点祖传的杀猪刀法。","yellow");
		}
	}
	public void iscangetfromtangyuan(){
		// Needs returnlinggennunber to be at least 4. The book is paid once, and isgetfromtangyuan
		// blocks repeats.
		if(linggenpanel.Instance.returnlinggennunber()>=4){
			if(MissionData.Instance.missiondic["isgetfromtangyuan"]==0){
				clickmanager.Instance.talkfunction("好样的，我给你一本我私藏的功法。","yellow");
				// z is 1..3, giving ids 105, 110 or 108 with a one-in-three chance each. Every
				// branch overwrites y's starting value.
				int z = Random.Range(1,4);
				int y=1;
				if(z==1){
					y=105;
				}else if(z==2){
					y=110;
				}else{
					y=108;
				}
				Knapsack.Instance.StoreItem(y);
				clickmanager.Instance.talkfunction("汤圆大爷交给你一本秘籍，你将它收入囊中。","green");
				MissionData.Instance.missiondic["isgetfromtangyuan"]=1;
			}else{
				clickmanager.Instance.talkfunction("少年，武道一途路漫漫，且行哉！","green");
			}
			
		}else{
			clickmanager.Instance.talkfunction("你的根基还不够稳定，你要是吸收了三根灵根，我会奖励你一本功法。","yellow");
		}
	}
	public void cunzhang(){
		if(MissionData.Instance.missiondic["isgetgengxin1"]==0){
			clickmanager.Instance.talkfunction("我老人家也不忽悠你了，我祖上有一颗传下来的丹药，看看与你武道修行是否有所助益。","yellow");
			clickmanager.Instance.talkfunction("村长给了你一枚奇特丹药。","green");
			// Range(146,150) gives one of the ids 146..149.
			int yighong = Random.Range(146,150);
			Knapsack.Instance.StoreItem(yighong);
			MissionData.Instance.missiondic["isgetgengxin1"]=1;
		}else{
			clickmanager.Instance.talkfunction("我曾经也想成为修真强者，一剑凌云，荡剑四方。","yellow");
		}
	}
	public void xianyandan(){
		if(MissionData.Instance.missiondic["isgetxianyandan"]==0){
			clickmanager.Instance.talkfunction("玉霞子从宝盒里取出一枚丹药，递入你手中，整个暗室发出光彩。","green");
			Knapsack.Instance.StoreItem(150);
			MissionData.Instance.missiondic["isgetxianyandan"]=1;
		}else{
			clickmanager.Instance.talkfunction("显颜丹天下少有，恐怕只有老夫能够炼制。","yellow");
		}
	}
	/// <summary>
	/// Same check-then-remove trade as isgivemeaat: one material is swapped for item 157.
	/// </summary>
	public void duihuanhuannibaobao(){
		if(Knapsack.Instance.returnifeuqiment("黄泥之灵")){
			if(Knapsack.Instance.removeitems("黄泥之灵",1)){
				clickmanager.Instance.talkfunction("对，这就是我需要的材料，给你一个黄泥宝宝吧。","yellow");
				Knapsack.Instance.StoreItem(157);
			}
		}else{
			clickmanager.Instance.talkfunction("我在附近寻找材料，如果你能给我一份黄泥之灵，我可以给你一个可爱的小家伙。","yellow");
		}
	}
	/// <summary>
	/// Two separate one-time grants, each with its own flag. A first call can pay both: items 158
	/// twice and 156, then 2500 coins and one random id from 146..149.
	/// </summary>
	public void updateforgenxin(){
        if(MissionData.Instance.missiondic["isgetxiaogenxin"]==0){
            Knapsack.Instance.StoreItem(158);
            Knapsack.Instance.StoreItem(158);
            Knapsack.Instance.StoreItem(156);
            MissionData.Instance.missiondic["isgetxiaogenxin"]=1;
            clickmanager.Instance.talkfunction("虚空中云中客伸出一只大手，将两颗丹药猛地往你行囊中一塞，恐怖如斯！","red");
            clickmanager.Instance.talkfunction("一只黑煤球忽然从天而降，落入你的手中。","yellow");
        }
        if(MissionData.Instance.missiondic["isgetgenxin2"]==0){
            Player.Instance.CoinAmount+=2500;
            clickmanager.Instance.talkfunction("云中客飘身而至——","yellow");
            clickmanager.Instance.talkfunction("云中客双手奉上2500碎灵石,和一枚先天丹药。","yellow");
            int yighong = Random.Range(146,150);
			Knapsack.Instance.StoreItem(yighong);
            clickmanager.Instance.talkfunction("你来不及回应，云中客转瞬之间消失——","yellow");
            MissionData.Instance.missiondic["isgetgenxin2"]=1;
        }
    }
    /// <summary>
    /// Once iscanpass is 1, only the idle line shows. Before that, the flag is set only after the
    /// heart has actually been removed from the bag.
    /// </summary>
    public void giveyaotengzhixin(){
        if(MissionData.Instance.missiondic["iscanpass"]==0){
            if(Knapsack.Instance.returnifeuqiment("妖藤之心")){
                if(Knapsack.Instance.removeitems("妖藤之心",1)){
                    clickmanager.Instance.talkfunction("干得不错，你可以从这里走了。","yellow");
                    MissionData.Instance.missiondic["iscanpass"]=1;
                }
            }else{
                clickmanager.Instance.talkfunction("过是可以过了，可是你必须给我一个妖藤之心，我才放你过去——嘻嘻。","yellow");
            }
        }else{
            clickmanager.Instance.talkfunction("其实守在这里一点也不好玩。","yellow");
        }
    }
}
