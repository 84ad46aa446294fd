using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Tippanel prefab's component: a short message in the Text of the prefab (on itself or its
/// child), shown for a couple of seconds and then removed.
/// </summary>
public class Tip : MonoBehaviour
{
    private float showtime = 2f;
    private float timer = 0f;

    /// <summary>
    /// color goes into a rich-text tag as clickmanager.talkfunction does.
    /// </summary>
    public void gettalk(string content, string color)
    {
        GetComponentInChildren<Text>().text = string.Format("<color={0}>{1}</color>", color, content);
    }

    void Update()
    {
        timer += Time.deltaTime;
        if (timer >= showtime)
        {
            Destroy(gameObject);
        }
    }
}
