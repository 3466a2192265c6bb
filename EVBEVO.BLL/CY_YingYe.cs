/*
 * Passes CY_YingYe detail work to the data-access field: adding a row returns its new identity or
 * 0, and the update methods return true only when at least one row changed.
 */
using System;
using System.Data;
using System.Collections.Generic;
namespace EVBEVO.BLL
{
	/// <summary>
	/// CY_YingYe
	/// </summary>
	public class CY_YingYe
	{
		private readonly EVBEVO.DAL.CY_YingYe dal=new EVBEVO.DAL.CY_YingYe();
		public CY_YingYe()
		{}
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public long Add(EVBEVO.Model.CY_YingYe model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 设置等叫/即起状态
		/// </summary>
		public bool updateWaitStatus(string strType,long ID)
		{
			return dal.updateWaitStatus(strType,ID);
		}
		/// <summary>
		/// 设置整单备注
		/// </summary>
		public bool updateZDBZ(string strRemark,string lsh)
		{
			// Every row sharing the LSH gets this same Remark.
			return dal.updateZDBZ(strRemark,lsh);
		}
		/// <summary>
		/// 获得某流水号的营业明细
		/// </summary>
		public DataTable GetYingYeList(string lsh,string strWhere)
		{
			return dal.GetYingYeList(lsh,strWhere);
		}
	}
}
