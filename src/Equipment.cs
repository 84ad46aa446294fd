/// <summary>
/// 装备物品类
/// </summary>
public class Equipment : Item {
	/// <summary>
	/// The common item fields go to Item. The six stat arguments, jingli through kuangbao, map in
	/// order to the properties below, followed by slot type, grade and the Isspecial flag.
	/// </summary>
	public Equipment(int id, string name, ItemType type, ItemQuality quality, string des, int capacity, int buyPrice, int sellPrice, int jingli, int lingdong, int jingzhun, int huti, int gedang, int kuangbao,EquipmentType equipType,EquipmentPinJi equippj,  int isspecial) : base(id, name, type, quality, des, capacity, buyPrice, sellPrice)
        {
            this.Jingli = jingli;
            this.Lingdong = lingdong;
            this.Jingzhun = jingzhun;
            this.Huti = huti;
            this.Gedang = gedang;
            this.Kuangbao = kuangbao;
            this.EquipType = equipType;
            this.EquipPJ = equippj;
			this.Isspecial = isspecial;
        }
    //属性加成
    public int Jingli { set; get; }
    public int Lingdong { set; get; }
    public int Jingzhun { set; get; }
    public int Huti { set; get; }
    public int Gedang { set; get; }
    public int Kuangbao { set; get; }
    /// <summary>
    /// 装备类型
    /// </summary>
    public EquipmentType EquipType { set; get; }
    /// <summary>
    /// 装备品级
    /// </summary>
    public EquipmentPinJi EquipPJ { set; get; }




    /// <summary>
    /// None is value 0, the default for an unset field. GetToolTipText has no case for None, Pet or
    /// Fabao, so those show an empty type label.
    /// </summary>
    public enum EquipmentType
    {
        None,
        /// <summary>
        /// 头盔
        /// </summary>
        Head,
        /// <summary>
        /// 项链
        /// </summary>
        Neck,
        /// <summary>
        /// 铠甲
        /// </summary>
        Chest,
        /// <summary>
        /// 戒指
        /// </summary>
        Ring,
        /// <summary>
        /// 裤子
        /// </summary>
        Leg,
        /// <summary>
        /// 护腕
        /// </summary>
        Bracer,
        /// <summary>
        /// 靴子
        /// </summary>
        Boots,
        /// <summary>
        /// 护肩
        /// </summary>
        Shoulder,
        /// <summary>
        /// 腰带
        /// </summary>
        Belt,
        /// <summary>
        /// 副手
        /// </summary>
        OffHand,
        /// <summary>
        /// 主手
        /// </summary>
        MainHand,
        Pet,
        Fabao
    }
     /// <summary>
     /// FANGQI is value 0 and so the default grade. Each member has a label in GetToolTipText.
     /// </summary>
     public enum EquipmentPinJi
    {
        /// <summary>
        /// 凡器
        /// </summary>
        FANGQI,
         /// <summary>
         /// 法器
        /// </summary>
        FAQI,
         /// <summary>
         /// 宝器
         /// </summary>
        BAOQI,
        /// <summary>
        /// 仙器
        /// </summary>
        XIANQI,
        /// <summary>
        /// 灵器
        /// </summary>
        LINQI,
        /// <summary>
        /// 神器
        /// </summary>
        SHENQI
    }
    /// <summary>
    /// 装备是否为独一无二的装备0不是，1是
    /// </summary>
	public int Isspecial { get; set; }
	//返回装备属性
	private string returnshuxing(){
		// Only positive stats are appended, with no separator between them: Jingli 5, Lingdong 0
		// and Huti 3 give "气力+5护体+3". With no positive stat the result is empty.
		string shuxing = string.Empty;
			if (Jingli>0) {
		shuxing=shuxing+"气力+"+Jingli;
			}
		if (Lingdong>0) {
			shuxing=shuxing+"灵动+"+Lingdong;
		}
		if (Jingzhun>0) {
			shuxing=shuxing+"精准+"+Jingzhun;
		}
		if (Gedang>0) {
			shuxing=shuxing+"格挡+"+Gedang;
		}
		if (Huti>0) {
			shuxing=shuxing+"护体+"+Huti;
		}
		if (Kuangbao>0) {
			shuxing=shuxing+"狂暴+"+Kuangbao;
		}
		return shuxing;
	}
	/// <summary>
	/// 道行加成
	/// </summary>
	public int daohan(){
		// This sums the positive stats only: Jingli 5, Lingdong -2 and Huti 3 give 8.
		int Daohan = 0;
		if (Jingli>0) {
			Daohan=Daohan+Jingli;
		}
		if (Lingdong>0) {
			Daohan=Daohan+Lingdong;
		}
		if (Jingzhun>0) {
			Daohan=Daohan+Jingzhun;
		}
		if (Gedang>0) {
			Daohan=Daohan+Gedang;
		}
		if (Huti>0) {
			Daohan=Daohan+Huti;
		}
		if (Kuangbao>0) {
			Daohan=Daohan+Kuangbao;
		}
		return Daohan;
	}
	public override string GetToolTipText() {
		// The base item text comes first; the type and grade labels come from the two switches
		// below.
		string baseText = base.GetToolTipText();
        string type = string.Empty;
        string levelpj=string.Empty;
		string teshu=string.Empty;
        switch (EquipType) {
		case EquipmentType.Head:
		type="头部";
		break;
		case EquipmentType.Neck:
		type="项链";
		break;
		case EquipmentType.Chest:
		type="胸部";
		break;
		case EquipmentType.Ring:
		type="戒指";
		break;
		case EquipmentType.Leg:
		type="腿部";
		break;
		case EquipmentType.Bracer:
		type="护腕";
		break;
		case EquipmentType.Boots:
		type="靴子";
		break;
		case EquipmentType.Shoulder:
		type="护肩";
		break;
		case EquipmentType.Belt:
		type="腰带";
		break;
		case EquipmentType.OffHand:
		type="副手";
		break;
		case EquipmentType.MainHand:
		type="主手";
		break;
		}
		switch (EquipPJ) {
		case EquipmentPinJi.FANGQI:
		levelpj="凡器";
		break;
		case EquipmentPinJi.BAOQI:
		levelpj="宝器";
		break;
        case EquipmentPinJi.XIANQI:
        levelpj = "仙器";
        break;
        case EquipmentPinJi.LINQI:
        levelpj = "灵器";
        break;
        case EquipmentPinJi.SHENQI:
        levelpj = "神器";
        break;
		case EquipmentPinJi.FAQI:
		levelpj="法器";
		break;
		}
		// Only the value 1 adds the unique label; any other value leaves it empty.
		if (Isspecial==1) {
			teshu="独一无二";
		}
		
		// The format indices are {0} base text, {1} type, {2} stat list, {3} grade, {4} unique
		// label and {5} daohan. They appear out of order in the string, so each must stay paired
		// with its argument position.
		return string.Format("{0}\n品级:{3}\t\t\t道行加成:{5}\n类型:{1}\n{2}\n{4}", baseText,type,returnshuxing(),levelpj,teshu,daohan());
	}
}
