/*
 * Adds and lists CY_LiuShui rows by forwarding to the data-access class; Add is true when at least
 * one row was inserted, and GetList takes raw where-clause text.
 */
using System;
using System.Data;
using System.Collections.Generic;
namespace EVBEVO.BLL
{
	/// <summary>
	/// CY_LiuShui
	/// </summary>
	public class CY_LiuShui
	{
		private readonly EVBEVO.DAL.CY_LiuShui dal=new EVBEVO.DAL.CY_LiuShui();
		public CY_LiuShui()
		{}
		/// <summary>
		/// 增加一条数据（开台）
		/// </summary>
		public bool Add(EVBEVO.Model.CY_LiuShui model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
	}
}
