/*
 * Handles moving between locations and keeps the text log. The singleton is set in Awake so other
 * scripts can call talkfunction. On each left click, a 2D ray at the cursor finds a location. If
 * it lies within one unit of the player, the player is placed on it. The objects shown for the
 * previous location go back to it, and the new location's children move under mapthingbg to be
 * displayed. The log, place name and description are then updated. FixedUpdate keeps the camera
 * trailing target at its starting offset.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class move : MonoBehaviour
{
  public GameObject Playerget;
    public Transform target;
    public Text textshow;
    public GameObject maincotroller;
    public GameObject textdescrption;
    public GameObject mapthingbg;
    private int position;
    public float smoothvelocity=5f;
    private GameObject frontobj;
    Vector3 offset;

    private static move _instance;
    public static move Instance { get { return _instance; } }
    void Start()
    {
        Playerget = GameObject.FindGameObjectWithTag("Player");
        // Store a value to perserve the distance between two objects and between camera and the player
        offset = this.transform.position - target.transform.position;
        textdescrption = GameObject.Find("maptext");
        frontobj = null;


    }
    void Awake()
    {
        _instance = this;
    }
    void Update()
    {
        if(GameObject.Find("playerinstance").transform.parent!=GameObject.Find("mapthingbg"))
        {
            GameObject.Find("playerinstance").transform.SetParent(GameObject.Find("mapthingbg").transform);
        }
        // Once the log passes 1000 characters it is wiped entirely, not trimmed.
        if (textshow.text.Length > 1000)
        {
            textshow.text = string.Empty;
        }
        if (Input.GetMouseButtonDown(0))
        {
            // A zero direction turns the cast into a point test that returns the collider under
            // the cursor.
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit.collider != null)
            {
                Vector3 numberdistance =(hit.transform.position - Playerget.transform.position);
                // An sqrMagnitude below 1 means a distance below 1, so only nearby locations can
                // be entered. For example, an offset of (0.8, 0.5) gives 0.89 and passes.
                if (numberdistance.sqrMagnitude < 1)
                {

                    showmainPlace(hit.collider.transform.position);

                    // The previous location's objects must go back before setchild moves in the
                    // new ones; otherwise both sets would end up mixed under mapthingbg.
                    if (frontobj != null)
                    {
                        setchild2(frontobj);
                    }
                    frontobj = hit.collider.gameObject;
                    Playerget.transform.position = new Vector3(hit.transform.position.x, hit.transform.position.y, -0.3f);
                    foreach (Transform tf in GameObject.Find("showoperatetip").transform)
                    {
                        GameObject.Destroy(tf.gameObject);
                    }
                    Player.Instance.Objectget = null;
                    Player.Instance.Attackobject = null;
                    if (hit.collider.name != "Player")
                    {
                        talkfunction(randomjinrufunction() + hit.collider.name + "。");
                    }
                    else if (hit.collider.name == "Player")
                    {
                        talkfunction("你想要去哪里呢？");
                    }
                    setchild(hit.collider.gameObject);
                    maincotroller.gameObject.GetComponent<Scrollbar>().value = 0;
                    textdescrption.GetComponent<Text>().text = InventoryManager.Instance.returndescription(hit.collider.name);
                }

            }
        }
    }
    void FixedUpdate()
    {
        // With a 0.02 s fixed step, t = 5 × 0.02 = 0.1, so the camera covers a tenth of the
        // remaining gap each step.
        Vector3 targetCamPos = target.position + offset;
        transform.position = Vector3.Lerp(transform.position, targetCamPos, smoothvelocity* Time.deltaTime);
    }
    void setchild(GameObject position)
    {

        // Children are copied to a list first, because reparenting while looping over a Transform
        // changes the set being looped over.
        List<GameObject> newList = new List<GameObject>();
        foreach (Transform child in position.transform)
        {
            newList.Add(child.gameObject);

        }
        foreach (GameObject tf in newList)
        {
            tf.transform.SetParent(mapthingbg.transform);
        }


    }


    void setchild2(GameObject position)
    {

        List<GameObject> newList = new List<GameObject>();
        foreach (Transform child in mapthingbg.transform)
        {
            // playerinstance stays under mapthingbg, so it is never handed back to a location with
            // the other objects.
            if (child.transform.name != "playerinstance")
            {
                newList.Add(child.gameObject);
            }

        }
        foreach (GameObject tf in newList)
        {
            tf.transform.SetParent(position.transform);
        }


    }
    string randomjinrufunction()
    {
        // Range(1, 4) returns 1 to 3, so each of the three phrases is equally likely.
        int chance = UnityEngine.Random.Range(1,4);
        if (chance == 1)
        {
            return "你信步走入了";
        }
        else if (chance == 2)
        {
            return "你小心的来到";
        }
        else
        {
            return "你漫不经心的踏入";
        }
    }
  string judgename(string name)
    {
        return InventoryManager.Instance.returndescription(name);





    }
    public void talkfunction(string content)
    {
        textshow.text += (content + "\n");
    }
    public void showmainPlace(Vector3 position) {
        // The checks run in order, and the first one takes priority: x above -1.9 with y below 10
        // gives the first name. A point at (-8, 3) fails that check, falls within (-10.4, -7.5)
        // and gets the second name. Any other point gets the third name.
        if (position.x >(-1.9f)&&position.y<10)
        {
            GameObject.Find("mainplacename").GetComponent<Text>().text = "桃源村";
        }
        else if(position.x>(-10.4f)&&position.x<(-7.5f))
        {
            GameObject.Find("mainplacename").GetComponent<Text>().text = "虚空之境地";
        }
        else
        {
            GameObject.Find("mainplacename").GetComponent<Text>().text = "未知秘境";
        }
    }
}
