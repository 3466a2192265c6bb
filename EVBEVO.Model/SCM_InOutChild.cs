/*
 * Describes one line of a bill, keyed by bill, store, area and goods codes, with a batch number
 * and an invalid date, a price, sent and received money, and expected versus actual counts for
 * both sending and receiving. Every property stores exactly what it is given, and nothing here
 * computes totals. SendMoney and ReciveMoney therefore keep whatever was last set, and nothing
 * updates them when Price or the counts change.
 */
using System;
namespace EVBEVO.Model
{
	/// <summary>
	/// SCM_InOutChild:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class SCM_InOutChild
	{
		public SCM_InOutChild()
		{}
		#region Model
		/// <summary>
		/// Amounts and counts are decimal?, so a line can hold null, which is not the same as 0.
		/// Summing lines with nullable arithmetic gives null as soon as any value is null; for
		/// example, 3 + null is null.
		/// </summary>
		private decimal? _price;
		private decimal? _sendmoney;
		private decimal? _recivemoney;
		private string _batchno;
		/// <summary>
		/// InvalidDate is a nullable DateTime, so an unset date reads as null, not as
		/// DateTime.MinValue.
		/// </summary>
		private DateTime? _invaliddate;
		private string _billcode;
		private string _storecode;
		private string _areacode;
		private string _goodscode;
		private decimal? _shouldsendcnt;
		private decimal? _realsendcnt;
		private decimal? _shoulerecivecnt;
		private decimal? _realrecivecnt;
		private string _remak;
		/// <summary>
		/// Price
		/// </summary>
		public decimal? Price
		{
			set{ _price=value;}
			get{return _price;}
		}
		/// <summary>
		/// SendMoney
		/// </summary>
		public decimal? SendMoney
		{
			set{ _sendmoney=value;}
			get{return _sendmoney;}
		}
		/// <summary>
		/// ReciveMoney
		/// </summary>
		public decimal? ReciveMoney
		{
			set{ _recivemoney=value;}
			get{return _recivemoney;}
		}
		/// <summary>
		/// BatchNo
		/// </summary>
		public string BatchNo
		{
			set{ _batchno=value;}
			get{return _batchno;}
		}
		/// <summary>
		/// InvalidDate
		/// </summary>
		public DateTime? InvalidDate
		{
			set{ _invaliddate=value;}
			get{return _invaliddate;}
		}
		/// <summary>
		/// BillCode
		/// </summary>
		public string BillCode
		{
			set{ _billcode=value;}
			get{return _billcode;}
		}
		/// <summary>
		/// StoreCode
		/// </summary>
		public string StoreCode
		{
			set{ _storecode=value;}
			get{return _storecode;}
		}
		/// <summary>
		/// AreaCode
		/// </summary>
		public string AreaCode
		{
			set{ _areacode=value;}
			get{return _areacode;}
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
		/// ShouldSendCnt
		/// </summary>
		public decimal? ShouldSendCnt
		{
			set{ _shouldsendcnt=value;}
			get{return _shouldsendcnt;}
		}
		/// <summary>
		/// RealSendCnt
		/// </summary>
		public decimal? RealSendCnt
		{
			set{ _realsendcnt=value;}
			get{return _realsendcnt;}
		}
		/// <summary>
		/// ShouleReciveCnt
		/// </summary>
		public decimal? ShouleReciveCnt
		{
			set{ _shoulerecivecnt=value;}
			get{return _shoulerecivecnt;}
		}
		/// <summary>
		/// RealReciveCnt
		/// </summary>
		public decimal? RealReciveCnt
		{
			set{ _realrecivecnt=value;}
			get{return _realrecivecnt;}
		}
		/// <summary>
		/// Remak
		/// </summary>
		public string Remak
		{
			set{ _remak=value;}
			get{return _remak;}
		}
		#endregion Model

	}
}
