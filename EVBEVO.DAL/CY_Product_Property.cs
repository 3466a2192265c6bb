/*
 * Reads three decimal amounts of one CY_Product_Property row by its BigInt ID and copies them into
 * a model, or returns null when the ID has no row.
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
    /// 数据访问类:CY_Product_Property
    /// </summary>
    public class CY_Product_Property
    {
        public CY_Product_Property()
        {}
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public EVBEVO.Model.CY_Product_Property GetModel(long ID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  top 1 FuWuTiCheng,ChengBenJia,JiaGongTiCheng  ");
            strSql.Append("  from CY_Product_Property ");
            strSql.Append(" where ID=@ID");
            SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.BigInt)			};
            parameters[0].Value = ID;

            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                DataRow row = ds.Tables[0].Rows[0];
                EVBEVO.Model.CY_Product_Property model = new EVBEVO.Model.CY_Product_Property();
                // A NULL cell comes back as DBNull, whose text is empty, so the model keeps its
                // default for that amount.
                if (row["FuWuTiCheng"] != null && row["FuWuTiCheng"].ToString() != "")
                {
                    // decimal.Parse reads the text in the current culture, the same culture
                    // ToString wrote it in, so a stored 12.50 round-trips.
                    model.FuWuTiCheng = decimal.Parse(row["FuWuTiCheng"].ToString());
                }
                if (row["ChengBenJia"] != null && row["ChengBenJia"].ToString() != "")
                {
                    model.ChengBenJia = decimal.Parse(row["ChengBenJia"].ToString());
                }
                if (row["JiaGongTiCheng"] != null && row["JiaGongTiCheng"].ToString() != "")
                {
                    model.JiaGongTiCheng = decimal.Parse(row["JiaGongTiCheng"].ToString());
                }
                // Only these three amounts are filled; every other model member keeps its default.
                return model;
            }
            else
            {
                return null;
            }
        }
    }
}
