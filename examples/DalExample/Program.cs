/*
 * Walks once through the data layer for the current year and month. It adds a dish under category
 * 0102 with the next free code and records a receipt of two goods into store 01. It then takes and
 * returns stock for a front sale, moves goods from store 01 to 02, closes the period and prints
 * the stock and ledger tables. Every step writes to the database, and the bill and serial numbers
 * are fixed, so a second run in the same month repeats them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using EVBEVO.DAL;
using EVBEVO.DBUtility;

namespace DalExample
{
    /// <summary>
    /// 数据访问层示例：菜品、入库、前台消耗与退单、门店调拨、本期结账
    /// </summary>
    class Program
    {
        static void Main()
        {
            int year = DateTime.Now.Year, period = DateTime.Now.Month;
            CY_Product productDal = new CY_Product();
            SCM_OrderBase orderDal = new SCM_OrderBase();

            // 新菜品：取本类下一个编码，增加后按编码读回
            EVBEVO.Model.CY_Product dish = new EVBEVO.Model.CY_Product();
            dish.LBCode = "0102";
            // getMaxCode is called here before Add and again in the printout, so the printed line
            // shows the code just used next to the one the category offers after it.
            dish.Code = productDal.getMaxCode("0102");
            dish.CodeName = "凉拌木耳";
            dish.TBFlag = 0;
            dish.Remark = "正常";
            productDal.Add(dish);
            Console.WriteLine("新菜品 {0} {1}，本类下一个编码 {2}", dish.Code, productDal.GetModelByCode(dish.Code).CodeName, productDal.getMaxCode("0102"));

            // 入库：宫保鸡丁(01001)的原料 G001、G002 进 01 仓
            EVBEVO.Model.SCM_InOutMain main = new EVBEVO.Model.SCM_InOutMain();
            // The period is padded to two digits, so month 3 gives RK, then the year, then 03,
            // then 0001.
            main.BillCode = "RK" + year + period.ToString("00") + "0001";
            main.BillDate = DateTime.Now;
            main.StoreCode = "01";
            main.InoutFlag = 0;
            main.KjYear = year;
            main.Period = period;
            List<EVBEVO.Model.SCM_InOutChild> children = new List<EVBEVO.Model.SCM_InOutChild>();
            foreach (string goods in new string[] { "G001", "G002" })
            {
                EVBEVO.Model.SCM_InOutChild child = new EVBEVO.Model.SCM_InOutChild();
                child.BillCode = main.BillCode;
                child.StoreCode = "01";
                child.GoodsCode = goods;
                child.Price = 5;
                child.RealReciveCnt = 10;
                child.ShouleReciveCnt = 10;
                // ReciveMoney is entered by hand as Price × count, 5 × 10 = 50; nothing here
                // computes it.
                child.ReciveMoney = 50;
                children.Add(child);
            }
            orderDal.GoodsInOutAdd(main, children);

            // 前台点了 3 份宫保鸡丁，又退了 1 份
            orderDal.GoodsInOutSub("01", "01001", 3, year, period, "LS0001", "");
            orderDal.GoodsInSub("01", "01001", 1, year, period, "LS0001");

            // 01 仓调 2 个 G001 到 02 仓
            EVBEVO.Model.SCM_transfersMain trans = new EVBEVO.Model.SCM_transfersMain();
            trans.BillNo = "DB" + year + period.ToString("00") + "0001";
            trans.BillDate = DateTime.Now;
            trans.SendStoreCode = "01";
            trans.ReciveStoreCode = "02";
            trans.State = 1;
            EVBEVO.Model.SCM_transfersChild line = new EVBEVO.Model.SCM_transfersChild();
            line.BillNo = trans.BillNo;
            line.GoodsCode = "G001";
            line.GoodsCnt = 2;
            line.Price = 5;
            line.PriceTotal = 10;
            orderDal.AddTrans(trans, new List<EVBEVO.Model.SCM_transfersChild> { line });

            // 本期结账
            orderDal.Accledger(year, period);

            Print("当前库存", "select StoreCode,GoodsCode,CurCnt,CurTotalMoney,CurPrice from SCM_NowAcc order by StoreCode,GoodsCode");
            Print("本期总账", "select StoreCode,GoodsCode,KjYear,Period,ReciveCnt,ReciveMoney,SendCnt,SendMoeny from SCM_Ledger order by StoreCode,GoodsCode");
        }

        /// <summary>
        /// Runs raw SQL through DbHelperSQL.Query and prints each row of the first result table
        /// with its values separated by tabs.
        /// </summary>
        static void Print(string title, string sql)
        {
            Console.WriteLine(title);
            foreach (DataRow row in DbHelperSQL.Query(sql).Tables[0].Rows)
            {
                Console.WriteLine("  " + string.Join("\t", row.ItemArray));
            }
        }
    }
}
