using System;
namespace EVBEVO.Model
{
	/// <summary>
	/// SCM_TrukChild:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class SCM_TrukChild
	{
		public SCM_TrukChild()
		{}
		#region Model
		private DateTime? _cacldate;
		private string _caclbillno;
		private int? _cacltype;
		private string _billno;
		private string _goodscode;
		private decimal? _acccnt;
		private decimal? _trukcnt;
		private decimal? _price;
		private decimal? _overagecnt;
		private decimal? _losscnt;
		private string _remark;
		/// <summary>
		/// CaclDate
		/// </summary>
		public DateTime? CaclDate
		{
			set{ _cacldate=value;}
			get{return _cacldate;}
		}
		/// <summary>
		/// CaclBillNo
		/// </summary>
		public string CaclBillNo
		{
			set{ _caclbillno=value;}
			get{return _caclbillno;}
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
		/// BillNo
		/// </summary>
		public string BillNo
		{
			set{ _billno=value;}
			get{return _billno;}
		}
		/// <summary>
		/// GoodsCode
		/// </summary>
		public string GoodsCode
		{
			set{ _goodscode=value;}
			get{return _goodscode;}
		}
		/// <summary>
		/// AccCnt
		/// </summary>
		public decimal? AccCnt
		{
			set{ _acccnt=value;}
			get{return _acccnt;}
		}
		/// <summary>
		/// TrukCnt
		/// </summary>
		public decimal? TrukCnt
		{
			set{ _trukcnt=value;}
			get{return _trukcnt;}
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
		/// OverageCnt
		/// </summary>
		public decimal? OverageCnt
		{
			set{ _overagecnt=value;}
			get{return _overagecnt;}
		}
		/// <summary>
		/// LossCnt
		/// </summary>
		public decimal? LossCnt
		{
			set{ _losscnt=value;}
			get{return _losscnt;}
		}
		/// <summary>
		/// Remark
		/// </summary>
		public string Remark
		{
			set{ _remark=value;}
			get{return _remark;}
		}
		#endregion Model

	}
}
