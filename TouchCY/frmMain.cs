/*
 * Front-counter ordering screen. Clicking a row of gridTai selects that table; if its status Zt is
 * 0, it first opens the table by adding a serial-number record and marking the table busy.
 * Clicking a category fills gridDish, and clicking dishes builds up pendingTable. Ordering turns
 * pendingTable into CY_YingYe lines through getModelByDt, saves and prints them, clears the table
 * and rebinds gridOrder for the table's serial number. The tai field is the shared state that the
 * order, wait and remark buttons act on. The constructor reads AdminInfo.adminInfo, so a login
 * must have set it before this form is created.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using EVBEVO.Model;
using EVBEVO.PublicControl;
using TouchCY.FrontPos;

namespace TouchCY
{
    /// <summary>
    /// 前台主界面：选台开台、按类别点菜、下单打印、等叫即起、整单备注
    /// </summary>
    public class frmMain : Form
    {
        PublicOperation operation = new PublicOperation();
        EVBEVO.BLL.CY_Tai taiBll = new EVBEVO.BLL.CY_Tai();
        EVBEVO.BLL.CY_LiuShui liuShuiBll = new EVBEVO.BLL.CY_LiuShui();
        EVBEVO.BLL.CY_Product productBll = new EVBEVO.BLL.CY_Product();
        EVBEVO.BLL.CY_YingYe yingYeBll = new EVBEVO.BLL.CY_YingYe();

        /// <summary>
        /// 当前房台
        /// </summary>
        private TaiModle tai = null;

        /// <summary>
        /// 待下单的菜品，列即 getModelByDt 读取的列
        /// </summary>
        private DataTable pendingTable = new DataTable();

        public frmMain()
        {
            InitializeComponent();
            // Price, HYPrice and Cnt are decimal columns so that gridDish_CellClick can unbox Cnt
            // as decimal and add one; every other column is a string, and unset ones stay DBNull.
            foreach (string col in new string[] { "ID", "Code", "CodeName", "Norms", "Units", "Price", "HYPrice", "Cnt", "DiscountFlag", "MarkMethod", "PYM", "LBCode", "AddPerson", "AddDept", "TCBH", "TCMC", "WaitStatus", "TCMXId" })
            {
                pendingTable.Columns.Add(col, col == "Price" || col == "HYPrice" || col == "Cnt" ? typeof(decimal) : typeof(string));
            }
            gridPending.DataSource = pendingTable;
            // Throws NullReferenceException if no login has filled AdminInfo.adminInfo.
            this.Text = "前台点菜 - " + AdminInfo.adminInfo.EmpName;
            BindTai();
        }

        private void BindTai()
        {
            gridTai.DataSource = taiBll.GetList("").Tables[0];
        }

        private void ShowMessage(string message, string information)
        {
            FrmMessageMultiple frm = new FrmMessageMultiple();
            frm.strMainMessage = message;
            frm.strMessageInformation = information;
            frm.ShowDialog(this);
        }

        /// <summary>
        /// 选台，空台则开台（新流水号）
        /// </summary>
        private void gridTai_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            try
            {
                DataRow dr = ((DataTable)gridTai.DataSource).Rows[e.RowIndex];
                tai = operation.TaiModelConvert(dr);
                if (tai.Zt == 0)
                {
                    CY_LiuShui ls = new CY_LiuShui();
                    // The serial number is the current time to the second (yyyyMMddHHmmss)
                    // followed by the table code, so table A01 opened at 12:30:05 gets a serial
                    // ending in 123005A01.
                    ls.LSH = DateTime.Now.ToString("yyyyMMddHHmmss") + tai.TaiBH;
                    ls.TingBH = tai.TingBH;
                    ls.TaiBH = tai.TaiBH;
                    ls.StartTime = DateTime.Now;
                    liuShuiBll.Add(ls);
                    // After the table is marked with status 1, the new serial and the start time,
                    // the grid is reloaded and the same row index is read again so that tai picks
                    // up the stored serial. This relies on GetList returning rows in the same
                    // order.
                    taiBll.UpdateStatus(long.Parse(tai.ID), 1, ls.LSH, ls.StartTime.Value);
                    BindTai();
                    tai = operation.TaiModelConvert(((DataTable)gridTai.DataSource).Rows[e.RowIndex]);
                }
                labTai.Text = tai.TaiMC + "  " + tai.Lsh;
                // Loads the ordered lines of this serial number into gridOrder.
                operation.gridBind(gridOrder, "", true, false, tai.Lsh);
            }
            catch (Exception ex)
            {
                ShowMessage("开台失败", ex.ToString());
            }
        }

        /// <summary>
        /// 点击菜类，列出该类的菜品
        /// </summary>
        private void userProductType1_EndDishTypeClickEvent(string parentId)
        {
            gridDish.DataSource = productBll.GetProductBySmallCode(parentId);
        }

        /// <summary>
        /// 点菜：加入待下单表，已有则数量加一
        /// </summary>
        private void gridDish_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            DataRow dish = ((DataTable)gridDish.DataSource).Rows[e.RowIndex];
            foreach (DataRow row in pendingTable.Rows)
            {
                // Matching is by ID only, so clicking one dish three times gives one row with Cnt
                // 3 rather than three rows, and the other fields of that row stay as first set.
                if (row["ID"].ToString() == dish["ID"].ToString())
                {
                    row["Cnt"] = (decimal)row["Cnt"] + 1;
                    return;
                }
            }
            DataRow dr = pendingTable.NewRow();
            dr["ID"] = dish["ID"].ToString();
            // The dish grid's columns carry Chinese captions from GetProductBySmallCode. Norms,
            // MarkMethod, AddPerson, AddDept, TCBH, TCMC and TCMXId are never set here and stay
            // DBNull.
            dr["Code"] = dish["编码"].ToString();
            dr["CodeName"] = dish["名称"].ToString();
            dr["Units"] = dish["单位"].ToString();
            dr["Price"] = dish["正常价格"];
            dr["HYPrice"] = dish["会员价格"];
            dr["Cnt"] = 1m;
            dr["DiscountFlag"] = dish["DiscountFlag"].ToString();
            dr["PYM"] = dish["助记码"].ToString();
            dr["LBCode"] = dish["LBCode"].ToString();
            dr["WaitStatus"] = "即起";
            pendingTable.Rows.Add(dr);
        }

        /// <summary>
        /// 下单：保存明细、打印、刷新账单
        /// </summary>
        private void btnOrder_Click(object sender, EventArgs e)
        {
            if (tai == null)
            {
                ShowMessage("请先选择房台", "");
                return;
            }
            if (pendingTable.Rows.Count == 0)
            {
                ShowMessage("没有待下单的菜品", "");
                return;
            }
            try
            {
                CY_LiuShui ls = new CY_LiuShui();
                ls.LSH = tai.Lsh;
                ls.TingBH = tai.TingBH;
                ls.TaiBH = tai.TaiBH;
                decimal total;
                // The third argument is passed as 1, and the order total comes back through the
                // out parameter.
                List<CY_YingYe> lines = operation.getModelByDt(pendingTable, ls, 1, out total);
                foreach (CY_YingYe line in lines)
                {
                    yingYeBll.Add(line);
                }
                // Printing reads pendingTable, so it has to come before Clear.
                new PrintControl(tai, pendingTable).Print();
                pendingTable.Clear();
                operation.gridBind(gridOrder, "", true, false, tai.Lsh);
                // Shows only this order's total, not the whole bill for the serial number.
                labTotal.Text = "本次消费：" + total.ToString("0.00");
            }
            catch (Exception ex)
            {
                ShowMessage("下单失败", ex.ToString());
            }
        }

        /// <summary>
        /// 等叫 / 即起
        /// </summary>
        private void btnWait_Click(object sender, EventArgs e)
        {
            if (gridOrder.CurrentRow == null)
            {
                ShowMessage("请先选择已下单的菜品", "");
                return;
            }
            // Both the 等叫 and 即起 buttons use this handler; each passes its own caption as the new
            // status, together with the ID of the selected order line.
            operation.setOrderStatus(((Button)sender).Text, Convert.ToInt64(gridOrder.CurrentRow.Cells["ID"].Value));
            operation.gridBind(gridOrder, "", true, false, tai.Lsh);
        }

        /// <summary>
        /// 整单备注
        /// </summary>
        private void btnRemark_Click(object sender, EventArgs e)
        {
            if (tai == null)
            {
                ShowMessage("请先选择房台", "");
                return;
            }
            // The remark is stored against the serial number as a whole, and gridOrder is then
            // reloaded to show it.
            operation.setRemark(txtRemark.Text, tai.Lsh);
            operation.gridBind(gridOrder, "", true, false, tai.Lsh);
        }

        #region Windows Form Designer generated code

        private userProductType userProductType1;
        private UserDataGridView gridTai;
        private UserDataGridView gridDish;
        private UserDataGridView gridPending;
        private UserDataGridView gridOrder;
        private Label labTai;
        private Label labTotal;
        private TextBox txtRemark;
        private Button btnOrder;
        private Button btnWaitCall;
        private Button btnNow;
        private Button btnRemark;

        private UserDataGridView NewGrid(string name, int x, int y, int width, int height)
        {
            UserDataGridView grid = new UserDataGridView();
            grid.Name = name;
            grid.Location = new System.Drawing.Point(x, y);
            grid.Size = new System.Drawing.Size(width, height);
            // Grids are read-only with full-row selection, so a click reaches the CellClick
            // handlers instead of starting a cell edit.
            grid.ReadOnly = true;
            grid.DispRowNo = true;
            // Mono的行样式只继承行模板，行号要用的字体须写在行模板里
            grid.RowTemplate.DefaultCellStyle.Font = this.Font;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.Controls.Add(grid);
            return grid;
        }

        private Button NewButton(string name, string text, int x, EventHandler click)
        {
            Button button = new Button();
            button.Name = name;
            button.Text = text;
            // Every button sits on the same row at y 560 with size 80 × 36; only x differs.
            button.Location = new System.Drawing.Point(x, 560);
            button.Size = new System.Drawing.Size(80, 36);
            button.Click += click;
            this.Controls.Add(button);
            return button;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.userProductType1 = new userProductType();
            this.userProductType1.Location = new System.Drawing.Point(250, 5);
            this.userProductType1.Name = "userProductType1";
            this.userProductType1.Size = new System.Drawing.Size(925, 37);
            this.userProductType1.EndDishTypeClickEvent += new EndDishTypeClickHandler(this.userProductType1_EndDishTypeClickEvent);
            this.Controls.Add(this.userProductType1);
            this.gridTai = NewGrid("gridTai", 5, 5, 240, 590);
            this.gridTai.CellClick += new DataGridViewCellEventHandler(this.gridTai_CellClick);
            this.gridDish = NewGrid("gridDish", 250, 45, 500, 250);
            this.gridDish.CellClick += new DataGridViewCellEventHandler(this.gridDish_CellClick);
            this.gridPending = NewGrid("gridPending", 250, 300, 500, 250);
            this.gridOrder = NewGrid("gridOrder", 755, 45, 420, 505);
            this.labTai = new Label();
            this.labTai.Location = new System.Drawing.Point(340, 570);
            this.labTai.Size = new System.Drawing.Size(250, 20);
            this.Controls.Add(this.labTai);
            this.labTotal = new Label();
            this.labTotal.Location = new System.Drawing.Point(595, 570);
            this.labTotal.Size = new System.Drawing.Size(155, 20);
            this.Controls.Add(this.labTotal);
            this.btnOrder = NewButton("btnOrder", "下单", 250, new EventHandler(this.btnOrder_Click));
            this.btnWaitCall = NewButton("btnWaitCall", "等叫", 755, new EventHandler(this.btnWait_Click));
            this.btnNow = NewButton("btnNow", "即起", 840, new EventHandler(this.btnWait_Click));
            this.txtRemark = new TextBox();
            this.txtRemark.Location = new System.Drawing.Point(925, 566);
            this.txtRemark.Size = new System.Drawing.Size(165, 21);
            this.Controls.Add(this.txtRemark);
            this.btnRemark = NewButton("btnRemark", "备注", 1095, new EventHandler(this.btnRemark_Click));
            this.ClientSize = new System.Drawing.Size(1180, 600);
            this.Name = "frmMain";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
