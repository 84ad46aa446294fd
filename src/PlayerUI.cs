/*
 * Refreshes the player status display every frame. Update calls updateplayinformation, which reads
 * current HP and neiyuan from Player.Instance and their maxima from CharacterPanel.Instance. It
 * uses them to set both sliders and the summary text.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerUI : MonoBehaviour {

    public Text Playerinformation;
    public Slider hpslider;
    public Slider mpslider;

    void Start () {

	}
    void updateplayinformation ()
    {
        // Both sides are cast to float so the division is fractional even for integer fields; for
        // example, 150 of 300 gives 0.5.
        hpslider.GetComponent<Slider>().value =(float)Player.Instance.currenthp/(float)CharacterPanel.Instance.TernalHp;
        mpslider.GetComponent<Slider>().value = (float)Player.Instance.currentneiyuan / (float)CharacterPanel.Instance.TernalMp;

        // Slot {5} is the realm name followed by the stage text, {6} is the combat power, and {1}
        // to {4} fill the HP and neiyuan pairs.
        Playerinformation.text = string.Format("{0}<{5}>\n道行:<color=red>{6}</color>\n气血:\t\t\t\t<color=white>{1}/{2}</color>\n内元:\t\t\t\t<color=white>{3}/{4}</color>", Player.Instance.Playername, Player.Instance.currenthp, CharacterPanel.Instance.TernalHp, Player.Instance.currentneiyuan, CharacterPanel.Instance.TernalMp,CharacterPanel.Instance.translationjingjie(Player.Instance.myjingjie)+Player.Instance.showduan(Player.Instance.duan), CharacterPanel.Instance.TernalZhanLi);
    }
	void Update () {
        updateplayinformation();
    }
}
