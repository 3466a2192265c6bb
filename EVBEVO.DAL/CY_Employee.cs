/*
 * Checks an employee code and password against CY_Employee with a parameterized query and maps the
 * first matching row to a model holding only the code and name.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using EVBEVO.DBUtility;
using System.Collections.Generic;
namespace EVBEVO.DAL
{
    /// <summary>
    /// 数据访问类:CY_Employee
    /// </summary>
    public class CY_Employee
    {
        public CY_Employee()
        {}
        /// <summary>
        /// 按工号和密码取员工，不符时返回null
        /// </summary>
        public EVBEVO.Model.CY_Employee GetModel(string EmpCode, string PassWord)
        {
            StringBuilder strSql = new StringBuilder();
            // top 1 keeps the result to one row even if several rows share the code and password.
            strSql.Append("select  top 1 EmpCode,EmpName from CY_Employee ");
            strSql.Append(" where EmpCode=@EmpCode and PassWord=@PassWord");
            // Values longer than the declared VarChar sizes are cut to that size when sent, so the
            // comparison uses the cut text.
            SqlParameter[] parameters = {
					new SqlParameter("@EmpCode", SqlDbType.VarChar,10),
					new SqlParameter("@PassWord", SqlDbType.VarChar,50)};
            parameters[0].Value = EmpCode;
            parameters[1].Value = PassWord;

            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                EVBEVO.Model.CY_Employee model = new EVBEVO.Model.CY_Employee();
                model.EmpCode = ds.Tables[0].Rows[0]["EmpCode"].ToString();
                model.EmpName = ds.Tables[0].Rows[0]["EmpName"].ToString();
                return model;
            }
            else
            {
                return null;
            }
        }
    }
}
