/*
 * Returns dish categories as model objects, ordered by big then small code, by passing the filter
 * text to the data-access class.
 */
using System;
using System.Data;
using System.Collections.Generic;
namespace EVBEVO.BLL
{
	/// <summary>
	/// CY_Leibie
	/// </summary>
	public class CY_Leibie
	{
		private readonly EVBEVO.DAL.CY_Leibie dal=new EVBEVO.DAL.CY_Leibie();
		public CY_Leibie()
		{}
		/// <summary>
		/// 获得菜品类别实体列表
		/// </summary>
		public List<EVBEVO.Model.CY_Leibie> GetModelList(string strWhere)
		{
			return dal.GetModelList(strWhere);
		}
	}
}
