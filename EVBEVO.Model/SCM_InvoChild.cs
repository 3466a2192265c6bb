using System;
namespace EVBEVO.Model
{
	/// <summary>
	/// SCM_InvoChild:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class SCM_InvoChild
	{
		public SCM_InvoChild()
		{}
		#region Model
		private long _id;
		private string _remark;
		private string _billno;
		private string _goodscode;
		private string _goodsname;
		private decimal? _goodscnt;
		private string _goodsunits;
		private string _goodsnorms;
		private decimal? _price;
		private decimal? _pricetotal;
		/// <summary>
		/// ID
		/// </summary>
		public long ID
		{
			set{ _id=value;}
			get{return _id;}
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
		/// GoodsName
		/// </summary>
		public string GoodsName
		{
			set{ _goodsname=value;}
			get{return _goodsname;}
		}
		/// <summary>
		/// GoodsCnt
		/// </summary>
		public decimal? GoodsCnt
		{
			set{ _goodscnt=value;}
			get{return _goodscnt;}
		}
		/// <summary>
		/// GoodsUnits
		/// </summary>
		public string GoodsUnits
		{
			set{ _goodsunits=value;}
			get{return _goodsunits;}
		}
		/// <summary>
		/// GoodsNorms
		/// </summary>
		public string GoodsNorms
		{
			set{ _goodsnorms=value;}
			get{return _goodsnorms;}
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
		#endregion Model

	}
}
