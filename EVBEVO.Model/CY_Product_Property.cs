/*
 * Holds three nullable decimal amounts, each with accessors that store and return the value
 * unchanged, so an amount never set reads back as null rather than zero.
 */
using System;
namespace EVBEVO.Model
{
	/// <summary>
	/// CY_Product_Property:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class CY_Product_Property
	{
		public CY_Product_Property()
		{}
		#region Model
		/// <summary>
		/// Because each field is decimal?, null differs from 0m, and any arithmetic that includes a
		/// null amount gives null.
		/// </summary>
		private decimal? _fuwuticheng;
		private decimal? _chengbenjia;
		private decimal? _jiagongticheng;
		/// <summary>
		/// FuWuTiCheng
		/// </summary>
		public decimal? FuWuTiCheng
		{
			set{ _fuwuticheng=value;}
			get{return _fuwuticheng;}
		}
		/// <summary>
		/// ChengBenJia
		/// </summary>
		public decimal? ChengBenJia
		{
			set{ _chengbenjia=value;}
			get{return _chengbenjia;}
		}
		/// <summary>
		/// JiaGongTiCheng
		/// </summary>
		public decimal? JiaGongTiCheng
		{
			set{ _jiagongticheng=value;}
			get{return _jiagongticheng;}
		}
		#endregion Model

	}
}
