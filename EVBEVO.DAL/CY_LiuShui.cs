/*
 * Writes and reads CY_LiuShui rows; the insert stores the LSH together with the TingBH, TaiBH and
 * start time, and the list query returns every column.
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
    /// 数据访问类:CY_LiuShui
    /// </summary>
    public class CY_LiuShui
    {
        public CY_LiuShui()
        {}
        /// <summary>
        /// 增加一条数据（开台）
        /// </summary>
        public bool Add(EVBEVO.Model.CY_LiuShui model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into CY_LiuShui(LSH,TingBH,TaiBH,StartTime)");
            strSql.Append(" values (@LSH,@TingBH,@TaiBH,@StartTime)");
            SqlParameter[] parameters = {
					new SqlParameter("@LSH", SqlDbType.VarChar,20),
					new SqlParameter("@TingBH", SqlDbType.VarChar,10),
					new SqlParameter("@TaiBH", SqlDbType.VarChar,10),
					new SqlParameter("@StartTime", SqlDbType.DateTime)};
            parameters[0].Value = model.LSH;
            parameters[1].Value = model.TingBH;
            parameters[2].Value = model.TaiBH;
            // StartTime is stored as the caller's value; null string fields are sent as SQL NULL
            // by DbHelperSQL's parameter preparation.
            parameters[3].Value = model.StartTime;

            // True when the insert affected at least one row; a failing insert throws instead of
            // returning false.
            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters) > 0;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // select * makes the column set follow the table, and with no order by the row order
            // is up to the server.
            strSql.Append("select * FROM CY_LiuShui ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }
    }
}
