/*
 * Turns a dead monster into a corpse the player can search. CropseneedDo must be called first. It
 * records the current map, starts a 30-second countdown and, through ShowBooty, pays out coins at
 * once. It also decides the drop in advance and stores the item and the message text. Clicking the
 * corpse (ontouch) creates a search button that passes those stored values to AIButton.getitem.
 * Update runs the countdown; when it ends, the corpse is destroyed and its map's monster manager
 * gets a free slot back.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Monstershiti : MonoBehaviour {

    public string fullname=string.Empty;
    private string content=string.Empty;
    private string originname = string.Empty;
    Item getitem;

    public GameObject AIbutton;
    float Deadtiem;
    bool isdying;
  

    int havechance;
    int monsterlevel;

    public GameObject monsterprefab;

    string mapname;
    public int times;


    // Use this for initialization
    void Start()
    {
        
            
    }


    // Update is called once per frame
    void Update() {
        DestroySelf();
    }

    void DestroySelf() {
        if (isdying == true)
        {
            Deadtiem += Time.deltaTime;
            // After 30 seconds the corpse is removed. The vanish message is logged only when the
            // object "自己" is on the same map.
            if (Deadtiem >= 30) {
                if (Player.Instance.judgementisatsamemap(GameObject.Find("自己"), this.gameObject) == true) {
                    clickmanager.Instance.talkfunction(fullname + "的尸体消失在天地间，化为一捧尘土...", "red");
                }
                Destroy(this.gameObject);
                // Code after Destroy still runs this frame, because Unity destroys objects at the
                // end of the frame. For any map other than "野外", the map object found by the name
                // saved at death has its monster count lowered and respawning enabled again.
                if (mapname!="野外")
                {
                    GameObject.Find(mapname).GetComponent<managerformonster>().currentmonsternumber--;
                    GameObject.Find(mapname).GetComponent<managerformonster>().canreproduce = true;
                }

            }

        }
    }
    public void CropseneedDo(string name,int chance ,int harvestchance,int level,string shortname,AI sendai){
        mapname = clickmanager.Instance.Themainmap.text;
        isdying = true;
        fullname = name;
        originname = shortname;
        ShowBooty(chance,harvestchance,level,sendai);
    }

    void ShowBooty(int chance,int harvestchance,int level,AI getai)
    {
        harvestchance = harvestchance+CharacterPanel.Instance.Ternalcaiyun;
        harvestchance = harvestchance + 40;
        // This uses integer division throughout. With level 2, Ternalcaiyun 4 and harvestchance 10
        // raised to 54, the coins are 1 to 3, plus 2*2, plus 54/10 = 5, so 10 to 12.
        int coinamount = UnityEngine.Random.Range(1, 4)+(level*(CharacterPanel.Instance.Ternalcaiyun/2)+(harvestchance/10));
        clickmanager.Instance.talkfunction(string.Format("从{1}的身上掉落了<color=yellow>{0}</color>的金钱,你将它捡了起来。",coinamount,getai.Name), "green");
        Player.Instance.CoinAmount  += coinamount;





        // Range(1, 100) returns 1 to 99, so a raised harvestchance of 100 or more always passes.
        int random = UnityEngine.Random.Range(1, 100);
        if(harvestchance>random)
        {
            // random2 is 1 to 8. Only 1, 2 and 3 draw a drop; 4 to 8 leave getitem unchanged.
            int random2 = UnityEngine.Random.Range(1, 9);
            if (random2 == 1)
            {
                getitem = Award.Instance.awardequipment(level, chance);
            }
            else if(random2==2)
            {
                getitem= Award.Instance.awarditembyarry(getai.BootyItemId);

            }
            else if(random2==3)
            {
                getitem = Award.Instance.awardmaterialbyarry(getai.BootyMaterialId);
            }
            if (getitem != null)
            {

                content = "你搜查了" + fullname + "的尸体,掉落了看起来像是" + getitem.Name + "的东西，你把它装入了行囊里。";

            }
            else
            {
                content = "你搜查了" + fullname + "的尸体,这里空空如也，没有任何有价值的东西。";
            }

        }
        else
        {
            getitem = null;
            content = "你搜查了" + fullname + "的尸体,这里空空如也，没有任何有价值的东西。";
        }
        monsterlevel = level;
        havechance = harvestchance;
    }

    //事件处理：

    public void ontouch()
    {
        foreach (Transform tf in GameObject.Find("场景物体操作模块").transform)
        {
            GameObject.Destroy(tf.gameObject);
        }
        Player.Instance.Objectget = this.gameObject;
        GameObject thismonsterck = GameObject.Instantiate(AIbutton);
        thismonsterck.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
        thismonsterck.transform.localPosition = Vector3.zero;
        thismonsterck.GetComponentInChildren<Text>().text = "搜查";
        // The listener reads this corpse's stored fields when the button is clicked, not when the
        // button is created.
        thismonsterck.GetComponent<Button>().onClick.AddListener(() => {
            thismonsterck.GetComponent<AIButton>().getitem(content,getitem,this,monsterlevel,havechance);
        });
    }
}
