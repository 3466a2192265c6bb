/*
 * Splits the rows of dt_printdata into groups by the value in the column named by printfiled, and
 * writes each non-blank group to the print task store. Each task is a DataSet holding a copy of
 * dt_liushui followed by a table named "Table1" with the group's rows. The DataSet is serialized
 * with BinaryFormatter and saved through the BLL Add call. The three public print methods take a
 * single object argument, which matches the WaitCallback and ParameterizedThreadStart delegate
 * shapes. Each one locks the instance because the methods share the table's DefaultView and a
 * single task model object.
 */
using System;
using System.Data;
using EVBEVO.Common.Helper;
namespace EVBEVO.PublicControl
{
   public class PublicPrint
    {
        /// <summary>
        /// Each print method changes this table's DefaultView RowFilter and RowStateFilter, and the
        /// last group's filter is left in place after the run.
        /// </summary>
        private DataTable dt_printdata;
        /// <summary>
        /// A copy of this table goes first into every task DataSet, ahead of the "Table1" data
        /// table.
        /// </summary>
        private DataTable dt_liushui;
        /// <summary>
        /// Column name used both to group and filter rows and, through its values, as the PrintCode
        /// of each task.
        /// </summary>
        private string printfiled = "";
        /// <summary>
        /// One model instance is reused for every task, and AddPrintTask overwrites each field it
        /// sets before every Add call.
        /// </summary>
        EVBEVO.Model.Print_PrintTask  printtaskmodle = new EVBEVO.Model.Print_PrintTask();
        EVBEVO.BLL.Print_PrintTask printtaskbll = new EVBEVO.BLL.Print_PrintTask();
        /// <summary>
        /// When true, DCCFPrint and DCLBCFPrint write one task per row rather than one per group.
        /// DCPCPrint does not read this field.
        /// </summary>
        private bool  one_print = false;
        private int ordertype = 0;
        /// <summary>
        /// With this constructor, printfiled stays empty, one_print stays false and ordertype stays
        /// 0.
        /// </summary>
        public PublicPrint(DataTable _dt_printdata, DataTable _dt_liushui)
        {
            dt_printdata = _dt_printdata;
            dt_liushui = _dt_liushui;
        }
        public PublicPrint(DataTable _dt_printdata, DataTable _dt_liushui, string _printfiled, bool _oneprint, int _ordertype)
        {
            dt_printdata = _dt_printdata;
            dt_liushui = _dt_liushui;
            printfiled = _printfiled;
            one_print = _oneprint;
            ordertype = _ordertype;
        }
        /// <summary>
        /// Writes one task per distinct non-blank printfiled value, or one per row when one_print
        /// is set.
        /// </summary>
        public  void DCCFPrint(Object o)
        {
            DataSetHelper dt_help = new DataSetHelper();
            // Locking the instance keeps two calls on the same object from interleaving filters on
            // the shared view and fields on the shared model.
            lock (this)
            {
                // The helper's result is read through its printfiled column, one row for each
                // value to handle.
                DataTable dt_distinctdesk = dt_help.SelectDistinct("厨师", dt_printdata, printfiled);
                DataView distinctdeskview = dt_printdata.DefaultView;
                for (int i = 0; i < dt_distinctdesk.Rows.Count; i++)
                {
                    DataRow row_distinctdesk = dt_distinctdesk.Rows[i];
                    // Blank or whitespace-only values are skipped, so rows without a print value
                    // never produce a task.
                    if (row_distinctdesk[printfiled].ToString().Trim() != "")
                    {
                        // Any exception inside a group is swallowed and the loop moves on to the
                        // next value, so a failed group produces no task and reports no error.
                        try
                        {
                            // Single quotes are doubled for the filter expression; for example,
                            // the value ab'c becomes 'ab''c'. The value is trimmed here, but the
                            // PrintCode passed below is the untrimmed string.
                            distinctdeskview.RowFilter = printfiled + " = '" + row_distinctdesk[printfiled].ToString().Trim().Replace("'", "''") + "'";
                            // OriginalRows shows unchanged and deleted rows and the original
                            // versions of modified rows, and excludes rows added since the last
                            // AcceptChanges.
                            distinctdeskview.RowStateFilter = DataViewRowState.OriginalRows;
                            if (distinctdeskview.Count == 0)
                            {
                                continue;
                            }
                            // The filtered rows are copied into a new table. Every task names its
                            // data table "Table1".
                            DataTable dt_distinctdeskprint = distinctdeskview.ToTable();
                            dt_distinctdeskprint.TableName = "Table1";
                            // Example: three rows valued K1 and two valued K2 give two tasks
                            // normally, or five tasks when one_print is true.
                            if (one_print)
                            {
                                foreach (DataRow dr in dt_distinctdeskprint.Rows)
                                {
                                    DataSet dt_s = new DataSet();
                                    dt_s.Tables.Add(dt_liushui.Copy());
                                    // Clone copies only the schema. ImportRow adds the single row
                                    // with its existing row state, and AcceptChanges resets that
                                    // state to Unchanged before serialization.
                                    DataTable dt = dt_printdata.Clone();
                                    dt.ImportRow(dr);
                                    dt.AcceptChanges();
                                    dt.TableName = "Table1";
                                    dt_s.Tables.Add(dt.Copy());
                                    AddPrintTask(dt_s, ordertype, row_distinctdesk[printfiled].ToString());
                                }
                            }
                            else
                            {
                                // A single task holds every row of the group.
                                DataSet dt_s = new DataSet();
                                dt_s.Tables.Add(dt_liushui.Copy());
                                dt_s.Tables.Add(dt_distinctdeskprint.Copy());
                                AddPrintTask(dt_s, ordertype, row_distinctdesk[printfiled].ToString());
                            }
                        }
                        catch (Exception)
                        {
                        }
                        
                    }
                }
            }
        }
        /// <summary>
        /// Same grouping and filtering as DCCFPrint, but it always writes one task per group,
        /// whatever one_print is set to.
        /// </summary>
        public  void DCPCPrint(Object o)
        {
            DataSetHelper dt_help = new DataSetHelper();
            lock (this)
            {
            DataTable dt_distinctdesk = dt_help.SelectDistinct("厨师", dt_printdata, printfiled);
            DataView distinctdeskview = dt_printdata.DefaultView;
            for (int i = 0; i < dt_distinctdesk.Rows.Count; i++)
            {
                DataRow row_distinctdesk = dt_distinctdesk.Rows[i];
                if (row_distinctdesk[printfiled].ToString().Trim() != "")
                {
                try
                {
                distinctdeskview.RowFilter = printfiled + " = '" + row_distinctdesk[printfiled].ToString().Trim().Replace("'", "''") + "'";
                distinctdeskview.RowStateFilter = DataViewRowState.OriginalRows;
                if (distinctdeskview.Count == 0)
                {
                    continue;
                }
                DataTable dt_distinctdeskprint = distinctdeskview.ToTable();
                dt_distinctdeskprint.TableName = "Table1";
                DataSet dt_s = new DataSet();
                dt_s.Tables.Add(dt_liushui.Copy());
                dt_s.Tables.Add(dt_distinctdeskprint.Copy());
                AddPrintTask(dt_s, ordertype, row_distinctdesk[printfiled].ToString());
                    }catch(Exception){
                    }
                }
            }
            }
 
        }
        /// <summary>
        /// Groups rows by the pair of LBCode and printfiled values, so each pair with a non-blank
        /// printfiled value becomes its own task or tasks.
        /// </summary>
        public  void DCLBCFPrint(Object o)
        {
            DataSetHelper dt_help = new DataSetHelper();
            lock (this)
            {
                // The result is read through its LBCode and printfiled columns.
                DataTable dt_distinctdesk = dt_help.SelectDistinct("厨师", dt_printdata, "LBCode", printfiled);
                DataView distinctdeskview = dt_printdata.DefaultView;
                for (int i = 0; i < dt_distinctdesk.Rows.Count; i++)
                {
                    DataRow row_distinctdesk = dt_distinctdesk.Rows[i];
                    // Only the printfiled value is tested for blankness. An empty LBCode still
                    // forms a group and is filtered as LBCode=''.
                    if (row_distinctdesk[printfiled].ToString().Trim() != "")
                    {
                        try
                        {
                            // With printfiled set to P, LBCode 01 and value K1, the filter becomes
                            // " LBCode='01' And P = 'K1'". LBCode is quoted but not trimmed.
                            distinctdeskview.RowFilter = " LBCode='" + row_distinctdesk["LBCode"].ToString().Replace("'", "''") + "' And "+printfiled + " = '" + row_distinctdesk[printfiled].ToString().Trim().Replace("'", "''") + "'";
                            distinctdeskview.RowStateFilter = DataViewRowState.OriginalRows;
                            if (distinctdeskview.Count == 0)
                            {
                                continue;
                            }
                            DataTable dt_distinctdeskprint = distinctdeskview.ToTable();
                            dt_distinctdeskprint.TableName = "Table1";
                            if (one_print)
                            {
                                foreach (DataRow dr in dt_distinctdeskprint.Rows)
                                {
                                    DataSet dt_s = new DataSet();
                                    dt_s.Tables.Add(dt_liushui.Copy());
                                    DataTable dt = dt_printdata.Clone();
                                    dt.ImportRow(dr);
                                    dt.AcceptChanges();
                                    dt.TableName = "Table1";
                                    dt_s.Tables.Add(dt.Copy());
                                    // The PrintCode still comes from the printfiled value alone,
                                    // so tasks with different LBCode values can share the same
                                    // PrintCode.
                                    AddPrintTask(dt_s, ordertype, row_distinctdesk[printfiled].ToString());
                                }
                            }
                            else
                            {
                                DataSet dt_s = new DataSet();
                                dt_s.Tables.Add(dt_liushui.Copy());
                                dt_s.Tables.Add(dt_distinctdeskprint.Copy());
                                AddPrintTask(dt_s, ordertype, row_distinctdesk[printfiled].ToString());
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Each new task gets TaskCount 0, TaskStatus 0 and the local current time. The
        /// serialization error text is not read here, so a failed serialization still adds a task
        /// with null PrintData.
        /// </summary>
        private void AddPrintTask(DataSet ds,int type,string print)
        {
            string err = "";
            printtaskmodle.ModelType = type;
            printtaskmodle.PrintCode =print;
            printtaskmodle.TaskCount = 0;
            printtaskmodle.TaskStatus = 0;
            printtaskmodle.TaskTime = DateTime.Now;
            printtaskmodle.PrintData = DatasetToBinary(ds, ref err);
            printtaskbll.Add(printtaskmodle);
        }
        /// <summary>
        /// 将DataSet对象序列化为二进制流
        /// </summary>
        public  byte[] DatasetToBinary(System.Data.DataSet dsResult, ref string err)
        {
            // Stays null when serialization throws. In that case err receives the exception text.
            byte[] result = null;
            try
            {
                // This sets RemotingFormat on the caller's DataSet, so the change remains after
                // the call, and the tables are written in binary form inside the formatter stream.
                dsResult.RemotingFormat = System.Data.SerializationFormat.Binary;
                System.IO.MemoryStream memStream = new System.IO.MemoryStream();
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryWrite = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                binaryWrite.Serialize(memStream, dsResult);
                result = memStream.ToArray();
                memStream.Close();
            }
            catch (System.Exception ex)
            {
                err = ex.ToString();
            }
            return result;
        }
        /// <summary>
        /// 将二进制流反序列化为一个DataSet对象
        /// </summary>
        public  System.Data.DataSet BinaryToDataset(byte[] bUserData)
        {
            // A null input returns null. Deserialization exceptions are not caught here, and a
            // stream that holds a type other than DataSet fails the cast.
            if (bUserData == null)
                return null;
            else
            {
                System.IO.MemoryStream memStream = new System.IO.MemoryStream(bUserData);
                System.Runtime.Serialization.IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter(); 
                System.Data.DataSet result = (System.Data.DataSet)formatter.Deserialize(memStream);
                memStream.Close();
                return result;
            }
        }
    }
}
