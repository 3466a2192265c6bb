using System;
namespace EVBEVO.Model
{
	/// <summary>
	/// CY_YingYe:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class CY_YingYe
	{
		public CY_YingYe()
		{}
		#region Model
		private long _id;
		private string _lsh;
		private string _tingbh;
		private string _taibh;
		private string _addperson;
		private string _adddept;
		private DateTime? _starttime;
		private string _code;
		private string _codename;
		private string _norms;
		private string _units;
		private decimal? _price;
		private decimal? _pricetotal;
		private decimal? _hyprice;
		private decimal? _hypricetotal;
		private decimal? _cnt;
		private int? _discountflag;
		private decimal? _toplicnt;
		private decimal? _toplimoney;
		private int? _cacltype;
		private int? _turnflag;
		private string _status;
		private string _markmethod;
		private string _pym;
		private string _remark;
		private string _biglb;
		private string _smallb;
		private int? _mincostflag;
		private string _addls;
		private string _markstatus;
		private int? _flag;
		private decimal? _discount;
		private int? _printflag;
		private string _tcbh;
		private string _tcmc;
		private string _waitstatus;
		private string _tcmxid;
		private decimal? _waitmoney;
		private decimal? _costprice;
		private string _macher;
		private decimal? _machmoney;
		/// <summary>
		/// ID
		/// </summary>
		public long ID
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// LSH
		/// </summary>
		public string LSH
		{
			set{ _lsh=value;}
			get{return _lsh;}
		}
		/// <summary>
		/// TingBH
		/// </summary>
		public string TingBH
		{
			set{ _tingbh=value;}
			get{return _tingbh;}
		}
		/// <summary>
		/// TaiBH
		/// </summary>
		public string TaiBH
		{
			set{ _taibh=value;}
			get{return _taibh;}
		}
		/// <summary>
		/// AddPerson
		/// </summary>
		public string AddPerson
		{
			set{ _addperson=value;}
			get{return _addperson;}
		}
		/// <summary>
		/// AddDept
		/// </summary>
		public string AddDept
		{
			set{ _adddept=value;}
			get{return _adddept;}
		}
		/// <summary>
		/// StartTime
		/// </summary>
		public DateTime? StartTime
		{
			set{ _starttime=value;}
			get{return _starttime;}
		}
		/// <summary>
		/// Code
		/// </summary>
		public string Code
		{
			set{ _code=value;}
			get{return _code;}
		}
		/// <summary>
		/// CodeName
		/// </summary>
		public string CodeName
		{
			set{ _codename=value;}
			get{return _codename;}
		}
		/// <summary>
		/// Norms
		/// </summary>
		public string Norms
		{
			set{ _norms=value;}
			get{return _norms;}
		}
		/// <summary>
		/// Units
		/// </summary>
		public string Units
		{
			set{ _units=value;}
			get{return _units;}
		}
		/// <summary>
		/// Price
		/// </summary>
		public decimal? Price
		{
			set{ _price=value;}
			get{return _price;}
		}
		/// <summary>
		/// PriceTotal
		/// </summary>
		public decimal? PriceTotal
		{
			set{ _pricetotal=value;}
			get{return _pricetotal;}
		}
		/// <summary>
		/// HYPrice
		/// </summary>
		public decimal? HYPrice
		{
			set{ _hyprice=value;}
			get{return _hyprice;}
		}
		/// <summary>
		/// HYPriceTotal
		/// </summary>
		public decimal? HYPriceTotal
		{
			set{ _hypricetotal=value;}
			get{return _hypricetotal;}
		}
		/// <summary>
		/// Cnt
		/// </summary>
		public decimal? Cnt
		{
			set{ _cnt=value;}
			get{return _cnt;}
		}
		/// <summary>
		/// DiscountFlag
		/// </summary>
		public int? DiscountFlag
		{
			set{ _discountflag=value;}
			get{return _discountflag;}
		}
		/// <summary>
		/// TopLiCnt
		/// </summary>
		public decimal? TopLiCnt
		{
			set{ _toplicnt=value;}
			get{return _toplicnt;}
		}
		/// <summary>
		/// TopLiMoney
		/// </summary>
		public decimal? TopLiMoney
		{
			set{ _toplimoney=value;}
			get{return _toplimoney;}
		}
		/// <summary>
		/// CaclType
		/// </summary>
		public int? CaclType
		{
			set{ _cacltype=value;}
			get{return _cacltype;}
		}
		/// <summary>
		/// TurnFlag
		/// </summary>
		public int? TurnFlag
		{
			set{ _turnflag=value;}
			get{return _turnflag;}
		}
		/// <summary>
		/// Status
		/// </summary>
		public string Status
		{
			set{ _status=value;}
			get{return _status;}
		}
		/// <summary>
		/// MarkMethod
		/// </summary>
		public string MarkMethod
		{
			set{ _markmethod=value;}
			get{return _markmethod;}
		}
		/// <summary>
		/// PYM
		/// </summary>
		public string PYM
		{
			set{ _pym=value;}
			get{return _pym;}
		}
		/// <summary>
		/// Remark
		/// </summary>
		public string Remark
		{
			set{ _remark=value;}
			get{return _remark;}
		}
		/// <summary>
		/// BigLB
		/// </summary>
		public string BigLB
		{
			set{ _biglb=value;}
			get{return _biglb;}
		}
		/// <summary>
		/// SmalLB
		/// </summary>
		public string SmalLB
		{
			set{ _smallb=value;}
			get{return _smallb;}
		}
		/// <summary>
		/// MinCostFlag
		/// </summary>
		public int? MinCostFlag
		{
			set{ _mincostflag=value;}
			get{return _mincostflag;}
		}
		/// <summary>
		/// AddLS
		/// </summary>
		public string AddLS
		{
			set{ _addls=value;}
			get{return _addls;}
		}
		/// <summary>
		/// MarkStatus
		/// </summary>
		public string MarkStatus
		{
			set{ _markstatus=value;}
			get{return _markstatus;}
		}
		/// <summary>
		/// Flag
		/// </summary>
		public int? Flag
		{
			set{ _flag=value;}
			get{return _flag;}
		}
		/// <summary>
		/// DisCount
		/// </summary>
		public decimal? DisCount
		{
			set{ _discount=value;}
			get{return _discount;}
		}
		/// <summary>
		/// PrintFlag
		/// </summary>
		public int? PrintFlag
		{
			set{ _printflag=value;}
			get{return _printflag;}
		}
		/// <summary>
		/// TCBH
		/// </summary>
		public string TCBH
		{
			set{ _tcbh=value;}
			get{return _tcbh;}
		}
		/// <summary>
		/// TCMC
		/// </summary>
		public string TCMC
		{
			set{ _tcmc=value;}
			get{return _tcmc;}
		}
		/// <summary>
		/// WaitStatus
		/// </summary>
		public string WaitStatus
		{
			set{ _waitstatus=value;}
			get{return _waitstatus;}
		}
		/// <summary>
		/// TCMXId
		/// </summary>
		public string TCMXId
		{
			set{ _tcmxid=value;}
			get{return _tcmxid;}
		}
		/// <summary>
		/// WaitMoney
		/// </summary>
		public decimal? WaitMoney
		{
			set{ _waitmoney=value;}
			get{return _waitmoney;}
		}
		/// <summary>
		/// CostPrice
		/// </summary>
		public decimal? CostPrice
		{
			set{ _costprice=value;}
			get{return _costprice;}
		}
		/// <summary>
		/// Macher
		/// </summary>
		public string Macher
		{
			set{ _macher=value;}
			get{return _macher;}
		}
		/// <summary>
		/// MachMoney
		/// </summary>
		public decimal? MachMoney
		{
			set{ _machmoney=value;}
			get{return _machmoney;}
		}
		#endregion Model

	}
}
