/*
 * Builds distinct-value tables from a DataTable through DataView.ToTable, keeping only the named
 * columns.
 */
using System.Data;

namespace EVBEVO.Common.Helper
{
    /// <summary>
    /// DataSet帮助类
    /// </summary>
    public class DataSetHelper
    {
        /// <summary>
        /// 按字段取不重复的值，返回名为tableName的新表
        /// </summary>
        public DataTable SelectDistinct(string tableName, DataTable sourceTable, string fieldName)
        {
            // For values A, A, B the result holds rows A and B in first-seen order; rows deleted
            // from the source are left out by the view.
            return new DataView(sourceTable).ToTable(tableName, true, fieldName);
        }

        /// <summary>
        /// 按两个字段取不重复的组合，返回名为tableName的新表
        /// </summary>
        public DataTable SelectDistinct(string tableName, DataTable sourceTable, string fieldName, string fieldName2)
        {
            // Distinctness is over the pair, so (A,1), (A,2), (A,1) gives (A,1) and (A,2).
            return new DataView(sourceTable).ToTable(tableName, true, fieldName, fieldName2);
        }
    }
}
