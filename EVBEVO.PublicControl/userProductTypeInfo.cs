using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using EVBEVO.Model;

namespace EVBEVO.PublicControl
{
    /// <summary>
    /// 菜品种类button
    /// </summary>
    public class userProductTypeInfo : Button
    {
        private const int DISH_TYPE_WIDTH = 120;

        private const int DISH_TYPE_HEIGHT = 30;

        private CY_Leibie dto;

        /// <summary>
        /// 菜品种类在集合中的索引值
        /// </summary>
        private readonly int topListIndex;

        /// <summary>
        /// 未选中时的按钮颜色
        /// </summary>
        private Color backColor;

        /// <summary>
        /// 未选中时的按钮图片
        /// </summary>
        private Image backImage;
        private bool _ifCheck = false;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dto">菜品种类业务对象</param>
        /// <param name="topListIndex">菜品种类在集合中的索引值</param>
        public userProductTypeInfo(CY_Leibie dto, int topListIndex)
        {
            this.topListIndex = topListIndex;
            this.dto = dto;
            InitializeComponent();
            backImage = Image;
            Init();
            this.FlatAppearance.BorderSize = 0;//将边框关闭
            this.FlatStyle = FlatStyle.Flat;
        }
         public userProductTypeInfo(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }
        /// <summary>
        /// 是否选中当前分类
        /// </summary>
        public bool IfCheck
        {
            get { return _ifCheck; }
            set
            {
                this._ifCheck = value;
            }
        }
        /// <summary>
        /// 菜品种类业务对象
        /// </summary>
        public CY_Leibie dishTypeDto
        {
            get { return dto; }
        }

        /// <summary>
        /// 菜品种类 长度
        /// </summary>
        public static int DishWidth
        {
            get { return DISH_TYPE_WIDTH; }
        }

        /// <summary>
        /// 菜品种类 宽度
        /// </summary>
        public static int DishHeight
        {
            get { return DISH_TYPE_HEIGHT; }
        }

        /// <summary>
        /// 获取菜品种类在 集合中的 索引值
        /// </summary>
        public int TopListIndex
        {
            get { return topListIndex; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            
            this.Width = DishWidth;
            this.Height = DishHeight;
        }

        /// <summary>
        /// 菜品种类类型 初始化
        /// </summary>
        private void Init()
        {
            this.BackColor = System.Drawing.Color.FromArgb(211, 211, 211);
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ForeColor = System.Drawing.Color.Black;
            this.Width = DISH_TYPE_WIDTH;
            this.Text = this.dto.SmallName;
            this.Tag = this.dto.BigCode + this.dto.SmallCode;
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

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
