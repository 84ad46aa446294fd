using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On a move or shortcut button under "技能模块": after each click the button stays not
/// interactable for its cd seconds.
/// </summary>
public class SkillCD : MonoBehaviour
{
    private float cdtime;
    private float timer;
    private bool iscd;

    /// <summary>
    /// Called once when the button is made, before its action is added, so the cd starts first.
    /// </summary>
    public void setcdtime(int cd)
    {
        cdtime = cd;
        GetComponent<Button>().onClick.AddListener(startcd);
    }

    private void startcd()
    {
        if (cdtime > 0)
        {
            iscd = true;
            timer = 0f;
            GetComponent<Button>().interactable = false;
        }
    }

    void Update()
    {
        if (iscd)
        {
            timer += Time.deltaTime;
            if (timer >= cdtime)
            {
                iscd = false;
                GetComponent<Button>().interactable = true;
            }
        }
    }
}
