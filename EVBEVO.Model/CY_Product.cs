using System;
namespace EVBEVO.Model
{
	/// <summary>
	/// CY_Product:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class CY_Product
	{
		public CY_Product()
		{}
		#region Model
		private long _id;
		private string _lbcode;
		private string _code;
		private string _codename;
		private string _pym;
		private decimal? _num;
		private int? _discountflag;
		private decimal? _maxdiscount;
		private int? _tbflag;
		private int? _cacltype;
		private string _marktype;
		private string _cfprint1;
		private string _cfprint2;
		private string _cfprint3;
		private string _cfprint4;
		private string _cfzdprint;
		private string _zcprint;
		private string _pcprint;
		private int? _limitime;
		private string _marker;
		private string _pic;
		private string _remark;
		private string _memo;
		private long? _goodsid;
		private int? _personcount;
		private int? _takeawayflag;
		private int? _recommenddishesflag;
		private int? _autosubtract;
		private int? _subtype;
		/// <summary>
		/// ID
		/// </summary>
		public long ID
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// LBCode
		/// </summary>
		public string LBCode
		{
			set{ _lbcode=value;}
			get{return _lbcode;}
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
		/// PYM
		/// </summary>
		public string PYM
		{
			set{ _pym=value;}
			get{return _pym;}
		}
		/// <summary>
		/// Num
		/// </summary>
		public decimal? Num
		{
			set{ _num=value;}
			get{return _num;}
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
		/// MaxDiscount
		/// </summary>
		public decimal? MaxDiscount
		{
			set{ _maxdiscount=value;}
			get{return _maxdiscount;}
		}
		/// <summary>
		/// TBFlag
		/// </summary>
		public int? TBFlag
		{
			set{ _tbflag=value;}
			get{return _tbflag;}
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
		/// MarkType
		/// </summary>
		public string MarkType
		{
			set{ _marktype=value;}
			get{return _marktype;}
		}
		/// <summary>
		/// CFPrint1
		/// </summary>
		public string CFPrint1
		{
			set{ _cfprint1=value;}
			get{return _cfprint1;}
		}
		/// <summary>
		/// CFPrint2
		/// </summary>
		public string CFPrint2
		{
			set{ _cfprint2=value;}
			get{return _cfprint2;}
		}
		/// <summary>
		/// CFprint3
		/// </summary>
		public string CFprint3
		{
			set{ _cfprint3=value;}
			get{return _cfprint3;}
		}
		/// <summary>
		/// CFPrint4
		/// </summary>
		public string CFPrint4
		{
			set{ _cfprint4=value;}
			get{return _cfprint4;}
		}
		/// <summary>
		/// CFZDPrint
		/// </summary>
		public string CFZDPrint
		{
			set{ _cfzdprint=value;}
			get{return _cfzdprint;}
		}
		/// <summary>
		/// ZCPrint
		/// </summary>
		public string ZCPrint
		{
			set{ _zcprint=value;}
			get{return _zcprint;}
		}
		/// <summary>
		/// PCPrint
		/// </summary>
		public string PCPrint
		{
			set{ _pcprint=value;}
			get{return _pcprint;}
		}
		/// <summary>
		/// LimiTime
		/// </summary>
		public int? LimiTime
		{
			set{ _limitime=value;}
			get{return _limitime;}
		}
		/// <summary>
		/// Marker
		/// </summary>
		public string Marker
		{
			set{ _marker=value;}
			get{return _marker;}
		}
		/// <summary>
		/// Pic
		/// </summary>
		public string Pic
		{
			set{ _pic=value;}
			get{return _pic;}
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
		/// Memo
		/// </summary>
		public string Memo
		{
			set{ _memo=value;}
			get{return _memo;}
		}
		/// <summary>
		/// goodsid
		/// </summary>
		public long? goodsid
		{
			set{ _goodsid=value;}
			get{return _goodsid;}
		}
		/// <summary>
		/// PersonCount
		/// </summary>
		public int? PersonCount
		{
			set{ _personcount=value;}
			get{return _personcount;}
		}
		/// <summary>
		/// TakeawayFlag
		/// </summary>
		public int? TakeawayFlag
		{
			set{ _takeawayflag=value;}
			get{return _takeawayflag;}
		}
		/// <summary>
		/// RecommendDishesFlag
		/// </summary>
		public int? RecommendDishesFlag
		{
			set{ _recommenddishesflag=value;}
			get{return _recommenddishesflag;}
		}
		/// <summary>
		/// AutoSubtract
		/// </summary>
		public int? AutoSubtract
		{
			set{ _autosubtract=value;}
			get{return _autosubtract;}
		}
		/// <summary>
		/// SubType
		/// </summary>
		public int? SubType
		{
			set{ _subtype=value;}
			get{return _subtype;}
		}
		#endregion Model

	}
}
