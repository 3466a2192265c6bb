/*
 * Reads a single column of the first CY_HSysPara row matching a parameter type and name, returning
 * it as text.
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
    /// 数据访问类:CY_HSysPara
    /// </summary>
    public class CY_HSysPara
    {
        public CY_HSysPara()
        {}
        /// <summary>
        /// 取系统参数的某个字段值，没有该参数时返回空串
        /// </summary>
        /// <param name="paraType">参数类型</param>
        /// <param name="paraName">参数名称</param>
        /// <param name="field">字段名</param>
        public string GetPara(string paraType, string paraName, string field)
        {
            StringBuilder strSql = new StringBuilder();
            // field is placed into the select list as written, so it must be a column name or
            // expression the query accepts there.
            strSql.Append("select top 1 " + field + " FROM CY_HSysPara where ParaType=@ParaType and ParaName=@ParaName");
            SqlParameter[] parameters = {
					new SqlParameter("@ParaType", SqlDbType.VarChar,20),
					new SqlParameter("@ParaName", SqlDbType.VarChar,50)};
            parameters[0].Value = paraType;
            parameters[1].Value = paraName;

            // GetSingle yields null for no row or a NULL value, and Convert.ToString turns that
            // null into an empty string.
            return Convert.ToString(DbHelperSQL.GetSingle(strSql.ToString(), parameters));
        }
    }
}
