namespace EVBEVO.PublicControl
{
	/// <summary>
	/// TaiModle:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public class TaiModle
	{
		/// <summary>
		/// Plain data holder with no validation: strings start null and numbers zero until
		/// assigned.
		/// </summary>
		public TaiModle()
		{}
		#region Model
		private string _id;
		private string _taiBH;
		private string _taiMC;
		private string _tingBH;
		private string _tingMC;
		/// <summary>
		/// Capacity is kept as text, unlike the int head count in ydrs, so it needs parsing before
		/// any comparison.
		/// </summary>
		private string _maxPerson;
		/// <summary>
		/// This time, like _ydsj and _ydblsj, is a string, so no date format is enforced.
		/// </summary>
		private string _StartTime;
		/// <summary>
		/// Only 0 empty, 1 occupied and 2 reserved are described in the Zt summary; any other int
		/// is accepted.
		/// </summary>
		private int _zt;
		private string _lsh;
		private string _mlfs;
		/// <summary>
		/// Amounts use decimal so that money sums stay exact in base ten.
		/// </summary>
		private decimal _minxf;
		/// <summary>
		/// The service-fee mode is text, so compare it against "1", "2" or "3" rather than
		/// integers.
		/// </summary>
		private string _fwffs;
		private decimal _fwf;
		private decimal _fwfpercent;
		private decimal _roomMoney;
		private string _fwy;
		private decimal _xfje;
		/// <summary>
		/// This field and ydrs lack the underscore prefix; the TermFlag and Ydrs properties wrap
		/// them.
		/// </summary>
		private string  termflag;
		private string _yxjl;
		private string _ydlsh;
		private string _ydsj;
		private string _ydPerson;
		private string _ydPhone;
		private string _ydblsj;
		private decimal _ydyj;
		private int  ydrs;
		/// <summary>
		/// 房台ID
		/// </summary>
		public string ID
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 房台编号
		/// </summary>
		public string TaiBH
		{
			set{ _taiBH=value;}
			get{return _taiBH;}
		}
		/// <summary>
		/// 房台名称
		/// </summary>
		public string TaiMC
		{
			set{ _taiMC=value;}
			get{return _taiMC;}
		}
		/// <summary>
		/// 房厅编号
		/// </summary>
		public string TingBH
		{
			set{ _tingBH=value;}
			get{return _tingBH;}
		}
		/// <summary>
		/// 房厅名称
		/// </summary>
		public string TingMC
		{
			set{ _tingMC=value;}
			get{return _tingMC;}
		}
		/// <summary>
		/// 最大客量
		/// </summary>
		public string MaxPerson
		{
			set{ _maxPerson=value;}
			get{return _maxPerson;}
		}
		/// <summary>
		/// 开台时间
		/// </summary>
		public string StartTime
		{
			set{ _StartTime=value;}
			get{return _StartTime;}
		}
		/// <summary>
		/// 状态  0.空台  1.占用中 2.预定
		/// </summary>
		public int Zt
		{
			set{ _zt=value;}
			get{return _zt;}
		}
		/// <summary>
		/// 号码
		/// </summary>
		public string Lsh
		{
			set{ _lsh=value;}
			get{return _lsh;}
		}
		/// <summary>
		/// 霸台方式 最低消费等处理
		/// </summary>
		public string Mlfs
		{
			set{ _mlfs=value;}
			get{return _mlfs;}
		}
		/// <summary>
		/// 最低消费
		/// </summary>
		public decimal Minxf
		{
			set{ _minxf=value;}
			get{return _minxf;}
		}
        /// <summary>
        /// 服务方式  1 按人  2 按房台 3 百分比
        /// </summary>
		public string Fwffs
		{
			set{ _fwffs=value;}
			get{return _fwffs;}
		}
		/// <summary>
		/// 服务费
		/// </summary>
		public decimal Fwf
		{
			set{ _fwf=value;}
			get{return _fwf;}
		}
		/// <summary>
		/// FwfPercent
		/// </summary>
		public decimal Fwfpercent
		{
			set{ _fwfpercent=value;}
			get{return _fwfpercent;}
		}
		/// <summary>
		/// 房间费
		/// </summary>
		public decimal RoomMoney
		{
			set{ _roomMoney=value;}
			get{return _roomMoney;}
		}
		/// <summary>
		/// 服务员
		/// </summary>
		public string Fwy
		{
			set{ _fwy=value;}
			get{return _fwy;}
		}
		/// <summary>
		/// 消费金额
		/// </summary>
		public decimal Xfje
		{
			set{ _xfje=value;}
			get{return _xfje;}
		}
		/// <summary>
		/// 桌号
		/// </summary>
		public string TermFlag
		{
			set{ termflag=value;}
			get{return termflag;}
		}
		/// <summary>
		/// 营销卷类型
		/// </summary>
		public string YXJL
		{
			set{ _yxjl=value;}
			get{return _yxjl;}
		}
		/// <summary>
		/// 预订流水号
		/// </summary>
		public string Ydlsh
		{
			set{ _ydlsh=value;}
			get{return _ydlsh;}
		}
		/// <summary>
		/// 预订时间
		/// </summary>
		public string Ydsj
		{
			set{ _ydsj=value;}
			get{return _ydsj;}
		}
		/// <summary>
		/// 预订人
		/// </summary>
		public string YdPerson
		{
			set{ _ydPerson=value;}
			get{return _ydPerson;}
		}
		/// <summary>
		/// 预订人电话
		/// </summary>
		public string YdPhone
		{
			set{ _ydPhone=value;}
			get{return _ydPhone;}
		}
		/// <summary>
		/// 交台时间
		/// </summary>
		public string Ydblsj
		{
			set{ _ydblsj=value;}
			get{return _ydblsj;}
		}
		/// <summary>
		/// 交台押金
		/// </summary>
		public decimal Ydyj
		{
			set{ _ydyj=value;}
			get{return _ydyj;}
		}
        /// <summary>
        /// 消费人数
        /// </summary>
		public int Ydrs
		{
			set{ ydrs=value;}
			get{return ydrs;}
		}
		#endregion Model

	}
}
