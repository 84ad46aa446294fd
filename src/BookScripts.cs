using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The book panel: shows the title and text of a recipe book or guide that was opened
/// (Itemmanager.readbookwithtext).
/// </summary>
public class BookScripts : MonoBehaviour
{
    public static BookScripts _instance;
    public static BookScripts Instance
    {
        get
        {
            return _instance;
        }
    }
    public Text contenttext;
    public Text titletext;

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Fills the panel and shows it; its close button hides it again (Showandhideinskills).
    /// </summary>
    public void setbook(string content, string title)
    {
        contenttext.text = content;
        titletext.text = title;
        GetComponent<CanvasGroup>().alpha = 1;
        GetComponent<CanvasGroup>().blocksRaycasts = true;
    }
}
