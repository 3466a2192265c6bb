/*
 * Queries CY_Tai rows with a caller-built filter and updates one row's Status, LSH and StartTime
 * in a single statement keyed by its ID.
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
    /// 数据访问类:CY_Tai
    /// </summary>
    public class CY_Tai
    {
        public CY_Tai()
        {}
        /// <summary>
        /// 获得房台列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select TaiName,Status,ID,TingBH,TaiBH,MaxPerson,StartTime,LSH,Waiter,MinCostMoney,FeesType FROM CY_Tai ");
            // strWhere is appended as raw SQL after where and must not be null; blank text lists
            // every row.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" order by TingBH,TaiBH");
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 设置房台状态（开台时写入流水号和开台时间）
        /// </summary>
        public bool UpdateStatus(long ID, int Status, string LSH, DateTime StartTime)
        {
            StringBuilder strSql = new StringBuilder();
            // All three columns change together, so a status change always also overwrites LSH and
            // StartTime with the given values.
            strSql.Append("update CY_Tai set Status=@Status,LSH=@LSH,StartTime=@StartTime where ID=@ID");
            SqlParameter[] parameters = {
					new SqlParameter("@Status", SqlDbType.Int),
					new SqlParameter("@LSH", SqlDbType.VarChar,20),
					new SqlParameter("@StartTime", SqlDbType.DateTime),
					new SqlParameter("@ID", SqlDbType.BigInt)};
            parameters[0].Value = Status;
            parameters[1].Value = LSH;
            parameters[2].Value = StartTime;
            parameters[3].Value = ID;

            // False means no row has that ID; database errors throw instead.
            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters) > 0;
        }
    }
}
