/*
 * Reads the current stock row of one goods code in one store from SCM_NowAcc and copies its ID,
 * codes and three amounts into a model, or returns null when that pair has no row.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using EVBEVO.DBUtility;
using System.Collections.Generic;
namespace EVBEVO.DAL
{
    /// <summary>
    /// 数据访问类:SCM_NowAcc
    /// </summary>
    public class SCM_NowAcc
    {
        public SCM_NowAcc()
        {}
        /// <summary>
        /// 得到门店某物品的当前库存，没有时返回null
        /// </summary>
        public EVBEVO.Model.SCM_NowAcc GetModel(string StoreCode, string GoodsCode)
        {
            StringBuilder strSql = new StringBuilder();
            // top 1 picks a single row if the store and goods pair appears more than once; without
            // an order by, which row that is is up to the server.
            strSql.Append("select  top 1 ID,StoreCode,GoodsCode,CurCnt,CurTotalMoney,CurPrice from SCM_NowAcc ");
            strSql.Append(" where StoreCode=@StoreCode and GoodsCode=@GoodsCode");
            SqlParameter[] parameters = {
					new SqlParameter("@StoreCode", SqlDbType.VarChar,10),
					new SqlParameter("@GoodsCode", SqlDbType.VarChar,10)};
            parameters[0].Value = StoreCode;
            parameters[1].Value = GoodsCode;

            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                DataRow row = ds.Tables[0].Rows[0];
                EVBEVO.Model.SCM_NowAcc model = new EVBEVO.Model.SCM_NowAcc();
                model.ID = long.Parse(row["ID"].ToString());
                model.StoreCode = row["StoreCode"].ToString();
                model.GoodsCode = row["GoodsCode"].ToString();
                // A NULL cell prints as an empty string through DBNull, so this test leaves CurCnt
                // at the model's default instead of letting decimal.Parse throw; ID above is
                // parsed without such a test.
                if (row["CurCnt"].ToString() != "")
                {
                    model.CurCnt = decimal.Parse(row["CurCnt"].ToString());
                }
                if (row["CurTotalMoney"].ToString() != "")
                {
                    model.CurTotalMoney = decimal.Parse(row["CurTotalMoney"].ToString());
                }
                if (row["CurPrice"].ToString() != "")
                {
                    // CurPrice is read as stored, not derived from CurTotalMoney and CurCnt.
                    model.CurPrice = decimal.Parse(row["CurPrice"].ToString());
                }
                return model;
            }
            else
            {
                return null;
            }
        }
    }
}
