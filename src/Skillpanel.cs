using Newtonsoft.Json;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Skill panel, the component on the object named "Gongfapanel". Learned skills sit in skillslotlist
/// and equipped ones in skillequimentlist, each as a SkilitemUI child 0 of its slot; saved to
/// SkillpanelData.Json.
/// </summary>
public class Skillpanel : MonoBehaviour
{
    private static Skillpanel _instance;
    public GameObject[] skillslotlist;
    public GameObject[] skillequimentlist;
    public GameObject skillitemPrefab;
    /// <summary>
    /// The move button prefab (a Button, a SkillCD and a Text), the same one ItemButton.buttonforskill
    /// instantiates; the 吐纳 and 疗伤 buttons use it too.
    /// </summary>
    public GameObject buttonforskill;
    /// <summary>
    /// True while a 身法 is equipped: the player can flee a fight (Player.judgementistaopao).
    /// </summary>
    public bool canqinggong;

    public static Skillpanel Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.Find("Gongfapanel").GetComponent<Skillpanel>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Learns a fresh copy of the table's skill, so a skill forgotten and learned again starts over.
    /// </summary>
    public bool StoreSkill(int id)
    {
        Item skill = InventoryManager.Instance.GetskillById(id);
        if (skill == null)
        {
            return false;
        }
        return storeskill(JsonConvert.DeserializeObject<Skill>(JsonConvert.SerializeObject(skill)));
    }

    public bool StoreSkill(string name)
    {
        Item skill = InventoryManager.Instance.GetskillByName(name);
        if (skill == null)
        {
            return false;
        }
        return storeskill(JsonConvert.DeserializeObject<Skill>(JsonConvert.SerializeObject(skill)));
    }

    private bool storeskill(Skill skill)
    {
        foreach (GameObject slot in skillslotlist)
        {
            if (slot.transform.childCount == 0)
            {
                setskillinslot(skill, slot);
                return true;
            }
        }
        InventoryManager.Instance.tiptalk("功法栏满了。");
        return false;
    }

    private void setskillinslot(Skill skill, GameObject slot)
    {
        GameObject newskill = Instantiate(skillitemPrefab);
        newskill.transform.SetParent(slot.transform);
        newskill.transform.localPosition = Vector3.zero;
        newskill.transform.localScale = Vector3.one;
        newskill.GetComponent<SkilitemUI>().SetItem(skill);
    }

    /// <summary>
    /// Takes the slot that holds a skill of the same type, else the first empty one, else the last
    /// one. A skill put out of its slot goes back to the learned skills with its move button.
    /// </summary>
    public void PutOn(Skill skill)
    {
        GameObject slotget = null;
        foreach (GameObject slot in skillequimentlist)
        {
            if (slot.transform.childCount > 0 && slot.transform.GetChild(0).GetComponent<SkilitemUI>().Item.Theskilltype == skill.Theskilltype)
            {
                slotget = slot;
                break;
            }
        }
        if (slotget == null)
        {
            foreach (GameObject slot in skillequimentlist)
            {
                if (slot.transform.childCount == 0)
                {
                    slotget = slot;
                    break;
                }
            }
        }
        if (slotget == null)
        {
            slotget = skillequimentlist[skillequimentlist.Length - 1];
        }
        if (slotget.transform.childCount > 0)
        {
            SkilitemUI olditemui = slotget.transform.GetChild(0).GetComponent<SkilitemUI>();
            Skill oldskill = olditemui.Item;
            olditemui.SetItem(skill);
            foreach (Transform child in GameObject.Find("技能模块").transform)
            {
                if (child.GetComponentInChildren<Text>().text == oldskill.ZhaoshiName)
                {
                    Destroy(child.gameObject);
                }
            }
            // A skill of the same type gives back what the old one gave, so only another type
            // takes it away.
            if (oldskill.Theskilltype != skill.Theskilltype)
            {
                recyclexinfa(oldskill);
            }
            storeskill(oldskill);
        }
        else
        {
            setskillinslot(skill, slotget);
        }
    }

    public void PutOff(Skill skill)
    {
        storeskill(skill);
    }

    public bool judgeifhaveskill(string name)
    {
        return findskill(name, -1);
    }

    public bool havenotlearnskill(int id)
    {
        return !findskill(null, id);
    }

    /// <summary>
    /// Looks through the learned and the equipped skills for that name or that id.
    /// </summary>
    private bool findskill(string name, int id)
    {
        foreach (GameObject slot in skillslotlist)
        {
            if (slot.transform.childCount > 0)
            {
                Skill skill = slot.transform.GetChild(0).GetComponent<SkilitemUI>().Item;
                if (skill.Name == name || skill.ID == id)
                {
                    return true;
                }
            }
        }
        foreach (GameObject slot in skillequimentlist)
        {
            if (slot.transform.childCount > 0)
            {
                Skill skill = slot.transform.GetChild(0).GetComponent<SkilitemUI>().Item;
                if (skill.Name == name || skill.ID == id)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// BaiKe.gongfa: only with a 心法 equipped can the player 吐纳 and 疗伤.
    /// </summary>
    public void setskillbuttonforxinfa(Skill skill)
    {
        if (skill.Theskilltype == Skill.SkillType.Xinfa)
        {
            bool havebutton = false;
            foreach (Transform child in GameObject.Find("技能模块").transform)
            {
                if (child.GetComponentInChildren<Text>().text == "吐纳")
                {
                    havebutton = true;
                }
            }
            if (!havebutton)
            {
                GameObject tunabutton = Instantiate(buttonforskill);
                tunabutton.transform.SetParent(GameObject.Find("技能模块").transform);
                tunabutton.transform.localPosition = Vector3.zero;
                tunabutton.GetComponentInChildren<Text>().text = "吐纳";
                tunabutton.GetComponent<Button>().onClick.AddListener(() => Operation.Instance.tuna());
                GameObject liaoshangbutton = Instantiate(buttonforskill);
                liaoshangbutton.transform.SetParent(GameObject.Find("技能模块").transform);
                liaoshangbutton.transform.localPosition = Vector3.zero;
                liaoshangbutton.GetComponentInChildren<Text>().text = "疗伤";
                liaoshangbutton.GetComponent<Button>().onClick.AddListener(() => Operation.Instance.recover());
            }
        }
    }

    /// <summary>
    /// BaiKe.gongfa: only with a 轻功 (身法) equipped can the player flee.
    /// </summary>
    public void setskillbuttonforqinggong(Skill skill)
    {
        if (skill.Theskilltype == Skill.SkillType.Shengfa)
        {
            canqinggong = true;
        }
    }

    /// <summary>
    /// Takes back what a skill put off gave. ItemButton.sgfunction calls only this after PutOff, so
    /// it also undoes setskillbuttonforqinggong.
    /// </summary>
    public void recyclexinfa(Skill skill)
    {
        if (skill.Theskilltype == Skill.SkillType.Xinfa)
        {
            foreach (Transform child in GameObject.Find("技能模块").transform)
            {
                if (child.GetComponentInChildren<Text>().text == "吐纳" || child.GetComponentInChildren<Text>().text == "疗伤")
                {
                    Destroy(child.gameObject);
                }
            }
        }
        if (skill.Theskilltype == Skill.SkillType.Shengfa)
        {
            canqinggong = false;
        }
    }

    /// <summary>
    /// One "5*1*json-" record per slot or "x-" when empty, learned slots first, then the equipped
    /// ones.
    /// </summary>
    public void SaveInventorySkill()
    {
        StringBuilder invStr = new StringBuilder();
        foreach (GameObject slot in skillslotlist)
        {
            invStr.Append(saveslot(slot));
        }
        foreach (GameObject slot in skillequimentlist)
        {
            invStr.Append(saveslot(slot));
        }

        string filePath = string.Empty;
        filePath = Application.persistentDataPath + "/SkillpanelData.Json";
        FileInfo fileInfo = new FileInfo(filePath);
        StreamWriter sw = fileInfo.CreateText();
        sw.WriteLine(invStr);
        sw.Close();
        sw.Dispose();
    }

    private string saveslot(GameObject slot)
    {
        if (slot.transform.childCount > 0)
        {
            Skill skill = slot.transform.GetChild(0).GetComponent<SkilitemUI>().Item;
            return "5*1*" + JsonConvert.SerializeObject(skill) + "-";
        }
        return "x-";
    }

    /// <summary>
    /// Record i goes to slot i of the learned slots and then the equipped ones. An equipped skill
    /// gets back its move button under "技能模块" and what its type gives, as ItemButton.ygfunction
    /// does.
    /// </summary>
    public void LoadInventorySkill()
    {
        string path = string.Empty;
        string rdStr = string.Empty;
        path = "file:///" + Application.persistentDataPath + "/SkillpanelData.Json";

        WWW wwws = new WWW(path);
        while (!wwws.isDone) { } //阻塞式等待

        rdStr = wwws.text;

        string[] invStr = Item.SplitRecords(rdStr);

        // Skips the last element, the newline after the final '-'.
        for (int i = 0; i < invStr.Length - 1; i++)
        {
            if (invStr[i] != "x")
            {
                string[] str = invStr[i].Split('*', 3);
                Skill skill = JsonConvert.DeserializeObject<Skill>(str[2]);
                if (i < skillslotlist.Length)
                {
                    setskillinslot(skill, skillslotlist[i]);
                }
                else
                {
                    setskillinslot(skill, skillequimentlist[i - skillslotlist.Length]);
                    GameObject newButton = Instantiate(buttonforskill);
                    newButton.transform.SetParent(GameObject.Find("技能模块").transform);
                    newButton.transform.localPosition = Vector3.zero;
                    newButton.GetComponentInChildren<Text>().text = skill.ZhaoshiName;
                    newButton.GetComponent<SkillCD>().setcdtime(skill.CD);
                    string zhaoshiname = skill.ZhaoshiName;
                    newButton.GetComponent<Button>().onClick.AddListener(() => Skillmanager.Instance.skillallforplayer(zhaoshiname));
                    setskillbuttonforxinfa(skill);
                    setskillbuttonforqinggong(skill);
                }
            }
        }
    }
}
