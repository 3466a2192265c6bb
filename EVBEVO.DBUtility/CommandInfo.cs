/*
 * Pairs one SQL text with its parameters so that a list of them can run in order inside one
 * transaction; Parameters may be null.
 */
using System.Data.SqlClient;

namespace EVBEVO.DBUtility
{
    /// <summary>
    /// 一条待执行的SQL语句及其参数（用于事务批量执行）
    /// </summary>
    public class CommandInfo
    {
        public string CommandText;
        public SqlParameter[] Parameters;

        public CommandInfo(string sqlText, SqlParameter[] para)
        {
            this.CommandText = sqlText;
            this.Parameters = para;
        }
    }
}
