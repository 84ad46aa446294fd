/*
 * Runs the sword altar's two actions through a singleton set in Awake: inspecting it and trying to
 * pull the sword. Once the sword is taken, both actions show the collapsed-altar message.
 */
using UnityEngine;

public class Dataforcangjian : MonoBehaviour
{
    public static Dataforcangjian _instance;

    public static Dataforcangjian Instance
    {
        get
        {
            return _instance;
        }
    }

    private void Awake()
    {
        _instance = this;
    }
    private int isbaichu = 0;
    public bool iscanmovemen = false;
    public bool iscanmovetai = false;
    public void baichuxuejian()
    {
        if (isbaichu == 0)
        {
            // Range on ints excludes the upper bound, so number is 1..33 and only 3 succeeds, a
            // one in 33 chance per pull.
            int number = Random.Range(1, 34);
            if (number == 3)
            {
                this.isbaichu = 1;
                Knapsack.Instance.StoreItem(168);
                clickmanager.Instance.talkfunction("血剑台轰然倒塌，你将无名之剑拔了出来。","yellow");
            }
            else
            {
                // Damage is current health plus one, so a failed pull always leaves currenthp at
                // -1; for example, 250 becomes 250 - 251.
                int shanghai = Player.Instance.currenthp + 1;
                clickmanager.Instance.talkfunction("魔剑将你反噬，吸取了你"+  shanghai+ "的气血。", "red");
                Player.Instance.currenthp = Player.Instance.currenthp - shanghai;
            }
        }
        else
        {
            clickmanager.Instance.talkfunction("血剑台已经倒塌，什么都没有了。","yellow");
        }
    }
    public void chakan()
    {
        if (isbaichu == 0)
        {
            clickmanager.Instance.talkfunction("血剑台上静静地悬着一把魔剑，邪气逼人，但凡取剑必然会被剑所伤。","yellow");
        }
        else
        {
            clickmanager.Instance.talkfunction("血剑台已经倒塌，什么都没有了。", "yellow");
        }
    }
}
