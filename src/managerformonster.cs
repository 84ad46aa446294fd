/*
 * Spawns random monsters onto random maps on a timer until a cap is reached. Update adds frame
 * time while spawning is allowed, and once more than five seconds pass with room left, it calls
 * putmonster and resets the timer. Both arrays must be non-empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class managerformonster : MonoBehaviour
{
    public int maxmonsternumber;
    public int currentmonsternumber;
    public GameObject[] maphavemonster;
    public GameObject[] monsterlist;
    private float timer = 0;
    public bool canreproduce = true;


    public void putmonster()
    {
        int mapnumber = Random.Range(0, this.maphavemonster.Length);
        int number = Random.Range(0, this.monsterlist.Length);
        reproducemonster(this.monsterlist[number], this.maphavemonster[mapnumber]);
        // Nothing in this class lowers the count, so reaching the cap stops the timer for good.
        currentmonsternumber++;
        if (currentmonsternumber == maxmonsternumber)
        {
            canreproduce = false;
        }
    }

    void Start()
    {
        
    }

    public void reproducemonster(GameObject monsterget,GameObject map) //生成信息版
        {
            //读取物体的相信信息。
            GameObject ref_object = GameObject.Instantiate(monsterget);
            ref_object.transform.SetParent(map.transform);
            ref_object.transform.localPosition = Vector3.zero;
            ref_object.name = monsterget.name;
            ref_object.GetComponentInChildren<Text>().text = monsterget.name;
        }
    void Update()
    {
        if(canreproduce)
        timer = timer + Time.deltaTime;
        if (timer > 5 && currentmonsternumber < maxmonsternumber)
        {
            this.putmonster();
            timer = 0;
        }
    }
}
