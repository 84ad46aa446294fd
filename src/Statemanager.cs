/*
 * Rebuilds two status lines every frame as Unity rich text. One is for the player, made from its
 * activity state and its list of effect strings. The other is for whatever object the player has
 * selected, made from that object's CharacterUI. The player line is also copied into the player's
 * own character text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Statemanager : MonoBehaviour
{
    public Text idletextplayer;
    public Text idletextother;
    void Update()
    {
        // The state text is computed first and then extended, so effects always follow the state
        // tag.
        this.idletextplayer.text = this.idleshow();
        this.idletextplayer.text = this.idletextplayer.text + this.idleforattack();
        Player.Instance.characteridletext.text = this.idletextplayer.text;
        // When nothing is selected, the other line is not cleared and keeps its last text.
        if (Player.Instance.Objectget != null)
        {
            this.idletextother.text = this.otheridleshow(Player.Instance.Objectget) + this.idleforotherattack(Player.Instance.Objectget);
        }
        
    }
    public string idleshow()
    {
        string idletext = "状态:";
        // Each listed state appends one coloured tag. tuposkill and shengji share the same label,
        // and a state with no case leaves the prefix unchanged.
        switch (Player.Instance.state)
        {
            case Player.zhuantaiputong.wakuang:
                idletext = idletext + "<color=green><挖矿中></color>";
                break;
            case Player.zhuantaiputong.diaoyu:
                idletext = idletext + "<color=green><钓鱼中></color>";
                break;
            case Player.zhuantaiputong.caiyao:
                idletext = idletext + "<color=green><采药中></color>";
                break;
            case Player.zhuantaiputong.zhangdou:
                idletext = idletext + "<color=red><战斗中></color>";
                break;
            case Player.zhuantaiputong.tuna:
                idletext = idletext + "<color=green><吐纳中></color>";
                break;
            case Player.zhuantaiputong.liaoshang:
                idletext = idletext + "<color=green><疗伤中></color>";
                break;
            case Player.zhuantaiputong.dagong:
                idletext = idletext + "<color=green><打工中></color>";
                break;
            case Player.zhuantaiputong.xiulian:
                idletext = idletext + "<color=green><练功中></color>";
                break;
            case Player.zhuantaiputong.advantrue:
                idletext = idletext + "<color=green><探险中></color>";
                break;
            case Player.zhuantaiputong.hunt:
                idletext = idletext + "<color=green><打猎中></color>";
                break;
            case Player.zhuantaiputong.tuposkill:
                idletext = idletext + "<color=green><突破中></color>";
                break;
            case Player.zhuantaiputong.lianhua:
                idletext = idletext + "<color=green><炼化中></color>";
                break;
            case Player.zhuantaiputong.dantian:
                idletext = idletext + "<color=green><凝神中></color>";
                break;
            case Player.zhuantaiputong.shengji:
                idletext = idletext + "<color=green><突破中></color>";
                break;
            case Player.zhuantaiputong.xishou:
                idletext = idletext + "<color=green><吸收中></color>";
                break;
            case Player.zhuantaiputong.lingwu:
                idletext = idletext + "<color=green><领悟中></color>";
                break;
            case Player.zhuantaiputong.qiecuo:
                idletext = idletext + "<color=red><切磋中></color>";
                break;
            case Player.zhuantaiputong.ganwu:
                idletext = idletext + "<color=green><感悟中></color>";
                break;
        }

        // An unchanged prefix means no case matched, so any state without a case shows the idle
        // tag.
        if (idletext == "状态:")
        {
            idletext = idletext + "<color=green><空闲></color>";
        }
        return idletext;
    }
    public string idleforattack()
    {
        string idlestr = string.Empty;
        // Entries are joined in red with no separator. An empty list yields an empty string, so
        // the player line then shows only the state.
        foreach (string idle in Player.Instance.idlelist)
        {
            idlestr = idlestr + string.Format("<color=red>{0}</color>", idle);
        }
        return idlestr;
    }
    public string idleforotherattack(GameObject getai)
    {
        string idlestr = string.Empty;
        // Objects without a CharacterUI contribute no effect text.
        if (getai.GetComponent<CharacterUI>())
        {
            CharacterUI romoteaiwu = getai.GetComponent<CharacterUI>();
            foreach (string idle in romoteaiwu.idlelist)
            {
                idlestr = idlestr + string.Format("<color=red>{0}</color>", idle);
            }

        }
        return idlestr;
    }

    private string otheridleshow(GameObject getai)
    {
        string idletext = "状态:";
        
        if (getai.GetComponent<CharacterUI>())
        {
            CharacterUI romoteaiwu = getai.GetComponent<CharacterUI>();
            // attacking picks between the idle and fighting tags; without a CharacterUI, only the
            // bare prefix is returned.
            if (romoteaiwu.attacking == false)
            {
                idletext = idletext + "<color=green><空闲></color>";
            }
            if (romoteaiwu.attacking == true)
            {
                idletext = idletext + "<color=red><战斗中></color>";
            }
        }
        return idletext;
    }
}
