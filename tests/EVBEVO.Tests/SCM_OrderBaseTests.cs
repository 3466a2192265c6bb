/*
 * Exercises the stock data layer against a live test database: receipt and issue bills, front-desk
 * consumption and its returns, transfers, stock counts, delivery notes, bill numbering and period
 * close. Each test builds bills through small helpers and then reads the stored rows back. Record
 * builds receipt and issue bills, Transfer moves goods from store 01 to store 02, and Truk saves
 * stock count P1. Results are checked as flattened text via Text and Ledger, or as a
 * count/money/price triple via Stock, so one string compares a whole set of rows at once. The
 * Rows, Scalar and Exec helpers from DbTest reach the database directly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using EVBEVO.Model;
using Xunit;

namespace EVBEVO.Tests
{
    /// <summary>
    /// Stock bills, ledger rows, current stock and period close (DAL SCM_OrderBase) against the database.
    /// </summary>
    public class SCM_OrderBaseTests : DbTest
    {
        private readonly EVBEVO.DAL.SCM_OrderBase dal = new EVBEVO.DAL.SCM_OrderBase();
        /// <summary>
        /// Every bill header built here is dated in period 3 of 2026, so period-close and numbering
        /// tests can count on the same period.
        /// </summary>
        private static readonly DateTime March = new DateTime(2026, 3, 15);
        /// <summary>
        /// Sequence for Record's bill codes; xUnit creates a new class instance for each test, so
        /// each test starts again at RK2026030001.
        /// </summary>
        private int bills;

        /// <summary>
        /// KjYear and Period are fixed at 2026/3 to match the March bill date; a test that needs
        /// another period updates the stored row afterwards, as the period-close test does.
        /// </summary>
        private static SCM_InOutMain Main(string code, string store, int flag)
            => new SCM_InOutMain { BillCode = code, StoreCode = store, InoutFlag = flag, KjYear = 2026, Period = 3, BillDate = March, PersonCode = "001" };

        private static List<SCM_InOutChild> Lines(string code, string store, params SCM_InOutChild[] lines)
        {
            // Stamps the header's code and store onto every line, so callers only describe goods,
            // counts and money.
            Array.ForEach(lines, line => { line.BillCode = code; line.StoreCode = store; });
            return lines.ToList();
        }

        /// <summary>
        /// The price is derived from the money, e.g. 50 for 10 units gives 5, and -90 for -15 gives
        /// 6; planned and real counts are set equal.
        /// </summary>
        private static SCM_InOutChild Receipt(string goods, decimal cnt, decimal money)
            => new SCM_InOutChild { GoodsCode = goods, ShouleReciveCnt = cnt, RealReciveCnt = cnt, ReciveMoney = money, Price = money / cnt };

        /// <summary>
        /// Issues fill only the send-side fields, so the DAL must choose the side from the header
        /// flag, not from which fields are filled.
        /// </summary>
        private static SCM_InOutChild Issue(string goods, decimal cnt, decimal money)
            => new SCM_InOutChild { GoodsCode = goods, ShouldSendCnt = cnt, RealSendCnt = cnt, SendMoney = money, Price = money / cnt };

        /// <summary>Records a bill via "Add" (GoodsInOutAdd), "AddSql" (with an empty extra list) or "GoodsIn".</summary>
        private string Record(string store, int flag, string via, params SCM_InOutChild[] lines)
        {
            // Codes run RK2026030001, RK2026030002 and so on within one test, so several bills in
            // a test never share a code.
            string code = "RK" + (2026030001 + bills++);
            SCM_InOutMain main = Main(code, store, flag);
            // The three calls let the Theory tests run the same data through each entry point and
            // expect identical stock results.
            if (via == "GoodsIn")
                dal.GoodsIn(main, Lines(code, store, lines));
            else if (via == "AddSql")
                dal.GoodsInOutAdd(main, Lines(code, store, lines), new List<string>());
            else
                dal.GoodsInOutAdd(main, Lines(code, store, lines));
            return code;
        }

        /// <summary>Moves G001 from store 01 to 02.</summary>
        private void Transfer(string bill, decimal cnt, decimal price)
        {
            // PriceTotal is cnt times price, e.g. 4 at 5 gives 20, which is the money the
            // receiving store gains in the transfer test.
            dal.AddTrans(new SCM_transfersMain { BillNo = bill, BillDate = March, SendStoreCode = "01", ReciveStoreCode = "02" },
                new List<SCM_transfersChild> { new SCM_transfersChild { BillNo = bill, GoodsCode = "G001", GoodsCnt = cnt, Price = price, PriceTotal = cnt * price } });
        }

        /// <summary>Saves stock count P1 of store 01 in 2026/3.</summary>
        private void Truk(params SCM_TrukChild[] lines)
        {
            // Every line is tied to bill P1 before saving, because the header and lines are passed
            // separately.
            Array.ForEach(lines, line => line.BillNo = "P1");
            dal.AddTruk(new SCM_TrukMain { BillNo = "P1", StoreCode = "01", KJYear = 2026, period = 3, BillDate = March }, lines.ToList());
        }

        /// <summary>Current stock of one store and goods: count, money, price.</summary>
        private static decimal[] Stock(string store, string goods)
        {
            // Assert.Single fails when the store/goods pair has no stock row or more than one, so
            // each call also checks that exactly one row exists.
            DataRow row = (DataRow)Assert.Single(Rows("select CurCnt,CurTotalMoney,CurPrice from SCM_NowAcc where StoreCode=@s and GoodsCode=@g", "@s", store, "@g", goods).Rows);
            return new[] { (decimal)row[0], (decimal)row[1], (decimal)row[2] };
        }

        /// <summary>
        /// The table name is concatenated into the SQL, so callers pass only fixed table names.
        /// </summary>
        private static int Count(string table)
            => Convert.ToInt32(Scalar("select count(1) from " + table));

        /// <summary>Rows as "a,b;c,d"; decimals without trailing zeros, NULL as empty.</summary>
        private static string Text(string sql, params object[] nameValues)
            => string.Join(";", Rows(sql, nameValues).Rows.Cast<DataRow>().Select(r => string.Join(",", r.ItemArray.Select(
                v => v is decimal ? ((decimal)v).ToString("0.####", CultureInfo.InvariantCulture) : v.ToString()))));

        /// <summary>
        /// The ledger text lists type, store, goods, received, sent and price, so "1,01,G001,10,,5"
        /// is a receipt of 10 at 5 with no sent count.
        /// </summary>
        private static string Ledger(string bill)
            => Text("select OrderType,StoreCode,GoodsCode,RecieveCnt,SendCnt,Price from SCM_RunAcc where BillNo=@b order by ID", "@b", bill);

        [Fact]
        public void BillNumbersAreStoredMovedAndTakenFromBills()
        {
            // With no stored number for RK in 2026/3, an empty string comes back rather than null.
            Assert.Equal("", dal.GetMaxOrderBH("RK", 2026, 3));
            Assert.Equal(1, dal.AddOrderBH("RK", 2026, 3, "2026030007"));
            Assert.Equal("2026030007", dal.GetMaxOrderBH("RK", 2026, 3));
            Assert.Equal(1, dal.UpdateOrderBH("RK", 2026, 3, "2026030010"));
            Assert.Equal("2026030010", dal.GetMaxOrderBH("RK", 2026, 3));
            // Zero rows change because no RK number was ever stored for period 4; updating does
            // not create one.
            Assert.Equal(0, dal.UpdateOrderBH("RK", 2026, 4, "2026040001"));

            // GetMaxBH follows the bill codes in SCM_InOutMain; a new period restarts at 0001 with the type.
            Exec("insert into SCM_InOutMain(BillCode,KjYear,Period) values (@b,@y,@p)", "@b", "LY2026030008", "@y", 2026, "@p", 3);
            // The next code takes the type, year and period from the highest existing bill code:
            // LY2026030008 becomes LY2026030009.
            Assert.Equal("LY2026030009", dal.GetMaxBH("LY", 2026, 3));
            Assert.Equal("LY2026040001", dal.GetMaxBH("LY", 2026, 4));
        }

        [Fact]
        public void ReceiptRecordsBillLinesLedgerAndStockAlsoThroughGoodsIn()
        {
            // Store 01 through GoodsInOutAdd, store 02 through GoodsIn: both must be recorded alike.
            foreach (string store in new[] { "01", "02" })
            {
                // Store 01 goes through GoodsInOutAdd and store 02 through GoodsIn; the same
                // assertions follow, so the two paths must write identical rows.
                string bill = Record(store, 0, store == "01" ? "Add" : "GoodsIn", Receipt("G001", 10, 50));
                Assert.Equal(store + ",0,2026,3,001", Text("select StoreCode,InoutFlag,KjYear,Period,PersonCode from SCM_InOutMain where BillCode=@b", "@b", bill));
                Assert.Equal(store + ",G001,10,50,5", Text("select StoreCode,GoodsCode,RealReciveCnt,ReciveMoney,Price from SCM_InOutChild where BillCode=@b", "@b", bill));
                // The empty field is the sent count; a receipt fills only the received side of the
                // ledger.
                Assert.Equal("1," + store + ",G001,10,,5", Ledger(bill));
                Assert.Equal(new[] { 10m, 50m, 5m }, Stock(store, "G001"));
            }
        }

        [Fact]
        public void ExtraSqlRunsInsideTheBillTransaction()
        {
            List<SCM_InOutChild> lines = Lines("RK1", "01", Receipt("G001", 10, 50));
            // The first extra statement would succeed and the second names a missing table, so the
            // whole call throws.
            Assert.ThrowsAny<Exception>(() => dal.GoodsInOutAdd(Main("RK1", "01", 0), lines, new List<string> { "delete from SCM_ProMaterial", "delete from NoSuchTable" }));
            // The three seeded material rows are still there, so the successful delete was rolled
            // back with the failure.
            Assert.Equal(3, Count("SCM_ProMaterial"));
            // Neither the bill nor its ledger or stock rows remain after the failure.
            Assert.Equal(0, Count("SCM_InOutMain") + Count("SCM_InOutChild") + Count("SCM_RunAcc") + Count("SCM_NowAcc"));

            // With only valid extra SQL, the bill and the extra statement both commit.
            dal.GoodsInOutAdd(Main("RK1", "01", 0), lines, new List<string> { "delete from SCM_ProMaterial" });
            Assert.Equal(0, Count("SCM_ProMaterial"));
            Assert.Equal(new[] { 10m, 50m, 5m }, Stock("01", "G001"));
        }

        [Fact]
        public void FrontDeskConsumptionIssuesTheDishMaterialsAndItsReturnPutsThemBack()
        {
            Record("01", 0, "Add", Receipt("G001", 10, 50));
            // Two portions of dish 01001 issue 0.4 of G001 and 0.2 of G002 from its material list;
            // money is 0.4 times the stock price 5, which gives 2. G002 has no stock, so its money
            // is 0, and Remak carries the dish code.
            dal.GoodsInOutSub("01", "01001", 2, 2026, 3, "L1", "");
            Assert.Equal("G001,0.4,2,01001;G002,0.2,0,01001", Text("select GoodsCode,RealSendCnt,SendMoney,Remak from SCM_InOutChild where BillCode=@b order by ID", "@b", "LY2026030001"));
            Assert.Equal("2,01,G001,,0.4,5;2,01,G002,,0.2,0", Ledger("LY2026030001"));
            // Count 10 - 0.4 = 9.6 and money 50 - 2 = 48 leave the price at 5.
            Assert.Equal(new[] { 9.6m, 48m, 5m }, Stock("01", "G001"));

            dal.GoodsInSub("01", "01001", 1, 2026, 3, "L1");
            // Both bills for order L1 are found through OperBillCode; the consumption bill carries
            // odd flag 9 and the return even flag 8, under separate LY and TL numbering.
            Assert.Equal("LY2026030001,9,01;TL2026030001,8,01", Text("select BillCode,InoutFlag,StoreCode from SCM_InOutMain where OperBillCode=@l order by ID", "@l", "L1"));
            Assert.Equal("1,01,G001,0.2,,5;1,01,G002,0.1,,0", Ledger("TL2026030001"));
            // Returning one of the two portions puts back half: 9.6 + 0.2 = 9.8 and 48 + 1 = 49.
            Assert.Equal(new[] { 9.8m, 49m, 5m }, Stock("01", "G001"));
        }

        [Fact]
        public void TransferLowersTheSenderAndCreatesOrRaisesTheReceiver()
        {
            Record("01", 0, "Add", Receipt("G001", 10, 50));
            Transfer("D1", 4, 5);
            // The joined view pairs each transfer line with its header's two stores.
            Assert.Equal("01,02,G001,4", Text("select SendStoreCode,ReciveStoreCode,GoodsCode,GoodsCnt from V_Scm_TransfersChild"));
            // One transfer writes two ledger rows: a receipt into the receiving store and an issue
            // from the sender, both at the transfer price.
            Assert.Equal("1,02,G001,4,,5;2,01,G001,,4,5", Ledger("D1"));
            // The sender loses 4 units and 4 × 5 = 20 in money: 10 → 6 and 50 → 30.
            Assert.Equal(new[] { 6m, 30m, 5m }, Stock("01", "G001"));
            Assert.Equal(new[] { 4m, 20m, 5m }, Stock("02", "G001"));

            Transfer("D2", 2, 6);
            Assert.Equal(new[] { 4m, 18m, 5m }, Stock("01", "G001"));
            // The sender's money drops by 2 × 6 = 12 while its price stays 5; the receiver gets 20
            // + 12 = 32 over 6 units, a price of 5.3333.
            Assert.Equal(new[] { 6m, 32m, 5.3333m }, Stock("02", "G001"));
        }

        [Fact]
        public void StockCountSavesHeaderAndLinesWithoutTouchingStock()
        {
            Record("01", 0, "Add", Receipt("G001", 10, 50));
            Truk(new SCM_TrukChild { GoodsCode = "G001", AccCnt = 10, TrukCnt = 8, LossCnt = 2, Price = 5 },
                 new SCM_TrukChild { GoodsCode = "G002", AccCnt = 0, TrukCnt = 1, OverageCnt = 1, Price = 4 });
            Assert.Equal("P1,01,2026,3", Text("select BillNo,StoreCode,KJYear,period from SCM_TrukMain"));
            // Empty fields are NULLs: G001 has no overage and G002 no loss, since the test objects
            // never set them.
            Assert.Equal("G001,10,8,2,;G002,0,1,,1", Text("select GoodsCode,AccCnt,TrukCnt,LossCnt,OverageCnt from SCM_TrukChild where BillNo=@b order by ID", "@b", "P1"));
            // Stock stays 10 at 50 despite the loss of 2, and the table still holds only the
            // receipt's one ledger row.
            Assert.Equal(new[] { 10m, 50m, 5m }, Stock("01", "G001"));
            Assert.Equal(1, Count("SCM_NowAcc"));
            Assert.Equal(1, Count("SCM_RunAcc"));
        }

        [Fact]
        public void DeliveryNoteWritesLinesAndOneIssueLedgerRowPerLine()
        {
            dal.AddInvoc(new SCM_InvocMain { BillNo = "F1", BillDate = March, SendStoreCode = "01", ReciveDeptCode = "D01" },
                new List<SCM_InvoChild> { new SCM_InvoChild { BillNo = "F1", GoodsCode = "G001", GoodsCnt = 3, Price = 5, PriceTotal = 15 },
                                          new SCM_InvoChild { BillNo = "F1", GoodsCode = "G002", GoodsCnt = 1.5m, Price = 4, PriceTotal = 6 } });
            // The delivery note's header and lines are saved as given.
            Assert.Equal("F1,01,D01", Text("select BillNo,SendStoreCode,ReciveDeptCode from SCM_InvocMain"));
            Assert.Equal("G001,3,15;G002,1.5,6", Text("select GoodsCode,GoodsCnt,PriceTotal from SCM_InvoChild where BillNo=@b order by ID", "@b", "F1"));
            // The count is sent (SendCnt), not received.
            Assert.Equal("2,01,G001,,3,5;2,01,G002,,1.5,4", Ledger("F1"));
            // Delivery notes write ledger rows but no stock rows, so SCM_NowAcc stays empty.
            Assert.Equal(0, Count("SCM_NowAcc"));
        }

        [Fact]
        public void PeriodCloseWritesTheReceiptAndIssueTotalsOfThePeriod()
        {
            Record("01", 0, "Add", Receipt("G001", 10, 50));
            // Flag 1 makes this an issue of 2 units for 10 in money.
            Record("01", 1, "Add", Issue("G001", 2, 10));
            string april = Record("01", 0, "Add", Receipt("G001", 4, 20));
            // The third bill is moved to April so that the March close must leave it out.
            Exec("update SCM_InOutMain set Period=@p where BillCode=@b", "@p", 4, "@b", april);

            dal.Accledger(2026, 3);
            // Running the close twice still leaves one row with the same totals, so a rerun
            // replaces the period's rows instead of adding to them.
            dal.Accledger(2026, 3);
            // March totals are the receipt (10 for 50) and the issue (2 for 10); the April receipt
            // of 4 is absent.
            Assert.Equal("01,G001,2026,3,10,50,2,10", Text("select StoreCode,GoodsCode,KjYear,Period,ReciveCnt,ReciveMoney,SendCnt,SendMoeny from SCM_Ledger"));
        }

        [Theory]
        [InlineData("Add")]
        [InlineData("AddSql")]
        public void ReceiptsKeepAMovingAveragePriceThatResetsAtZeroCount(string via)
        {
            // The first receipt sets the price to 50 / 10 = 5.
            Record("01", 0, via, Receipt("G001", 10, 50));
            Assert.Equal(new[] { 10m, 50m, 5m }, Stock("01", "G001"));
            Record("01", 0, via, Receipt("G001", 5, 30));
            // Money and count add up (80 over 15), giving a moving average of 5.3333.
            Assert.Equal(new[] { 15m, 80m, 5.3333m }, Stock("01", "G001"));
            Record("01", 0, via, Receipt("G001", -15, -90));
            // Count reaches 0, so money is reset to 0 rather than left at 80 - 90 = -10, and the
            // price takes the last receipt's -90 / -15 = 6.
            Assert.Equal(new[] { 0m, 0m, 6m }, Stock("01", "G001"));
        }

        [Theory]
        [InlineData("Add")]
        [InlineData("AddSql")]
        public void IssuesLowerCountAndMoneyButKeepThePrice(string via)
        {
            Record("01", 0, via, Receipt("G001", 10, 50));
            // The issue lowers money by the line's own SendMoney of 24, not by 4 at the stock
            // price of 5.
            Record("01", 1, via, Issue("G001", 4, 24), Issue("G002", 2, 8));
            Assert.Equal(new[] { 6m, 26m, 5m }, Stock("01", "G001"));
            // With no stock row yet, the issue starts the row negative.
            Assert.Equal(new[] { -2m, -8m, 4m }, Stock("01", "G002"));
        }

        [Theory]
        [InlineData(4, "Add", "1,3,", 3)]
        [InlineData(7, "Add", "2,,5", -5)]
        [InlineData(4, "AddSql", "1,3,", 3)]
        [InlineData(7, "AddSql", "2,,5", -5)]
        public void EvenFlagsReceiveAndOddFlagsIssue(int flag, string via, string ledger, int count)
        {
            // The line has both sides filled, 3 received and 5 sent, so only the header flag
            // decides which side counts.
            SCM_InOutChild line = Receipt("G001", 3, 15);
            line.RealSendCnt = 5;
            line.SendMoney = 25;
            string bill = Record("01", flag, via, line);
            Assert.Equal(ledger, Text("select OrderType,RecieveCnt,SendCnt from SCM_RunAcc where BillNo=@b", "@b", bill));
            // Even flag 4 adds the 3 received; odd flag 7 subtracts the 5 sent from an empty
            // stock, leaving -5.
            Assert.Equal((decimal)count, Stock("01", "G001")[0]);
        }

        [Fact]
        public void FrontDeskBillsAreNumberedPerTypeAndPeriod()
        {
            // Each front-desk call creates its own LY bill even for the same table, dish and
            // period.
            dal.GoodsInOutSub("01", "02001", 1, 2026, 3, "L1", "");
            dal.GoodsInOutSub("01", "02001", 1, 2026, 3, "L2", "");
            // The return gets TL2026030001, so TL numbers run separately from LY numbers.
            dal.GoodsInSub("01", "02001", 1, 2026, 3, "L1");
            // A bill in period 4 restarts numbering at LY2026040001.
            dal.GoodsInOutSub("01", "02001", 1, 2026, 4, "L3", "");
            Assert.Equal("LY2026030001;LY2026030002;TL2026030001;LY2026040001", Text("select BillCode from SCM_InOutMain order by ID"));
            // The stored number for LY in period 3 holds only the year, period and sequence,
            // without the type prefix.
            Assert.Equal("2026030002", dal.GetMaxOrderBH("LY", 2026, 3));

            // Orders taken at the same time still get a number each.
            Task.WaitAll(Enumerable.Range(0, 6).Select(i => Task.Factory.StartNew(() => dal.GoodsInOutSub("01", "02001", 1, 2026, 5, "M" + i, ""), TaskCreationOptions.LongRunning)).ToArray());
            Assert.Equal(6, Convert.ToInt32(Scalar("select count(distinct BillCode) from SCM_InOutMain where Period=5")));
            // Six distinct codes and a stored maximum of 0006 show that no number was skipped or
            // reused.
            Assert.Equal("2026050006", dal.GetMaxOrderBH("LY", 2026, 5));
        }

        [Fact]
        public void ReturnIsPricedFromTheMatchingIssueNotFromStock()
        {
            Record("01", 0, "Add", Receipt("G001", 10, 50));
            Record("02", 0, "Add", Receipt("G001", 10, 70));
            // Order L1 issues 0.2 of G001 from store 01 at the price then current, 5.
            dal.GoodsInOutSub("01", "01001", 1, 2026, 3, "L1", "");
            // This receipt raises store 01's average price well above 5, so pricing from stock
            // would give a different return price.
            Record("01", 0, "Add", Receipt("G001", 10, 150));
            Exec("insert into SCM_ProMaterial(ProCode,GoodsCode,Quantity) values (@p,@g,@q)", "@p", "01002", "@g", "G001", "@q", 0.5m);
            // Later issues of G001 at other prices: another order number, another store, another dish.
            dal.GoodsInOutSub("01", "01001", 1, 2026, 3, "L2", "");
            dal.GoodsInOutSub("02", "01001", 1, 2026, 3, "L1", "");
            // Dish 01002 also uses G001 (0.5 per portion), so this issue matches L1 and store 01
            // but not the dish.
            dal.GoodsInOutSub("01", "01002", 1, 2026, 3, "L1", "");

            dal.GoodsInSub("01", "01001", 1, 2026, 3, "L1");
            // The return is priced at the L1 issue's 5 for 0.2, which gives 1; the later issues at
            // other prices are not used.
            Assert.Equal("5,1", Text("select Price,ReciveMoney from SCM_InOutChild where BillCode=@b and GoodsCode=@g", "@b", "TL2026030001", "@g", "G001"));
        }

        [Fact]
        public void PeriodCloseAddsTransfersAndCountLosses()
        {
            Record("01", 0, "Add", Receipt("G001", 10, 50));
            Transfer("D1", 3, 5);
            Truk(new SCM_TrukChild { GoodsCode = "G001", LossCnt = 2, OverageCnt = 1, Price = 4.5m });

            dal.Accledger(2026, 3);
            // Store 01 sends 5 units for 24: the transfer's 3 at 5 plus the loss of 2 at 4.5. The
            // receipt totals stay 10 for 50, and store 02 receives the transfer's 3 for 15.
            Assert.Equal("01,10,50,5,24;02,3,15,0,0", Text("select StoreCode,ReciveCnt,ReciveMoney,SendCnt,SendMoeny from SCM_Ledger order by StoreCode"));
        }
    }
}
