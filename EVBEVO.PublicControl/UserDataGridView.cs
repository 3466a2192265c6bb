/*
 * DataGridView subclass that turns off the new-row line and can stretch an image over the grid
 * area after the base background is painted. When DispRowNo is set, it draws 1-based row numbers
 * in the row headers. The number brush is created once from the header foreground color and
 * released in Dispose.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace EVBEVO.PublicControl
{
    public class UserDataGridView : DataGridView
    {

        /// <summary>
        /// 行号画刷
        /// </summary>
        private SolidBrush solidBrush;
        //背景图片
        private Image m_Image;

        /// <summary>
        /// 显示行头序号
        /// </summary>
        public bool DispRowNo = false;


        /// <summary>
        /// 构造函数
        /// </summary>
        public UserDataGridView()
        {
            AllowUserToAddRows = false;
            // The brush color is taken once here, so later changes to
            // RowHeadersDefaultCellStyle.ForeColor do not recolor the numbers.
            solidBrush = new SolidBrush(this.RowHeadersDefaultCellStyle.ForeColor);
        }

        /// <summary>
        /// 背景图片
        /// </summary>
        [Description("设置或获取DataGridView的背景图片")]
        public Image BackGroundImage
        {
            get
            {
                return m_Image;
            }
            set
            {
                m_Image = value;
            }
        }

        protected override void PaintBackground(Graphics graphics, Rectangle clipBounds, Rectangle gridBounds)
        {
            base.PaintBackground(graphics, clipBounds, gridBounds);
            // The image is drawn after the base background and stretched to gridBounds, so it
            // covers the base fill.
            if (this.m_Image != null)
                graphics.DrawImage(this.m_Image, gridBounds);
        }

        protected override void OnRowPostPaint(DataGridViewRowPostPaintEventArgs e)
        {
            if (DispRowNo)
            {
                // Row index 0 shows "1". The text is drawn in the row's inherited font at an
                // offset of 15 by 5 pixels from the row's top-left corner.
                e.Graphics.DrawString((e.RowIndex + 1).ToString(), e.InheritedRowStyle.Font, solidBrush, e.RowBounds.Location.X + 15, e.RowBounds.Location.Y + 5);
            }
            base.OnRowPostPaint(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                solidBrush.Dispose();
            base.Dispose(disposing);
        }


    }
}
