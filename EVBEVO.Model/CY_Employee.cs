/*
 * Holds one employee's code and name as two strings; the accessors store and return values
 * unchanged, and both start as null.
 */
using System;
namespace EVBEVO.Model
{
	/// <summary>
	/// CY_Employee:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class CY_Employee
	{
		public CY_Employee()
		{}
		#region Model
		private string _empcode;
		private string _empname;
		/// <summary>
		/// EmpCode
		/// </summary>
		public string EmpCode
		{
			set{ _empcode=value;}
			get{return _empcode;}
		}
		/// <summary>
		/// EmpName
		/// </summary>
		public string EmpName
		{
			set{ _empname=value;}
			get{return _empname;}
		}
		#endregion Model

	}
}
