/*
 * Gives each database test its own SqlServerStandIn.Server on a free port. The server is backed by
 * a temp file and built from the schema script and then the sample script. The constructor points
 * the static DbHelperSQL.connectionString at that server, so every DAL and BLL call in the test
 * uses it. Dispose clears connection pools, stops the server and deletes the file. Rows, Scalar
 * and Exec take SQL plus alternating parameter names and values. Field reads a private field by
 * reflection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using EVBEVO.DBUtility;

namespace EVBEVO.Tests
{
    /// <summary>
    /// Base of the database tests: each test gets the stand-in SQL Server on a free port with a
    /// fresh database made from the project's script and sample data.
    /// </summary>
    public abstract class DbTest : IDisposable
    {
        private readonly SqlServerStandIn.Server server;
        /// <summary>
        /// A Guid in "N" form (32 hex digits) gives each test instance its own database file name.
        /// </summary>
        private readonly string dbFile = Path.Combine(Path.GetTempPath(), "evbevo-test-" + Guid.NewGuid().ToString("N") + ".db");

        protected DbTest()
        {
            // Walks up from the test binaries until it finds the folder holding EVBEVO.sln, so
            // tests must run from somewhere below the solution. TrimEnd('/') makes
            // GetDirectoryName drop a whole folder and not just a trailing slash.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "EVBEVO.sln")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            }
            string sql = Path.Combine(dir, "EVBEVO.DAL", "sql");
            // Port 0 lets the server choose a free port, which is read back from server.Port.
            server = SqlServerStandIn.Server.Start(0, dbFile, Path.Combine(sql, "EVBEVO.sql"), Path.Combine(sql, "EVBEVO_Sample.sql"));
            DbHelperSQL.connectionString = "Data Source=127.0.0.1," + server.Port + ";Initial Catalog=EVBEVO;User ID=sa;Password=sa";
        }

        public void Dispose()
        {
            // Pooled connections to this server are dropped before it stops.
            SqlConnection.ClearAllPools();
            server.Stop();
            File.Delete(dbFile);
        }

        /// <summary>Parameters from name, value pairs: Params("@Code", "01001").</summary>
        private static SqlParameter[] Params(object[] nameValues)
        {
            // Integer division drops a trailing unpaired name, so five items make two parameters.
            // A null value becomes DBNull.Value, so SQL NULL is sent instead of an unsupplied
            // parameter.
            SqlParameter[] parameters = new SqlParameter[nameValues.Length / 2];
            for (int i = 0; i < parameters.Length; i++)
            {
                parameters[i] = new SqlParameter((string)nameValues[2 * i], nameValues[2 * i + 1] ?? DBNull.Value);
            }
            return parameters;
        }

        protected static DataTable Rows(string sql, params object[] nameValues)
        {
            // Only the first result table is returned.
            return DbHelperSQL.Query(sql, Params(nameValues)).Tables[0];
        }

        protected static object Scalar(string sql, params object[] nameValues)
        {
            return DbHelperSQL.GetSingle(sql, Params(nameValues));
        }

        protected static int Exec(string sql, params object[] nameValues)
        {
            return DbHelperSQL.ExecuteSql(sql, Params(nameValues));
        }

        /// <summary>
        /// Uses the same binding flags as ControlsTests.Call, so it reaches private designer fields
        /// by name.
        /// </summary>
        internal static object Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }
    }
}
