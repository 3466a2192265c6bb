/*
 * Paged strip of category buttons. SetEndDishType reloads every CY_Leibie row with a non-empty
 * SmallCode through the BLL, then builds buttons for the current page of DISH_TYPE_COUNT items and
 * sets the Previous and Next buttons' enabled state. The page buttons change endDishTypePageIndex
 * before calling SetEndDishType, so each page turn re-queries the list. Clicking a category button
 * moves the checked flag to it and raises EndDishTypeClickEvent with the button's Tag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace EVBEVO.PublicControl
{
    public class userProductType : UserControl
    {
        private EVBEVO.BLL.CY_Leibie leiBll = new EVBEVO.BLL.CY_Leibie();

        /// <summary>
        /// 每页显示的菜品数量
        /// </summary>
        private int DISH_TYPE_COUNT = 5;

        private int topDishTypePageIndex = 1;
        /// <summary>
        /// One-based current page. It is changed by the page buttons and reset by InitData, and
        /// read by SetEndDishType.
        /// </summary>
        private int endDishTypePageIndex = 1;

        /// <summary>
        /// 点击菜品大类事件
        /// </summary>
        public event EndDishTypeClickHandler EndDishTypeClickEvent;

        private int topTotalPage = 0;
        /// <summary>
        /// Recomputed only when the list exceeds one page; otherwise it keeps its previous value,
        /// starting at 0.
        /// </summary>
        private int endTotalPage = 0;

        /// <summary>
        /// 初始化菜品明细数据源
        /// </summary>
        private List<EVBEVO.Model.CY_Leibie> endDishTypeList = new List<EVBEVO.Model.CY_Leibie>();
        private int topDishTypeIndex = 0;


        public userProductType()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it fills flpProductType and toggles btnPre
            // and btnNext.
            this.InitControl();
        }
        private bool IfFirstClick = false;
        public userProductTypeInfo firstEndDishTyp = null;
        private userProductTypeInfo checkEndDishTypeInfo = null;
        /// <summary>
        /// 初始化菜品控件
        /// </summary>
        public void InitControl()
        {
            // Exceptions while loading are swallowed, which leaves the panel empty or partly
            // filled.
            try
            {
                SetEndDishType();//初始化菜品种类
                if (endTotalPage > 1)
                {
                    this.SetEndButttonVisable(false, true);

                }
                else
                {
                    //按大类划分
                    this.SetEndButttonVisable(false, false);

                }

            }
            catch
            { }
        }
        /// <summary>
        /// 触发菜品大类单击事件
        /// </summary>
        /// <param name="parentId"></param>
        private void SendEndDishTypeClickEvent(string parentId)
        {
            // The event is raised only when there is at least one handler, which receives the
            // category code string.
            if (EndDishTypeClickEvent != null)
            {


                EndDishTypeClickEvent(parentId);
            }
        }

        public userProductTypeInfo firstDishType = null;
        public userProductTypeInfo checkTopDishTypeInfo = null;

        /// <summary>
        /// 初始化指定范围菜品子产
        /// </summary>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        private void SetEndDishOnePage(int startIndex, int endIndex)
        {
            // Rebuilds the panel with one button for each index from startIndex up to endIndex,
            // excluding endIndex.
            this.flpProductType.Controls.Clear();
            int i = 0;
            for (int orderNo = startIndex; orderNo < endIndex; orderNo++)
            {
                EVBEVO.Model.CY_Leibie dishType = endDishTypeList[orderNo];

                userProductTypeInfo dishTypeInfo = new userProductTypeInfo(dishType, orderNo);

                dishTypeInfo.Location = new System.Drawing.Point(1 + userProductTypeInfo.DishWidth * orderNo, 5);

                dishTypeInfo.Click += new EventHandler(endDishType_Click);

                // When IfFirstEndType is set, the first button created since the last InitData is
                // remembered and checked. It stays remembered across page turns.
                if (IfFirstEndType)
                {
                    if (firstEndDishTyp == null)
                    {
                        firstEndDishTyp = dishTypeInfo;
                        firstEndDishTyp.IfCheck = true;
                        checkEndDishTypeInfo = firstEndDishTyp;
                    }
                }
                // i counts within the page, so the first button on every page is checked and
                // becomes the current selection.
                if (i == 0)
                {
                    checkEndDishTypeInfo = dishTypeInfo;
                    checkEndDishTypeInfo.IfCheck = true;
                }
                this.flpProductType.Controls.Add(dishTypeInfo);
                i++;
            }
        }
        public void InitData()
        {
            // Only resets state. The list is not reloaded until SetEndDishType runs again.
            topDishTypePageIndex = 1;
            endDishTypePageIndex = 1;
            firstDishType = null;
            firstEndDishTyp = null;
        }
        public void InitCheck()
        {
            flpProductType.Controls.Clear();

            if (firstEndDishTyp != null)
            {
                // checkEndDishTypeInfo is non-null here because it was assigned together with
                // firstEndDishTyp in SetEndDishOnePage.
                checkEndDishTypeInfo.IfCheck = false;
                checkEndDishTypeInfo = null;
                firstEndDishTyp.IfCheck = true;
                checkEndDishTypeInfo = firstEndDishTyp;


                checkEndDishTypeInfo.IfCheck = true;

            }

        }

        /// <summary>
        /// 点击大类菜种事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void endDishType_Click(object sender, EventArgs e)
        {
            userProductTypeInfo dishTypeInfo = sender as userProductTypeInfo;
            // Toggles the clicked button and then the previously checked one. Clicking the button
            // that is already checked flips it twice, so it stays checked.
            dishTypeInfo.IfCheck = !dishTypeInfo.IfCheck;
            if (checkEndDishTypeInfo != null)
            {
                checkEndDishTypeInfo.IfCheck = !checkEndDishTypeInfo.IfCheck;
            }
            checkEndDishTypeInfo = dishTypeInfo;
            // Tag is BigCode followed by SmallCode, set in userProductTypeInfo.Init. No event is
            // raised for an empty tag.
            if (dishTypeInfo.Tag != null && dishTypeInfo.Tag.ToString() != string.Empty)
            {
                SendEndDishTypeClickEvent(dishTypeInfo.Tag.ToString());


            }
        }

        /// <summary>
        /// 初始化菜品大类
        /// </summary>
        private void SetEndDishType()
        {
            try
            {
                flpProductType.Controls.Clear();
                // The where condition keeps only rows whose SmallCode is neither null nor empty.
                endDishTypeList = leiBll.GetModelList("  Isnull(SmallCode,'')!=''");

                if (endDishTypeList != null && endDishTypeList.Count > 0)
                {
                    if (IfFirstClick)
                    {
                        IfFirstEndType = true;
                    }
                    int totalDishTypeCount = endDishTypeList.Count;
                    // Five or fewer categories fit on one page, so both page buttons are disabled.
                    if (totalDishTypeCount <= DISH_TYPE_COUNT)
                    {
                        this.SetEndDishOnePage(0, totalDishTypeCount);
                        //按大类划分
                        this.SetEndButttonVisable(false, false);
                    }
                    else
                    {
                        // Example: 12 categories divided by 5 gives 2.4, which rounds up to 3
                        // pages. Pages 1 and 2 show indexes 0–4 and 5–9, and page 3 shows indexes
                        // 10–11.
                        endTotalPage = (int)decimal.Ceiling((Convert.ToDecimal(totalDishTypeCount) / DISH_TYPE_COUNT));
                        if (endDishTypePageIndex == endTotalPage)
                        {
                            this.SetEndDishOnePage((endDishTypePageIndex - 1) * DISH_TYPE_COUNT, totalDishTypeCount);
                            this.SetEndButttonVisable(true, false);
                        }
                        else
                        {
                            this.SetEndDishOnePage((endDishTypePageIndex - 1) * DISH_TYPE_COUNT, endDishTypePageIndex * DISH_TYPE_COUNT);
                            this.SetEndButttonVisable(false, true);
                        }

                    }

                }
                else
                {
                    // A null or empty list leaves no buttons, disables both page buttons and
                    // clears IfFirstEndType.
                    IfFirstEndType = false;
                    this.SetEndButttonVisable(false, false);
                }


            }
            catch (Exception)
            {
            }

        }
        private bool ifFirstEndType = false;
        public bool IfFirstEndType
        {
            get { return ifFirstEndType; }
            set { ifFirstEndType = value; }
        }
        private void SetEndButttonVisable(bool preVisable, bool nextVisable)
        {
            // Sets Enabled, not Visible, on the two page buttons.
            btnNext.Enabled = nextVisable;
            btnPre.Enabled = preVisable;
        }


        private void btnEndPrePage_Click(object sender, EventArgs e)
        {
            try
            {
                // The index is decremented before reloading. Disabling Previous on page 1 is what
                // keeps the index at 1 or above.
                endDishTypePageIndex--;
                this.SetEndDishType();
                if (endDishTypePageIndex == 1)
                    this.SetEndButttonVisable(false, true);
                else
                    this.SetEndButttonVisable(true, true);

            }
            catch (Exception)
            {
            }
        }

        private void btnEndNextPage_Click(object sender, EventArgs e)
        {
            // Not wrapped in try, but SetEndDishType catches its own exceptions.
            endDishTypePageIndex++;
            this.SetEndDishType();

            // Next is disabled once the index reaches endTotalPage, which keeps the page within
            // range.
            if (endDishTypePageIndex == endTotalPage)
            {
                this.SetEndButttonVisable(true, false);
            }
            else
            {
                this.SetEndButttonVisable(true, true);
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnPre;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.FlowLayoutPanel flpProductType;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnNext = new System.Windows.Forms.Button();
            this.btnPre = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.flpProductType = new System.Windows.Forms.FlowLayoutPanel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.Location = new System.Drawing.Point(75, 3);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(60, 30);
            this.btnNext.TabIndex = 0;
            this.btnNext.Text = "下一页";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnEndNextPage_Click);
            // 
            // btnPre
            // 
            this.btnPre.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPre.Location = new System.Drawing.Point(9, 3);
            this.btnPre.Name = "btnPre";
            this.btnPre.Size = new System.Drawing.Size(60, 30);
            this.btnPre.TabIndex = 0;
            this.btnPre.Text = "上一页";
            this.btnPre.UseVisualStyleBackColor = true;
            this.btnPre.Click += new System.EventHandler(this.btnEndPrePage_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnPre);
            this.panel1.Controls.Add(this.btnNext);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(638, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(140, 37);
            this.panel1.TabIndex = 2;
            // 
            // flpProductType
            // 
            this.flpProductType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpProductType.Location = new System.Drawing.Point(0, 0);
            this.flpProductType.Name = "flpProductType";
            this.flpProductType.Size = new System.Drawing.Size(638, 37);
            this.flpProductType.TabIndex = 3;
            // 
            // userProductType
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flpProductType);
            this.Controls.Add(this.panel1);
            this.Name = "userProductType";
            this.Size = new System.Drawing.Size(778, 37);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
