/*
 * Drives the front-desk program against the test database: the sign-in form, the order flow of
 * frmMain, and PublicOperation's conversion of pending order rows and item dictionaries into order
 * lines. The constructor puts a signed-in employee into the static AdminInfo.adminInfo, which
 * supplies the default AddPerson on generated lines. Pending and Row build the string-typed table
 * frmMain uses for unsaved orders, and SaveLine stores one line so status and remark updates have
 * rows to work on. Form tests call private event handlers via ControlsTests.Call and read private
 * fields via Field.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using EVBEVO.PublicControl;
using TouchCY;
using TouchCY.FrontPos;
using Xunit;

namespace EVBEVO.Tests
{
    /// <summary>
    /// The front-desk program: sign-in, the order flow of frmMain and PublicOperation.
    /// </summary>
    public class TouchCYTests : DbTest
    {
        private readonly PublicOperation operation = new PublicOperation();

        public TouchCYTests()
        {
            // The signed-in user is static, so every test resets it here; the sign-in test clears
            // it again to see the form set it.
            AdminInfo.adminInfo = new AdminInfo();
            AdminInfo.adminInfo.EmpCode = "001";
            AdminInfo.adminInfo.EmpName = "管理员";
        }

        private static EVBEVO.Model.CY_LiuShui Bill(string lsh)
        {
            EVBEVO.Model.CY_LiuShui bill = new EVBEVO.Model.CY_LiuShui();
            bill.LSH = lsh;
            bill.TingBH = "01";
            bill.TaiBH = "0101";
            return bill;
        }

        /// <summary>A pending order row as frmMain builds it; ID is the dish's property ID.</summary>
        private static DataTable Pending(params object[][] rows)
        {
            DataTable dt = new DataTable();
            // Every column is created untyped, i.e. as string, so getModelByDt must parse IDs,
            // prices and counts itself; that parsing is what the failure cases test.
            foreach (string col in new string[] { "ID", "Code", "CodeName", "Norms", "Units", "Price", "HYPrice", "Cnt", "DiscountFlag", "MarkMethod", "PYM", "LBCode", "AddPerson", "AddDept", "TCBH", "TCMC", "WaitStatus", "TCMXId" })
            {
                dt.Columns.Add(col);
            }
            foreach (object[] row in rows)
            {
                DataRow dr = dt.NewRow();
                // Values come as name/value pairs: even positions are column names and odd
                // positions are their values.
                for (int i = 0; i < row.Length; i += 2)
                {
                    dr[(string)row[i]] = row[i + 1];
                }
                dt.Rows.Add(dr);
            }
            return dt;
        }

        private static object[] Row(string id, string code, string price, string cnt, params object[] more)
        {
            // Every row starts with LBCode 0101; extra pairs appended after it override that value
            // or fill other columns.
            List<object> row = new List<object> { "ID", id, "Code", code, "Price", price, "Cnt", cnt, "LBCode", "0101" };
            row.AddRange(more);
            return row.ToArray();
        }

        private long SaveLine(string lsh, string code)
        {
            decimal total;
            // One dish at 28 per unit for bill lsh; the returned database ID is what
            // setOrderStatus takes.
            List<EVBEVO.Model.CY_YingYe> lines = operation.getModelByDt(Pending(Row("1", code, "28", "1")), Bill(lsh), 1, out total);
            return new EVBEVO.BLL.CY_YingYe().Add(lines[0]);
        }

        [Fact]
        public void SignInChecksCodeAndPassword()
        {
            // Clearing the user first proves that a failed sign-in does not set one.
            AdminInfo.adminInfo = null;
            using (FrmLogin login = new FrmLogin())
            {
                ((TextBox)Field(login, "txtEmpCode")).Text = "001";
                ((TextBox)Field(login, "txtPassWord")).Text = "999";
                ControlsTests.Call(login, "btnLogin_Click", login, EventArgs.Empty);
                Assert.Equal("工号或密码错误", ((Label)Field(login, "labMessage")).Text);
                Assert.NotEqual(DialogResult.OK, login.DialogResult);
                // A wrong password leaves the form open and no user set.
                Assert.Null(AdminInfo.adminInfo);

                ((TextBox)Field(login, "txtPassWord")).Text = "123";
                ControlsTests.Call(login, "btnLogin_Click", login, EventArgs.Empty);
                // The right password closes the form with OK and loads the employee record.
                Assert.Equal(DialogResult.OK, login.DialogResult);
                Assert.Equal("管理员", AdminInfo.adminInfo.EmpName);
            }
        }

        [Fact]
        public void OrderAtAFreeTableIsSavedPrintedAndListed()
        {
            using (frmMain main = new frmMain())
            {
                // Clicking a free table opens it: the table row gets status 1 and a new bill
                // number.
                ControlsTests.Call(main, "gridTai_CellClick", null, new DataGridViewCellEventArgs(0, 0));
                DataRow tai = Rows("select Status,LSH from CY_Tai where TaiBH='0101'").Rows[0];
                Assert.Equal(1, tai["Status"]);
                string lsh = (string)tai["LSH"];
                Assert.Equal("0101", Scalar("select TaiBH from CY_LiuShui where LSH=@l", "@l", lsh));

                ControlsTests.Call(main, "userProductType1_EndDishTypeClickEvent", "0101");
                ControlsTests.Call(main, "gridDish_CellClick", null, new DataGridViewCellEventArgs(0, 0));
                // Clicking the first dish twice gives one line with count 2 rather than two lines.
                ControlsTests.Call(main, "gridDish_CellClick", null, new DataGridViewCellEventArgs(0, 0));
                ControlsTests.Call(main, "gridDish_CellClick", null, new DataGridViewCellEventArgs(0, 1));
                ControlsTests.Call(main, "btnOrder_Click", null, EventArgs.Empty);

                DataTable lines = Rows("select Code,Cnt,PriceTotal,AddPerson from CY_YingYe where LSH=@l order by Code", "@l", lsh);
                Assert.Equal(2, lines.Rows.Count);
                Assert.Equal(2m, lines.Rows[0]["Cnt"]);
                Assert.Equal(56m, lines.Rows[0]["PriceTotal"]);
                Assert.Equal("管理员", lines.Rows[1]["AddPerson"]);
                // Printing completes on its own schedule, so this waits up to five seconds for
                // three print tasks before the exact count is checked.
                for (int i = 0; i < 50 && Convert.ToInt32(Scalar("select count(1) from Print_PrintTask")) < 3; i++) Thread.Sleep(100);
                Assert.Equal(3, Convert.ToInt32(Scalar("select count(1) from Print_PrintTask")));
                Assert.Equal(2, ((UserDataGridView)Field(main, "gridOrder")).Rows.Count);
                Assert.Empty(((DataTable)Field(main, "pendingTable")).Rows);
                // The total is 2 × 28 + 26 = 82.00, and the pending table is emptied once the
                // order is saved.
                Assert.Equal("本次消费：82.00", ((Label)Field(main, "labTotal")).Text);
            }
        }

        [Fact]
        public void LineWaitStatusIsSet()
        {
            long id = SaveLine("L1", "01001");

            Assert.True(operation.setOrderStatus("等叫", id));
            Assert.Equal("等叫", Scalar("select WaitStatus from CY_YingYe where ID=@id", "@id", id));
            // An ID that matches no line returns false instead of throwing.
            Assert.False(operation.setOrderStatus("即起", id + 100));
        }

        [Fact]
        public void RemarkGoesOnEveryLineOfTheBillOnly()
        {
            SaveLine("L1", "01001");
            SaveLine("L1", "01002");
            SaveLine("L2", "01001");

            // The remark is set by bill number, so both L1 lines change and the L2 line keeps its
            // empty remark.
            operation.setRemark("少辣", "L1");

            Assert.Equal(2, Convert.ToInt32(Scalar("select count(1) from CY_YingYe where Remark=@r", "@r", "少辣")));
            Assert.Equal("", Scalar("select Remark from CY_YingYe where LSH='L2'"));
        }

        [Fact]
        public void OrderLinesFromItemDictionary()
        {
            Dictionary<string, OrderItem> items = new Dictionary<string, OrderItem>();
            items["a"] = new OrderItem { ID = "1", Code = "01001", Name = "宫保鸡丁", Price = 28, HYPrice = 25, Count = 2, LBCode = "0101" };
            decimal total;

            List<EVBEVO.Model.CY_YingYe> lines = operation.getModelByList(items, Bill("L1"), 1, out total);

            EVBEVO.Model.CY_YingYe line = Assert.Single(lines);
            // The total uses Price, 2 × 28 = 56, not the HYPrice of 25.
            Assert.Equal(56m, total);
            Assert.Equal(0, line.DiscountFlag);
            Assert.Equal("即起", line.WaitStatus);
            Assert.Equal("01", line.Macher);

            // An item that cannot become a line fails the call instead of being left out.
            items["b"] = new OrderItem { ID = "x", Code = "01002", Price = 26, Count = 1, LBCode = "0101" };
            // The ID "x" cannot be parsed, so the whole call throws instead of returning only the
            // valid line.
            Assert.Throws<FormatException>(() => operation.getModelByList(items, Bill("L1"), 1, out total));
        }

        [Fact]
        public void RowDefaultsAndRowsThatCannotBecomeLinesFailTheOrder()
        {
            DataTable dt = Pending(
                Row("1", "01001", "28", "1", "AddPerson", "", "DiscountFlag", ""),
                Row("3", "02001", "12", "2", "LBCode", "01", "AddPerson", "张三", "AddDept", "前厅", "DiscountFlag", "0"));
            decimal total;

            List<EVBEVO.Model.CY_YingYe> lines = operation.getModelByDt(dt, Bill("L1"), 1, out total);

            Assert.Equal(2, lines.Count);
            // The total is 28 + 2 × 12 = 52.
            Assert.Equal(52m, total);
            Assert.Equal("管理员", lines[0].AddPerson);
            // An empty AddPerson falls back to the signed-in employee, and an empty DiscountFlag
            // becomes 1.
            Assert.Equal(1, lines[0].DiscountFlag);
            Assert.Equal("01", lines[0].SmalLB);
            Assert.Equal("张三", lines[1].AddPerson);
            Assert.Equal("前厅", lines[1].AddDept);
            Assert.Equal(0, lines[1].DiscountFlag);
            Assert.Equal("01", lines[1].BigLB);
            // The four-character LBCode 0101 gives SmalLB 01; the two-character LBCode 01 gives
            // BigLB 01 and leaves SmalLB null.
            Assert.Null(lines[1].SmalLB);

            // A bad ID, an empty count with a price, or a dish with no property row fails the whole call.
            foreach (object[] bad in new[] { Row("x", "01002", "26", "1"), Row("2", "01002", "26", ""), Row("999", "01002", "26", "1") })
            {
                // Each bad row is paired with a good one, so the call must fail as a whole rather
                // than skip the bad row.
                Assert.ThrowsAny<SystemException>(() => operation.getModelByDt(Pending(Row("1", "01001", "28", "1"), bad), Bill("L1"), 1, out total));
            }
        }
    }
}
