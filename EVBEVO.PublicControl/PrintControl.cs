/*
 * Prints tickets for a table's dishes after an order or a dish change. Each entry point joins the
 * dish rows to the product printer settings on Code, loads the flow record for the LSH, and writes
 * hall and table names onto it, then passes both tables to PublicPrint. Order-slip tickets go to
 * CFPrint1 and CFPrint2 as thread-pool jobs, and the CSDPrintType parameter, read at construction,
 * picks their mode. Kitchen and preparation tickets run inline for new orders but are queued for
 * dish changes.
 */
using System;

using System.Data;

using System.Threading;

using EVBEVO.BLL;

using EVBEVO.Common.Helper;



namespace EVBEVO.PublicControl

{

    //公共打印，用于锁台和下单后的打印

    public class PrintControl

    {

        /// <summary>
        /// Supplies LSH, hall name and table name to the parameterless Print and tdPrint. Only the
        /// first constructor sets it.
        /// </summary>
        TaiModle Modle;

        DataTable Print_dt;

        private int PrintDataType = 0;

        CY_HSysPara HsysParaBll = new CY_HSysPara();

        CY_Product ProductBll = new CY_Product();

        CY_LiuShui LiuShuiBLL = new CY_LiuShui();

        /// <summary>
        /// Holds the CSDPrintType parameter and selects a case in DCCSDprint and TDDCCSDprint. Any
        /// value other than "0", "1" or "2" queues no order-slip tickets.
        /// </summary>
        string printlx = "";
        public PrintControl(TaiModle _modle, DataTable _dt)

        {

            Modle = _modle;

            Print_dt = _dt;

            printlx = HsysParaBll.GetPara("系统", "CSDPrintType", "Para");

        }
        /// <summary>
        /// Leaves Modle unset, so only the string overloads of Print and tdPrint suit instances
        /// built this way.
        /// </summary>
        public PrintControl(DataTable _dt)
        {
            Print_dt = _dt;
            printlx = HsysParaBll.GetPara("系统", "CSDPrintType", "Para");
        }

        /// <summary>
        /// Doubles single quotes so the value stays inside a quoted SQL literal, e.g. a'b becomes
        /// a''b. Null gives an empty string.
        /// </summary>
        private static string SqlValue(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>

        /// 开台打印处理

        /// </summary>

        public void Print()

        {

            DataTable dt_List1 = new DataTable();



            //获取产品列表

            DataTable dt2 = ProductBll.GetList(10000, "", "", "Code,LBCode,CFprint1,CFprint2,CFprint3,CFprint4,ZCprint,PCPrint").Tables[0];

            // The caller's table is renamed in place before the join.
            Print_dt.TableName = "Table1";

            dt2.TableName = "Table2";

            dt_List1 = DataTableInerJoin.Join(Print_dt, dt2, "Code", "Code");



            //获取流水列表

            DataTable dt_liu = LiuShuiBLL.GetList("LSH='" + SqlValue(Modle.Lsh) + "'").Tables[0];

            dt_liu.Columns.Add("厅名称", typeof(string));

            dt_liu.Columns.Add("台名称", typeof(string));

            // Rows[0] requires the LSH query to return at least one row, and only that first row
            // gets the names.
            dt_liu.Rows[0]["厅名称"] = Modle.TingMC;

            dt_liu.Rows[0]["台名称"] = Modle.TaiMC;

            // Accepting the changes makes the added names part of the table's current values
            // before it is shared with the print jobs.
            dt_liu.AcceptChanges();

            //出单打印

            DCCSDprint(dt_List1, dt_liu);

            //制作间打印

            DCZDprint(dt_List1, dt_liu);

            //备餐间打印

            DCPCDprint(dt_List1, dt_liu);

        }



        /// <summary>
        /// s is read as "hall,table,LSH"; for example, "A,3,123" gives hall A, table 3 and LSH 123.
        /// Fewer than three comma-separated parts throws.
        /// </summary>
        public void Print(string s)

        {

            DataTable dt_List1 = new DataTable();
            //获取产品列表

            DataTable dt2 = ProductBll.GetList(10000, "", "", "Code,LBCode,CFprint1,CFprint2,ZCprint,PCPrint").Tables[0];

            Print_dt.TableName = "Table1";

            dt2.TableName = "Table2";

            dt_List1 = DataTableInerJoin.Join(Print_dt, dt2, "Code", "Code");



            //获取流水列表

            DataTable dt_liu = LiuShuiBLL.GetList("LSH='" + SqlValue(s.Split(',')[2]) + "'").Tables[0];

            dt_liu.Columns.Add("厅名称", typeof(string));

            dt_liu.Columns.Add("台名称", typeof(string));

            dt_liu.Rows[0]["厅名称"] = s.Split(',')[0];

            dt_liu.Rows[0]["台名称"] = s.Split(',')[1];

            dt_liu.AcceptChanges();

            //出单打印

            DCCSDprint(dt_List1, dt_liu);

            //制作间打印

            DCZDprint(dt_List1, dt_liu);

            //备餐间打印

            DCPCDprint(dt_List1, dt_liu);

        }



        private void DCCSDprint(DataTable dt, DataTable dt_liu)

        {

            switch (printlx)
            {


                case "0":

                    // Each queued job gets its own copy of the dish table because the jobs run at
                    // the same time. dt_liu is not copied, so all the jobs share it.
                    System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(new PublicPrint(dt.Copy(), dt_liu, "CFPrint1", false, 0).DCCFPrint));

                    System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(new PublicPrint(dt.Copy(), dt_liu, "CFPrint2", false, 0).DCCFPrint));

                    break;

                case "1":

                    // Mode "1" calls DCLBCFPrint instead of DCCFPrint.
                    System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(new PublicPrint(dt.Copy(), dt_liu, "CFPrint1", false, 0).DCLBCFPrint));

                    System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(new PublicPrint(dt.Copy(), dt_liu, "CFPrint2", false, 0).DCLBCFPrint));

                    break;



                case "2":

                    // Mode "2" uses DCCFPrint but passes true where modes "0" and "1" pass false.
                    System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(new PublicPrint(dt.Copy(), dt_liu, "CFPrint1", true, 0).DCCFPrint));

                    System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(new PublicPrint(dt.Copy(), dt_liu, "CFPrint2", true, 0).DCCFPrint));

                    break;

            }

        }



        //制作间打印

        private void DCZDprint(DataTable dt, DataTable dt_liu)

        {

            // This placeholder only fills the state parameter of the callback-shaped DCCFPrint.
            Object _stateInfo = new Object();

            // This runs on the caller's thread on the uncopied joined table, after the order-slip
            // jobs have been queued. The pool jobs work on their own copies.
            PublicPrint pp = new PublicPrint(dt, dt_liu, "ZCPrint", false, 1);

            pp.DCCFPrint(_stateInfo);
        }



        //备餐间打印

        private void DCPCDprint(DataTable dt, DataTable dt_liu)

        {

            Object _stateInfo = new Object();

            // Preparation tickets use DCPCPrint and code 6, while kitchen tickets use DCCFPrint
            // and code 1.
            PublicPrint pp = new PublicPrint(dt, dt_liu, "PCPrint", false, 6);

            pp.DCPCPrint(_stateInfo);
        }



        #region 台单换菜打印



        /// <summary>
        /// Builds the same tables as Print() and then routes them through the dish-change
        /// dispatchers. Those pass codes 2, 3 and 7 instead of 0, 1 and 6.
        /// </summary>
        public void tdPrint()

        {

            DataTable dt_List1 = new DataTable();



            //获取产品列表

            DataTable dt2 = ProductBll.GetList(10000, "", "", "Code,LBCode,CFprint1,CFprint2,CFprint3,CFprint4,ZCprint,PCPrint").Tables[0];

            Print_dt.TableName = "Table1";

            dt2.TableName = "Table2";

            dt_List1 = DataTableInerJoin.Join(Print_dt, dt2, "Code", "Code");



            //获取流水列表

            DataTable dt_liu = LiuShuiBLL.GetList("LSH='" + SqlValue(Modle.Lsh) + "'").Tables[0];

            dt_liu.Columns.Add("厅名称", typeof(string));

            dt_liu.Columns.Add("台名称", typeof(string));

            dt_liu.Rows[0]["厅名称"] = Modle.TingMC;

            dt_liu.Rows[0]["台名称"] = Modle.TaiMC;

            dt_liu.AcceptChanges();

            //出单打印

            TDDCCSDprint(dt_List1, dt_liu);

            //制作间打印

            TDDCZDprint(dt_List1, dt_liu);

            //备餐间打印

            TDDCPCDprint(dt_List1, dt_liu);
        }



        /// <summary>
        /// Takes the same "hall,table,LSH" string as Print(string) and fetches the full product
        /// column list, including CFprint3 and CFprint4.
        /// </summary>
        public void tdPrint(string s)

        {

            DataTable dt_List1 = new DataTable();



            //获取产品列表

            DataTable dt2 = ProductBll.GetList(10000, "", "", "Code,LBCode,CFprint1,CFprint2,CFprint3,CFprint4,ZCprint,PCPrint").Tables[0];

            Print_dt.TableName = "Table1";

            dt2.TableName = "Table2";

            dt_List1 = DataTableInerJoin.Join(Print_dt, dt2, "Code", "Code");



            //获取流水列表

            DataTable dt_liu = LiuShuiBLL.GetList("LSH='" + SqlValue(s.Split(',')[2]) + "'").Tables[0];

            dt_liu.Columns.Add("厅名称", typeof(string));

            dt_liu.Columns.Add("台名称", typeof(string));

            dt_liu.Rows[0]["厅名称"] = s.Split(',')[0];

            dt_liu.Rows[0]["台名称"] = s.Split(',')[1];

            dt_liu.AcceptChanges();

            //出单打印

            TDDCCSDprint(dt_List1, dt_liu);

            //制作间打印

            TDDCZDprint(dt_List1, dt_liu);

            //备餐间打印

            TDDCPCDprint(dt_List1, dt_liu);

        }

        //出单打印

        private void TDDCCSDprint(DataTable dt, DataTable dt_liu)

        {

            switch (printlx)
            {

             
                case "0":

                    // Every mode here passes code 2, so dish-change slips can be told apart from
                    // order slips, which use code 0.
                    System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(new PublicPrint(dt.Copy(), dt_liu, "CFPrint1", false, 2).DCCFPrint));

                    System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(new PublicPrint(dt.Copy(), dt_liu, "CFPrint2", false, 2).DCCFPrint));

                    break;

                case "1":

                    System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(new PublicPrint(dt.Copy(), dt_liu, "CFPrint1", false, 2).DCLBCFPrint));

                    System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(new PublicPrint(dt.Copy(), dt_liu, "CFPrint2", false, 2).DCLBCFPrint));

                    break;

                case "2":

                    System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(new PublicPrint(dt.Copy(), dt_liu, "CFPrint1", true, 2).DCCFPrint));

                    System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(new PublicPrint(dt.Copy(), dt_liu, "CFPrint2", true, 2).DCCFPrint));

                    break;
            }
        }



        //制作间打印

        private void TDDCZDprint(DataTable dt, DataTable dt_liu)

        {

            // Unlike the new-order path, dish-change kitchen and preparation tickets are queued,
            // so each job gets its own copy of the dish table.
            System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(new PublicPrint(dt.Copy(), dt_liu, "ZCPrint", false, 3).DCCFPrint));

        }



        //备餐间打印

        private void TDDCPCDprint(DataTable dt, DataTable dt_liu)

        {

            // This path prints preparation tickets through DCCFPrint with code 7, where the
            // new-order path uses DCPCPrint.
            System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(new PublicPrint(dt.Copy(), dt_liu, "PCPrint", false, 7).DCCFPrint));
        }



        #endregion



    }

}
