/*
 * Lists CY_Tai rows ordered by TingBH then TaiBH, and writes a row's Status, LSH and StartTime in
 * one update; all work is done by the data-access field.
 */
using System;
using System.Data;
using System.Collections.Generic;
namespace EVBEVO.BLL
{
	/// <summary>
	/// CY_Tai
	/// </summary>
	public class CY_Tai
	{
		private readonly EVBEVO.DAL.CY_Tai dal=new EVBEVO.DAL.CY_Tai();
		public CY_Tai()
		{}
		/// <summary>
		/// 获得房台列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
		/// <summary>
		/// 设置房台状态
		/// </summary>
		public bool UpdateStatus(long ID,int Status,string LSH,DateTime StartTime)
		{
			return dal.UpdateStatus(ID,Status,LSH,StartTime);
		}
	}
}
