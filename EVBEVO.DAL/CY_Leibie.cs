/*
 * Loads CY_Leibie category rows with an optional caller-built filter and copies each into a model,
 * keeping big-code then small-code order.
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
    /// 数据访问类:CY_Leibie
    /// </summary>
    public class CY_Leibie
    {
        public CY_Leibie()
        {}
        /// <summary>
        /// 获得菜品类别实体列表
        /// </summary>
        public List<EVBEVO.Model.CY_Leibie> GetModelList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select BigCode,SmallCode,SmallName FROM CY_Leibie ");
            // strWhere must not be null because Trim is called on it; blank or whitespace text
            // leaves the query unfiltered.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" order by BigCode,SmallCode");
            DataTable dt = DbHelperSQL.Query(strSql.ToString()).Tables[0];

            List<EVBEVO.Model.CY_Leibie> modelList = new List<EVBEVO.Model.CY_Leibie>();
            // No rows give an empty list, never null; NULL cells become empty strings through
            // ToString.
            foreach (DataRow row in dt.Rows)
            {
                EVBEVO.Model.CY_Leibie model = new EVBEVO.Model.CY_Leibie();
                model.BigCode = row["BigCode"].ToString();
                model.SmallCode = row["SmallCode"].ToString();
                model.SmallName = row["SmallName"].ToString();
                modelList.Add(model);
            }
            return modelList;
        }
    }
}
