/*
 * Builds an inner join of two DataTables in memory by testing every row of the first against every
 * row of the second, so the work grows with the product of both row counts. The result schema is
 * the first table's plus any second-table columns whose names it lacks.
 */
using System.Data;

namespace EVBEVO.Common.Helper
{
    /// <summary>
    /// 两个DataTable的内连接
    /// </summary>
    public class DataTableInerJoin
    {
        /// <summary>
        /// 取first中在second里有相同键值的行，结果含两表的列（同名列只保留first的）
        /// </summary>
        /// <param name="first">左表</param>
        /// <param name="second">右表</param>
        /// <param name="firstColumn">左表关联列</param>
        /// <param name="secondColumn">右表关联列</param>
        public static DataTable Join(DataTable first, DataTable second, string firstColumn, string secondColumn)
        {
            DataTable table = first.Clone();
            foreach (DataColumn col in second.Columns)
            {
                // Added columns copy only name and type, so constraints and defaults of the second
                // table don't carry over.
                if (!table.Columns.Contains(col.ColumnName))
                {
                    table.Columns.Add(col.ColumnName, col.DataType);
                }
            }
            foreach (DataRow firstRow in first.Rows)
            {
                foreach (DataRow secondRow in second.Rows)
                {
                    // Keys are compared as text, so an int 1 matches the string "1", and two
                    // DBNull keys match because both print as empty.
                    if (firstRow[firstColumn].ToString() != secondRow[secondColumn].ToString())
                    {
                        continue;
                    }
                    // Each matching pair adds a row: first keys A, B against second keys A, A, C
                    // yield two A rows and none for B.
                    DataRow row = table.NewRow();
                    foreach (DataColumn col in table.Columns)
                    {
                        row[col] = first.Columns.Contains(col.ColumnName) ? firstRow[col.ColumnName] : secondRow[col.ColumnName];
                    }
                    table.Rows.Add(row);
                }
            }
            // 结果作为原始行，供按原始行过滤的视图使用
            table.AcceptChanges();
            return table;
        }
    }
}
