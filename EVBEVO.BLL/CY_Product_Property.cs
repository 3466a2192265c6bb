/*
 * Fetches one CY_Product_Property row's three amounts by ID via the data-access field, or null
 * when no row has that ID.
 */
using System;
using System.Data;
using System.Collections.Generic;
namespace EVBEVO.BLL
{
	/// <summary>
	/// CY_Product_Property
	/// </summary>
	public class CY_Product_Property
	{
		private readonly EVBEVO.DAL.CY_Product_Property dal=new EVBEVO.DAL.CY_Product_Property();
		public CY_Product_Property()
		{}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public EVBEVO.Model.CY_Product_Property GetModel(long ID)
		{
			return dal.GetModel(ID);
		}
	}
}
