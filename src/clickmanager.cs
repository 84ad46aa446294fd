/*
 * Drives map movement in a Unity scene. Each frame it names the region the player stands in from
 * fixed coordinate boxes. A left click casts a ray and moves the player onto a collider tagged
 * "map" if that collider is close enough and the player's state and the place's entry rule allow
 * it. A move hands the previous place's children back to it, destroys everything under the scene
 * object module, reparents the new place's children under thingsparent, and writes narration and a
 * description to UI Text fields. simulationmove, movetoaplace and movetoavirtalplace repeat parts
 * of that sequence for moves started from code.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

public class clickmanager : MonoBehaviour {


	public GameObject player;

	public float MoveSpeed = 10f;

	public Text Whathappenshow;

	public Text Themainmap;

	public GameObject Scrollbarget;

	public GameObject  Themaplooklike;

	//过去获取的物体
	public GameObject beforegetanyting;

    /// <summary>
    /// Holder for the current place's children while the player is there: setchild moves them in
    /// and setchild2 moves them back out.
    /// </summary>
    public GameObject thingsparent;

    /// <summary>
    /// Assigned in Awake, so Instance is null for any caller that runs before this component wakes;
    /// if several instances exist, the last one to wake is kept.
    /// </summary>
    private static clickmanager _instance;
	/// <summary>
	/// Last region name announced; it starts empty, so the first call to Wheretheplayeris always
	/// prints an arrival line.
	/// </summary>
	private string Mainmap = string.Empty;
    public static clickmanager Instance { get { return _instance; } }

	// Use this for initialization
	void Start () {
		// Clears any value set in the Inspector, so the first move has no earlier place to hand
		// children back to.
		beforegetanyting = null;
    }

    private void Awake()
    {
        _instance = this;
        // talkfunction already uses Whathappenshow and Scrollbarget here in Awake, so both must be
        // assigned before this component wakes.
        talkfunction("你神识一动，忽然再度闯入了这修仙异界。");
    }


    // Update is called once per frame
    void Update () {

		// Runs before anything else appends this frame, so the log is checked before it grows
		// further.
		istoomuchword();

		Wheretheplayeris(player.transform.position);

		if (Input.GetMouseButtonDown(0))
		{
			//射线检测，是不是触碰到了地图
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			// Only colliders tagged "map" start a move; any other click falls through to the
			// second raycast below, which only answers a hit on the object named "Player".
			if (Physics.Raycast(ray, out hit) && hit.collider.tag == "map") {
				//检测是不是玩家在地图的三位坐标附近
				Vector3 position = player.transform.position - hit.collider.transform.position;

                Vector3 realposition = hit.collider.transform.position;

				// The offset includes z, so distance is measured in three axes: (1,0,0) gives 1
				// and passes, while a diagonal (1,1,0) gives 2 and is refused.
				if (position.sqrMagnitude < 1.1)
				{
					
					// Moving needs the player to be idle or judgementistaopao to return true;
					// otherwise the else-if branch below names the state that blocks the move.
					if (Player.Instance.state == Player.zhuantaiputong.idle || Player.Instance.judgementistaopao()) {
						//在允许进入的情况下再允许移动过去
						if (cannotin(hit.collider.name)){
							// Reached only when cannotin returns true, which means entry is
							// allowed; on refusal it has already printed the reason.
							Player.Instance.Objectget=null;
						Player.Instance.Attackobject=null;
						//再允许所有跑到该地图的物体赋予旧地图
						//创造旧地图
						if (beforegetanyting != null) {
								// Must run before beforegetanyting is overwritten on the next
								// line; otherwise the old place's children stay under thingsparent
								// and the link to their owner is lost.
								setchild2(beforegetanyting);
						}
						beforegetanyting=hit.collider.gameObject;
						//删除现有的物体
						foreach (Transform item in GameObject.Find("场景物体操作模块").transform)
						{
							//遍历去删除
							Destroy(item.gameObject);
						}


						talkfunction("你来到了" + hit.collider.name + "。","grey");

						//等待这些物体生成之后再让他去读取数据
						setchild(hit.collider.gameObject);
						Scrollbarget.gameObject.GetComponent<Scrollbar>().value=0;
							// Themainmap.text still holds the region from this frame's
							// Wheretheplayeris call, so the header names the region the player was
							// in before the move.
							Themaplooklike.GetComponent<Text>().text=string.Format("{2}-----{0}\n{1}", hit.collider.name,InventoryManager.Instance.returndescription(hit.collider.name),Themainmap.text);

						// Keeps the player's own z, so only x and y follow the clicked tile.
						player.transform.position = new Vector3(realposition.x,realposition.y,player.transform.position.z);
						// Inside a dungeon the saved place stays the tile the player entered from:
						// a load has no dungeon to put the player in.
						if (!Player.Instance.isinfuben) {
							player.GetComponent<Player>().currentpositon=new Vector3(realposition.x,realposition.y,player.transform.position.z);
						}
                        }
					}
					//防止玩家使用炼精化炁技能之类的随意移动动不动地图

					else if(position.sqrMagnitude < 1.1 && Player.Instance.state != Player.zhuantaiputong.idle){

						// Stays empty for idle and for any state the switch does not list, so the
						// message then has a blank where the activity would be.
						string rttext=string.Empty;

						switch (Player.Instance.state)
						{
							case Player.zhuantaiputong.idle:
								break;
							case Player.zhuantaiputong.wakuang:
							rttext+="挖矿";
								break;
							case Player.zhuantaiputong.diaoyu:
							rttext+="钓鱼";
								break;
							case Player.zhuantaiputong.caiyao:
							rttext+="采药";
								break;
							case Player.zhuantaiputong.zhangdou:
							rttext+="战斗";
								break;
							case Player.zhuantaiputong.tuna:
							rttext+="吐纳";
								break;
							case Player.zhuantaiputong.liaoshang:
							rttext+="疗伤";
								break;
							case Player.zhuantaiputong.dagong:
							rttext+="打工";
								break;
							case Player.zhuantaiputong.xiulian:
							rttext+="修炼";
								break;
							case Player.zhuantaiputong.advantrue:
							rttext+="冒险";
								break;
							case Player.zhuantaiputong.hunt:
							rttext+="打猎";
								break;
							case Player.zhuantaiputong.tuposkill:
							rttext+="突破";
								break;
							case Player.zhuantaiputong.lianhua:
							rttext+="炼化灵根";
								break;
							case Player.zhuantaiputong.die:
							rttext+="死亡了";
								break;
							case Player.zhuantaiputong.dantian:
							rttext+="修炼丹田";
								break;
							case Player.zhuantaiputong.shengji:
							rttext+="突破境界";
								break;
							case Player.zhuantaiputong.xishou:
							rttext+="吸收灵物";
								break;
							case Player.zhuantaiputong.lingwu:
							rttext+="领悟技能";
								break;
							case Player.zhuantaiputong.qiecuo:
							rttext+="切磋";
								break;
						}

						talkfunction("你没有办法离开，你正在"+rttext+"。","red");

					}
				}

			}
            else if(Physics.Raycast(ray, out hit) && hit.collider.name=="Player")
            {
                // Clicking the player's own collider only prompts for a destination.
                talkfunction("你想要去哪里呢？","grey");
            }
		}    
    }


    private void istoomuchword()
    {
        // Once the log passes 2000 characters it is replaced whole with one line, so all earlier
        // narration is lost rather than trimmed.
        if (Whathappenshow.text.Length > 2000)
            Whathappenshow.text = "忽而天地风景一变。\n";
    }


    //显示玩家当前方位
    public void Wheretheplayeris(Vector3 position) {
		//x最小=-6，最大=1，y最小=3，最大=11
		if (position.x >= -6f && position.x <= 1f && position.y >= 3 && position.y <= 11f)
			Themainmap.text = "泥巴沟";
		else if(position.x>=(0.5) && position.x<=(16.5) && position.y>=(-0.5) && position.y<=(10.5))
			Themainmap.text = "云外村";
		else if (position.x >= 2f && position.x <= 8f && position.y >= (-9) && position.y <= (-3))
			Themainmap.text = "废弃矿场";
		else if (position.x >= 10f && position.x <= 18f && position.y >= (10) && position.y <= (16))
			Themainmap.text = "大荒野";
        else if (position.x >= (-24) && position.x <= (-13) && position.y >= (5) && position.y <= (11))
            Themainmap.text = "虚空界";
        else if(position.x >= (19) && position.x <= (39) && position.y >= (-6) && position.y <= (11)) 
            Themainmap.text = "十里荒山";
        else if(position.x >= (-2.5) && position.x <= (1.5) && position.y >= (-4.5) && position.y <= (3.5))
            Themainmap.text = "断崖山";
        else if(position.x >= (8.5) && position.x <= (14.5) && position.y >= (-3.5) && position.y <= (1.5)) 
            Themainmap.text = "青河溪岸";
        else
			Themainmap.text = "野外";
        // The boxes above overlap and are tested in order, so the first match wins: (0.75, 5) fits
        // both the first and second boxes and is named 泥巴沟. A point outside every box is named 野外.
        if (Mainmap != Themainmap.text)
            talkfunction(string.Format("<color=green>你来到了{0}。</color>", Themainmap.text));
		Mainmap = Themainmap.text;
	}



	//设置子物体
	private void setchild(GameObject position) { 
		//获取father底下的物体，并且记录到list
		List<GameObject> wait = new List<GameObject>();
		// Children are copied to a list first, because calling SetParent while enumerating a
		// transform changes the set being enumerated.
		foreach (Transform item in position.transform)
		{
			wait.Add(item.gameObject);
		}
		//再遍历这些物体，设置parent
		foreach (GameObject item in wait)
		{
			item.transform.SetParent(thingsparent.transform);
		}
	}

	//设置回去
	private void setchild2( GameObject position){ 
		List<GameObject> wait = new List<GameObject>();
		foreach (Transform item in thingsparent.transform)
		{
            // The child named "自己" stays under thingsparent across every move; all other children
            // return to the given place.
            if(item.transform.name!="自己")
			    wait.Add(item.gameObject);
		}
		foreach (GameObject item in wait)
		{
			item.transform.SetParent(position.transform);
		}}



	/// <summary>
	/// Thresholds use a strict &gt;, so exactly 90 of 100 hp falls into the second band and returns
	/// the cautious phrase.
	/// </summary>
	private string randomjinrufunction(){

		if (Player.Instance.currenthp > 0.9f * Player.Instance.maxhp) {
			return "你漫不经心的来到";
		}
		else if (Player.Instance.currenthp > 0.6f * Player.Instance.maxhp) {
			return "你谨慎的踏入";
		}
		else if (Player.Instance.currenthp > 0.4f * Player.Instance.maxhp) {
			return "你忙乱的闯入";
		} else{
			return "你慌不择路的跑到";
		}
	}

	//叙述功能
	public void talkfunction(string content){
		// The scrollbar value is reset to 0 after every append.
		Whathappenshow.text += content + "\n";
		Scrollbarget.gameObject.GetComponent<Scrollbar>().value=0;
	}

	public void talkfunction(string content,string color){
		// The color string goes straight into a rich-text color tag, so callers pass names such as
		// "red" or "grey".
		Whathappenshow.text += string.Format("<color={0}>{1}</color>", color,content) + "\n";
		Scrollbarget.gameObject.GetComponent<Scrollbar>().value=0;
	}

	/// <summary>
	/// Maps a place name to a case in cannotin; any name missing from this table can always be
	/// entered.
	/// </summary>
	private static Dictionary<string, int> fb = 
    new Dictionary<string, int>(18)
    {
        {"隐蔽山沟", 0},
        {"大榆树", 1},
        {"矿坑", 2},
        {"铁匠内院", 3},
        {"药师铺子", 4},
        {"菜圃", 5},
        {"牛宅内院", 6},
        {"灵气土地",7},
        {"崖谷",8},
        {"黄泥池",9},
        {"小妖山头",10},
        {"后院",11},
        {"茶楼暗铺",12},
        {"寺庙偏殿",13},
        {"剑阵入口",14},
        {"血剑台",15},
        {"神秘山洞",16},
		{"虚空裂隙",17}
    };
		

	//判断是不是可以命令
	bool cannotin(string mapname){
		int tem;
		// The null check comes first because Dictionary.TryGetValue throws on a null key.
		if(mapname!=null && fb.TryGetValue(mapname, out tem))
		{
			switch (tem)
			{
			case 18:
				break;

			case 0:
				if (MissionData.Instance.judgemission("iskillnigui"))
					return true;
				else {
					talkfunction("泥鬼拦住了你，看来不经过一番苦战你是没有办法过去的。","red");
					return false;
				}

			case 1:
				if (MissionData.Instance.judgemission("iskilldog"))
					return true;
				else {
					talkfunction("一条威风凛凛的大黑狗冲了出来，朝你狂吠不止！","red");
					return false;
				}

			case 2:
				if (MissionData.Instance.judgemission("isdefeatgra"))
					return true;
				else {
					talkfunction("守矿老人拦住了呢，小伙子我还说的不够明白吗，实力不够，是不能进入矿场的。要是你有这个自信，不妨和我过过招。","red");
					return false;
				}

			case 3:
				if (MissionData.Instance.judgemission("isgivehamer"))
					return true;
				else{
					talkfunction("金大锤道，这是我私人宅院，不能让你进去！","red");
					return false;
				}

			case 4:
				if (MissionData.Instance.judgemission("isfinddocter"))
					return true;
				else{
					talkfunction("这里大门紧紧的锁着，如果主人没回来，你肯定没办法进入。","red");
					return false;
				}

			case 5:
				if (MissionData.Instance.judgemission("iskilllimao"))
					return true;
				else{
					talkfunction("一只雪狸猫张牙舞爪的扑向你，把你视作闯入家园的入侵者!","red");
					return false;
				}

			case 6:
				if (MissionData.Instance.judgemission("iskillguanjia"))
					return true;
				else{
					talkfunction("牛家管家喝住了你，站住，什么人？敢在这里瞎晃悠！","red");
					return false;
				}

			case 7:
				if (MissionData.Instance.judgemission("iskillperi"))
					return true;
				else{
					talkfunction("林中小妖眼神冰冷的盯着你，似乎叫你赶快离开。","red");
					return false;
				}

			case 8:
				if (MissionData.Instance.judgemission("istuikaijushi"))
					return true;
				else{
					talkfunction("一块巨石横在你的面前，纹丝不动。","red");
					return false;
				}

			case 9:
				// Unlike most gates, this one checks an equipped item through CharacterPanel
				// rather than a mission flag.
				if (CharacterPanel.Instance.returnifeuqiment("泥地靴"))
					return true;
				else{
					talkfunction("这里一地淤泥，你根本没有办法行走。","red");
					return false;
				}

			case 10:
				if (MissionData.Instance.judgemission("iscanpass"))
					return true;
				else{
					talkfunction("黄毛小妖拦住了你，站住，大王说了不能过就是不能过！","red");
					return false;
				}

			case 11:
				// This gate consumes one key on every successful entry, not just the first.
				if (Knapsack.Instance.removeitems("后院钥匙",1)){
					talkfunction("你使用了一把后院钥匙。","green");
					return true;
				}else {
					talkfunction("你身上没有后院的钥匙，没有办法进入。","red");
					return false;
				}

			case 12:
				if (MissionData.Instance.judgemission("isdefeatshouwei"))
					return true;
				else{
					talkfunction("铁傀儡拉住了你，眼神不善。","red");
					return false;
				}
			case 13:
				if (MissionData.Instance.judgemission("iscanpassmiaoyu"))
					return true;
				else{
					talkfunction("守庙僧人将戒刀横在你的面前。","red");
					return false;
				}
			case 14:
				if (Dataforcangjian.Instance.iscanmovemen)
					return true;
				else{
					talkfunction("守阵人拉住了你，面色凝重道，这里不是可以乱闯的地方，速速离去。","red");
					return false;
				}
			case 15:
				if (Dataforcangjian.Instance.iscanmovetai)
					return true;
				else{
					talkfunction("无名剑神举起手中血剑，笔直的指向你。","red");
					return false;
				}
			case 16:
			if (MissionData.Instance.judgemission("isdefeattengshei"))
					return true;
				else{
					talkfunction("螣蛇抬起头来，警惕的盯着你。","red");
					return false;
				}
			case 17:
					// This place refuses entry unconditionally.
					talkfunction("这是一片无法穿越的虚空裂隙，有着致命的伤害。","red");
					return false;
			}
		}
		// Names not in fb, and any case that breaks out of the switch, allow entry.
		return true;
	}


	//一个用来模拟移动功能的类
	public void simulationmove(Vector3 getposition){
		// The ray is cast from the camera through the target's screen point, so the first collider
		// along it is used. There is no tag, distance, state or cannotin check.
		Vector3 position =  Camera.main.WorldToScreenPoint(getposition);
		Debug.Log("localposition"+getposition);
		Debug.Log("screenposition"+position);
		//射线检测，是不是触碰到了地图
		Ray ray = Camera.main.ScreenPointToRay(position);
		RaycastHit hit;
			if (Physics.Raycast(ray, out hit) )
			{

					Player.Instance.Objectget=null;
					Player.Instance.Attackobject=null;
					//再允许所有跑到该地图的物体赋予旧地图
					//创造旧地图
					if (beforegetanyting != null) {
						setchild2(beforegetanyting);

					}
					beforegetanyting=hit.collider.gameObject;
					//删除现有的物体
					foreach (Transform item in GameObject.Find("场景物体操作模块").transform)
					{
						//遍历去删除
						Destroy(item.gameObject);
					}

					talkfunction("你来到了" + hit.collider.name + "。","grey");

					//等待这些物体生成之后再让他去读取数据
					setchild(hit.collider.gameObject);
					Scrollbarget.gameObject.GetComponent<Scrollbar>().value=0;
						Themaplooklike.GetComponent<Text>().text=string.Format("{2}-----{0}\n{1}", hit.collider.name,InventoryManager.Instance.returndescription(hit.collider.name),Themainmap.text);

					// Unlike a click move, the full position including z is set, and
					// currentpositon is updated even inside a dungeon.
					player.transform.position = getposition;
					player.GetComponent<Player>().currentpositon=getposition;

					
			}
			else{
				Debug.Log("没有找到，目标位置。");
			}
	}


	/// <summary>
	/// Performs the same handover as a click move for a given place object, skipping the distance,
	/// state and entry checks.
	/// </summary>
	public void movetoaplace(GameObject place){
		if (place != null ) {
				
				Player.Instance.Objectget=null;
				Player.Instance.Attackobject=null;
				//在允许所有跑到该地图的物体赋予旧地图
				//创造旧地图
				if (beforegetanyting != null) {
					setchild2(beforegetanyting);
				}
				beforegetanyting=place;
				//删除现有的物体
				foreach (Transform item in GameObject.Find("场景物体操作模块").transform)
				{
					//遍历去删除
					Destroy(item.gameObject);
				}


				talkfunction("你来到了" + place.name + "。","grey");

				//等待这些物体生成之后再让他去读取数据
				setchild(place);
				Scrollbarget.gameObject.GetComponent<Scrollbar>().value=0;
					Themaplooklike.GetComponent<Text>().text=string.Format("{2}-----{0}\n{1}", place.name,InventoryManager.Instance.returndescription(place.name),Themainmap.text);
				
				player.transform.position = new Vector3(place.transform.position.x,place.transform.position.y,player.transform.position.z);
				// Same rule as the click path: inside a dungeon, the saved place stays the tile
				// the player entered from.
				if (!Player.Instance.isinfuben) {
					player.GetComponent<Player>().currentpositon=player.transform.position;
				}
		}
        else
        {
            // A null place leaves the player, the children and beforegetanyting untouched.
            Instance.talkfunction("你需要去的的地方已经一片虚无。","red");
            return;
        }

	}

	/// <summary>
	/// Shows a place that has no map object. The previous place gets its children back, but nothing
	/// new is reparented and the player does not move.
	/// </summary>
	public void movetoavirtalplace(string mapname)
	{

		talkfunction("你来到了" + mapname + "。","grey");
			Themaplooklike.GetComponent<Text>().text=string.Format("{2}-----{0}\n{1}", mapname,InventoryManager.Instance.returndescription(mapname),Themainmap.text);

		Scrollbarget.gameObject.GetComponent<Scrollbar>().value=0;

		// GameObject.Find returns null when no active object has this name, so the module object
		// must exist and be active.
		foreach (Transform item in GameObject.Find("场景物体操作模块").transform)
		{
			//遍历去删除
			Destroy(item.gameObject);
		}

		Player.Instance.Objectget=null;
		Player.Instance.Attackobject=null;

		if (beforegetanyting != null) {
			// beforegetanyting is not cleared afterwards, so a later move calls setchild2 on the
			// same place again.
			setchild2(beforegetanyting);
		}


	}


}
