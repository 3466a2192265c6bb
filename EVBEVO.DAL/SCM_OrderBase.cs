/*
 * Keeps store stock records in SQL Server: it hands out bill numbers per order type, year and
 * period, and writes stock-movement bills with their detail rows, running-ledger rows and
 * current-stock changes. It also records store transfers, stocktakes and delivery bills, and
 * closes a period by totalling movements into SCM_Ledger. Most write methods queue CommandInfo
 * objects (SQL text plus parameters) and pass the whole list to DbHelperSQL.ExecuteSqlTran in one
 * call. The reads that decide between updating and inserting a stock row run while that list is
 * built, before any queued command executes. GoodsInOutSub and GoodsInSub expand a product into
 * its materials from SCM_ProMaterial, take a number from GetMaxOrBH and hand the bill to
 * GoodsInOutAdd. In the in/out methods the parity of InoutFlag sets the direction: even receives
 * stock and odd sends it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using EVBEVO.DBUtility;
using EVBEVO.Model;
using EVBEVO.Common;

namespace EVBEVO.DAL
{
   /// <summary>
   /// All methods are instance methods, but BHLock is static, so number allocation is serialized
   /// across every instance of this class in the process.
   /// </summary>
   public  class SCM_OrderBase
    {

       /// <summary>
       /// Builds a VarChar parameter with no declared size, so the size follows the value, and a
       /// null argument is sent as an empty string. The parameter therefore always carries a value,
       /// and a null store or goods code looks up rows whose code is empty.
       /// </summary>
       private static SqlParameter TextParameter(string name, string value)
       {
           SqlParameter parameter = new SqlParameter(name, SqlDbType.VarChar);
           parameter.Value = value ?? "";
           return parameter;
       }

       #region 单号管理

       /// <summary>
       /// 取单号时加的锁（见 GetMaxOrBH）
       /// </summary>
       private static readonly object BHLock = new object();

       /// <summary>
       /// Returns the highest stored MaxBH for the type, year and period as text, or an empty
       /// string when the query yields nothing. GetMaxOrBH treats that empty string as "no number
       /// issued yet".
       /// </summary>
       public  string GetMaxOrderBH(string OrderType,int KjYear,int period)
       {
           StringBuilder strSql = new StringBuilder();
           // MaxBH is stored without the order-type prefix, as year, two-digit period and
           // four-digit sequence, so casting it to int and taking MAX gives the latest sequence
           // for the three keys.
           strSql.Append("select max(cast(MaxBH as int))  FROM SCM_Bill where OrderType=@OrderType and KjYear=@KjYear and Period=@Period");
           SqlParameter[] parameters = {
					new SqlParameter("@OrderType", SqlDbType.VarChar,10),
                    new SqlParameter("@KjYear", SqlDbType.Int),
                    new SqlParameter("@Period", SqlDbType.Int)
                                       };
           parameters[0].Value = OrderType;
           parameters[1].Value = KjYear;
           parameters[2].Value = period;
           string str = "";
           try
           {
               // MAX over no matching rows yields NULL. Calling ToString on a null result throws,
               // the empty catch swallows it, and str stays empty; any other failure also ends
               // here with an empty string.
               str = DbHelperSQL.GetSingle(strSql.ToString(), parameters).ToString();
           }
           catch
           { }
           return str;
       }

       /// <summary>
       /// Builds the next bill code as OrderType + year + two-digit period + four-digit sequence
       /// and records the unprefixed part in SCM_Bill. Example with period 3: no row gives "LY" +
       /// YYYY + "030001" and inserts it, and the next call reads that value and returns "LY" +
       /// YYYY + "030002" after an update.
       /// </summary>
       private string GetMaxOrBH(string OrderType,int KjYear,int period)
       {
           // The read and the following insert or update are separate statements outside any
           // transaction, so concurrent callers take them one at a time under this lock;
           // otherwise two of them could read the same maximum and hand out the same number.
           lock (BHLock)
           {
               // Read inside the lock so the value used below is the latest one written by any
               // other caller of this method.
               string maxbh = GetMaxOrderBH(OrderType,KjYear,period);
               if (string.IsNullOrEmpty(maxbh))
               {
                   // int + string concatenates, and ToString("00") pads the period: period 3 gives
                   // "03", so the first number is the year followed by "030001".
                   maxbh=KjYear + period.ToString("00") + "0001";

                   // Inserting the first number creates the SCM_Bill row, so later calls for the
                   // same keys find a maximum and take the update branch instead.
                   AddOrderBH(OrderType, KjYear, period, maxbh);
               }
               else
               {
               
                   // Only the last four characters of the stored value are used; the year and
                   // period are rebuilt from the arguments. Example: stored "...030041" gives
                   // "0041", then 41 + 1 = 42, formatted "0042".
                   maxbh = KjYear + period.ToString("00") + (Convert.ToInt16(maxbh.Substring(maxbh.Length-4)) + 1).ToString("0000");
                   // Overwrites MaxBH on the row matching the same type, year and period, so the
                   // next read of the maximum sees this number.
                   UpdateOrderBH(OrderType, KjYear, period, maxbh);
               }
               // The prefix is added only to the returned code, which keeps MaxBH numeric for the
               // cast in GetMaxOrderBH.
               return OrderType+ maxbh;
           }

       }

       /// <summary>
       /// 获取最大的订单号
       /// </summary>
       /// <param name="OrderType"></param>
       /// <param name="KjYear"></param>
       /// <param name="period"></param>
       /// <returns></returns>
       public string GetMaxBH(string OrderType, int KjYear, int period)
       {
           // SQL substring is 1-based, so substring(Billcode,3,10) skips a two-character prefix
           // and keeps up to ten digits (year, period, sequence), which are cast to int and
           // incremented. The query covers every bill in SCM_InOutMain whatever its type. Example:
           // the highest digits YYYY030041 give YYYY030042.
           string sql = "select MAX(cast(substring(Billcode,3,10) as int))+1 from dbo.SCM_InOutMain";
           string newbh = "";
           // An empty table gives no value, read here as an empty string.
           string billbh =Convert.ToString(DbHelperSQL.GetSingle(sql));
           // Characters 4–5 of the digits (0-based) are the two-digit period after the four-digit
           // year. When there is no bill yet, or they differ from the requested period, numbering
           // restarts at 0001 for that period.
           if (billbh=="" || Convert.ToInt32(billbh.Substring(4, 2))!=period )
           {
               // Restart case: for period 4 the result is OrderType + KjYear + "04" + "0001".
               newbh = OrderType + KjYear.ToString() + period.ToString("00") + "0001";
           }
           else
           {
               // In this branch the year comes from the stored bill code, not from KjYear, and the
               // incremented digits are prefixed with the requested OrderType.
               newbh= OrderType + billbh; 
           }
           return newbh;
       }

       /// <summary>
       /// 增加单号门店该单据类型下的最大订单号
       /// </summary>
       /// <param name="OrderType"></param>
       /// <param name="KjYear"></param>
       /// <param name="period"></param>
       public int AddOrderBH(string OrderType, int KjYear, int period,string billcode)
       {
           StringBuilder strSql = new StringBuilder();
           strSql.Append("Insert Into  SCM_Bill(ordertype,MaxBH,KJYear,Period) values (@OrderType ,@BillCode,@KjYear,@Period)");
           SqlParameter[] parameters = {
					new SqlParameter("@OrderType", SqlDbType.VarChar,10),
                    new SqlParameter("@KjYear", SqlDbType.Int),
                    new SqlParameter("@Period", SqlDbType.Int),
                    new SqlParameter("@BillCode", SqlDbType.VarChar,20)
                                       };
           parameters[0].Value = OrderType;
           parameters[1].Value = KjYear;
           parameters[2].Value = period;
           parameters[3].Value = billcode;

           int rowsAffected = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
           return rowsAffected;
       }

       /// <summary>
       /// Sets MaxBH on the row for the type, year and period. When no such row exists the UPDATE
       /// matches nothing and the affected count is 0; no row is created.
       /// </summary>
       public int UpdateOrderBH(string OrderType, int KjYear, int period,string billcode)
       {
           StringBuilder strSql = new StringBuilder();
           strSql.Append("Update SCM_Bill Set MaxBH=@BillCode Where KjYear=@KjYear and OrderType=@OrderType and Period=@Period");
           SqlParameter[] parameters = {
					new SqlParameter("@OrderType", SqlDbType.VarChar,10),
                    new SqlParameter("@KjYear", SqlDbType.Int),
                    new SqlParameter("@Period", SqlDbType.Int),
                    new SqlParameter("@BillCode", SqlDbType.VarChar,20)
                                       };
           parameters[0].Value = OrderType;
           parameters[1].Value = KjYear;
           parameters[2].Value = period;
           parameters[3].Value = billcode;

           int rowsAffected = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
           return rowsAffected;
       }

       #endregion

       #region 入库管理--

       

       /// <summary>
       /// 入库：与 GoodsInOutAdd 一样记录单据、明细账和当前库存
       /// </summary>
       public void GoodsIn(SCM_InOutMain MainModel, List<SCM_InOutChild> childModel)
       {
           // The transaction result from GoodsInOutAdd is discarded here, so callers of GoodsIn
           // cannot see it.
           GoodsInOutAdd(MainModel, childModel);
       }

        /// <summary>
       /// 增加一条入库数据（门店调拨，盘点，发货单）
        /// </summary>
        /// <param name="model"></param>
        /// <param name="childModel"></param>
       /// 
       public int GoodsInOutAdd(SCM_InOutMain model,List<SCM_InOutChild> childModels )
       {
           StringBuilder strSql=new StringBuilder();
           // Header row for the bill. Child rows carry their own BillCode from each
           // SCM_InOutChild; the callers in this class set it to the header's code.
           strSql.Append("insert into SCM_InOutMain(");
           strSql.Append("InoutClassCode,DeptCode,PersonCode,CusCode,SuppCode,PurOrderCode,Marker,CheckMan,KeepMan,KjYear,BillCode,Period,Remark,BillDate,StoreCode,InoutFlag,PurCode,OperCode,OperBillCode,ChargeFlag)");
           strSql.Append(" values (");
           strSql.Append("@InoutClassCode,@DeptCode,@PersonCode,@CusCode,@SuppCode,@PurOrderCode,@Marker,@CheckMan,@KeepMan,@KjYear,@BillCode,@Period,@Remark,@BillDate,@StoreCode,@InoutFlag,@PurCode,@OperCode,@OperBillCode,@ChargeFlag)");

           SqlParameter[] parameters = {
					new SqlParameter("@InoutClassCode", SqlDbType.Int,4),
					new SqlParameter("@DeptCode", SqlDbType.VarChar,10),
					new SqlParameter("@PersonCode", SqlDbType.VarChar,10),
					new SqlParameter("@CusCode", SqlDbType.VarChar,10),
					new SqlParameter("@SuppCode", SqlDbType.VarChar,10),
					new SqlParameter("@PurOrderCode", SqlDbType.VarChar,20),
					new SqlParameter("@Marker", SqlDbType.VarChar,10),
					new SqlParameter("@CheckMan", SqlDbType.VarChar,10),
					new SqlParameter("@KeepMan", SqlDbType.VarChar,10),
					new SqlParameter("@KjYear", SqlDbType.Int,4),
					new SqlParameter("@BillCode", SqlDbType.VarChar,20),
					new SqlParameter("@Period", SqlDbType.Int,4),
					new SqlParameter("@Remark", SqlDbType.VarChar,50),
					new SqlParameter("@BillDate", SqlDbType.DateTime),
					new SqlParameter("@StoreCode", SqlDbType.VarChar,10),
					new SqlParameter("@InoutFlag", SqlDbType.Int,4),
					new SqlParameter("@PurCode", SqlDbType.VarChar,10),
					new SqlParameter("@OperCode", SqlDbType.Int,4),
					new SqlParameter("@OperBillCode", SqlDbType.VarChar,20),
					new SqlParameter("@ChargeFlag", SqlDbType.Int,4)};
           // Values are assigned by index, so they must stay in the same order as the parameter
           // array declared above.
           parameters[0].Value = model.InoutClassCode;
           parameters[1].Value = model.DeptCode;
           parameters[2].Value = model.PersonCode;
           parameters[3].Value = model.CusCode;
           parameters[4].Value = model.SuppCode;
           parameters[5].Value = model.PurOrderCode;
           parameters[6].Value = model.Marker;
           parameters[7].Value = model.CheckMan;
           parameters[8].Value = model.KeepMan;
           parameters[9].Value = model.KjYear;
           parameters[10].Value = model.BillCode;
           parameters[11].Value = model.Period;
           parameters[12].Value = model.Remark;
           parameters[13].Value = model.BillDate;
           parameters[14].Value = model.StoreCode;
           parameters[15].Value = model.InoutFlag;
           parameters[16].Value = model.PurCode;
           parameters[17].Value = model.OperCode;
           parameters[18].Value = model.OperBillCode;
           parameters[19].Value = model.ChargeFlag;

           // The header command goes first in the list, ahead of every child command.
           List<CommandInfo> list = new List<CommandInfo>();
           CommandInfo cmd = new CommandInfo(strSql.ToString(), parameters);
           list.Add(cmd);

           //添加单据信息
           foreach (SCM_InOutChild childModel in childModels)
           {
               #region 入库信息 

               // A new StringBuilder and a new parameter array are made for each queued command.
               // The CommandInfo already in the list keeps its own text and array, so reassigning
               // these variables does not change it.
               strSql = new StringBuilder();
               strSql.Append("insert into SCM_InOutChild(");
               strSql.Append("Price,SendMoney,ReciveMoney,BatchNo,InvalidDate,BillCode,StoreCode,AreaCode,GoodsCode,ShouldSendCnt,RealSendCnt,ShouleReciveCnt,RealReciveCnt,Remak)");
               strSql.Append(" values (");
               strSql.Append("@Price,@SendMoney,@ReciveMoney,@BatchNo,@InvalidDate,@BillCode,@StoreCode,@AreaCode,@GoodsCode,@ShouldSendCnt,@RealSendCnt,@ShouleReciveCnt,@RealReciveCnt,@Remark)");
               // This array is not in the column order of the INSERT, with @Remark first.
               // Parameters bind by name, and the index assignments below follow this array, where
               // index 0 is the Remak value.
               parameters = new SqlParameter[]{
					new SqlParameter("@Remark", SqlDbType.VarChar,50),
					new SqlParameter("@Price", SqlDbType.Decimal,5),
					new SqlParameter("@SendMoney", SqlDbType.Decimal,5),
					new SqlParameter("@ReciveMoney", SqlDbType.Decimal,5),
					new SqlParameter("@BatchNo", SqlDbType.VarChar,10),
					new SqlParameter("@InvalidDate", SqlDbType.DateTime),
					new SqlParameter("@BillCode", SqlDbType.VarChar,20),
					new SqlParameter("@StoreCode", SqlDbType.VarChar,10),
					new SqlParameter("@AreaCode", SqlDbType.VarChar,10),
					new SqlParameter("@GoodsCode", SqlDbType.VarChar,10),
					new SqlParameter("@ShouldSendCnt", SqlDbType.Decimal,5),
					new SqlParameter("@RealSendCnt", SqlDbType.Decimal,5),
					new SqlParameter("@ShouleReciveCnt", SqlDbType.Decimal,5),
					new SqlParameter("@RealReciveCnt", SqlDbType.Decimal,5)
                                        };
               parameters[0].Value = childModel.Remak;
               parameters[1].Value = childModel.Price;
               parameters[2].Value = childModel.SendMoney;
               parameters[3].Value = childModel.ReciveMoney;
               parameters[4].Value = childModel.BatchNo;
               parameters[5].Value = childModel.InvalidDate;
               parameters[6].Value = childModel.BillCode;
               parameters[7].Value = childModel.StoreCode;
               parameters[8].Value = childModel.AreaCode;
               parameters[9].Value = childModel.GoodsCode;
               parameters[10].Value = childModel.ShouldSendCnt;
               parameters[11].Value = childModel.RealSendCnt;
               parameters[12].Value = childModel.ShouleReciveCnt;
               parameters[13].Value = childModel.RealReciveCnt;

               cmd = new CommandInfo(strSql.ToString(), parameters);
               list.Add(cmd); 
               #endregion

               #region 明细帐

               strSql = new StringBuilder();
               // Running-ledger row: one per child line, dated with the bill date and keyed by the
               // header's BillCode as BillNo.
               strSql.Append("insert into SCM_RunAcc(");
               strSql.Append("OrderDate,BillNo,OrderType,StoreCode,AreaCode,RecieveCnt,SendCnt,Price,CustCode,SupplierCode,Executor,State,Remark,GoodsCode)");
               strSql.Append(" values (");
               strSql.Append("@OrderDate,@BillNo,@OrderType,@StoreCode,@AreaCode,@RecieveCnt,@SendCnt,@Price,@CustCode,@SupplierCode,@Executor,@State,@Remark,@GoodsCode)");
               strSql.Append(";");

               parameters = new SqlParameter[]{
					new SqlParameter("@OrderDate", SqlDbType.DateTime),
					new SqlParameter("@BillNo", SqlDbType.VarChar,20),
					new SqlParameter("@OrderType", SqlDbType.Int,4),
					new SqlParameter("@StoreCode", SqlDbType.VarChar,10),
					new SqlParameter("@AreaCode", SqlDbType.VarChar,10),
					new SqlParameter("@RecieveCnt", SqlDbType.Decimal,5),
					new SqlParameter("@SendCnt", SqlDbType.Decimal,5),
					new SqlParameter("@Price", SqlDbType.Decimal,5),
					new SqlParameter("@CustCode", SqlDbType.VarChar,10),
					new SqlParameter("@SupplierCode", SqlDbType.VarChar,10),
					new SqlParameter("@Executor", SqlDbType.VarChar,10),
					new SqlParameter("@State", SqlDbType.Int,4),
					new SqlParameter("@Remark", SqlDbType.VarChar,50),
					new SqlParameter("@GoodsCode", SqlDbType.VarChar,10)};
               parameters[0].Value = model.BillDate;
               parameters[1].Value = model.BillCode;
               // Even InoutFlag means receipt: OrderType 1 with the received count. Odd means
               // issue: OrderType 2 with the sent count. Example: flag 8 gives 8 % 2 = 0 and a
               // receipt, while flag 9 gives 1 and an issue. With a negative odd flag, % yields -1
               // and neither branch runs.
               if ((model.InoutFlag % 2) == 0)
               {
                   parameters[2].Value = 1;
                   parameters[5].Value = childModel.RealReciveCnt;
               }
               else if ((model.InoutFlag % 2) == 1)
               {
                   parameters[2].Value = 2;
                   parameters[6].Value = childModel.RealSendCnt;
               }
               parameters[3].Value = model.StoreCode;
               // AreaCode is written as an empty string and State as 1 on every row this method
               // adds.
               parameters[4].Value = "";
               parameters[7].Value = childModel.Price;
               parameters[8].Value = model.CusCode;
               parameters[9].Value = model.SuppCode;
               parameters[10].Value = model.PersonCode;
               parameters[11].Value = 1;
               parameters[12].Value = childModel.Remak;
               parameters[13].Value = childModel.GoodsCode;
               cmd = new CommandInfo(strSql.ToString(), parameters);
               list.Add(cmd); 

               #endregion

               #region 当前库存

               // Column order ID, CurPrice, CurCnt is relied on below: Rows[0][0] is the ID and
               // Rows[0][2] the current count.
               string sql = "Select ID,CurPrice,CurCnt From SCM_NowAcc Where StoreCode=@StoreCode And GoodsCode=@GoodsCode";
               DataTable dt = DbHelperSQL.Query(sql, new SqlParameter[] { TextParameter("@StoreCode", model.StoreCode), TextParameter("@GoodsCode", childModel.GoodsCode) }).Tables[0];
               // Stays null for the UPDATE branches, whose values are written into the SQL text;
               // only the INSERT branches use @StoreCode and @GoodsCode.
               SqlParameter[] accParameters = null;
               if (dt.Rows.Count>0)
               {
                 
                   if (model.InoutFlag%2==0)
                   {
                    Decimal CurCnt= Convert.ToDecimal(dt.Rows[0][2]);
                     // When the stock would end at exactly zero, count and total are reset and the
                     // price is taken from the line. This keeps the average-price division below
                     // from dividing by zero. Example: CurCnt -5 plus 5 received gives 0, so
                     // CurCnt=0, CurTotalMoney=0 and CurPrice becomes the line price.
                     if ((CurCnt+childModel.RealReciveCnt)==0)
                     {
                         sql = "Update SCM_NowAcc Set CurCnt=0 ,CurTotalMoney=0, curPrice=" + childModel.Price;
                         sql += " Where ID=" + dt.Rows[0][0].ToString();
                     }
                     else
                     {
                     // In a SQL Server UPDATE every SET expression reads the row's values from
                     // before the update, so CurPrice is (old total + money) / (old count +
                     // quantity). Example: count 10, total 50, receive 5 worth 30, giving count
                     // 15, total 80 and price 80/15 ≈ 5.33.
                     sql = "Update SCM_NowAcc Set CurCnt=CurCnt + " + childModel.RealReciveCnt + ",CurTotalMoney=CurTotalMoney + " + childModel.ReciveMoney + ",CurPrice=(CurTotalMoney+" + childModel.ReciveMoney + ")/(CurCnt + " + childModel.RealReciveCnt + ")";
                     sql += " Where ID=" + dt.Rows[0][0].ToString();
                     }
                                         
                 
                   }
                   else
                   {
                       // An issue lowers count and total money but leaves CurPrice unchanged.
                       // Example: count 15, total 80, sending 3 worth 16 leaves count 12 and total
                       // 64.
                       sql = "Update SCM_NowAcc Set CurCnt=CurCnt- " + childModel.RealSendCnt + ",CurTotalMoney=CurTotalMoney - " + childModel.SendMoney ;
                       sql += " Where ID=" + dt.Rows[0][0].ToString();
                   }
               }
               else
               {
                   accParameters = new SqlParameter[] { TextParameter("@StoreCode", model.StoreCode), TextParameter("@GoodsCode", childModel.GoodsCode) };
                   if (model.InoutFlag%2==0)
                   {
                       // The price is divided in C# while the list is being built. A zero
                       // RealReciveCnt throws DivideByZeroException there, before ExecuteSqlTran,
                       // so nothing from this bill is written. The count and money are sent as
                       // quoted strings for SQL Server to convert.
                       sql = "Insert Into SCM_NowAcc(StoreCode,GoodsCode,CurCnt,CurTotalMoney,CurPrice) values(@StoreCode,@GoodsCode,'" + childModel.RealReciveCnt + "','" + childModel.ReciveMoney + "'," + childModel.ReciveMoney / childModel.RealReciveCnt + ")";
                   }
                   else
                   {
                      // An issue with no stock row starts the row below zero. Example: sending 4
                      // worth 20 inserts CurCnt -4 and CurTotalMoney -20, with CurPrice 20/4 = 5.
                      sql = "Insert Into SCM_NowAcc(StoreCode,GoodsCode,CurCnt,CurTotalMoney,CurPrice) values(@StoreCode,@GoodsCode,'" + -childModel.RealSendCnt + "','" + -childModel.SendMoney + "'," + childModel.SendMoney / childModel.RealSendCnt + ")"; 
                   }
               }
               
               cmd = new CommandInfo(sql.ToString(), accParameters);

                    list.Add(cmd);
               #endregion
           }

           // Everything queued above, header included, is handed over in one call; the returned
           // int is whatever DbHelperSQL.ExecuteSqlTran reports.
           return DbHelperSQL.ExecuteSqlTran(list);
       }


        /// <summary>
        /// Books stock leaving a store for ProCount units of a product: each material in
        /// SCM_ProMaterial is issued at its quantity times ProCount. InoutFlag 9 is odd, so
        /// GoodsInOutAdd treats every line as an issue. lsh is stored as OperBillCode, which
        /// GoodsInSub later uses to find these lines again.
        /// </summary>
        public   void GoodsInOutSub(string StoreCode, string ProCode, decimal ProCount,int KjYear1,int Period1,string lsh,string ls) 
        {
            SCM_InOutMain model = new SCM_InOutMain();
            // The number is taken and recorded in SCM_Bill before the material check, so an early
            // return below still advances the counter for "LY".
            model.BillCode=GetMaxOrBH("LY", KjYear1, Period1);
            model.BillDate = DateTime.Now;
            model.StoreCode = StoreCode;
            model.InoutFlag = 9;
            model.OperBillCode = lsh;
            model.KjYear = KjYear1;
            model.Period = Period1;
            model.Remark = "前台加单";

            SCM_NowAcc nowAccBll = new SCM_NowAcc();
            Model.SCM_NowAcc nowAccModel;

            List<SCM_InOutChild> childModels = new List<SCM_InOutChild>();

            string sql = "select * from SCM_ProMaterial where ProCode=@ProCode";

            DataSet ds = DbHelperSQL.Query(sql, new SqlParameter[] { TextParameter("@ProCode", ProCode) });
            DataTable dtPro = ds.Tables[0];

            // A product with no material rows writes no bill at all.
            if (dtPro.Rows.Count<=0)
            {
                return ;
            }
            
            for (int i = 0; i < dtPro.Rows.Count;i++ )
            {
                SCM_InOutChild childModel = new SCM_InOutChild();

                childModel.BillCode = model.BillCode;

                childModel.StoreCode = StoreCode;
                childModel.GoodsCode = dtPro.Rows[i]["GoodsCode"].ToString();
                childModel.Price = 0;
                // The product code is kept in Remak. GoodsInSub filters on it to find the price
                // used on this issue.
                childModel.Remak = ProCode;

                //修改为从当前库存中获取 
                nowAccModel = nowAccBll.GetModel(StoreCode, childModel.GoodsCode);
                if (nowAccModel!=null)
                {
                    childModel.Price = nowAccModel.CurPrice;
                }
                else
                {
                    // Otherwise the price is taken from the running-ledger row with the highest id
                    // for this goods code, from any store.
                    sql = "Select  top 1 price from SCM_RunAcc Where GoodsCode=@GoodsCode order by id desc ";

                    object strprice = DbHelperSQL.GetSingle(sql, new SqlParameter[] { TextParameter("@GoodsCode", childModel.GoodsCode) });
                    childModel.Price = PageValidate.ObjToDec(strprice);

                }


                // Example: material Quantity 0.2 with ProCount 3 gives 0.6 to send; at price 10,
                // SendMoney is 6.
                childModel.ShouldSendCnt = decimal.Parse(dtPro.Rows[i]["Quantity"].ToString()) * ProCount;
                childModel.RealSendCnt = decimal.Parse(dtPro.Rows[i]["Quantity"].ToString()) * ProCount;
                childModel.SendMoney = childModel.Price * childModel.RealSendCnt;

                childModels.Add(childModel);
            }

            // Runs the whole bill in one transaction; the returned count is not used.
            GoodsInOutAdd(model, childModels);
        }

        /// <summary>
        /// 减单
        /// </summary>
        public void GoodsInSub(string StoreCode, string ProCode, decimal ProCount, int KjYear1, int Period1, string lsh)
        {
            SCM_InOutMain model = new SCM_InOutMain();
            model.BillCode = GetMaxOrBH("TL", KjYear1, Period1);
            model.BillDate = DateTime.Now;
            model.StoreCode = StoreCode;
            model.InoutFlag = 8;
            model.KjYear = KjYear1;
            model.Period = Period1;
            model.Remark = "前台退单";
            model.OperBillCode = lsh;

            SCM_NowAcc nowAccBll = new SCM_NowAcc();
            List<SCM_InOutChild> childModels = new List<SCM_InOutChild>();

            string sql = "select * from SCM_ProMaterial where ProCode=@ProCode";

            DataSet ds = DbHelperSQL.Query(sql, new SqlParameter[] { TextParameter("@ProCode", ProCode) });
            DataTable dtPro = ds.Tables[0];
            if (dtPro.Rows.Count <= 0)
            {
                return;
            }
            for (int i = 0; i < dtPro.Rows.Count; i++)
            {
                SCM_InOutChild childModel = new SCM_InOutChild();
                childModel.BillCode = model.BillCode;
                childModel.StoreCode = StoreCode;
                childModel.GoodsCode = dtPro.Rows[i]["GoodsCode"].ToString();
                childModel.Price = 0;
                // The return price is the one used on the matching issue. The query takes the
                // latest child line of a bill with InoutFlag 9, the same OperBillCode (lsh),
                // goods, store and product code (stored in Remak). Example: an issue at 10 per
                // unit returns at 10 per unit.
                sql = "SELECT top 1 a.Price  FROM SCM_InOutChild a INNER JOIN  SCM_InOutMain b ON a.BillCode =b.BillCode Where OperBillCode=@OperBillCode And GoodsCode=@GoodsCode And a.StoreCode=@StoreCode And b.InoutFlag=9 And a.remak=@ProCode order by a.id desc ";

                object strprice = DbHelperSQL.GetSingle(sql, new SqlParameter[] { TextParameter("@OperBillCode", lsh), TextParameter("@GoodsCode", childModel.GoodsCode), TextParameter("@StoreCode", StoreCode), TextParameter("@ProCode", ProCode) });
                // With no matching issue line, the price is whatever PageValidate.ObjToDec makes
                // of the empty lookup result.
                childModel.Price = PageValidate.ObjToDec(strprice);
                
                childModel.Remak = ProCode;
                childModel.ShouleReciveCnt = decimal.Parse(dtPro.Rows[i]["Quantity"].ToString()) * ProCount;
                childModel.RealReciveCnt = decimal.Parse(dtPro.Rows[i]["Quantity"].ToString()) * ProCount;
                // ReciveMoney uses ShouleReciveCnt, which is set equal to RealReciveCnt on the
                // line above.
                childModel.ReciveMoney = childModel.Price * childModel.ShouleReciveCnt;

                childModels.Add(childModel);
            }

            GoodsInOutAdd(model, childModels);
        }

        /// <summary>
        /// 增加一条入库数据（门店调拨，盘点，发货单）
        /// </summary>
        /// <param name="model"></param>
        /// <param name="childModel"></param>
        /// <param name="Sql">额外SQL</param>
        /// 
        public int GoodsInOutAdd(SCM_InOutMain model, List<SCM_InOutChild> childModels, List<string> Sql)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into SCM_InOutMain(");
            strSql.Append("InoutClassCode,DeptCode,PersonCode,CusCode,SuppCode,PurOrderCode,Marker,CheckMan,KeepMan,KjYear,BillCode,Period,Remark,BillDate,StoreCode,InoutFlag,PurCode,OperCode,OperBillCode,ChargeFlag)");
            strSql.Append(" values (");
            strSql.Append("@InoutClassCode,@DeptCode,@PersonCode,@CusCode,@SuppCode,@PurOrderCode,@Marker,@CheckMan,@KeepMan,@KjYear,@BillCode,@Period,@Remark,@BillDate,@StoreCode,@InoutFlag,@PurCode,@OperCode,@OperBillCode,@ChargeFlag)");

            SqlParameter[] parameters = {
					new SqlParameter("@InoutClassCode", SqlDbType.Int,4),
					new SqlParameter("@DeptCode", SqlDbType.VarChar,10),
					new SqlParameter("@PersonCode", SqlDbType.VarChar,10),
					new SqlParameter("@CusCode", SqlDbType.VarChar,10),
					new SqlParameter("@SuppCode", SqlDbType.VarChar,10),
					new SqlParameter("@PurOrderCode", SqlDbType.VarChar,20),
					new SqlParameter("@Marker", SqlDbType.VarChar,10),
					new SqlParameter("@CheckMan", SqlDbType.VarChar,10),
					new SqlParameter("@KeepMan", SqlDbType.VarChar,10),
					new SqlParameter("@KjYear", SqlDbType.Int,4),
					new SqlParameter("@BillCode", SqlDbType.VarChar,20),
					new SqlParameter("@Period", SqlDbType.Int,4),
					new SqlParameter("@Remark", SqlDbType.VarChar,50),
					new SqlParameter("@BillDate", SqlDbType.DateTime),
					new SqlParameter("@StoreCode", SqlDbType.VarChar,10),
					new SqlParameter("@InoutFlag", SqlDbType.Int,4),
					new SqlParameter("@PurCode", SqlDbType.VarChar,10),
					new SqlParameter("@OperCode", SqlDbType.Int,4),
					new SqlParameter("@OperBillCode", SqlDbType.VarChar,20),
					new SqlParameter("@ChargeFlag", SqlDbType.Int,4)};
            parameters[0].Value = model.InoutClassCode;
            parameters[1].Value = model.DeptCode;
            parameters[2].Value = model.PersonCode;
            parameters[3].Value = model.CusCode;
            parameters[4].Value = model.SuppCode;
            parameters[5].Value = model.PurOrderCode;
            parameters[6].Value = model.Marker;
            parameters[7].Value = model.CheckMan;
            parameters[8].Value = model.KeepMan;
            parameters[9].Value = model.KjYear;
            parameters[10].Value = model.BillCode;
            parameters[11].Value = model.Period;
            parameters[12].Value = model.Remark;
            parameters[13].Value = model.BillDate;
            parameters[14].Value = model.StoreCode;
            parameters[15].Value = model.InoutFlag;
            parameters[16].Value = model.PurCode;
            parameters[17].Value = model.OperCode;
            parameters[18].Value = model.OperBillCode;
            parameters[19].Value = model.ChargeFlag;

            List<CommandInfo> list = new List<CommandInfo>();
            CommandInfo cmd = new CommandInfo(strSql.ToString(), parameters);
            list.Add(cmd);

            //添加单据信息
            foreach (SCM_InOutChild childModel in childModels)
            {
                #region 入库信息 

                strSql = new StringBuilder();
                strSql.Append("insert into SCM_InOutChild(");
                strSql.Append("Price,SendMoney,ReciveMoney,BatchNo,InvalidDate,BillCode,StoreCode,AreaCode,GoodsCode,ShouldSendCnt,RealSendCnt,ShouleReciveCnt,RealReciveCnt,Remak)");
                strSql.Append(" values (");
                strSql.Append("@Price,@SendMoney,@ReciveMoney,@BatchNo,@InvalidDate,@BillCode,@StoreCode,@AreaCode,@GoodsCode,@ShouldSendCnt,@RealSendCnt,@ShouleReciveCnt,@RealReciveCnt,@Remark)");
                parameters = new SqlParameter[]{
					new SqlParameter("@Remark", SqlDbType.VarChar,50),
					new SqlParameter("@Price", SqlDbType.Decimal,5),
					new SqlParameter("@SendMoney", SqlDbType.Decimal,5),
					new SqlParameter("@ReciveMoney", SqlDbType.Decimal,5),
					new SqlParameter("@BatchNo", SqlDbType.VarChar,10),
					new SqlParameter("@InvalidDate", SqlDbType.DateTime),
					new SqlParameter("@BillCode", SqlDbType.VarChar,20),
					new SqlParameter("@StoreCode", SqlDbType.VarChar,10),
					new SqlParameter("@AreaCode", SqlDbType.VarChar,10),
					new SqlParameter("@GoodsCode", SqlDbType.VarChar,10),
					new SqlParameter("@ShouldSendCnt", SqlDbType.Decimal,5),
					new SqlParameter("@RealSendCnt", SqlDbType.Decimal,5),
					new SqlParameter("@ShouleReciveCnt", SqlDbType.Decimal,5),
					new SqlParameter("@RealReciveCnt", SqlDbType.Decimal,5)
                                        };
                parameters[0].Value = childModel.Remak;
                parameters[1].Value = childModel.Price;
                parameters[2].Value = childModel.SendMoney;
                parameters[3].Value = childModel.ReciveMoney;
                parameters[4].Value = childModel.BatchNo;
                parameters[5].Value = childModel.InvalidDate;
                parameters[6].Value = childModel.BillCode;
                parameters[7].Value = childModel.StoreCode;
                parameters[8].Value = childModel.AreaCode;
                parameters[9].Value = childModel.GoodsCode;
                parameters[10].Value = childModel.ShouldSendCnt;
                parameters[11].Value = childModel.RealSendCnt;
                parameters[12].Value = childModel.ShouleReciveCnt;
                parameters[13].Value = childModel.RealReciveCnt;

                cmd = new CommandInfo(strSql.ToString(), parameters);
                list.Add(cmd);
                #endregion

                #region 明细帐

                strSql = new StringBuilder();
                strSql.Append("insert into SCM_RunAcc(");
                strSql.Append("OrderDate,BillNo,OrderType,StoreCode,AreaCode,RecieveCnt,SendCnt,Price,CustCode,SupplierCode,Executor,State,Remark,GoodsCode)");
                strSql.Append(" values (");
                strSql.Append("@OrderDate,@BillNo,@OrderType,@StoreCode,@AreaCode,@RecieveCnt,@SendCnt,@Price,@CustCode,@SupplierCode,@Executor,@State,@Remark,@GoodsCode)");
                strSql.Append(";");

                parameters = new SqlParameter[]{
					new SqlParameter("@OrderDate", SqlDbType.DateTime),
					new SqlParameter("@BillNo", SqlDbType.VarChar,20),
					new SqlParameter("@OrderType", SqlDbType.Int,4),
					new SqlParameter("@StoreCode", SqlDbType.VarChar,10),
					new SqlParameter("@AreaCode", SqlDbType.VarChar,10),
					new SqlParameter("@RecieveCnt", SqlDbType.Decimal,5),
					new SqlParameter("@SendCnt", SqlDbType.Decimal,5),
					new SqlParameter("@Price", SqlDbType.Decimal,5),
					new SqlParameter("@CustCode", SqlDbType.VarChar,10),
					new SqlParameter("@SupplierCode", SqlDbType.VarChar,10),
					new SqlParameter("@Executor", SqlDbType.VarChar,10),
					new SqlParameter("@State", SqlDbType.Int,4),
					new SqlParameter("@Remark", SqlDbType.VarChar,50),
					new SqlParameter("@GoodsCode", SqlDbType.VarChar,10)};
                parameters[0].Value = model.BillDate;
                parameters[1].Value = model.BillCode;
                if ((model.InoutFlag % 2) == 0)
                {
                    parameters[2].Value = 1;
                    parameters[5].Value = childModel.RealReciveCnt;
                }
                else if ((model.InoutFlag % 2) == 1)
                {
                    parameters[2].Value = 2;
                    parameters[6].Value = childModel.RealSendCnt;
                }
                parameters[3].Value = model.StoreCode;
                parameters[4].Value = "";
                parameters[7].Value = childModel.Price;
                parameters[8].Value = model.CusCode;
                parameters[9].Value = model.SuppCode;
                parameters[10].Value = model.PersonCode;
                parameters[11].Value = 1;
                parameters[12].Value = childModel.Remak;
                parameters[13].Value = childModel.GoodsCode;
                cmd = new CommandInfo(strSql.ToString(), parameters);
                list.Add(cmd);

                #endregion

                #region 当前库存

                // Returns 0 when the store has no row for the goods; otherwise the highest
                // matching ID, which every UPDATE below targets.
                string sql ="Select isnull(Max(ID),0) From SCM_NowAcc Where StoreCode=@StoreCode And GoodsCode=@GoodsCode";
               string ID= DbHelperSQL.GetSingle(sql, new SqlParameter[] { TextParameter("@StoreCode", model.StoreCode), TextParameter("@GoodsCode", childModel.GoodsCode) }).ToString();
               SqlParameter[] accParameters = null;
              
               // ID comes back as text and is parsed; any positive ID takes the update path, 0
               // takes the insert path.
               if (int.Parse(ID)>0)
                {

                    if (model.InoutFlag % 2 == 0)
                    {
                        sql = "Select ID,CurPrice,CurCnt From SCM_NowAcc Where StoreCode=@StoreCode And GoodsCode=@GoodsCode";
                        // The row is read again only for its current count, used in the zero check
                        // that follows.
                        DataTable dt = DbHelperSQL.Query(sql, new SqlParameter[] { TextParameter("@StoreCode", model.StoreCode), TextParameter("@GoodsCode", childModel.GoodsCode) }).Tables[0];

                        Decimal CurCnt = Convert.ToDecimal(dt.Rows[0][2]);
                        if ((CurCnt + childModel.RealReciveCnt) == 0)
                        {
                            sql = "Update SCM_NowAcc Set CurCnt=0 ,CurTotalMoney=0, curPrice=" + childModel.Price;
                            sql += " Where ID=" + ID;
                        }
                        else
                        {
                            // Same weighted average as in the other overload: with the SET
                            // expressions using pre-update values, count 10, total 50 plus 5 worth
                            // 30 gives price 80/15.
                            sql = "Update SCM_NowAcc Set CurCnt=CurCnt+ " + childModel.RealReciveCnt + ",CurTotalMoney=CurTotalMoney + " + childModel.ReciveMoney + ",CurPrice=(CurTotalMoney+" + childModel.ReciveMoney + ")/(CurCnt + " + childModel.RealReciveCnt + ")";
                            sql += " Where ID=" + ID;
                        }
                    

                    }
                    else
                    {
                        sql = "Update SCM_NowAcc Set CurCnt=CurCnt- " + childModel.RealSendCnt + ",CurTotalMoney=CurTotalMoney - " + childModel.SendMoney;
                        sql += " Where ID=" + ID;
                    }
                }
                else
                {
                    accParameters = new SqlParameter[] { TextParameter("@StoreCode", model.StoreCode), TextParameter("@GoodsCode", childModel.GoodsCode) };
                    if (model.InoutFlag % 2 == 0)
                    {
                        sql = "Insert Into SCM_NowAcc(StoreCode,GoodsCode,CurCnt,CurTotalMoney,CurPrice) values(@StoreCode,@GoodsCode,'" + childModel.RealReciveCnt + "','" + childModel.ReciveMoney + "'," + childModel.ReciveMoney / childModel.RealReciveCnt + ")";
                    }
                    else
                    {
                        sql = "Insert Into SCM_NowAcc(StoreCode,GoodsCode,CurCnt,CurTotalMoney,CurPrice) values(@StoreCode,@GoodsCode,'" + -childModel.RealSendCnt + "','" + -childModel.SendMoney + "'," + childModel.SendMoney / childModel.RealSendCnt + ")";
                    }
                }

                cmd = new CommandInfo(sql.ToString(), accParameters);

                list.Add(cmd);
                #endregion
            }
            //追加额外SQL
            foreach (string strtrn in Sql)
            {
                cmd = new CommandInfo(strtrn, null);
                list.Add(cmd);
            }
            return DbHelperSQL.ExecuteSqlTran(list);
        }
       #endregion

        #region  门店调拨--修改
        /// <summary>
        /// 添加门店调拨
        /// </summary>
        /// <param name="model"></param>
        /// <param name="childmodels"></param>
        /// <returns></returns>
        public int AddTrans(SCM_transfersMain model, List<SCM_transfersChild> childmodels)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into SCM_transfersMain(");
            strSql.Append("State,BillNo,BillDate,SendStoreCode,SendArearCode,SendMan,ReciveStoreCode,ReciveArearCode,Remark)");
            strSql.Append(" values (");
            strSql.Append("@State,@BillNo,@BillDate,@SendStoreCode,@SendArearCode,@SendMan,@ReciveStoreCode,@ReciveArearCode,@Remark)");
            SqlParameter[] parameters = {
					new SqlParameter("@State", SqlDbType.Int,4),
					new SqlParameter("@BillNo", SqlDbType.VarChar,20),
					new SqlParameter("@BillDate", SqlDbType.DateTime),
					new SqlParameter("@SendStoreCode", SqlDbType.VarChar,10),
					new SqlParameter("@SendArearCode", SqlDbType.VarChar,10),
					new SqlParameter("@SendMan", SqlDbType.VarChar,10),
					new SqlParameter("@ReciveStoreCode", SqlDbType.VarChar,10),
					new SqlParameter("@ReciveArearCode", SqlDbType.VarChar,10),
					new SqlParameter("@Remark", SqlDbType.VarChar,50)};

            parameters[0].Value = model.State;
            parameters[1].Value = model.BillNo;
            parameters[2].Value = model.BillDate;
            parameters[3].Value = model.SendStoreCode;
            parameters[4].Value = model.SendArearCode;
            parameters[5].Value = model.SendMan;
            parameters[6].Value = model.ReciveStoreCode;
            parameters[7].Value = model.ReciveArearCode;
            parameters[8].Value = model.Remark;

            List<CommandInfo> list = new List<CommandInfo>();
            CommandInfo cmd = new CommandInfo(strSql.ToString(), parameters);
            list.Add(cmd);

            foreach (SCM_transfersChild childModel in childmodels)
            {
                #region 门店调拨
                strSql = new StringBuilder();
                strSql.Append("insert into SCM_transfersChild(");
                strSql.Append("Remark,BillNo,GoodsCode,GoodsName,GoodsCnt,GoodsUnits,GoodsNorms,Price,PriceTotal)");
                strSql.Append(" values (");
                strSql.Append("@Remark,@BillNo,@GoodsCode,@GoodsName,@GoodsCnt,@GoodsUnits,@GoodsNorms,@Price,@PriceTotal)");
                parameters = new SqlParameter[]{
					new SqlParameter("@Remark", SqlDbType.VarChar,50),
					new SqlParameter("@BillNo", SqlDbType.VarChar,20),
					new SqlParameter("@GoodsCode", SqlDbType.VarChar,10),
					new SqlParameter("@GoodsName", SqlDbType.VarChar,20),
					new SqlParameter("@GoodsCnt", SqlDbType.Decimal,5),
					new SqlParameter("@GoodsUnits", SqlDbType.VarChar,10),
					new SqlParameter("@GoodsNorms", SqlDbType.VarChar,10),
					new SqlParameter("@Price", SqlDbType.Decimal,5),
					new SqlParameter("@PriceTotal", SqlDbType.Decimal,5)};
                parameters[0].Value = childModel.Remark;
                parameters[1].Value = childModel.BillNo;
                parameters[2].Value = childModel.GoodsCode;
                parameters[3].Value = childModel.GoodsName;
                parameters[4].Value = childModel.GoodsCnt;
                parameters[5].Value = childModel.GoodsUnits;
                parameters[6].Value = childModel.GoodsNorms;
                parameters[7].Value = childModel.Price;
                parameters[8].Value = childModel.PriceTotal;
                cmd = new CommandInfo(strSql.ToString(), parameters);
                list.Add(cmd);
                #endregion 门店调拨

                #region 明细账发货单添加
                strSql = new StringBuilder();
                strSql.Append("insert into SCM_RunAcc(");
                strSql.Append("OrderDate,BillNo,OrderType,StoreCode,AreaCode,RecieveCnt,SendCnt,Price,CustCode,SupplierCode,Executor,State,Remark,GoodsCode)");
                strSql.Append(" values (");
                strSql.Append("@OrderDate,@BillNo,@OrderType,@StoreCode,@AreaCode,@RecieveCnt,@SendCnt,@Price,@CustCode,@SupplierCode,@Executor,@State,@Remark,@GoodsCode)");
                strSql.Append(";");
                parameters = new SqlParameter[]{
					new SqlParameter("@OrderDate", SqlDbType.DateTime),
					new SqlParameter("@BillNo", SqlDbType.VarChar,20),
					new SqlParameter("@OrderType", SqlDbType.Int,4),
					new SqlParameter("@StoreCode", SqlDbType.VarChar,10),
					new SqlParameter("@AreaCode", SqlDbType.VarChar,10),
					new SqlParameter("@RecieveCnt", SqlDbType.Decimal,5),
					new SqlParameter("@SendCnt", SqlDbType.Decimal,5),
					new SqlParameter("@Price", SqlDbType.Decimal,5),
					new SqlParameter("@CustCode", SqlDbType.VarChar,10),
					new SqlParameter("@SupplierCode", SqlDbType.VarChar,10),
					new SqlParameter("@Executor", SqlDbType.VarChar,10),
					new SqlParameter("@State", SqlDbType.Int,4),
					new SqlParameter("@Remark", SqlDbType.VarChar,50),
					new SqlParameter("@GoodsCode", SqlDbType.VarChar,10)};
                parameters[0].Value = model.BillDate;
                parameters[1].Value = model.BillNo;
                // OrderType 1 marks this ledger row as a receipt; it is booked against the
                // receiving store with the quantity in RecieveCnt.
                parameters[2].Value = 1;
                parameters[3].Value = model.ReciveStoreCode;
                parameters[4].Value = "";
                parameters[5].Value = childModel.GoodsCnt;
                parameters[7].Value = childModel.Price;
                parameters[10].Value = model.SendMan;
                parameters[11].Value = 1;
                parameters[12].Value = model.Remark;
                parameters[13].Value = childModel.GoodsCode;
                cmd = new CommandInfo(strSql.ToString(), parameters);
                list.Add(cmd);


                // When the sending store has no stock row, the lookup gives 0 and the UPDATE below
                // targets ID 0.
                string sql = "Select isnull(Max(ID),0) From SCM_NowAcc Where StoreCode=@StoreCode And GoodsCode=@GoodsCode";
                string ID = DbHelperSQL.GetSingle(sql, new SqlParameter[] { TextParameter("@StoreCode", model.SendStoreCode), TextParameter("@GoodsCode", childModel.GoodsCode) }).ToString();

                // The sending side lowers count and total by the child's quantity and PriceTotal
                // and leaves CurPrice unchanged.
                sql = "Update SCM_NowAcc Set CurCnt=CurCnt- " + childModel.GoodsCnt + ",CurTotalMoney=CurTotalMoney - " + childModel.PriceTotal;
                    sql += " Where ID=" + ID;
                

                cmd = new CommandInfo(sql.ToString(), null);

                list.Add(cmd);
                #endregion

                #region 明细账发货单添加
                strSql = new StringBuilder();
                strSql.Append("insert into SCM_RunAcc(");
                strSql.Append("OrderDate,BillNo,OrderType,StoreCode,AreaCode,RecieveCnt,SendCnt,Price,CustCode,SupplierCode,Executor,State,Remark,GoodsCode)");
                strSql.Append(" values (");
                strSql.Append("@OrderDate,@BillNo,@OrderType,@StoreCode,@AreaCode,@RecieveCnt,@SendCnt,@Price,@CustCode,@SupplierCode,@Executor,@State,@Remark,@GoodsCode)");
                strSql.Append(";");
                parameters = new SqlParameter[]{
					new SqlParameter("@OrderDate", SqlDbType.DateTime),
					new SqlParameter("@BillNo", SqlDbType.VarChar,20),
					new SqlParameter("@OrderType", SqlDbType.Int,4),
					new SqlParameter("@StoreCode", SqlDbType.VarChar,10),
					new SqlParameter("@AreaCode", SqlDbType.VarChar,10),
					new SqlParameter("@RecieveCnt", SqlDbType.Decimal,5),
					new SqlParameter("@SendCnt", SqlDbType.Decimal,5),
					new SqlParameter("@Price", SqlDbType.Decimal,5),
					new SqlParameter("@CustCode", SqlDbType.VarChar,10),
					new SqlParameter("@SupplierCode", SqlDbType.VarChar,10),
					new SqlParameter("@Executor", SqlDbType.VarChar,10),
					new SqlParameter("@State", SqlDbType.Int,4),
					new SqlParameter("@Remark", SqlDbType.VarChar,50),
					new SqlParameter("@GoodsCode", SqlDbType.VarChar,10)};
                parameters[0].Value = model.BillDate;
                parameters[1].Value = model.BillNo;
                // OrderType 2 with SendCnt marks the issue side, booked against the sending store;
                // this row takes its remark from the child, the receipt row above from the header.
                parameters[2].Value = 2;
                parameters[3].Value = model.SendStoreCode;
                parameters[4].Value = "";
                parameters[6].Value = childModel.GoodsCnt;
                parameters[7].Value = childModel.Price;
                parameters[10].Value = model.SendMan;
                parameters[11].Value = 1;
                parameters[12].Value = childModel.Remark;
                parameters[13].Value = childModel.GoodsCode;
                cmd = new CommandInfo(strSql.ToString(), parameters);
                list.Add(cmd);


                sql = "Select isnull(Max(ID),0) From SCM_NowAcc Where StoreCode=@StoreCode And GoodsCode=@GoodsCode";
                ID = DbHelperSQL.GetSingle(sql, new SqlParameter[] { TextParameter("@StoreCode", model.ReciveStoreCode), TextParameter("@GoodsCode", childModel.GoodsCode) }).ToString();
                SqlParameter[] accParameters = null;
                // ID is compared as text; "0" is what isnull(Max(ID),0) returns when the receiving
                // store has no row.
                if (ID!="0")
                {
                    sql = "Select ID,CurPrice,CurCnt From SCM_NowAcc Where StoreCode=@StoreCode And GoodsCode=@GoodsCode";
                    DataTable dt = DbHelperSQL.Query(sql, new SqlParameter[] { TextParameter("@StoreCode", model.ReciveStoreCode), TextParameter("@GoodsCode", childModel.GoodsCode) }).Tables[0];

                    Decimal CurCnt = Convert.ToDecimal(dt.Rows[0][2]);
                    // A resulting count of exactly zero resets count and total and sets the price
                    // from the line, so the division in the other branch never sees zero.
                    if ((CurCnt + childModel.GoodsCnt) == 0)
                    {
                        sql = "Update SCM_NowAcc Set CurCnt=0 ,CurTotalMoney=0, curPrice=" + childModel.Price;
                        sql += " Where ID=" + ID;
                    }
                    else
                    {
                        // Weighted average over the pre-update values: count 10, total 50,
                        // receiving 5 with PriceTotal 30 gives count 15, total 80, price 80/15.
                        sql = "Update SCM_NowAcc Set CurCnt=CurCnt + " + childModel.GoodsCnt + ",CurTotalMoney=CurTotalMoney + " + childModel.PriceTotal + ",CurPrice=(CurTotalMoney+" + childModel.PriceTotal + ")/(CurCnt + " + childModel.GoodsCnt + ")";
                        sql += " Where ID=" + ID;
                    }
                }
                else
                {
                    accParameters = new SqlParameter[] { TextParameter("@StoreCode", model.ReciveStoreCode), TextParameter("@GoodsCode", childModel.GoodsCode) };
                    // A new row takes the child's Price directly, so unlike the in/out methods no
                    // division is done here.
                    sql = "Insert Into SCM_NowAcc(StoreCode,GoodsCode,CurCnt,CurTotalMoney,CurPrice) values(@StoreCode,@GoodsCode,'" + childModel.GoodsCnt + "','" + childModel.PriceTotal + "'," + childModel.Price + ")";
                }
                

                cmd = new CommandInfo(sql.ToString(), accParameters);

                list.Add(cmd);
                #endregion

            }
            return DbHelperSQL.ExecuteSqlTran(list);

        }


        #endregion

        #region 盘点

        /// <summary>
        /// Records a stocktake: a header row and one child row per counted goods, in one
        /// transaction. It writes no running-ledger or current-stock change; stocktake losses reach
        /// the books only when Accledger sums LossCnt from V_Scm_TrukChild.
        /// </summary>
        public int AddTruk(SCM_TrukMain model, List<SCM_TrukChild> childmodels)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into SCM_TrukMain(");
            strSql.Append("Marker,MarkDate,KJYear,period,BillNo,BillDate,StoreCode,AreaCode,keepman,turkPerson1,turkPerson2,responsible)");
            strSql.Append(" values (");
            strSql.Append("@Marker,@MarkDate,@KJYear,@period,@BillNo,@BillDate,@StoreCode,@AreaCode,@keepman,@turkPerson1,@turkPerson2,@responsible)");
            SqlParameter[] parameters = {
					new SqlParameter("@Marker", SqlDbType.VarChar,10),
					new SqlParameter("@MarkDate", SqlDbType.DateTime),
					new SqlParameter("@KJYear", SqlDbType.Int,4),
					new SqlParameter("@period", SqlDbType.Int,4),
					new SqlParameter("@BillNo", SqlDbType.VarChar,20),
					new SqlParameter("@BillDate", SqlDbType.DateTime),
					new SqlParameter("@StoreCode", SqlDbType.VarChar,10),
					new SqlParameter("@AreaCode", SqlDbType.VarChar,10),
					new SqlParameter("@keepman", SqlDbType.VarChar,10),
					new SqlParameter("@turkPerson1", SqlDbType.VarChar,10),
					new SqlParameter("@turkPerson2", SqlDbType.VarChar,10),
					new SqlParameter("@responsible", SqlDbType.VarChar,10)
                                        };
            parameters[0].Value = model.Marker;
            parameters[1].Value = model.MarkDate;
            parameters[2].Value = model.KJYear;
            parameters[3].Value = model.period;
            parameters[4].Value = model.BillNo;
            parameters[5].Value = model.BillDate;
            parameters[6].Value = model.StoreCode;
            parameters[7].Value = model.AreaCode;
            parameters[8].Value = model.keepman;
            parameters[9].Value = model.turkPerson1;
            parameters[10].Value = model.turkPerson2;
            parameters[11].Value = model.responsible;

            List<CommandInfo> list = new List<CommandInfo>();
            CommandInfo cmd = new CommandInfo(strSql.ToString(), parameters);
            list.Add(cmd);


            foreach (SCM_TrukChild childModel in childmodels)
            {
                strSql = new StringBuilder();
                strSql.Append("insert into SCM_TrukChild(");
                strSql.Append("CaclDate,CaclBillNo,CaclType,BillNo,GoodsCode,AccCnt,TrukCnt,Price,OverageCnt,LossCnt,Remark)");
                strSql.Append(" values (");
                strSql.Append("@CaclDate,@CaclBillNo,@CaclType,@BillNo,@GoodsCode,@AccCnt,@TrukCnt,@Price,@OverageCnt,@LossCnt,@Remark)");
                parameters = new SqlParameter[]{
					new SqlParameter("@CaclDate", SqlDbType.DateTime),
					new SqlParameter("@CaclBillNo", SqlDbType.VarChar,20),
					new SqlParameter("@CaclType", SqlDbType.Int,4),
					new SqlParameter("@BillNo", SqlDbType.VarChar,20),
					new SqlParameter("@GoodsCode", SqlDbType.VarChar,10),
					new SqlParameter("@AccCnt", SqlDbType.Decimal,5),
					new SqlParameter("@TrukCnt", SqlDbType.Decimal,5),
					new SqlParameter("@Price", SqlDbType.Decimal,5),
					new SqlParameter("@OverageCnt", SqlDbType.Decimal,5),
					new SqlParameter("@LossCnt", SqlDbType.Decimal,5),
					new SqlParameter("@Remark", SqlDbType.VarChar,50)};
                parameters[0].Value = childModel.CaclDate;
                parameters[1].Value = childModel.CaclBillNo;
                parameters[2].Value = childModel.CaclType;
                parameters[3].Value = childModel.BillNo;
                parameters[4].Value = childModel.GoodsCode;
                parameters[5].Value = childModel.AccCnt;
                parameters[6].Value = childModel.TrukCnt;
                parameters[7].Value = childModel.Price;
                parameters[8].Value = childModel.OverageCnt;
                parameters[9].Value = childModel.LossCnt;
                parameters[10].Value = childModel.Remark;

                cmd = new CommandInfo(strSql.ToString(), parameters);

                list.Add(cmd); 
            }
            return DbHelperSQL.ExecuteSqlTran(list);
        }
        #endregion

        #region--配送发货单
        /// <summary>
        /// Records a delivery bill: the header, then per child a detail insert and an issue row in
        /// the running ledger for the sending store, all in one transaction. Current stock is not
        /// changed here, so n children give 1 + 2n commands.
        /// </summary>
        public int AddInvoc(SCM_InvocMain model, List<SCM_InvoChild> childmodels)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into SCM_InvocMain(");
            strSql.Append("Remark,State,BillNo,BillDate,SendStoreCode,SendArearCode,SendMan,ReciveDeptCode,ReciveType,ReciveMan)");
            strSql.Append(" values (");
            strSql.Append("@Remark,@State,@BillNo,@BillDate,@SendStoreCode,@SendArearCode,@SendMan,@ReciveDeptCode,@ReciveType,@ReciveMan)");
            SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.BigInt,8),
					new SqlParameter("@Remark", SqlDbType.VarChar,50),
					new SqlParameter("@State", SqlDbType.Int,4),
					new SqlParameter("@BillNo", SqlDbType.VarChar,20),
					new SqlParameter("@BillDate", SqlDbType.DateTime),
					new SqlParameter("@SendStoreCode", SqlDbType.VarChar,10),
					new SqlParameter("@SendArearCode", SqlDbType.VarChar,10),
					new SqlParameter("@SendMan", SqlDbType.VarChar,10),
					new SqlParameter("@ReciveDeptCode", SqlDbType.VarChar,10),
					new SqlParameter("@ReciveType", SqlDbType.VarChar,10),
					new SqlParameter("@ReciveMan", SqlDbType.VarChar,10)
                                        };
            parameters[0].Value = model.ID;
            parameters[1].Value = model.Remark;
            parameters[2].Value = model.State;
            parameters[3].Value = model.BillNo;
            parameters[4].Value = model.BillDate;
            parameters[5].Value = model.SendStoreCode;
            parameters[6].Value = model.SendArearCode;
            parameters[7].Value = model.SendMan;
            parameters[8].Value = model.ReciveDeptCode;
            parameters[9].Value = model.ReciveType;
            parameters[10].Value = model.ReciveMan;

            List<CommandInfo> list = new List<CommandInfo>();
            CommandInfo cmd = new CommandInfo(strSql.ToString(), parameters);
            list.Add(cmd);

            foreach (SCM_InvoChild childModel in childmodels)
            {
                strSql = new StringBuilder();
                strSql.Append("insert into SCM_InvoChild(");
                strSql.Append("Remark,BillNo,GoodsCode,GoodsName,GoodsCnt,GoodsUnits,GoodsNorms,Price,PriceTotal)");
                strSql.Append(" values (");
                strSql.Append("@Remark,@BillNo,@GoodsCode,@GoodsName,@GoodsCnt,@GoodsUnits,@GoodsNorms,@Price,@PriceTotal)");
                parameters = new SqlParameter[]{
					new SqlParameter("@ID", SqlDbType.BigInt,8),
					new SqlParameter("@Remark", SqlDbType.VarChar,50),
					new SqlParameter("@BillNo", SqlDbType.VarChar,20),
					new SqlParameter("@GoodsCode", SqlDbType.VarChar,10),
					new SqlParameter("@GoodsName", SqlDbType.VarChar,20),
					new SqlParameter("@GoodsCnt", SqlDbType.Decimal,5),
					new SqlParameter("@GoodsUnits", SqlDbType.VarChar,10),
					new SqlParameter("@GoodsNorms", SqlDbType.VarChar,10),
					new SqlParameter("@Price", SqlDbType.Decimal,5),
					new SqlParameter("@PriceTotal", SqlDbType.Decimal,5)};
                parameters[0].Value = childModel.ID;
                parameters[1].Value = childModel.Remark;
                parameters[2].Value = childModel.BillNo;
                parameters[3].Value = childModel.GoodsCode;
                parameters[4].Value = childModel.GoodsName;
                parameters[5].Value = childModel.GoodsCnt;
                parameters[6].Value = childModel.GoodsUnits;
                parameters[7].Value = childModel.GoodsNorms;
                parameters[8].Value = childModel.Price;
                parameters[9].Value = childModel.PriceTotal;

                cmd = new CommandInfo(strSql.ToString(), parameters);
                list.Add(cmd);

                #region 明细账发货单添加
                strSql = new StringBuilder();
                strSql.Append("insert into SCM_RunAcc(");
                strSql.Append("OrderDate,BillNo,OrderType,StoreCode,AreaCode,RecieveCnt,SendCnt,Price,CustCode,SupplierCode,Executor,State,Remark,GoodsCode)");
                strSql.Append(" values (");
                strSql.Append("@OrderDate,@BillNo,@OrderType,@StoreCode,@AreaCode,@RecieveCnt,@SendCnt,@Price,@CustCode,@SupplierCode,@Executor,@State,@Remark,@GoodsCode)");
                strSql.Append(";");
                parameters = new SqlParameter[]{
					new SqlParameter("@OrderDate", SqlDbType.DateTime),
					new SqlParameter("@BillNo", SqlDbType.VarChar,20),
					new SqlParameter("@OrderType", SqlDbType.Int,4),
					new SqlParameter("@StoreCode", SqlDbType.VarChar,10),
					new SqlParameter("@AreaCode", SqlDbType.VarChar,10),
					new SqlParameter("@RecieveCnt", SqlDbType.Decimal,5),
					new SqlParameter("@SendCnt", SqlDbType.Decimal,5),
					new SqlParameter("@Price", SqlDbType.Decimal,5),
					new SqlParameter("@CustCode", SqlDbType.VarChar,10),
					new SqlParameter("@SupplierCode", SqlDbType.VarChar,10),
					new SqlParameter("@Executor", SqlDbType.VarChar,10),
					new SqlParameter("@State", SqlDbType.Int,4),
					new SqlParameter("@Remark", SqlDbType.VarChar,50),
					new SqlParameter("@GoodsCode", SqlDbType.VarChar,10)};
                parameters[0].Value = model.BillDate;
                parameters[1].Value = model.BillNo;
                // OrderType 2 with the quantity in SendCnt books the line as an issue from
                // SendStoreCode.
                parameters[2].Value = 2;
                parameters[3].Value = model.SendStoreCode;
                parameters[4].Value = "";
                parameters[6].Value = childModel.GoodsCnt;
                parameters[7].Value = childModel.Price;
                parameters[10].Value = model.SendMan;
                parameters[11].Value = 1;
                parameters[13].Value = childModel.GoodsCode;
                cmd = new CommandInfo(strSql.ToString(), parameters);
                list.Add(cmd);
                #endregion
            }

            return DbHelperSQL.ExecuteSqlTran(list);
        }
        #endregion --配送发货单

        #region 本期结账

        /// <summary>
        /// Closes a period: for each store code in Scm_Store and each goods code with a
        /// current-stock row in that store, the helper below returns one UPDATE of SCM_Ledger. All
        /// of these run in a single ExecuteSqlTran call on the string list, whose result is
        /// returned.
        /// </summary>
        public int Accledger(int KjYear, int period)
        {
            // Only the first column, DM, is read and used as the store code.
            string sql = "Select DM  from Scm_Store ";
            DataTable StoreTable = DbHelperSQL.Query(sql).Tables[0];

            List<string> Sql = new List<string>();
            string storecode, goodscode;
            foreach (DataRow item in StoreTable.Rows)
            {
                storecode = item[0].ToString();

                // Goods are taken from current stock, so a goods code with no SCM_NowAcc row in
                // the store gets no ledger update.
                sql = "Select GoodsCode From SCM_NowAcc Where StoreCode=@StoreCode";

                DataTable GoodsTable = DbHelperSQL.Query(sql, new SqlParameter[] { TextParameter("@StoreCode", storecode) }).Tables[0];
                foreach (DataRow gitem in GoodsTable.Rows)
                {
                    goodscode = gitem[0].ToString();
                    Sql.AddRange( Accledger(storecode, goodscode, KjYear, period));
                }
            }

            return DbHelperSQL.ExecuteSqlTran(Sql);
        }


        /// <summary>
        /// Ensures a SCM_Ledger row exists for the store, goods, year and period, then totals the
        /// period. Receipts come from in/out lines plus transfers in. Issues come from in/out lines
        /// plus transfers out plus stocktake losses. Returns a one-element list with the UPDATE
        /// that writes those totals.
        /// </summary>
        private  List<string> Accledger(string storecode, string goodscode, int KjYear,int period)
        {
            List<string> Sql = new List<string>();
            string sql = "select ID From SCM_Ledger Where StoreCode=@StoreCode And GoodsCode=@GoodsCode and KjYear=@KjYear And Period=@Period ";
            SqlParameter[] parameters =
            { new SqlParameter("@StoreCode",SqlDbType.VarChar,10),
            new SqlParameter("@GoodsCode",SqlDbType.VarChar,10),
            new SqlParameter("@KjYear",SqlDbType.Int),
            new SqlParameter("@period",SqlDbType.Int)
        };
            parameters[0].Value = storecode;
            parameters[1].Value = goodscode;
            parameters[2].Value = KjYear;
            parameters[3].Value = period;

            object str = DbHelperSQL.GetSingle(sql, parameters);
            // When the lookup returns null, the ledger row is inserted at once. This runs on its
            // own, outside the caller's transaction, so the row stays even if the final updates
            // fail.
            if (str == null)
            {
                // Fresh parameter objects are built for each query: a SqlParameter already held by
                // one command's SqlParameterCollection cannot be added to another's.
                parameters[0] = new SqlParameter("@StoreCode", SqlDbType.VarChar, 10);
                parameters[1] = new SqlParameter("@GoodsCode", SqlDbType.VarChar, 10);
                parameters[2] = new SqlParameter("@KjYear", SqlDbType.Int);
                parameters[3] = new SqlParameter("@period", SqlDbType.Int);
                parameters[0].Value = storecode;
                parameters[1].Value = goodscode;
                parameters[2].Value = KjYear;
                parameters[3].Value = period;
                sql = "Insert Into SCM_Ledger(StoreCode,GoodsCode,KjYear,period) values (@StoreCode,@GoodsCode,@KjYear,@period)";
                DbHelperSQL.ExecuteSql(sql, parameters);
            }

            // isnull inside each SUM turns NULL columns into 0, but with no matching rows the SUMs
            // themselves return NULL in a single result row.
            sql = "Select Sum(isnull(RealReciveCnt,0)) as recnt,sum(isnull(ReciveMoney,0)) as ReMoney ,sum(isnull(RealSendCnt,0)) as secnt,sum(isnull(sendmoney,0)) as semoney From V_SCM_InOutChild Where StoreCode=@StoreCode And GoodsCode=@GoodsCode and KjYear=@KjYear And Period=@Period ";


            decimal reCnt = 0;
            decimal ReMoney = 0;
            decimal SeCnt = 0;
            decimal SeMoney = 0;
            DataSet ds = new DataSet();
             DataTable dt = new DataTable();

             parameters[0] = new SqlParameter("@StoreCode", SqlDbType.VarChar, 10);
             parameters[1] = new SqlParameter("@GoodsCode", SqlDbType.VarChar, 10);
             parameters[2] = new SqlParameter("@KjYear", SqlDbType.Int);
             parameters[3] = new SqlParameter("@period", SqlDbType.Int);
             parameters[0].Value = storecode;
             parameters[1].Value = goodscode;
             parameters[2].Value = KjYear;
             parameters[3].Value = period;

            ds=DbHelperSQL.Query(sql, parameters);

            if (ds.Tables.Count>0&& ds.Tables[0].Rows.Count > 0)
            {
                dt = ds.Tables[0];
                // Convert.ToDecimal throws InvalidCastException on DBNull, so a period with no
                // in/out lines lands in the catch and all four totals are set to 0.
                try
                {
                    reCnt = Convert.ToDecimal(dt.Rows[0][0]);
                    ReMoney = Convert.ToDecimal(dt.Rows[0][1]);
                    SeCnt = Convert.ToDecimal(dt.Rows[0][2]);
                    SeMoney = Convert.ToDecimal(dt.Rows[0][3]);
                }
                catch
                {
                    reCnt = 0;
                    ReMoney = 0;
                    SeCnt = 0;
                    SeMoney = 0;
                }
                
            }


            parameters[0] = new SqlParameter("@StoreCode", SqlDbType.VarChar, 10);
            parameters[1] = new SqlParameter("@GoodsCode", SqlDbType.VarChar, 10);
            parameters[2] = new SqlParameter("@KjYear", SqlDbType.Int);
            parameters[3] = new SqlParameter("@period", SqlDbType.Int);
            parameters[0].Value = storecode;
            parameters[1].Value = goodscode;
            parameters[2].Value = KjYear;
            parameters[3].Value = period;

            // Transfers into this store add to the receipt totals, using the transfer quantity and
            // PriceTotal.
            sql = "Select sum(isnull(goodscnt,0)) as recnt,sum(isnull(pricetotal,0)) as remoney from V_Scm_TransfersChild  Where ReciveStoreCode=@StoreCode And GoodsCode=@GoodsCode and KjYear=@KjYear And Period=@Period ";

            ds = DbHelperSQL.Query(sql, parameters);
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                dt = ds.Tables[0];
                // With no matching transfers both sums are NULL, the first conversion throws, and
                // the empty catch leaves the totals as they were.
                try
                {
                    reCnt = reCnt + Convert.ToDecimal(dt.Rows[0][0]);
                    ReMoney = ReMoney + Convert.ToDecimal(dt.Rows[0][1]);
                }
                catch
                {
                   
                }

            }

            parameters[0] = new SqlParameter("@StoreCode", SqlDbType.VarChar, 10);
            parameters[1] = new SqlParameter("@GoodsCode", SqlDbType.VarChar, 10);
            parameters[2] = new SqlParameter("@KjYear", SqlDbType.Int);
            parameters[3] = new SqlParameter("@period", SqlDbType.Int);
            parameters[0].Value = storecode;
            parameters[1].Value = goodscode;
            parameters[2].Value = KjYear;
            parameters[3].Value = period;
            // Transfers out of this store add to the issue totals in the same way.
            sql = "Select sum(isnull(goodscnt,0)) as recnt,sum(isnull(pricetotal,0)) as remoney from V_Scm_TransfersChild  Where SendStoreCode=@StoreCode And GoodsCode=@GoodsCode and KjYear=@KjYear And Period=@Period ";

            ds = DbHelperSQL.Query(sql, parameters);
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                dt = ds.Tables[0];
                try
                {
                    SeCnt = SeCnt + Convert.ToDecimal(dt.Rows[0][0]);
                    SeMoney = SeMoney + Convert.ToDecimal(dt.Rows[0][1]);
                }
                catch
                {
                }

            }

            parameters[0] = new SqlParameter("@StoreCode", SqlDbType.VarChar, 10);
            parameters[1] = new SqlParameter("@GoodsCode", SqlDbType.VarChar, 10);
            parameters[2] = new SqlParameter("@KjYear", SqlDbType.Int);
            parameters[3] = new SqlParameter("@period", SqlDbType.Int);
            parameters[0].Value = storecode;
            parameters[1].Value = goodscode;
            parameters[2].Value = KjYear;
            parameters[3].Value = period;
            // Stocktake losses count as issues, valued row by row as loss × price. Example: losses
            // 2 at 3 and 1 at 5 add 3 to SeCnt and 11 to SeMoney.
            sql = "Select sum(isnull(losscnt,0)) as secnt,sum(isnull(losscnt,0) * isnull(price,0)) as seje from V_Scm_TrukChild Where StoreCode=@StoreCode And GoodsCode=@GoodsCode and KjYear=@KjYear And Period=@Period ";

            ds = DbHelperSQL.Query(sql, parameters);
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                dt = ds.Tables[0];
                try
                {
                    SeCnt = SeCnt + Convert.ToDecimal(dt.Rows[0][0]);
                    SeMoney = SeMoney + Convert.ToDecimal(dt.Rows[0][1]);
                }
                catch
                {
                }

            }
            // The totals and keys are written into the text: single quotes in the codes are
            // doubled, and year and period are quoted for SQL Server to convert. Example: in/out
            // 10 received worth 50 and 4 sent worth 20, transfers 2 in worth 10 and 1 out worth 5,
            // loss 1 at 5, gives ReciveCnt 12, ReciveMoney 60, SendCnt 6, SendMoeny 30.
            sql = "Update SCM_Ledger Set ReciveCnt=" + reCnt + ",ReciveMoney=" + ReMoney + ",SendCnt=" + SeCnt + ",SendMoeny=" + SeMoney +
                " Where StoreCode='" + storecode.Replace("'", "''") + "' And GoodsCode='" + goodscode.Replace("'", "''")
                + "'  and KjYear='" + KjYear + "' And Period='" + period + "' ";
            // Each call adds exactly one statement, so the outer method's list has one UPDATE per
            // store and goods pair.
            Sql.Add(sql);
            return Sql;
        }
        #endregion
    }
}
