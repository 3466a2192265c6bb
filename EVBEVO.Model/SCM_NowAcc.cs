/*
 * Holds the current count, total money and price for one store code and goods code pair, each set
 * on its own.
 */
using System;
namespace EVBEVO.Model
{
	/// <summary>
	/// SCM_NowAcc:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class SCM_NowAcc
	{
		public SCM_NowAcc()
		{}
		#region Model
		private long _id;
		private string _storecode;
		private string _goodscode;
		/// <summary>
		/// These three values are stored, not derived, so nothing keeps CurTotalMoney equal to
		/// CurCnt times CurPrice. For example, setting CurCnt to 4 leaves the other two values
		/// unchanged.
		/// </summary>
		private decimal? _curcnt;
		private decimal? _curtotalmoney;
		private decimal? _curprice;
		/// <summary>
		/// ID
		/// </summary>
		public long ID
		{
			set{ _id=value;}
			get{return _id;}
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
		/// GoodsCode
		/// </summary>
		public string GoodsCode
		{
			set{ _goodscode=value;}
			get{return _goodscode;}
		}
		/// <summary>
		/// CurCnt
		/// </summary>
		public decimal? CurCnt
		{
			set{ _curcnt=value;}
			get{return _curcnt;}
		}
		/// <summary>
		/// CurTotalMoney
		/// </summary>
		public decimal? CurTotalMoney
		{
			set{ _curtotalmoney=value;}
			get{return _curtotalmoney;}
		}
		/// <summary>
		/// CurPrice
		/// </summary>
		public decimal? CurPrice
		{
			set{ _curprice=value;}
			get{return _curprice;}
		}
		#endregion Model

	}
}
