/*
 * Reads one column of a system parameter through the data-access field, getting empty text when no
 * value exists.
 */
using System;
using System.Data;
using System.Collections.Generic;
namespace EVBEVO.BLL
{
	/// <summary>
	/// CY_HSysPara
	/// </summary>
	public class CY_HSysPara
	{
		private readonly EVBEVO.DAL.CY_HSysPara dal=new EVBEVO.DAL.CY_HSysPara();
		public CY_HSysPara()
		{}
		/// <summary>
		/// 取系统参数的某个字段值
		/// </summary>
		public string GetPara(string paraType,string paraName,string field)
		{
			return dal.GetPara(paraType,paraName,field);
		}
	}
}
