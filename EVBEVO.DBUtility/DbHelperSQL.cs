/*
 * Runs SQL Server statements against a connection string held in a public static field. Each
 * public method opens its own connection, runs one command and disposes the connection. The
 * exception is the transaction method, which runs a whole list on one connection. The
 * parameterless overloads forward with null parameters, and every path goes through
 * PrepareCommand, which opens the connection, attaches any transaction and adds the parameters.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace EVBEVO.DBUtility
{
    /// <summary>
    /// 数据访问基础类(基于SQLServer)，连接字符串取自appSettings的ConnectionString
    /// </summary>
    public abstract class DbHelperSQL
    {
        //数据库连接字符串
        public static string connectionString = ConfigurationManager.AppSettings["ConnectionString"];

        public DbHelperSQL()
        {
        }

        #region  执行简单SQL语句

        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        public static int ExecuteSql(string SQLString)
        {
            // The null array is passed on, and PrepareCommand skips adding parameters when it sees
            // null.
            return ExecuteSql(SQLString, null);
        }

        /// <summary>
        /// 执行多条SQL语句，实现数据库事务。
        /// </summary>
        public static int ExecuteSqlTran(List<String> SQLStringList)
        {
            List<CommandInfo> cmdList = new List<CommandInfo>();
            foreach (string strsql in SQLStringList)
            {
                // Each string becomes a CommandInfo with no parameters, so the texts run as
                // written within one transaction.
                cmdList.Add(new CommandInfo(strsql, null));
            }
            return ExecuteSqlTran(cmdList);
        }

        /// <summary>
        /// 执行一条计算查询结果语句，返回查询结果（object）。
        /// </summary>
        public static object GetSingle(string SQLString)
        {
            return GetSingle(SQLString, null);
        }

        /// <summary>
        /// 执行查询语句，返回DataSet
        /// </summary>
        public static DataSet Query(string SQLString)
        {
            return Query(SQLString, null);
        }

        #endregion

        #region 执行带参数的SQL语句

        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        public static int ExecuteSql(string SQLString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    // PrepareCommand opens the connection here; the using blocks close it and
                    // dispose the command even if execution throws.
                    PrepareCommand(cmd, connection, null, SQLString, cmdParms);
                    int rows = cmd.ExecuteNonQuery();
                    // Clearing detaches the caller's SqlParameter objects, which can belong to
                    // only one command's collection at a time, so the same array can be reused in
                    // a later call.
                    cmd.Parameters.Clear();
                    return rows;
                }
            }
        }

        /// <summary>
        /// 执行多条SQL语句，实现数据库事务；一条失败则全部回滚并抛出异常。
        /// </summary>
        public static int ExecuteSqlTran(List<CommandInfo> cmdList)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                // BeginTransaction needs an open connection, and PrepareCommand then sees it open
                // and leaves it as is.
                conn.Open();
                using (SqlTransaction trans = conn.BeginTransaction())
                {
                    // One command object is reused for every entry, which is why parameters are
                    // cleared after each run.
                    SqlCommand cmd = new SqlCommand();
                    try
                    {
                        int count = 0;
                        foreach (CommandInfo myDE in cmdList)
                        {
                            PrepareCommand(cmd, conn, trans, myDE.CommandText, myDE.Parameters);
                            count += cmd.ExecuteNonQuery();
                            cmd.Parameters.Clear();
                        }
                        // Commit runs only after every entry succeeded; an empty list commits
                        // nothing and returns 0.
                        trans.Commit();
                        return count;
                    }
                    catch
                    {
                        // Any exception undoes all earlier entries, and throw then passes the
                        // original exception to the caller.
                        trans.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// 执行一条计算查询结果语句，返回查询结果（object），无值时返回null。
        /// </summary>
        public static object GetSingle(string SQLString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    PrepareCommand(cmd, connection, null, SQLString, cmdParms);
                    object obj = cmd.ExecuteScalar();
                    cmd.Parameters.Clear();
                    // Both no row and a NULL value are reported as null, so callers can't tell
                    // them apart.
                    if ((Object.Equals(obj, null)) || (Object.Equals(obj, System.DBNull.Value)))
                    {
                        return null;
                    }
                    return obj;
                }
            }
        }

        /// <summary>
        /// 执行查询语句，返回DataSet
        /// </summary>
        public static DataSet Query(string SQLString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                SqlCommand cmd = new SqlCommand();
                PrepareCommand(cmd, connection, null, SQLString, cmdParms);
                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                {
                    DataSet ds = new DataSet();
                    // A select creates Tables[0] even when it returns no rows, which callers rely
                    // on when checking Rows.Count; since the connection is already open, Fill
                    // leaves it open for the using block to close.
                    da.Fill(ds, "ds");
                    cmd.Parameters.Clear();
                    return ds;
                }
            }
        }

        private static void PrepareCommand(SqlCommand cmd, SqlConnection conn, SqlTransaction trans, string cmdText, SqlParameter[] cmdParms)
        {
            // Only a closed connection is opened, so one the transaction method already opened is
            // kept.
            if (conn.State != ConnectionState.Open)
                conn.Open();
            cmd.Connection = conn;
            cmd.CommandText = cmdText;
            if (trans != null)
                cmd.Transaction = trans;
            cmd.CommandType = CommandType.Text;
            if (cmdParms != null)
            {
                foreach (SqlParameter parameter in cmdParms)
                {
                    // Input parameters with a null Value count as not supplied, so they are set to
                    // DBNull to send SQL NULL; this changes the caller's parameter objects.
                    if ((parameter.Direction == ParameterDirection.InputOutput || parameter.Direction == ParameterDirection.Input) &&
                        (parameter.Value == null))
                    {
                        parameter.Value = DBNull.Value;
                    }
                    cmd.Parameters.Add(parameter);
                }
            }
        }

        #endregion
    }
}
