/*
 * Reads and writes rows of the CY_Product table in SQL Server through the static DbHelperSQL
 * helper, turning rows into EVBEVO.Model.CY_Product objects and back, and returning DataSets or
 * DataTables for list screens. Add, Update and the delete methods bind values through SqlParameter
 * arrays that are filled by index. The three single-row readers run a top-1 query, copy the first
 * row column by column into a new model, and return null when no row matches. Many list queries
 * join CY_Product_Property on the code column, and several append a caller-supplied SQL fragment
 * as-is, so the caller controls that fragment's syntax. No state is shared between calls; each
 * method builds and runs its own command.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using EVBEVO.DBUtility;
using System.Collections.Generic;
using EVBEVO.Common;
namespace EVBEVO.DAL
{
	/// <summary>
	/// 数据访问类:CY_Product
	/// </summary>
	public class CY_Product
	{
		public CY_Product()
		{}
        #region  BasicMethod

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public long Add(EVBEVO.Model.CY_Product model)
        {
            // The batch is the INSERT followed by select @@IDENTITY, so the one scalar that
            // GetSingle returns is the last identity value this session produced, which is
            // normally the new product's ID.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into CY_Product(");
            strSql.Append("LBCode,Code,CodeName,PYM,Num,DiscountFlag,MaxDiscount,TBFlag,CaclType,MarkType,CFPrint1,CFPrint2,CFprint3,CFPrint4,CFZDPrint,ZCPrint,PCPrint,LimiTime,Marker,Pic,Remark,Memo,goodsid,PersonCount,TakeawayFlag,RecommendDishesFlag,AutoSubtract,SubType)");
            strSql.Append(" values (");
            strSql.Append("@LBCode,@Code,@CodeName,@PYM,@Num,@DiscountFlag,@MaxDiscount,@TBFlag,@CaclType,@MarkType,@CFPrint1,@CFPrint2,@CFprint3,@CFPrint4,@CFZDPrint,@ZCPrint,@PCPrint,@LimiTime,@Marker,@Pic,@Remark,@Memo,@goodsid,@PersonCount,@TakeawayFlag,@RecommendDishesFlag,@AutoSubtract,@SubType)");
            strSql.Append(";select @@IDENTITY");
            // Parameters bind to the placeholders by name, so their order here does not have to
            // follow the column list. However, the index-based value assignments below must follow
            // this array's order exactly. Sizes cap the text sent; for example, Code and LBCode
            // are VarChar 10.
            SqlParameter[] parameters = {
					new SqlParameter("@LBCode", SqlDbType.VarChar,10),
					new SqlParameter("@Code", SqlDbType.VarChar,10),
					new SqlParameter("@CodeName", SqlDbType.VarChar,50),
					new SqlParameter("@PYM", SqlDbType.VarChar,20),
					new SqlParameter("@Num", SqlDbType.Decimal,5),
					new SqlParameter("@DiscountFlag", SqlDbType.Int,4),
					new SqlParameter("@MaxDiscount", SqlDbType.Decimal,5),
					new SqlParameter("@TBFlag", SqlDbType.Int,4),
					new SqlParameter("@CaclType", SqlDbType.Int,4),
					new SqlParameter("@MarkType", SqlDbType.VarChar,50),
					new SqlParameter("@CFPrint1", SqlDbType.VarChar,50),
					new SqlParameter("@CFPrint2", SqlDbType.VarChar,50),
					new SqlParameter("@CFprint3", SqlDbType.VarChar,50),
					new SqlParameter("@CFPrint4", SqlDbType.VarChar,50),
					new SqlParameter("@CFZDPrint", SqlDbType.VarChar,50),
					new SqlParameter("@ZCPrint", SqlDbType.VarChar,50),
					new SqlParameter("@PCPrint", SqlDbType.VarChar,50),
					new SqlParameter("@LimiTime", SqlDbType.Int,4),
					new SqlParameter("@Marker", SqlDbType.VarChar,10),
					new SqlParameter("@Pic", SqlDbType.VarChar,50),
					new SqlParameter("@Remark", SqlDbType.VarChar,100),
					new SqlParameter("@Memo", SqlDbType.VarChar,250),
					new SqlParameter("@goodsid", SqlDbType.BigInt,8),
					new SqlParameter("@PersonCount", SqlDbType.Int,4),
                    new SqlParameter("@TakeawayFlag", SqlDbType.Int,4),
                    new SqlParameter("@RecommendDishesFlag", SqlDbType.Int,4),
                    new SqlParameter("@AutoSubtract", SqlDbType.Int,4),
                    new SqlParameter("@SubType", SqlDbType.Int,4)
            };
            // Each index must point at the parameter of the same name declared above. To add a
            // column, add the placeholder, add the SqlParameter and assign its value at the
            // matching index, or values will land in the wrong columns.
            parameters[0].Value = model.LBCode;
            parameters[1].Value = model.Code;
            parameters[2].Value = model.CodeName;
            parameters[3].Value = model.PYM;
            parameters[4].Value = model.Num;
            parameters[5].Value = model.DiscountFlag;
            parameters[6].Value = model.MaxDiscount;
            parameters[7].Value = model.TBFlag;
            parameters[8].Value = model.CaclType;
            parameters[9].Value = model.MarkType;
            parameters[10].Value = model.CFPrint1;
            parameters[11].Value = model.CFPrint2;
            parameters[12].Value = model.CFprint3;
            parameters[13].Value = model.CFPrint4;
            parameters[14].Value = model.CFZDPrint;
            parameters[15].Value = model.ZCPrint;
            parameters[16].Value = model.PCPrint;
            parameters[17].Value = model.LimiTime;
            parameters[18].Value = model.Marker;
            parameters[19].Value = model.Pic;
            parameters[20].Value = model.Remark;
            parameters[21].Value = model.Memo;
            parameters[22].Value = model.goodsid;
            parameters[23].Value = model.PersonCount;
            parameters[24].Value = model.TakeawayFlag;
            parameters[25].Value = model.RecommendDishesFlag;
            parameters[26].Value = model.AutoSubtract;
            parameters[27].Value = model.SubType;

            // @@IDENTITY comes back as a SQL numeric, so Convert.ToInt64 turns it into the long
            // ID. For example, a new row with identity 42 yields 42L.
            object obj = DbHelperSQL.GetSingle(strSql.ToString(), parameters);
            if (obj == null)
            {
                // A null scalar becomes 0, which callers can treat as "no ID produced", since
                // identity values here start above zero.
                return 0;
            }
            else
            {
                return Convert.ToInt64(obj);
            }
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(EVBEVO.Model.CY_Product model)
        {
            // Every listed column is overwritten with the model's current value. A model whose
            // properties were never filled writes their defaults, so callers normally pass a model
            // first read with GetModel and then edited.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update CY_Product set ");
            strSql.Append("LBCode=@LBCode,");
            strSql.Append("Code=@Code,");
            strSql.Append("CodeName=@CodeName,");
            strSql.Append("PYM=@PYM,");
            strSql.Append("Num=@Num,");
            strSql.Append("DiscountFlag=@DiscountFlag,");
            strSql.Append("MaxDiscount=@MaxDiscount,");
            strSql.Append("TBFlag=@TBFlag,");
            strSql.Append("CaclType=@CaclType,");
            strSql.Append("MarkType=@MarkType,");
            strSql.Append("CFPrint1=@CFPrint1,");
            strSql.Append("CFPrint2=@CFPrint2,");
            strSql.Append("CFprint3=@CFprint3,");
            strSql.Append("CFPrint4=@CFPrint4,");
            strSql.Append("CFZDPrint=@CFZDPrint,");
            strSql.Append("ZCPrint=@ZCPrint,");
            strSql.Append("PCPrint=@PCPrint,");
            strSql.Append("LimiTime=@LimiTime,");
            strSql.Append("Marker=@Marker,");
            strSql.Append("Pic=@Pic,");
            strSql.Append("Remark=@Remark,");
            strSql.Append("Memo=@Memo,");
            strSql.Append("goodsid=@goodsid,");
            strSql.Append("PersonCount=@PersonCount,");
            strSql.Append("TakeawayFlag=@TakeawayFlag,");
            strSql.Append("RecommendDishesFlag=@RecommendDishesFlag,");
            strSql.Append("AutoSubtract=@AutoSubtract,");
            strSql.Append("SubType=@SubType");
            
            // The row is located by ID alone, and ID itself is never changed by this statement.
            strSql.Append(" where ID=@ID");
            // @ID sits at position 24 of this array, between PersonCount and TakeawayFlag, even
            // though it appears last in the SQL. Binding by name makes that work, but the index
            // assignments below follow this array order, not the SQL order.
            SqlParameter[] parameters = {
					new SqlParameter("@LBCode", SqlDbType.VarChar,10),
					new SqlParameter("@Code", SqlDbType.VarChar,10),
					new SqlParameter("@CodeName", SqlDbType.VarChar,50),
					new SqlParameter("@PYM", SqlDbType.VarChar,20),
					new SqlParameter("@Num", SqlDbType.Decimal,5),
					new SqlParameter("@DiscountFlag", SqlDbType.Int,4),
					new SqlParameter("@MaxDiscount", SqlDbType.Decimal,5),
					new SqlParameter("@TBFlag", SqlDbType.Int,4),
					new SqlParameter("@CaclType", SqlDbType.Int,4),
					new SqlParameter("@MarkType", SqlDbType.VarChar,50),
					new SqlParameter("@CFPrint1", SqlDbType.VarChar,50),
					new SqlParameter("@CFPrint2", SqlDbType.VarChar,50),
					new SqlParameter("@CFprint3", SqlDbType.VarChar,50),
					new SqlParameter("@CFPrint4", SqlDbType.VarChar,50),
					new SqlParameter("@CFZDPrint", SqlDbType.VarChar,50),
					new SqlParameter("@ZCPrint", SqlDbType.VarChar,50),
					new SqlParameter("@PCPrint", SqlDbType.VarChar,50),
					new SqlParameter("@LimiTime", SqlDbType.Int,4),
					new SqlParameter("@Marker", SqlDbType.VarChar,10),
					new SqlParameter("@Pic", SqlDbType.VarChar,50),
					new SqlParameter("@Remark", SqlDbType.VarChar,100),
					new SqlParameter("@Memo", SqlDbType.VarChar,250),
					new SqlParameter("@goodsid", SqlDbType.BigInt,8),
					new SqlParameter("@PersonCount", SqlDbType.Int,4),
					new SqlParameter("@ID", SqlDbType.BigInt,8),
					new SqlParameter("@TakeawayFlag", SqlDbType.Int,4),
					new SqlParameter("@RecommendDishesFlag", SqlDbType.Int,4),
					new SqlParameter("@AutoSubtract", SqlDbType.Int,4),
                    new SqlParameter("@SubType", SqlDbType.Int,4)};
            parameters[0].Value = model.LBCode;
            parameters[1].Value = model.Code;
            parameters[2].Value = model.CodeName;
            parameters[3].Value = model.PYM;
            parameters[4].Value = model.Num;
            parameters[5].Value = model.DiscountFlag;
            parameters[6].Value = model.MaxDiscount;
            parameters[7].Value = model.TBFlag;
            parameters[8].Value = model.CaclType;
            parameters[9].Value = model.MarkType;
            parameters[10].Value = model.CFPrint1;
            parameters[11].Value = model.CFPrint2;
            parameters[12].Value = model.CFprint3;
            parameters[13].Value = model.CFPrint4;
            parameters[14].Value = model.CFZDPrint;
            parameters[15].Value = model.ZCPrint;
            parameters[16].Value = model.PCPrint;
            parameters[17].Value = model.LimiTime;
            parameters[18].Value = model.Marker;
            parameters[19].Value = model.Pic;
            parameters[20].Value = model.Remark;
            parameters[21].Value = model.Memo;
            parameters[22].Value = model.goodsid;
            parameters[23].Value = model.PersonCount;
            // Index 24 is the @ID parameter, so the model's ID selects the row to update.
            parameters[24].Value = model.ID;
            parameters[25].Value = model.TakeawayFlag;
            parameters[26].Value = model.RecommendDishesFlag;
            parameters[27].Value = model.AutoSubtract;
            parameters[28].Value = model.SubType;

            // The method returns true when at least one row changed. An ID that matches no row
            // returns false rather than throwing.
            int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(long ID)
        {
            
            // The row is removed by its primary key through a BigInt parameter. The result is true
            // only if a row with that ID existed.
            StringBuilder strSql=new StringBuilder();
            strSql.Append("delete from CY_Product");
            strSql.Append(" where ID=@ID");
            SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.BigInt)			};
            parameters[0].Value = ID;

            int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion  BasicMethod
        #region  ExtensionMethod
        /// <summary>
        /// 通过code删除数据
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public bool DeleteByCode(string code)
        {
            // Deletes by product code instead of ID, and removes the matching CY_Product_Property
            // rows in the same command.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from CY_Product");
            // Both DELETE statements share the single @Code parameter and run in one batch. This
            // keeps the product row and its property rows from being removed by separate calls.
            strSql.Append(" where Code=@Code; delete from CY_Product_Property where code=@Code");
            SqlParameter[] parameters = {
					new SqlParameter("@Code", SqlDbType.VarChar,10)	};
            parameters[0].Value = code;

            // The boolean reflects whatever affected-row count ExecuteSql reports for the
            // two-statement batch. It does not tell which of the two tables lost rows.
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string IDlist)
        {
            // IDlist is placed verbatim inside IN ( ), so it must already be a comma-separated
            // list of numeric IDs. For example, "3,7,9" produces "where ID in (3,7,9)". An empty
            // string produces "in ()", which the server rejects.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from CY_Product ");
            strSql.Append(" where ID in (" + IDlist + ")  ");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public EVBEVO.Model.CY_Product GetModel(long ID)
        {
            
            // Loads one product by ID. The query returns at most one row, and the method returns
            // null when nothing matches.
            StringBuilder strSql=new StringBuilder();
            strSql.Append("select  top 1 *  ");
            strSql.Append("  from CY_Product ");
            strSql.Append(" where ID=@ID");
            SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.BigInt)			};
            parameters[0].Value = ID;

            // The model is created before the query runs, but it is returned only when a row is
            // found. Columns that are NULL keep the model's default values.
            EVBEVO.Model.CY_Product model=new EVBEVO.Model.CY_Product();
            DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
            // An empty first table means no product has that ID, and the method returns null
            // further below.
            if(ds.Tables[0].Rows.Count>0)
            {
                DataRow row = ds.Tables[0].Rows[0];
                if (ds.Tables[0].Rows[0]["ID"].ToString() != "")
                {
                    model.ID = long.Parse(ds.Tables[0].Rows[0]["ID"].ToString());
                }
				// The DataRow indexer returns DBNull.Value rather than null for SQL NULL, so the
				// != null tests always pass for existing columns. The != "" test is what skips
				// NULLs, because DBNull.Value.ToString() is the empty string.
				if(row["ID"]!=null && row["ID"].ToString()!="")
				{
					model.ID=long.Parse(row["ID"].ToString());
				}
				// For text columns there is only the null check, so a SQL NULL arrives as ""
				// rather than null in the model.
				if(row["LBCode"]!=null)
				{
					model.LBCode=row["LBCode"].ToString();
				}
				if(row["Code"]!=null)
				{
					model.Code=row["Code"].ToString();
				}
				if(row["CodeName"]!=null)
				{
					model.CodeName=row["CodeName"].ToString();
				}
				if(row["PYM"]!=null)
				{
					model.PYM=row["PYM"].ToString();
				}
				// Numeric columns are converted through their text form, using the current
				// culture. For example, a Num of 2.50 becomes "2.50" and parses back to 2.50m.
				// NULL is skipped, leaving the property at its default.
				if(row["Num"]!=null && row["Num"].ToString()!="")
				{
					model.Num=decimal.Parse(row["Num"].ToString());
				}
				if(row["DiscountFlag"]!=null && row["DiscountFlag"].ToString()!="")
				{
					model.DiscountFlag=int.Parse(row["DiscountFlag"].ToString());
				}
				if(row["MaxDiscount"]!=null && row["MaxDiscount"].ToString()!="")
				{
					model.MaxDiscount=decimal.Parse(row["MaxDiscount"].ToString());
				}
				if(row["TBFlag"]!=null && row["TBFlag"].ToString()!="")
				{
					model.TBFlag=int.Parse(row["TBFlag"].ToString());
				}
				if(row["CaclType"]!=null && row["CaclType"].ToString()!="")
				{
					model.CaclType=int.Parse(row["CaclType"].ToString());
				}
				if(row["MarkType"]!=null)
				{
					model.MarkType=row["MarkType"].ToString();
				}
				if(row["CFPrint1"]!=null)
				{
					model.CFPrint1=row["CFPrint1"].ToString();
				}
				if(row["CFPrint2"]!=null)
				{
					model.CFPrint2=row["CFPrint2"].ToString();
				}
				if(row["CFprint3"]!=null)
				{
					model.CFprint3=row["CFprint3"].ToString();
				}
				if(row["CFPrint4"]!=null)
				{
					model.CFPrint4=row["CFPrint4"].ToString();
				}
				if(row["CFZDPrint"]!=null)
				{
					model.CFZDPrint=row["CFZDPrint"].ToString();
				}
				if(row["ZCPrint"]!=null)
				{
					model.ZCPrint=row["ZCPrint"].ToString();
				}
				if(row["PCPrint"]!=null)
				{
					model.PCPrint=row["PCPrint"].ToString();
				}
				if(row["LimiTime"]!=null && row["LimiTime"].ToString()!="")
				{
					model.LimiTime=int.Parse(row["LimiTime"].ToString());
				}
				if(row["Marker"]!=null)
				{
					model.Marker=row["Marker"].ToString();
				}
				if(row["Pic"]!=null)
				{
					model.Pic=row["Pic"].ToString();
				}
				if(row["Remark"]!=null)
				{
					model.Remark=row["Remark"].ToString();
				}
				if(row["Memo"]!=null)
				{
					model.Memo=row["Memo"].ToString();
				}
				// goodsid is a BigInt column, so it is parsed as long, matching the BigInt
				// parameter used by Add and Update.
				if(row["goodsid"]!=null && row["goodsid"].ToString()!="")
				{
					model.goodsid=long.Parse(row["goodsid"].ToString());
				}
				if(row["PersonCount"]!=null && row["PersonCount"].ToString()!="")
				{
					model.PersonCount=int.Parse(row["PersonCount"].ToString());
				}
                if (row["TakeawayFlag"] != null && row["TakeawayFlag"].ToString() != "")
                {
                    model.TakeawayFlag = int.Parse(row["TakeawayFlag"].ToString());
                }
                if (row["RecommendDishesFlag"] != null && row["RecommendDishesFlag"].ToString() != "")
                {
                    model.RecommendDishesFlag = int.Parse(row["RecommendDishesFlag"].ToString());
                }
                if (row["AutoSubtract"] != null && row["AutoSubtract"].ToString() != "")
                {
                    model.AutoSubtract = int.Parse(row["AutoSubtract"].ToString());
                }
                if (row["SubType"] != null && row["SubType"].ToString() != "")
                {
                    model.SubType = int.Parse(row["SubType"].ToString());
                }
                return model;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public EVBEVO.Model.CY_Product GetModel(string code)
        {

            // Same column-to-property mapping as the ID overload, but the lookup is by code. With
            // no ORDER BY, if several rows share a code, the server chooses which one comes back.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  top 1 *  ");
            strSql.Append("  from CY_Product ");
            strSql.Append(" where code=@code");
            SqlParameter[] parameters = {
					new SqlParameter("@code", SqlDbType.VarChar,10)			};
            parameters[0].Value = code;

            EVBEVO.Model.CY_Product model = new EVBEVO.Model.CY_Product();
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The field copying below mirrors the ID overload step for step. A column added
                // there must be added here and in GetModelByCode too.
                DataRow row = ds.Tables[0].Rows[0];
                if (ds.Tables[0].Rows[0]["ID"].ToString() != "")
                {
                    model.ID = long.Parse(ds.Tables[0].Rows[0]["ID"].ToString());
                }
                if (row["ID"] != null && row["ID"].ToString() != "")
                {
                    model.ID = long.Parse(row["ID"].ToString());
                }
                if (row["LBCode"] != null)
                {
                    model.LBCode = row["LBCode"].ToString();
                }
                if (row["Code"] != null)
                {
                    model.Code = row["Code"].ToString();
                }
                if (row["CodeName"] != null)
                {
                    model.CodeName = row["CodeName"].ToString();
                }
                if (row["PYM"] != null)
                {
                    model.PYM = row["PYM"].ToString();
                }
                if (row["Num"] != null && row["Num"].ToString() != "")
                {
                    model.Num = decimal.Parse(row["Num"].ToString());
                }
                if (row["DiscountFlag"] != null && row["DiscountFlag"].ToString() != "")
                {
                    model.DiscountFlag = int.Parse(row["DiscountFlag"].ToString());
                }
                if (row["MaxDiscount"] != null && row["MaxDiscount"].ToString() != "")
                {
                    model.MaxDiscount = decimal.Parse(row["MaxDiscount"].ToString());
                }
                if (row["TBFlag"] != null && row["TBFlag"].ToString() != "")
                {
                    model.TBFlag = int.Parse(row["TBFlag"].ToString());
                }
                if (row["CaclType"] != null && row["CaclType"].ToString() != "")
                {
                    model.CaclType = int.Parse(row["CaclType"].ToString());
                }
                if (row["MarkType"] != null)
                {
                    model.MarkType = row["MarkType"].ToString();
                }
                if (row["CFPrint1"] != null)
                {
                    model.CFPrint1 = row["CFPrint1"].ToString();
                }
                if (row["CFPrint2"] != null)
                {
                    model.CFPrint2 = row["CFPrint2"].ToString();
                }
                if (row["CFprint3"] != null)
                {
                    model.CFprint3 = row["CFprint3"].ToString();
                }
                if (row["CFPrint4"] != null)
                {
                    model.CFPrint4 = row["CFPrint4"].ToString();
                }
                if (row["CFZDPrint"] != null)
                {
                    model.CFZDPrint = row["CFZDPrint"].ToString();
                }
                if (row["ZCPrint"] != null)
                {
                    model.ZCPrint = row["ZCPrint"].ToString();
                }
                if (row["PCPrint"] != null)
                {
                    model.PCPrint = row["PCPrint"].ToString();
                }
                if (row["LimiTime"] != null && row["LimiTime"].ToString() != "")
                {
                    model.LimiTime = int.Parse(row["LimiTime"].ToString());
                }
                if (row["Marker"] != null)
                {
                    model.Marker = row["Marker"].ToString();
                }
                if (row["Pic"] != null)
                {
                    model.Pic = row["Pic"].ToString();
                }
                if (row["Remark"] != null)
                {
                    model.Remark = row["Remark"].ToString();
                }
                if (row["Memo"] != null)
                {
                    model.Memo = row["Memo"].ToString();
                }
                if (row["goodsid"] != null && row["goodsid"].ToString() != "")
                {
                    model.goodsid = long.Parse(row["goodsid"].ToString());
                }
                if (row["PersonCount"] != null && row["PersonCount"].ToString() != "")
                {
                    model.PersonCount = int.Parse(row["PersonCount"].ToString());
                }
                if (row["TakeawayFlag"] != null && row["TakeawayFlag"].ToString() != "")
                {
                    model.TakeawayFlag = int.Parse(row["TakeawayFlag"].ToString());
                }
                if (row["RecommendDishesFlag"] != null && row["RecommendDishesFlag"].ToString() != "")
                {
                    model.RecommendDishesFlag = int.Parse(row["RecommendDishesFlag"].ToString());
                }
                if (row["AutoSubtract"] != null && row["AutoSubtract"].ToString() != "")
                {
                    model.AutoSubtract = int.Parse(row["AutoSubtract"].ToString());
                }
                if (row["SubType"] != null && row["SubType"].ToString() != "")
                {
                    model.SubType = int.Parse(row["SubType"].ToString());
                }
                return model;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public EVBEVO.Model.CY_Product GetModelByCode(string code)
        {

            // Identical to GetModel(string) except that the parameter is named @Code. It has the
            // same null-on-miss result and the same mapping rules.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  top 1 *  ");
            strSql.Append("  from CY_Product ");
            strSql.Append(" where Code=@Code");
            SqlParameter[] parameters = {
					new SqlParameter("@Code", SqlDbType.VarChar,10)			};
            parameters[0].Value = code;

            EVBEVO.Model.CY_Product model = new EVBEVO.Model.CY_Product();
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                DataRow row = ds.Tables[0].Rows[0];
                if (ds.Tables[0].Rows[0]["ID"].ToString() != "")
                {
                    model.ID = long.Parse(ds.Tables[0].Rows[0]["ID"].ToString());
                }
                if (row["ID"] != null && row["ID"].ToString() != "")
                {
                    model.ID = long.Parse(row["ID"].ToString());
                }
                if (row["LBCode"] != null)
                {
                    model.LBCode = row["LBCode"].ToString();
                }
                if (row["Code"] != null)
                {
                    model.Code = row["Code"].ToString();
                }
                if (row["CodeName"] != null)
                {
                    model.CodeName = row["CodeName"].ToString();
                }
                if (row["PYM"] != null)
                {
                    model.PYM = row["PYM"].ToString();
                }
                if (row["Num"] != null && row["Num"].ToString() != "")
                {
                    model.Num = decimal.Parse(row["Num"].ToString());
                }
                if (row["DiscountFlag"] != null && row["DiscountFlag"].ToString() != "")
                {
                    model.DiscountFlag = int.Parse(row["DiscountFlag"].ToString());
                }
                if (row["MaxDiscount"] != null && row["MaxDiscount"].ToString() != "")
                {
                    model.MaxDiscount = decimal.Parse(row["MaxDiscount"].ToString());
                }
                if (row["TBFlag"] != null && row["TBFlag"].ToString() != "")
                {
                    model.TBFlag = int.Parse(row["TBFlag"].ToString());
                }
                if (row["CaclType"] != null && row["CaclType"].ToString() != "")
                {
                    model.CaclType = int.Parse(row["CaclType"].ToString());
                }
                if (row["MarkType"] != null)
                {
                    model.MarkType = row["MarkType"].ToString();
                }
                if (row["CFPrint1"] != null)
                {
                    model.CFPrint1 = row["CFPrint1"].ToString();
                }
                if (row["CFPrint2"] != null)
                {
                    model.CFPrint2 = row["CFPrint2"].ToString();
                }
                if (row["CFprint3"] != null)
                {
                    model.CFprint3 = row["CFprint3"].ToString();
                }
                if (row["CFPrint4"] != null)
                {
                    model.CFPrint4 = row["CFPrint4"].ToString();
                }
                if (row["CFZDPrint"] != null)
                {
                    model.CFZDPrint = row["CFZDPrint"].ToString();
                }
                if (row["ZCPrint"] != null)
                {
                    model.ZCPrint = row["ZCPrint"].ToString();
                }
                if (row["PCPrint"] != null)
                {
                    model.PCPrint = row["PCPrint"].ToString();
                }
                if (row["LimiTime"] != null && row["LimiTime"].ToString() != "")
                {
                    model.LimiTime = int.Parse(row["LimiTime"].ToString());
                }
                if (row["Marker"] != null)
                {
                    model.Marker = row["Marker"].ToString();
                }
                if (row["Pic"] != null)
                {
                    model.Pic = row["Pic"].ToString();
                }
                if (row["Remark"] != null)
                {
                    model.Remark = row["Remark"].ToString();
                }
                if (row["Memo"] != null)
                {
                    model.Memo = row["Memo"].ToString();
                }
                if (row["goodsid"] != null && row["goodsid"].ToString() != "")
                {
                    model.goodsid = long.Parse(row["goodsid"].ToString());
                }
                if (row["PersonCount"] != null && row["PersonCount"].ToString() != "")
                {
                    model.PersonCount = int.Parse(row["PersonCount"].ToString());
                }
                if (row["TakeawayFlag"] != null && row["TakeawayFlag"].ToString() != "")
                {
                    model.TakeawayFlag = int.Parse(row["TakeawayFlag"].ToString());
                }
                if (row["RecommendDishesFlag"] != null && row["RecommendDishesFlag"].ToString() != "")
                {
                    model.RecommendDishesFlag = int.Parse(row["RecommendDishesFlag"].ToString());
                }
                if (row["AutoSubtract"] != null && row["AutoSubtract"].ToString() != "")
                {
                    model.AutoSubtract = int.Parse(row["AutoSubtract"].ToString());
                }
                if (row["SubType"] != null && row["SubType"].ToString() != "")
                {
                    model.SubType = int.Parse(row["SubType"].ToString());
                }
                return model;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            // The comma join with the WHERE condition acts as an inner join. Products without a
            // CY_Product_Property row are left out, and a product with several property rows
            // appears once per row. The property row's ID is exposed as SID so it does not clash
            // with the product ID.
            StringBuilder strSql=new StringBuilder();
            strSql.Append("select CY_Product.*, b.Norms,b.Units,b.Price,b.HYPrice,b.ShiFouShiJia,b.ShiJiaMoney,b.ID as SID,b.JiaGongTiCheng,b.FuWuTiCheng,b.ChengBenJia,TakeawayFlag,RecommendDishesFlag,SubType");
            strSql.Append(" FROM CY_Product,CY_Product_Property b Where CY_Product.code=b.code ");
            // strWhere must not be null, because Trim is called on it. It is appended after " And
            // ", so it must be a bare condition without its own leading AND, such as
            // "CY_Product.LBCode='01'".
            if(strWhere.Trim()!="")
            {
                strSql.Append(" And "+strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top,string strWhere,string filedOrder,string filedList)
        {
            // Builds the statement piece by piece. For example, Top=5, filedList="",
            // strWhere="LBCode='01'" and filedOrder="Code" give roughly "select top 5 * FROM
            // CY_Product where LBCode='01' order by Code".
            StringBuilder strSql=new StringBuilder();
            strSql.Append("select ");
            // A Top of zero or less omits TOP, so every matching row is returned.
            if(Top>0)
            {
                strSql.Append(" top "+Top.ToString());
            }
            // Only an exact empty string selects all columns. Otherwise filedList is inserted as
            // the column list.
            if(filedList=="")
            {
                strSql.Append(" * ");
            }
            else
            {
                strSql.Append(" "+filedList+" ");
            }
            strSql.Append(" FROM CY_Product ");
            if(strWhere.Trim()!="")
            {
                strSql.Append(" where "+strWhere);
            }
            // An empty filedOrder leaves the result unordered.
            if(filedOrder!="")
            {
                strSql.Append(" order by "+filedOrder);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 获取记录总数
        /// </summary>
        public int GetRecordCount(string strWhere)
        {
            // count(1) over CY_Product, optionally filtered by a bare condition in strWhere.
            // strWhere must be non-null, as in GetList.
            StringBuilder strSql=new StringBuilder();
            strSql.Append("select count(1) FROM CY_Product ");
            if(strWhere.Trim()!="")
            {
                strSql.Append(" where "+strWhere);
            }
            // A null scalar maps to 0. Otherwise the count is converted to int.
            object obj = DbHelperSQL.GetSingle(strSql.ToString());
            if (obj == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(obj);
            }
        }

        /// <summary>
        /// 获得菜类列表
        /// </summary>
        public DataSet GetProductByLieBie(string liebieId)
        {
            // Besides real columns, the select adds literal columns, namely 1.0, two fixed status
            // strings, an empty string and 0 as ID. Every row therefore arrives with the same
            // starting values for those fields.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select p.Code 编码,p.CodeName 名称,Norms 规格,Units 单位,pp.Price 正常价,HYprice 会员价,1.0 as 数量,'未下单' as  状态,  '' as 进度,'' as 口味,0 as ID,PYM ,MaxDiscount,LBCode");
            // With RIGHT OUTER JOIN, every property row is kept, even when no product shares its
            // code. In that case the product columns come back NULL.
            strSql.Append(" FROM CY_Product p RIGHT OUTER JOIN CY_Product_Property pp on p.code=pp.Code ");
            List<SqlParameter> parameters = new List<SqlParameter>();
            // A blank liebieId returns all rows. A null one throws at ToString. Filtering on
            // LBCode in WHERE drops property rows that have no matching product, because their
            // LBCode is NULL.
            if (liebieId.ToString().Trim() != "")
            {
                strSql.Append(" where 1=1 and LBCode=@LBCode");
                parameters.Add(new SqlParameter("@LBCode", SqlDbType.VarChar) { Value = liebieId });
            }

            return DbHelperSQL.Query(strSql.ToString(), parameters.ToArray());
        }
        /// <summary>
        /// 获得菜类列表Grid
        /// </summary>
        public DataSet GetProductListByLieBie(string liebieId)
        {
            // Returns products only, with no join. Columns carry display aliases, and flag columns
            // are turned into text labels.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT ID,LBCode 类别号,Code 编码,CodeName 名称,PYM 拼音码,");
            // The CASE maps a flag of 1 to one label and every other value, including NULL, to the
            // other label. The same pattern is used for DiscountFlag.
            strSql.Append("(Case(TBFlag) when '1' then '是' else '否' end ) as 套餐标记,");
            strSql.Append("(Case(DiscountFlag) when '1' then '是' else '否' end ) as 折扣标记,MaxDiscount 最大折扣,");
            // CaclType 1 gets the time-based label and every other value gets the quantity-based
            // one.
            strSql.Append("(Case(CaclType) when '1' then '按时间' else '按数量' end ) as 计费方式,");
            strSql.Append("MarkType 制作方法,Remark 备注,Memo 详细说明");
            strSql.Append("  FROM CY_Product");
            List<SqlParameter> parameters = new List<SqlParameter>();
            if (liebieId.ToString().Trim() != "")
            {
                strSql.Append(" where 1=1 and LBCode=@LBCode");
                parameters.Add(new SqlParameter("@LBCode", SqlDbType.VarChar) { Value = liebieId });
            }

            return DbHelperSQL.Query(strSql.ToString(), parameters.ToArray());
        }

        /// <summary>
        /// 通过条件查询菜类列表
        /// </summary>
        public DataSet GetProductByStrWhere(string strWhere)
        {
            // Searches products by one keyword across code, name, LBCode and PYM. It uses the same
            // literal starter columns and right join as GetProductByLieBie.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select p.Code 编码,p.CodeName 名称,Norms 规格,Units 单位,pp.Price 正常价,HYprice 会员价,1.0 as 数量,'未下单' as  状态,  '' as 进度,'' as 口味,0 as ID,PYM,MaxDiscount,LBCode");
            strSql.Append(" FROM CY_Product p RIGHT OUTER JOIN  CY_Product_Property pp on  p.code=pp.Code ");
            List<SqlParameter> parameters = new List<SqlParameter>();
            if (strWhere.ToString().Trim() != "")
            {
                // AND binds tighter than OR, so this reads as (1=1 and Code match) or Name match
                // or LBCode match or PYM match. Because 1=1 is always true, a row qualifies when
                // any one of the four fields contains the key.
                strSql.Append(" where 1=1 and p.Code like '%' + @key + '%' ");
                strSql.Append(" or p.CodeName like '%' + @key + '%' ");
                strSql.Append(" or p.LBCode like '%' + @key + '%' ");
                // Both sides of the PYM test are uppercased, so case never affects that match. For
                // example, key "gb" becomes "GB" and matches a PYM of "gbjd".
                strSql.Append(" or upper(p.PYM) like '%' + @keyUpper + '%' ");
                parameters.Add(new SqlParameter("@key", SqlDbType.VarChar) { Value = strWhere });
                parameters.Add(new SqlParameter("@keyUpper", SqlDbType.VarChar) { Value = strWhere.ToUpper() });
            }
            // The ordering is applied whether or not a keyword was given. A blank keyword lists
            // every row in this order.
            strSql.Append(" order by p.Code,p.CodeName,pp.Price,p.LBCode ");
            return DbHelperSQL.Query(strSql.ToString(), parameters.ToArray());
        }

        /// <summary>
        /// Returns ID, LBCode, code and name for products, optionally limited to one LBCode.
        /// </summary>
        public DataSet GetDish(string smallCode)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append(" select ID,LBCode ,Code 编码,CodeName 名称 ");
            sql.Append(" from CY_Product  ");
            // where 1=1 lets the optional condition start with "and" whether or not it is added.
            sql.Append(" where 1=1 ");
            List<SqlParameter> parameters = new List<SqlParameter>();
            // A null or empty smallCode skips the filter and returns every product.
            if (!string.IsNullOrEmpty(smallCode))
            {
                sql.Append(" and LBCode=@LBCode ");
                parameters.Add(new SqlParameter("@LBCode", SqlDbType.VarChar) { Value = smallCode });
            }

            return DbHelperSQL.Query(sql.ToString(), parameters.ToArray());
        }
        /// <summary>
        /// 获取套餐列表
        /// </summary>
        /// <returns></returns>
        public DataTable GetTCList()
        {
            // Returns packages, meaning products with TBFlag = 1, together with their property
            // row's ID and prices. The result is the first table, or null if the query returned
            // none.
            StringBuilder sql = new StringBuilder();
            sql.Append(" select p.ID,pp.ID ppId,p.Code '套餐编码',p.CodeName '套餐名称' ");
            sql.Append(" ,p.PersonCount '标准人数',pp.Price '套餐价格',pp.HYPrice '会员价格',p.Remark '备注'");
            // The WHERE keeps only TBFlag = 1 products. The LEFT JOIN still keeps such a product
            // when it has no property row, with null price columns.
            sql.Append("  from CY_Product p left join CY_Product_Property pp on p.Code=pp.Code and p.TBFlag=1  WHERE     (p.TBFlag = 1) ");

            DataSet ds = DbHelperSQL.Query(sql.ToString());
            if (ds != null && ds.Tables.Count > 0)
            {
                return ds.Tables[0];
            }
            return null;
        }

        /// <summary>
        /// 根据查询条件获取菜品列表"WHERE p.Price like '%@设定值%'"
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public DataTable GetProductListByWhere(string strWhere)
        {
            // Lists non-package products (TBFlag = 0) with unit and prices from the property row,
            // narrowed by a caller fragment.
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT pp.ID,p.Code '编码',p.CodeName '名称',pp.Units '单位',pp.Price '正常价格',");
            sql.Append("  pp.HYPrice '会员价格',P.LBCode FROM CY_Product p left join CY_Product_Property pp on p.Code=pp.Code  ");
            sql.Append(" where p.TBFlag=0 ");

            // strWhere is appended directly after "where p.TBFlag=0 " with nothing in between. It
            // must therefore begin with its own connector, for example " and p.LBCode='01'". A
            // null strWhere throws.
            if (strWhere.ToString().Trim() != "")
            {
                sql.Append(strWhere);
            }
            else
            {
                // An empty filter adds the always-false 1=2. The result is an empty table that
                // still has the column schema, rather than every product.
                sql.Append(" and 1=2 ");
            }

            DataSet ds = DbHelperSQL.Query(sql.ToString());
            if (ds != null && ds.Tables.Count > 0)
            {
                return ds.Tables[0];
            }
            return null;
        }
        /// <summary>
        /// 根据大类获取最大的菜品编号
        /// </summary>
        /// <param name="lbcode">大类编码</param>
        /// <returns></returns>
        public string getMaxCode(string lbcode)
        {
            // Computes the next product code for an LBCode from the highest existing Code under
            // that LBCode.
            StringBuilder sql = new StringBuilder();
            sql.Append(" select MAX(Code) from CY_Product where LBcode=@LBCode");
            SqlParameter[] parameters = {
					new SqlParameter("@LBCode", SqlDbType.VarChar)			};
            // A null lbcode is sent as DBNull. No row then matches, so MAX yields no value and the
            // fallback branch runs.
            parameters[0].Value = (object)lbcode ?? DBNull.Value;

            // Convert.ToString turns both null and DBNull into "", so "no codes yet" is detected
            // as an empty string.
            string lbdm = Convert.ToString(DbHelperSQL.GetSingle(sql.ToString(), parameters));
            if (!string.IsNullOrEmpty(lbdm))
            {
                // The existing maximum must be numeric text. For example, "12007" becomes 12008,
                // which is passed with 5 to InputControlHelper.GetCodeByEndCode to form the
                // returned code.
                return InputControlHelper.GetCodeByEndCode(Convert.ToInt32(lbdm) + 1, 5);
            }
            else
            {

                // When no code exists yet, characters 3 and 4 of lbcode are followed by "001". For
                // example, "AB12" gives "12001". lbcode must be at least four characters long and
                // non-null, or Substring throws.
                return lbcode.Substring(2, 2) + "001";
            }
        }


        /// <summary>
        /// 入门菜品搜索
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public DataTable GetProductByInput(string strWhere)
        {
            // Starts from the shared product query, which already ends in a WHERE clause, and
            // optionally adds a keyword search.
            StringBuilder sql = new StringBuilder();
            sql.Append(getProductSql());
            List<SqlParameter> parameters = new List<SqlParameter>();
            if (strWhere.ToString().Trim() != "")
            {
                // The parentheses group the three OR tests. Without them, "TBFlag=0 and Remark=...
                // and Code match or Name match" would return name or PYM matches that ignore the
                // base filter. Unlike GetProductByStrWhere, PYM is compared without uppercasing.
                sql.Append(" and (p.Code like '%' + @key + '%' ");
                sql.Append(" or p.CodeName like '%' + @key + '%' ");
                sql.Append(" or p.PYM like '%' + @key + '%' )");
                parameters.Add(new SqlParameter("@key", SqlDbType.VarChar) { Value = strWhere });
            }

            DataSet ds = DbHelperSQL.Query(sql.ToString(), parameters.ToArray());
            if (ds != null && ds.Tables.Count > 0)
            {
                return ds.Tables[0];
            }
            return null;
        }

        /// <summary>
        /// Uses the shared product query, optionally restricted to one LBCode. Returns the first
        /// table, or null.
        /// </summary>
        public DataTable GetProductBySmallCode(string smallCode)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append(getProductSql());

            List<SqlParameter> parameters = new List<SqlParameter>();
            // A blank smallCode returns every product allowed by the base filter. A null smallCode
            // throws at ToString.
            if (smallCode.ToString().Trim() != "")
            {
                sql.Append(" and p.LBCode=@LBCode ");
                parameters.Add(new SqlParameter("@LBCode", SqlDbType.VarChar) { Value = smallCode });
            }
            DataSet ds = DbHelperSQL.Query(sql.ToString(), parameters.ToArray());
            if (ds != null && ds.Tables.Count > 0)
            {
                return ds.Tables[0];
            }
            return null;
        }

        /// <summary>
        /// 获取菜品sql
        /// </summary>
        /// <returns></returns>
        private string getProductSql()
        {
            StringBuilder sql = new StringBuilder();
            // When ShiFouShiJia is 1, both the normal-price and member-price columns take
            // ShiJiaMoney. For any other value they take Price and HyPrice. For example,
            // ShiFouShiJia 1 with ShiJiaMoney 30 shows 30 in both columns.
            sql.Append("SELECT pp.ID,p.LBCode,p.DiscountFlag,p.Code '编码',p.CodeName '名称',pp.Units '单位',case pp.ShiFouShiJia when 1 then pp.ShiJiaMoney   else pp.Price end  as '正常价格',");
            sql.Append("  case pp.ShiFouShiJia when 1 then pp.ShiJiaMoney   else pp.HyPrice end  as '会员价格',p.PYM '助记码' FROM CY_Product p left join CY_Product_Property pp on p.Code=pp.Code  ");
            // The query always ends with this WHERE, so callers append further conditions
            // beginning with "and". Only non-package products (TBFlag = 0) whose Remark equals the
            // fixed text are included.
            sql.Append(" where p.TBFlag=0  And Remark='正常'");

            return sql.ToString();
        }

        /// <summary>
        /// 规格列表
        /// </summary>
        public DataTable GetNormsList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // AppendFormat is called with no arguments. The text is still parsed as a format
            // string, so adding a literal brace here would raise a FormatException. The right join
            // keeps property rows that have no matching product.
            strSql.AppendFormat("select p.Code 编码,p.CodeName 名称,Norms 规格,Units 单位,pp.Price 正常价,HYprice 会员价,1.0 as 数量,'未下单' as  状态,  '' as 进度,'' as 口味,0 as ID,PYM ,MaxDiscount,LBCode,goodsattid 网络ID FROM CY_Product p RIGHT OUTER JOIN CY_Product_Property pp on p.code=pp.Code");
            if (strWhere.Trim() != "")
            {
                // strWhere follows "where 1=1 " directly, so it must start with "and". A null
                // strWhere throws at Trim.
                strSql.Append(" where 1=1 " + strWhere);
            }
            // Returns the first table of the result directly, with no null check.
            return DbHelperSQL.Query(strSql.ToString()).Tables[0];
        }

        /// <summary>
        /// 设置菜品是否打折标识
        /// </summary>
        /// <param name="id">菜品ID</param>
        /// <param name="bz">是否可打折,1是，0不是</param>
        public void SetISDis(long id, int bz)
        {
            // Sets only DiscountFlag for one product ID, leaving every other column unchanged.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update CY_Product set DiscountFlag=@bz where id=@id");
            SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.BigInt),
					new SqlParameter("@bz", SqlDbType.Int)};
            parameters[0].Value = id;
            parameters[1].Value = bz;

            // The affected-row count is ignored. An ID that matches no product is silently a
            // no-op.
            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }
        #endregion  ExtensionMethod
    }
}
