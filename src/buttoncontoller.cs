/*
 * Rolls one value from 5 to 9 and passes that same value to both Skillpanel.StoreSkill and
 * Knapsack.StoreItem.
 */
using UnityEngine;

public class buttoncontoller : MonoBehaviour {

    public void getitem() {
        
        int chance1 = UnityEngine.Random.Range(1, 82);
        int chance2 = UnityEngine.Random.Range(78, 83);
        int chance3 = UnityEngine.Random.Range(5, 10);

        int chance4 = UnityEngine.Random.Range(1, 168);
        Skillpanel.Instance.StoreSkill(chance3);

        Knapsack.Instance.StoreItem(chance3);


    }

}
