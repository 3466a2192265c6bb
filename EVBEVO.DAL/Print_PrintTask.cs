/*
 * Inserts a print task row with its binary payload and reads the new identity back in the same
 * batch.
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
    /// 数据访问类:Print_PrintTask
    /// </summary>
    public class Print_PrintTask
    {
        public Print_PrintTask()
        {}
        /// <summary>
        /// 增加一条打印任务
        /// </summary>
        public long Add(EVBEVO.Model.Print_PrintTask model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into Print_PrintTask(ModelType,PrintCode,TaskCount,TaskStatus,TaskTime,PrintData)");
            strSql.Append(" values (@ModelType,@PrintCode,@TaskCount,@TaskStatus,@TaskTime,@PrintData)");
            // The trailing select returns the session's last identity value, which GetSingle reads
            // because the insert yields no result set of its own.
            strSql.Append(";select @@IDENTITY");
            // PrintData is sent as the Image type, so the model value must be a byte array; a null
            // payload is sent as SQL NULL.
            SqlParameter[] parameters = {
					new SqlParameter("@ModelType", SqlDbType.Int,4),
					new SqlParameter("@PrintCode", SqlDbType.VarChar,50),
					new SqlParameter("@TaskCount", SqlDbType.Int,4),
					new SqlParameter("@TaskStatus", SqlDbType.Int,4),
					new SqlParameter("@TaskTime", SqlDbType.DateTime),
					new SqlParameter("@PrintData", SqlDbType.Image)};
            parameters[0].Value = model.ModelType;
            parameters[1].Value = model.PrintCode;
            parameters[2].Value = model.TaskCount;
            parameters[3].Value = model.TaskStatus;
            parameters[4].Value = model.TaskTime;
            parameters[5].Value = model.PrintData;

            object obj = DbHelperSQL.GetSingle(strSql.ToString(), parameters);
            // 0 means no identity value came back; a failed insert throws from GetSingle instead
            // of returning 0.
            if (obj == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt64(obj);
            }
        }
    }
}
