/*
 * Turns a table's pending dish selections into order lines (CY_YingYe) for one bill. The lines
 * come either from grid DataTable rows or from a dictionary of OrderItem values. Both builders
 * copy the bill number, hall and table from the CY_LiuShui record. They fill each line's
 * commissions and cost price from a product property lookup by ID, and its maker from a product
 * lookup by code. They return the line list and hand back the sum of PriceTotal through xfmoney.
 * The remaining members pass wait-status and remark updates to the shared yBll object, bind a grid
 * to that object's order-line query, and copy a table row into a TaiModle.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using EVBEVO.DBUtility;
using EVBEVO.Model;
using EVBEVO.PublicControl;

namespace TouchCY.FrontPos
{
    public class PublicOperation
    {
        /// <summary>
        /// Shared by setOrderStatus, setRemark and gridBind; the two builders create their own
        /// product objects per call instead.
        /// </summary>
        EVBEVO.BLL.CY_YingYe yBll = new EVBEVO.BLL.CY_YingYe();

        /// <summary>
        /// Builds one order line per table row and sums the line totals into xfmoney. A row that
        /// throws anywhere fails the whole call, so no dish is silently left out of the order.
        /// Example: Price 12.5 and Cnt 2 give PriceTotal 25.
        /// </summary>
        public List<EVBEVO.Model.CY_YingYe> getModelByDt(DataTable dt, CY_LiuShui _lsModel, int k,out decimal xfmoney)
        {
            List<EVBEVO.Model.CY_YingYe> yyList = new List<EVBEVO.Model.CY_YingYe>();
            EVBEVO.BLL.CY_Product proBll = new EVBEVO.BLL.CY_Product();
            // xfmoney starts at zero, so an empty table returns an empty list and a total of 0.
            xfmoney = 0;
            foreach (DataRow dr in dt.Rows)
            {
                try
                {
                    EVBEVO.Model.CY_YingYe yModel = new EVBEVO.Model.CY_YingYe();
                    yModel.LSH = _lsModel.LSH;
                    yModel.TingBH = _lsModel.TingBH;
                    yModel.TaiBH = _lsModel.TaiBH;
                    // A row with no AddPerson is credited to the logged-in employee and gets no
                    // AddDept; a row that has one keeps both its own person and department.
                    if (string.IsNullOrEmpty(dr["AddPerson"].ToString()))
                    {
                        yModel.AddPerson = AdminInfo.adminInfo.EmpName;
                    }
                    else
                    {
                        yModel.AddPerson = Convert.ToString(dr["AddPerson"]);
                        yModel.AddDept = dr["AddDept"].ToString();
                    }
                    
                    yModel.StartTime = DateTime.Now;
                    yModel.Code = Convert.ToString(dr["Code"]);
                    yModel.CodeName = Convert.ToString(dr["CodeName"]);
                    yModel.Norms = Convert.ToString(dr["Norms"]);
                    yModel.Units = Convert.ToString(dr["Units"]);
                    // Price and HYPrice are optional; when one is empty, neither it nor its total
                    // is assigned here, and an unassigned PriceTotal is skipped in the sum below.
                    if (!String.IsNullOrEmpty(Convert.ToString(dr["Price"])))
                    {
                        yModel.Price=Convert.ToDecimal(dr["Price"]);
                        // Cnt is read here before it is assigned below. A row with a price and an
                        // empty Cnt throws.
                        yModel.PriceTotal=Convert.ToDecimal(dr["Price"])*Convert.ToDecimal(dr["Cnt"]);
                    }
                    if (!String.IsNullOrEmpty(Convert.ToString(dr["HYPrice"])))
                    {
                        yModel.HYPrice = Convert.ToDecimal(dr["HYPrice"]);
                        yModel.HYPriceTotal = Convert.ToDecimal(dr["HYPrice"])*Convert.ToDecimal(dr["Cnt"]);
                    }
                    yModel.Cnt = Convert.ToDecimal(dr["Cnt"]);
                    // An empty DiscountFlag defaults to 1 here, while getModelByList defaults it
                    // to 0.
                    if (!String.IsNullOrEmpty(Convert.ToString(dr["DiscountFlag"])))
                    {
                        yModel.DiscountFlag =Convert.ToInt32(dr["DiscountFlag"]);
                    }
                    else
                    {
                        yModel.DiscountFlag = 1;
                    }
                    yModel.TopLiCnt = 0;
                    yModel.TopLiMoney = 0;
                    yModel.CaclType = 0;
                    yModel.TurnFlag = 0;
                    yModel.Status = "下单";
                    yModel.MarkMethod = dr["MarkMethod"].ToString();
                    yModel.PYM =Convert.ToString(dr["PYM"]);
                    yModel.Remark ="";
                    // LBCode's first two characters become BigLB and the next two SmalLB, e.g.
                    // "0103" gives "01" and "03". A shorter code throws inside this block and the
                    // exception is swallowed, so the row carries on; with two or three characters
                    // BigLB is set and SmalLB is not.
                    try
                    {
                        yModel.BigLB = dr["LBCode"].ToString().Substring(0, 2);
                        yModel.SmalLB = dr["LBCode"].ToString().Substring(2, 2);
                    }
                    catch
                    {
                    }

                    yModel.MinCostFlag = 0;
                    yModel.AddLS = "";
                    yModel.MarkStatus = "0";
                    yModel.Flag = 0;
                    yModel.DisCount = 1.0m;
                    // k is stored unchanged as the print flag of every line built in this call.
                    yModel.PrintFlag = k;
                    yModel.TCBH = Convert.ToString(dr["TCBH"]);
                    yModel.TCMC =Convert.ToString(dr["TCMC"]);
                    yModel.WaitStatus = Convert.ToString(dr["WaitStatus"]);
                    yModel.TCMXId = Convert.ToString(dr["TCMXId"]);

                    EVBEVO.BLL.CY_Product_Property pproBll = new EVBEVO.BLL.CY_Product_Property();
                    // ID must parse as a long. Otherwise the row throws, as it does when the
                    // property or product lookup fails.
                    EVBEVO.Model.CY_Product_Property model = pproBll.GetModel(long.Parse(dr["ID"].ToString()));

                    // Service commission, cost price and processing commission all come from the
                    // property record found by the row's ID, while the maker comes from the
                    // product found by Code.
                    yModel.WaitMoney = model.FuWuTiCheng;
                    yModel.CostPrice = model.ChengBenJia;

                    EVBEVO.Model.CY_Product prodModel = proBll.GetModelByCode(yModel.Code);

                    yModel.Macher = prodModel.Marker;
                    yModel.MachMoney = model.JiaGongTiCheng;
                    yyList.Add(yModel);
                    // Only lines whose PriceTotal was computed add to the total, e.g. rows
                    // totalling 25 and 10 plus one with no price give xfmoney 35.
                    if (yModel.PriceTotal != null)
                    {
                        xfmoney = xfmoney+Convert.ToDecimal(yModel.PriceTotal);
                    }
                }
                catch (SystemException)
                {
                    throw;
                }
            }
            return yyList;

        }
        /// <summary>
        /// Builds the same kind of lines as getModelByDt from in-memory OrderItem values, in the
        /// dictionary's enumeration order. Every line is credited to the logged-in employee,
        /// carries empty set-meal fields and the fixed wait status "即起", and takes Taste as its
        /// MarkMethod. Price and HYPrice are assigned without empty checks, so each total is Price
        /// times Count, e.g. 8 × 3 gives 24 added to xfmoney.
        /// </summary>
        public List<EVBEVO.Model.CY_YingYe> getModelByList(Dictionary<String, OrderItem> orderList, CY_LiuShui _lsModel, int k, out decimal xfmoney)
        {
            List<EVBEVO.Model.CY_YingYe> yyList = new List<EVBEVO.Model.CY_YingYe>();
            EVBEVO.BLL.CY_Product proBll = new EVBEVO.BLL.CY_Product();
            xfmoney = 0;
            foreach (OrderItem item in orderList.Values)
            {
                try
                {
                    EVBEVO.Model.CY_YingYe yModel = new EVBEVO.Model.CY_YingYe();
                    yModel.LSH = _lsModel.LSH;
                    yModel.TingBH = _lsModel.TingBH;
                    yModel.TaiBH = _lsModel.TaiBH;
                    yModel.AddPerson = AdminInfo.adminInfo.EmpName;
                    yModel.StartTime = DateTime.Now;
                    yModel.Code = item.Code;
                    yModel.CodeName = item.Name;
                    yModel.Norms = item.Norm;
                    yModel.Units = item.Unit;
                    yModel.Price = item.Price;
                    yModel.PriceTotal = item.Price * item.Count;
                    yModel.HYPrice = item.HYPrice;
                    yModel.HYPriceTotal = item.HYPrice * item.Count;
                    yModel.Cnt = item.Count;
                    // A non-numeric flag throws.
                    if (!String.IsNullOrEmpty(item.DiscountFlag))
                    {
                        yModel.DiscountFlag = int.Parse(item.DiscountFlag);
                    }
                    else
                    {
                        yModel.DiscountFlag = 0;
                    }
                    yModel.TopLiCnt = 0;
                    yModel.TopLiMoney = 0;
                    yModel.CaclType = 0;
                    yModel.TurnFlag = 0;
                    yModel.Status = "下单";
                    yModel.MarkMethod = item.Taste;
                    yModel.Remark = "";
                    // A null or shorter-than-four LBCode throws here and is swallowed, leaving the
                    // category fields partly or wholly unset.
                    try
                    {
                        yModel.BigLB = item.LBCode.ToString().Substring(0, 2);
                        yModel.SmalLB = item.LBCode.ToString().Substring(2, 2);
                    }
                    catch
                    {
                    }

                    yModel.MinCostFlag = 0;
                    yModel.AddLS = "";
                    yModel.MarkStatus = "0";
                    yModel.Flag = 0;
                    yModel.DisCount = 1.0m;
                    yModel.PrintFlag = k;
                    yModel.TCBH = "";
                    yModel.TCMC = "";
                    yModel.WaitStatus = "即起";
                    yModel.TCMXId = "";

                    EVBEVO.BLL.CY_Product_Property pproBll = new EVBEVO.BLL.CY_Product_Property();
                    // item.ID must parse as a long; a failed parse or lookup rethrows out of the
                    // whole call, so no partial list is returned.
                    EVBEVO.Model.CY_Product_Property model = pproBll.GetModel(long.Parse(item.ID));

                    yModel.WaitMoney = model.FuWuTiCheng;
                    yModel.CostPrice = model.ChengBenJia;

                    EVBEVO.Model.CY_Product prodModel = proBll.GetModelByCode(yModel.Code);

                    yModel.Macher = prodModel.Marker;
                    yModel.MachMoney = model.JiaGongTiCheng;
                    yyList.Add(yModel);
                    if (yModel.PriceTotal != null)
                    {
                        xfmoney = xfmoney + Convert.ToDecimal(yModel.PriceTotal);
                    }
                }
                catch (SystemException)
                {
                    throw;
                }

            }
            return yyList;
        }
        /// <summary>
        /// Forwards the wait-status text and the line's record Id to the shared business object and
        /// returns whatever it reports.
        /// </summary>
        public bool setOrderStatus(string strType, long Id)  ////设置等叫即起状态
        {
            return yBll.updateWaitStatus(strType, Id);
        }
        /// <summary>
        /// Updates the remark for the bill identified by lsh through the shared business object;
        /// nothing is returned.
        /// </summary>
        public void setRemark(string strRemark, string lsh)   ////设置单菜备注状态
        {
            yBll.updateZDBZ(strRemark, lsh);
        }
        /// <summary>
        /// strWhere is appended verbatim to the order-line query for bill lsh. When showOrder is
        /// false, " and 1=2 " is added, a condition that is never true, so the grid is bound to a
        /// result with no rows.
        /// </summary>
        public void gridBind(UserDataGridView grid, string strWhere, bool showOrder, bool showBack, string lsh)
        {
            if (!showOrder)
            {
                strWhere += " and 1=2 ";
            }
            DataTable dt = yBll.GetYingYeList(lsh, strWhere);
            grid.DataSource = dt;

        }
        /// <summary>
        /// Copies one table row into a TaiModle, mostly as strings. Status becomes an Int16 and
        /// MinCostMoney a decimal, so a DBNull in either column throws InvalidCastException.
        /// </summary>
        public TaiModle TaiModelConvert(DataRow dr)
        {
            TaiModle model = new TaiModle();
            model.ID = dr["ID"].ToString();
            model.TingBH = dr["TingBH"].ToString();
            model.TaiBH = dr["TaiBh"].ToString();
            model.TaiMC = dr["TaiName"].ToString();
            model.MaxPerson = dr["MaxPerson"].ToString();
            model.StartTime = dr["StartTime"].ToString();
            model.Zt = Convert.ToInt16(dr["Status"]);
            model.Lsh = dr["LSH"].ToString();
            model.Fwy = dr["Waiter"].ToString();
            model.Minxf = Convert.ToDecimal(dr["MinCostMoney"]);
            model.Fwffs = dr["FeesType"].ToString();
            return model;
        }
    }
}
