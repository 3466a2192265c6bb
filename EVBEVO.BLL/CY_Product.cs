/*
 * Product lookups, each forwarded unchanged to the same data-access instance, which does all SQL
 * building and row mapping; this layer adds no checks of its own.
 */
using System;
using System.Data;
using System.Collections.Generic;
namespace EVBEVO.BLL
{
	/// <summary>
	/// CY_Product
	/// </summary>
	public class CY_Product
	{
		private readonly EVBEVO.DAL.CY_Product dal=new EVBEVO.DAL.CY_Product();
		public CY_Product()
		{}
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder,string filedList)
		{
			// No argument is validated here, so empty or null filter, order and column text reach
			// the data-access call exactly as given.
			return dal.GetList(Top,strWhere,filedOrder,filedList);
		}
		/// <summary>
		/// 按编码得到一个对象实体
		/// </summary>
		public EVBEVO.Model.CY_Product GetModelByCode(string code)
		{
			return dal.GetModelByCode(code);
		}
		/// <summary>
		/// 按类别取正常菜品
		/// </summary>
		public DataTable GetProductBySmallCode(string smallCode)
		{
			return dal.GetProductBySmallCode(smallCode);
		}
	}
}
