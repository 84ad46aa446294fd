/*
 * Drives an in-game encyclopedia panel. Each public method puts one fixed help entry into
 * contenttext and its heading into titletext, so each can be hooked to a topic button. The methods
 * keep no state and only touch the two Text components. A call overwrites whatever entry was
 * showing, so the panel always shows the last topic chosen. Both Text fields must be assigned, or
 * any call fails with a null reference.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaiKe : MonoBehaviour {

    /// <summary>
    /// Body area shared by every entry; each method replaces its whole text rather than appending
    /// to it.
    /// </summary>
    public Text contenttext;
    public Text titletext;

    public void jingjie()
    {
        // The \n sequences break the realm list and each realm's breakthrough requirements onto
        // separate lines.
        contenttext.text = "境界分为十重，从凡人开始到炼体，炼气，筑基，金丹，元婴，化神，洞虚，渡劫，大成。\n炼体：需要境界凡人，吸收一口浊气，浊气充满，气血值到达300，残留灵气500点。\n炼气：需要境界炼体，吸收混沌灵气，灵气充满，全属性到达100，内元值到达500，残留灵气2000点。\n筑基：需要境界炼气,吸收一团仙气,仙气充满，气血内元都超过1000,全属性到达200，且炼化三根灵根，残留灵气10000点。\n金丹到以后，未开放。";
        titletext.text = "境界";
    }

    public void gongfa()
    {
        contenttext.text = "功法分为拳脚,武器,心法,身法,防护,被动几种类型，装备了心法才能吐纳以及疗伤，装备了轻功才能逃跑。";
        titletext.text = "功法";
    }

    public void tili()
    {
        contenttext.text = "每隔30分钟会恢复一点体力，体力可以用来进入副本地图。";
        titletext.text = "体力";
    }

    public void tanxian()
    {
        contenttext.text = "泥巴沟和云外村都有猎人小屋，可以探险出新的地图，探险消耗干粮，一份干粮可以用十次，很多商人都能买到。";
        titletext.text = "探险";
    }

    public void duanzao()
    {
        contenttext.text = "做完铁匠任务，可以解锁锻造台，按照图纸，如果有素材，可以打造出特定装备。";
        titletext.text = "锻造";
    }

    public void linggen()
    {
        contenttext.text = "目前灵根没有吸收的前提要求。分为金，木，水，火，土五种。加不同属性。吸收后，消耗灵气炼化灵根可以增加灵根年份，每增加一年，灵根数值就会提高。";
        titletext.text = "灵根";
    }

    public void dantian()
    {
        contenttext.text = "丹田必须要不是空的才能修炼，不同境界需要吸收不同灵物，用灵气把丹田充满，是突破到下一个境界的要求之一。";
        titletext.text = "丹田";
    }

    public void drabelio()
    {
        contenttext.text = "游戏的作者，不写游戏写bug，虽然很辛苦游戏却不good。";
        titletext.text = "lordelix";
    }

    public void liandan()
    {
        contenttext.text = "解救赤脚大夫，解锁后院丹炉，可以按照图纸收集素材制造丹药。";
        titletext.text = "炼丹";
    }

    public void debuff()
    {
        // Each status effect and its result sits on its own line, split by \n.
        contenttext.text = "<死亡>:无法行动\n<混乱>:精准下降20%\n<昏迷>:所有属性归零，攻击时间间隔无穷\n<中毒>:每隔一定时间掉%5最大血量\n<流血>:每次攻击掉血%8最大血量\n<失明>:命中为零\n<恐惧>:无法攻击\n<濒死>:属性全为1，攻速极慢";
        titletext.text = "debuff";
    }

    public void baojilv()
    {
        // The cap and starting value quoted here are only display text; this class does not
        // enforce them.
        contenttext.text = "暴击率经过调整，当前最大不会超过25%，初始为3%,狂暴数值并非暴击率。";
        titletext.text = "暴击率";
    }

    public void dengji()
    {
        contenttext.text = "经过考虑，推出等级系统,人物和npc都有等级，掉随机物品和实战历练随等级提高变好。";
        titletext.text = "等级";
    }

    public void yaoxiao()
    {
        contenttext.text = "有的丹药服用会消耗点药效，药效值随时间恢复，如果药效值等于0，则无法使用需要消耗药效的丹药。";
        titletext.text = "药效";
    }

    public void yanzhi()
    {
        contenttext.text = "初始玩家颜值为0，长得模模糊糊的，需要显颜丹才能重铸相貌。";
        titletext.text = "容貌";
    }

    public void chognwu()
    {
        contenttext.text = "目前推出了6只宠物，加成都与先天属性有关。两种获取方式通过特殊怪物掉落，另外四种通过钓鱼，采药，挖矿，打工有概率获得。";
        titletext.text = "宠物";
    }

    public void fuben()
    {
        contenttext.text = "需要消耗一点体力才能进入副本，在副本中死亡，体力随着时间恢复，也能使用丹药恢复。";
        titletext.text = "副本";
    }

    public void xianji()
    {
        contenttext.text = "十里荒山的神庙里可以用兽肉，瓜果献祭，献祭值越高，出来的游神会越多，多个物品可以累积献祭值。献祭之后需要再过一个月才能献祭。";
        titletext.text = "献祭";
    }

    public void youshen()
    {
        contenttext.text = "游神是献祭出现的邪神，会对应出现在对应的灵台，会掉落法宝材料。可以在十里荒山的神秘山洞合成法宝，目前只有增加额外背包的乾坤袋。";
        titletext.text = "游神";
    }

    public void fabao()
    {
        contenttext.text = "当前版本只推出两个空间法宝。一个是灵空戒指，合成材料是碎空宝石+空指环+妖灵筋+天蚕丝，另外一个是乾坤袋，合成材料是灵织布+天蚕丝+通明针+妖灵筋。";
        titletext.text = "法宝";
    }

    public void cuilian()
    {
        contenttext.text = "炼制法宝需要十里荒山神秘山洞的淬炼台，淬炼台使用四个材料炼制法宝。";
        titletext.text = "淬炼台";
    }

    public void shengjie()
    {
        // Content and title are set independently, so swapping the two assignments in any method
        // changes nothing.
        contenttext.text = "每个两个大境界之间会分为十层，必须到达十层才能突破到下个境界。当到达第十层会显示停滞，不能突破，通明状态可以突破,进行升阶会自动将丹田灵气转化为下一大境界灵气，同时解除停滞状态。";
        titletext.text = "升阶";
    }

    public void tiandao()
    {
        contenttext.text = "天道系统是会对过高的数据进行削弱，在1.4版本初始会有一次大虚弱，其后每次读取记录都会检查修真者数据，过多的钱财丢失的几率会越大。";
        titletext.text = "天道";
    }

}
