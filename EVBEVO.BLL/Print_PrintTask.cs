/*
 * Inserts a print task through the data-access field, returning the new row's identity, or 0 when
 * none came back.
 */
using System;
using System.Data;
using System.Collections.Generic;
namespace EVBEVO.BLL
{
	/// <summary>
	/// Print_PrintTask
	/// </summary>
	public class Print_PrintTask
	{
		private readonly EVBEVO.DAL.Print_PrintTask dal=new EVBEVO.DAL.Print_PrintTask();
		public Print_PrintTask()
		{}
		/// <summary>
		/// 增加一条打印任务
		/// </summary>
		public long Add(EVBEVO.Model.Print_PrintTask model)
		{
			return dal.Add(model);
		}
	}
}
