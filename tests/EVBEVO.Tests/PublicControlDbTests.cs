/*
 * Tests ticket printing and the category bar against the database. The constructor, which runs
 * after the DbTest constructor has built the database, opens bill L1 at table 0101 in hall 01.
 * PrintControl writes one row per ticket to Print_PrintTask. Tickets waits until the expected
 * number of rows exists and then turns each PrintData blob back into a DataSet with PublicPrint.
 * In that DataSet, Tables[0] is the header with hall, table and serial, and "Table1" holds the
 * dish rows. The category bar tests read private controls with Field and run click handlers with
 * Call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using EVBEVO.PublicControl;
using Xunit;

namespace EVBEVO.Tests
{
    /// <summary>
    /// Ticket printing (PrintControl, PublicPrint) and the category bar against the database.
    /// </summary>
    public class PublicControlDbTests : DbTest
    {
        public PublicControlDbTests()
        {
            EVBEVO.Model.CY_LiuShui bill = new EVBEVO.Model.CY_LiuShui();
            bill.LSH = "L1";
            bill.TingBH = "01";
            bill.TaiBH = "0101";
            new EVBEVO.BLL.CY_LiuShui().Add(bill);
        }

        /// <summary>
        /// Each dish gets the count 1 and the name "dish " plus its code.
        /// </summary>
        private static DataTable Order(params string[] codes)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Code");
            dt.Columns.Add("CodeName");
            dt.Columns.Add("Cnt", typeof(decimal));
            foreach (string code in codes)
            {
                dt.Rows.Add(code, "dish " + code, 1m);
            }
            return dt;
        }

        /// <summary>
        /// The serial L1 matches the bill opened in the constructor. The hall and table names come
        /// back in the ticket header.
        /// </summary>
        private static TaiModle Tai()
        {
            TaiModle tai = new TaiModle();
            tai.Lsh = "L1";
            tai.TingMC = "大厅";
            tai.TaiMC = "1号";
            return tai;
        }

        /// <summary>Waits for the queued ticket jobs, then returns the tickets of one type by printer.</summary>
        private static List<DataSet> Tickets(int expectedTotal, int modelType, string printer)
        {
            // Polls every 100 ms, at most 100 times (about 10 s), until the task count reaches the
            // expected total.
            for (int i = 0; i < 100 && Convert.ToInt32(Scalar("select count(1) from Print_PrintTask")) < expectedTotal; i++)
            {
                Thread.Sleep(100);
            }
            // The extra 200 ms lets surplus tasks arrive, so the equality check below catches too
            // many tickets as well as too few.
            Thread.Sleep(200);
            Assert.Equal(expectedTotal, Convert.ToInt32(Scalar("select count(1) from Print_PrintTask")));
            List<DataSet> tickets = new List<DataSet>();
            foreach (DataRow row in Rows("select PrintData from Print_PrintTask where ModelType=@t and PrintCode=@p order by ID", "@t", modelType, "@p", printer).Rows)
            {
                tickets.Add(new PublicPrint(null, null).BinaryToDataset((byte[])row["PrintData"]));
            }
            return tickets;
        }

        [Fact]
        public void PrintWritesCounterKitchenAndPreparationTickets()
        {
            new PrintControl(Tai(), Order("01001", "02001")).Print();

            // counter (mode 0): one ticket for both dishes on 前台; kitchen: one per room; preparation: only 01001 has a printer
            DataSet counter = Tickets(4, 0, "前台")[0];
            Assert.Equal("大厅", counter.Tables[0].Rows[0]["厅名称"]);
            Assert.Equal("1号", counter.Tables[0].Rows[0]["台名称"]);
            Assert.Equal(2, counter.Tables["Table1"].Rows.Count);
            Assert.Single(Tickets(4, 1, "热菜间"));
            Assert.Equal("02001", Tickets(4, 1, "凉菜间")[0].Tables["Table1"].Rows[0]["Code"]);
            DataTable preparation = Tickets(4, 6, "备餐间")[0].Tables["Table1"];
            Assert.Equal(1, preparation.Rows.Count);
            Assert.Equal("01001", preparation.Rows[0]["Code"]);
        }

        [Fact]
        public void PrintByHallTableAndSerialNumber()
        {
            // The string overload takes "hall,table,serial" instead of a TaiModle. For one dish it
            // writes three tasks: counter, kitchen and preparation.
            new PrintControl(Order("01001")).Print("二楼,8号,L1");

            DataSet counter = Tickets(3, 0, "前台")[0];
            Assert.Equal("二楼", counter.Tables[0].Rows[0]["厅名称"]);
            Assert.Equal("8号", counter.Tables[0].Rows[0]["台名称"]);
            Assert.Equal("L1", counter.Tables[0].Rows[0]["LSH"]);
        }

        [Theory]
        [InlineData("1", "2,1")]     // one counter ticket per category
        [InlineData("2", "1,1,1")]   // one counter ticket per dish
        [InlineData("9", "")]        // unknown mode: no counter ticket
        public void CounterModeDecidesHowCounterTicketsAreSplit(string mode, string rowsPerTicket)
        {
            // CSDPrintType in CY_HSysPara sets the counter mode. Kitchen and preparation tickets
            // for these three dishes always add 3 tasks.
            Exec("update CY_HSysPara set Para=@mode where ParaName='CSDPrintType'", "@mode", mode);

            new PrintControl(Tai(), Order("01001", "01002", "02001")).Print();

            // For example, mode "1" groups 01001 and 01002 (category 0101) and 02001 (0102) into
            // tickets of 2 and 1 rows. Mode "9" expects no counter tickets and 3 tasks in all.
            string[] expected = rowsPerTicket == "" ? new string[0] : rowsPerTicket.Split(',');
            List<DataSet> counter = Tickets(3 + expected.Length, 0, "前台");
            Assert.Equal(expected, counter.ConvertAll(t => t.Tables["Table1"].Rows.Count.ToString()).ToArray());
        }

        [Fact]
        public void DishChangeTicketsUseChangeTypes()
        {
            // tdPrint writes dish-change tickets: type 2 for the counter, 3 for the kitchen and 7
            // for preparation. Both calls together make five tasks.
            new PrintControl(Tai(), Order("01001")).tdPrint();
            new PrintControl(Order("02001")).tdPrint("大厅,2号,L1");

            // The 01001 counter ticket is picked by its first dish code, because both calls print
            // to the counter.
            Assert.Single(Tickets(5, 2, "前台").FindAll(t => (string)t.Tables["Table1"].Rows[0]["Code"] == "01001"));
            Assert.Single(Tickets(5, 3, "热菜间"));
            Assert.Equal("2号", Tickets(5, 3, "凉菜间")[0].Tables[0].Rows[0]["台名称"]);
            Assert.Single(Tickets(5, 7, "备餐间"));
        }

        [Fact]
        public void CategoryBarRaisesBigAndSmallCode()
        {
            // The bar builds one button per category from the database, three with the sample
            // data. Clicking the second button raises EndDishTypeClickEvent with "0102".
            userProductType bar = new userProductType();
            string clicked = null;
            bar.EndDishTypeClickEvent += id => clicked = id;
            FlowLayoutPanel panel = (FlowLayoutPanel)Field(bar, "flpProductType");

            Assert.Equal(3, panel.Controls.Count);
            ControlsTests.Call(bar, "endDishType_Click", panel.Controls[1], EventArgs.Empty);
            Assert.Equal("0102", clicked);
        }

        [Fact]
        public void CategoryBarPagesByFive()
        {
            // Five categories are added, 0303 to 0307, making eight in all. The first page shows
            // five, and the next page shows the remaining three, ending with 0307.
            for (int i = 3; i <= 7; i++)
            {
                Exec("insert into CY_Leibie(BigCode,SmallCode,SmallName) values ('03',@s,@n)", "@s", "0" + i, "@n", "类" + i);
            }
            userProductType bar = new userProductType();
            FlowLayoutPanel panel = (FlowLayoutPanel)Field(bar, "flpProductType");
            Button next = (Button)Field(bar, "btnNext");
            Button previous = (Button)Field(bar, "btnPre");
            Assert.Equal(5, panel.Controls.Count);
            Assert.True(next.Enabled);
            Assert.False(previous.Enabled);

            // On the last page, next is disabled and previous is enabled.
            ControlsTests.Call(bar, "btnEndNextPage_Click", next, EventArgs.Empty);

            Assert.Equal(3, panel.Controls.Count);
            Assert.Equal("0307", panel.Controls[2].Tag);
            Assert.False(next.Enabled);
            Assert.True(previous.Enabled);
        }
    }
}
