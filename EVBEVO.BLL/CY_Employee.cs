/*
 * Looks up an employee by code and password through the data-access field, which returns null when
 * no row matches.
 */
using System;
using System.Data;
using System.Collections.Generic;
namespace EVBEVO.BLL
{
	/// <summary>
	/// CY_Employee
	/// </summary>
	public class CY_Employee
	{
		private readonly EVBEVO.DAL.CY_Employee dal=new EVBEVO.DAL.CY_Employee();
		public CY_Employee()
		{}
		/// <summary>
		/// 按工号和密码取员工
		/// </summary>
		public EVBEVO.Model.CY_Employee GetModel(string EmpCode,string PassWord)
		{
			return dal.GetModel(EmpCode,PassWord);
		}
	}
}
