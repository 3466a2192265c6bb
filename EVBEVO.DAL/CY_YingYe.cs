/*
 * Stores and reads CY_YingYe detail rows, each tied to an order by its LSH. Add writes one row of
 * forty columns and reads back the new identity in the same batch, while updateWaitStatus changes
 * one row keyed by its ID column. updateZDBZ works on every row of an LSH at once, and
 * GetYingYeList reads an LSH's rows back in ID order with an optional extra condition. All
 * statements run through DbHelperSQL with parameters, so null model values are stored as SQL NULL.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using EVBEVO.DBUtility;
namespace EVBEVO.DAL
{
    /// <summary>
    /// 数据访问类:CY_YingYe（营业明细，每行一道菜）
    /// </summary>
    public class CY_YingYe
    {
        public CY_YingYe()
        {}

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public long Add(EVBEVO.Model.CY_YingYe model)
        {
            StringBuilder strSql = new StringBuilder();
            // Parameters are bound by name, so the two SQL lists only need to name the same forty
            // parameters; the assignments below go by array index, though, so adding a parameter
            // means shifting every later index.
            strSql.Append("insert into CY_YingYe(");
            strSql.Append("LSH,TingBH,TaiBH,AddPerson,AddDept,StartTime,Code,CodeName,Norms,Units,");
            strSql.Append("Price,PriceTotal,HYPrice,HYPriceTotal,Cnt,DiscountFlag,TopLiCnt,TopLiMoney,CaclType,TurnFlag,");
            strSql.Append("Status,MarkMethod,PYM,Remark,BigLB,SmalLB,MinCostFlag,AddLS,MarkStatus,Flag,");
            strSql.Append("DisCount,PrintFlag,TCBH,TCMC,WaitStatus,TCMXId,WaitMoney,CostPrice,Macher,MachMoney)");
            strSql.Append(" values (");
            strSql.Append("@LSH,@TingBH,@TaiBH,@AddPerson,@AddDept,@StartTime,@Code,@CodeName,@Norms,@Units,");
            strSql.Append("@Price,@PriceTotal,@HYPrice,@HYPriceTotal,@Cnt,@DiscountFlag,@TopLiCnt,@TopLiMoney,@CaclType,@TurnFlag,");
            strSql.Append("@Status,@MarkMethod,@PYM,@Remark,@BigLB,@SmalLB,@MinCostFlag,@AddLS,@MarkStatus,@Flag,");
            strSql.Append("@DisCount,@PrintFlag,@TCBH,@TCMC,@WaitStatus,@TCMXId,@WaitMoney,@CostPrice,@Macher,@MachMoney)");
            // select @@IDENTITY returns the last identity value generated in this session;
            // ExecuteScalar reads it as the first column of the first result set, since the insert
            // produces none.
            strSql.Append(";select @@IDENTITY");
            // String sizes cap what is sent: a CodeName over 50 characters or a Remark over 100 is
            // cut to that length.
            SqlParameter[] parameters = {
					new SqlParameter("@LSH", SqlDbType.VarChar,20),
					new SqlParameter("@TingBH", SqlDbType.VarChar,10),
					new SqlParameter("@TaiBH", SqlDbType.VarChar,10),
					new SqlParameter("@AddPerson", SqlDbType.VarChar,20),
					new SqlParameter("@AddDept", SqlDbType.VarChar,20),
					new SqlParameter("@StartTime", SqlDbType.DateTime),
					new SqlParameter("@Code", SqlDbType.VarChar,10),
					new SqlParameter("@CodeName", SqlDbType.VarChar,50),
					new SqlParameter("@Norms", SqlDbType.VarChar,20),
					new SqlParameter("@Units", SqlDbType.VarChar,10),
					new SqlParameter("@Price", SqlDbType.Decimal,9),
					new SqlParameter("@PriceTotal", SqlDbType.Decimal,9),
					new SqlParameter("@HYPrice", SqlDbType.Decimal,9),
					new SqlParameter("@HYPriceTotal", SqlDbType.Decimal,9),
					new SqlParameter("@Cnt", SqlDbType.Decimal,9),
					new SqlParameter("@DiscountFlag", SqlDbType.Int,4),
					new SqlParameter("@TopLiCnt", SqlDbType.Decimal,9),
					new SqlParameter("@TopLiMoney", SqlDbType.Decimal,9),
					new SqlParameter("@CaclType", SqlDbType.Int,4),
					new SqlParameter("@TurnFlag", SqlDbType.Int,4),
					new SqlParameter("@Status", SqlDbType.VarChar,10),
					new SqlParameter("@MarkMethod", SqlDbType.VarChar,50),
					new SqlParameter("@PYM", SqlDbType.VarChar,20),
					new SqlParameter("@Remark", SqlDbType.VarChar,100),
					new SqlParameter("@BigLB", SqlDbType.VarChar,10),
					new SqlParameter("@SmalLB", SqlDbType.VarChar,10),
					new SqlParameter("@MinCostFlag", SqlDbType.Int,4),
					new SqlParameter("@AddLS", SqlDbType.VarChar,20),
					new SqlParameter("@MarkStatus", SqlDbType.VarChar,10),
					new SqlParameter("@Flag", SqlDbType.Int,4),
					new SqlParameter("@DisCount", SqlDbType.Decimal,9),
					new SqlParameter("@PrintFlag", SqlDbType.Int,4),
					new SqlParameter("@TCBH", SqlDbType.VarChar,10),
					new SqlParameter("@TCMC", SqlDbType.VarChar,50),
					new SqlParameter("@WaitStatus", SqlDbType.VarChar,10),
					new SqlParameter("@TCMXId", SqlDbType.VarChar,20),
					new SqlParameter("@WaitMoney", SqlDbType.Decimal,9),
					new SqlParameter("@CostPrice", SqlDbType.Decimal,9),
					new SqlParameter("@Macher", SqlDbType.VarChar,10),
					new SqlParameter("@MachMoney", SqlDbType.Decimal,9)};
            // Each index must point at the parameter declared in the same position above; for
            // example, index 23 is @Remark and index 34 is @WaitStatus.
            parameters[0].Value = model.LSH;
            parameters[1].Value = model.TingBH;
            parameters[2].Value = model.TaiBH;
            parameters[3].Value = model.AddPerson;
            parameters[4].Value = model.AddDept;
            parameters[5].Value = model.StartTime;
            parameters[6].Value = model.Code;
            parameters[7].Value = model.CodeName;
            parameters[8].Value = model.Norms;
            parameters[9].Value = model.Units;
            // No total is derived here; PriceTotal and HYPriceTotal are stored exactly as the
            // caller set them.
            parameters[10].Value = model.Price;
            parameters[11].Value = model.PriceTotal;
            parameters[12].Value = model.HYPrice;
            parameters[13].Value = model.HYPriceTotal;
            parameters[14].Value = model.Cnt;
            parameters[15].Value = model.DiscountFlag;
            parameters[16].Value = model.TopLiCnt;
            parameters[17].Value = model.TopLiMoney;
            parameters[18].Value = model.CaclType;
            parameters[19].Value = model.TurnFlag;
            parameters[20].Value = model.Status;
            parameters[21].Value = model.MarkMethod;
            parameters[22].Value = model.PYM;
            parameters[23].Value = model.Remark;
            parameters[24].Value = model.BigLB;
            parameters[25].Value = model.SmalLB;
            parameters[26].Value = model.MinCostFlag;
            parameters[27].Value = model.AddLS;
            parameters[28].Value = model.MarkStatus;
            parameters[29].Value = model.Flag;
            parameters[30].Value = model.DisCount;
            parameters[31].Value = model.PrintFlag;
            parameters[32].Value = model.TCBH;
            parameters[33].Value = model.TCMC;
            parameters[34].Value = model.WaitStatus;
            parameters[35].Value = model.TCMXId;
            parameters[36].Value = model.WaitMoney;
            parameters[37].Value = model.CostPrice;
            parameters[38].Value = model.Macher;
            parameters[39].Value = model.MachMoney;

            // GetSingle maps a missing or DBNull result to null, which becomes 0 here, so 0
            // signals that no identity came back.
            object obj = DbHelperSQL.GetSingle(strSql.ToString(), parameters);
            if (obj == null)
            {
                return 0;
            }
            else
            {
                // @@IDENTITY arrives as a decimal with no fraction, so Convert.ToInt64 gives the
                // same whole number as a long.
                return Convert.ToInt64(obj);
            }
        }

        /// <summary>
        /// 设置等叫/即起状态
        /// </summary>
        public bool updateWaitStatus(string strType, long ID)
        {
            StringBuilder strSql = new StringBuilder();
            // Only the WaitStatus column of the row with this ID changes; strType is stored
            // verbatim, so callers choose the status text.
            strSql.Append("update CY_YingYe set WaitStatus=@WaitStatus where ID=@ID");
            SqlParameter[] parameters = {
					new SqlParameter("@WaitStatus", SqlDbType.VarChar,10),
					new SqlParameter("@ID", SqlDbType.BigInt)};
            parameters[0].Value = strType;
            parameters[1].Value = ID;

            // False when no row has that ID.
            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters) > 0;
        }

        /// <summary>
        /// 设置整单备注
        /// </summary>
        public bool updateZDBZ(string strRemark, string lsh)
        {
            StringBuilder strSql = new StringBuilder();
            // Every detail row with this LSH gets the same Remark, replacing any per-row remark;
            // the result is true if at least one row matched.
            strSql.Append("update CY_YingYe set Remark=@Remark where LSH=@LSH");
            SqlParameter[] parameters = {
					new SqlParameter("@Remark", SqlDbType.VarChar,100),
					new SqlParameter("@LSH", SqlDbType.VarChar,20)};
            parameters[0].Value = strRemark;
            parameters[1].Value = lsh;

            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters) > 0;
        }

        /// <summary>
        /// 获得某流水号的营业明细，strWhere为追加的 and 条件
        /// </summary>
        public DataTable GetYingYeList(string lsh, string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // The trailing space lets strWhere be appended directly, so a condition must start
            // with its own connector, such as an and clause.
            strSql.Append("select ID,Code,CodeName,Norms,Units,Price,Cnt,PriceTotal,Status,WaitStatus,Remark FROM CY_YingYe where LSH=@LSH ");
            // Appending a null string adds nothing, so null or empty strWhere returns every row of
            // the LSH.
            strSql.Append(strWhere);
            strSql.Append(" order by ID");
            SqlParameter[] parameters = {
					new SqlParameter("@LSH", SqlDbType.VarChar,20)};
            parameters[0].Value = lsh;

            // A select always produces Tables[0], so an unknown LSH gives an empty table rather
            // than an error.
            return DbHelperSQL.Query(strSql.ToString(), parameters).Tables[0];
        }
    }
}
