/*
 * Tests public controls that need no database. It checks PublicPrint's binary DataSet
 * serialization and DateTimeControl's default value and change event. It checks
 * FrmMessageMultiple's collapsed and expanded heights and UserDataGridView's painting, compared
 * pixel by pixel. Private event handlers are run through Call, which PublicControlDbTests also
 * uses. The assembly attribute turns off parallel tests for the whole assembly, because DbTest
 * sets the static DbHelperSQL connection string and the WinForms tests share UI state.
 */
using System;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using EVBEVO.PublicControl;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EVBEVO.Tests
{
    /// <summary>
    /// 不需要数据库的公共控件：打印数据序列化、日期控件、多行消息框、表格
    /// </summary>
    public class ControlsTests
    {
        /// <summary>
        /// Finds an instance method of any visibility by name and invokes it. A misspelt name makes
        /// GetMethod return null, so the call fails with NullReferenceException. An exception
        /// inside the method arrives wrapped in TargetInvocationException.
        /// </summary>
        internal static void Call(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        [Fact]
        public void PrintDataSurvivesBinaryRoundTrip()
        {
            DataSet ds = new DataSet();
            DataTable dt = ds.Tables.Add("Table1");
            dt.Columns.Add("Code", typeof(string));
            dt.Columns.Add("Cnt", typeof(decimal));
            dt.Rows.Add("01001", 2.5m);
            // Both constructor arguments are null because only the serialization methods are used.
            PublicPrint print = new PublicPrint(null, null);
            string err = "";

            DataSet back = print.BinaryToDataset(print.DatasetToBinary(ds, ref err));

            // The error text is passed by ref and stays empty on success.
            Assert.Equal("", err);
            Assert.Equal("01001", back.Tables["Table1"].Rows[0]["Code"]);
            Assert.Equal(2.5m, back.Tables["Table1"].Rows[0]["Cnt"]);
            // A null byte array gives back null rather than throwing.
            Assert.Null(print.BinaryToDataset(null));
        }

        [Fact]
        public void DateTimeControlNormalisesDefaultAndRaisesChange()
        {
            DateTimeControl control = new DateTimeControl();
            DateTime? changed = null;
            control.DataChange += e => changed = e.DataTime;

            // A loosely written date such as "2020/1/5 8:3" is stored as "2020-01-05 08:03:00",
            // and DataChange reports the same DateTime.
            control.SetDefaultValue("2020/1/5 8:3");

            Assert.Equal("2020-01-05 08:03:00", control.GetSelctDate());
            Assert.Equal(new DateTime(2020, 1, 5, 8, 3, 0), changed);

            changed = null;
            // An empty default keeps the previous value and raises no change event.
            control.SetDefaultValue("");
            Assert.Equal("2020-01-05 08:03:00", control.GetSelctDate());
            Assert.Null(changed);
        }

        [Fact]
        public void MessageDetailsPaneOpensAndCloses()
        {
            using (FrmMessageMultiple frm = new FrmMessageMultiple())
            {
                frm.strMainMessage = "下单失败";
                frm.strMessageInformation = "details";
                // The Load and click handlers run without showing the form. The collapsed height
                // is 158, and each label click toggles between 158 and 350.
                Call(frm, "FrmMessageMultiple_Load", frm, EventArgs.Empty);
                Assert.Equal(158, frm.Height);

                Call(frm, "label1_Click", frm, EventArgs.Empty);
                Assert.Equal(350, frm.Height);

                Call(frm, "label1_Click", frm, EventArgs.Empty);
                Assert.Equal(158, frm.Height);
            }
        }

        /// <summary>
        /// Renders the whole grid into a new bitmap of the grid's own size.
        /// </summary>
        private static Bitmap Draw(UserDataGridView grid)
        {
            Bitmap bmp = new Bitmap(grid.Width, grid.Height);
            grid.DrawToBitmap(bmp, new Rectangle(0, 0, grid.Width, grid.Height));
            return bmp;
        }

        /// <summary>
        /// Compares every pixel of a against b, so b must be at least as large as a, or GetPixel
        /// throws.
        /// </summary>
        private static bool Same(Bitmap a, Bitmap b)
        {
            for (int x = 0; x < a.Width; x++)
                for (int y = 0; y < a.Height; y++)
                    if (a.GetPixel(x, y) != b.GetPixel(x, y)) return false;
            return true;
        }

        [Fact]
        public void GridDrawsRowNumbersOnlyWhenAsked()
        {
            // The grid sits on a shown form, so it has a window handle and laid-out rows when
            // drawn.
            using (Form form = new Form())
            {
                UserDataGridView grid = new UserDataGridView();
                grid.Size = new Size(300, 120);
                form.Controls.Add(grid);
                DataTable dt = new DataTable();
                dt.Columns.Add("名称");
                dt.Rows.Add("宫保鸡丁");
                dt.Rows.Add("拍黄瓜");
                // Mono's rows inherit their style from the row template only, so it names the font
                grid.RowTemplate.DefaultCellStyle.Font = grid.Font;
                grid.DataSource = dt;
                form.Show();

                int postPainted = 0;
                // The counter is attached before the first draw, so that draw runs with row
                // numbers still off.
                grid.RowPostPaint += (sender, e) => postPainted++;
                Bitmap plain = Draw(grid);
                // Handlers of the row post-paint event run with row numbers off too.
                Assert.NotEqual(0, postPainted);
                grid.DispRowNo = true;
                Bitmap numbered = Draw(grid);

                Assert.Equal(2, grid.Rows.Count);
                // Turning on DispRowNo must change the rendered pixels for the same two rows.
                Assert.False(Same(plain, numbered));
            }
        }

        [Fact]
        public void GridPaintsItsBackgroundImage()
        {
            using (Form form = new Form())
            {
                UserDataGridView grid = new UserDataGridView();
                grid.Size = new Size(200, 100);
                form.Controls.Add(grid);
                // A 10×10 solid red image is set as the grid background.
                Bitmap red = new Bitmap(10, 10);
                using (Graphics g = Graphics.FromImage(red)) g.Clear(Color.Red);
                form.Show();

                grid.BackGroundImage = red;
                Bitmap bmp = Draw(grid);

                // The centre pixel of the 200×100 grid must be red. ToArgb is compared because
                // Color equality also compares the colour's name, and a pixel read back never
                // equals the named Color.Red.
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(100, 50).ToArgb());
            }
        }
    }
}
