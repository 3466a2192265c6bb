/*
 * Shows a form with one DateTimeControl. Each DataChange opens a modal FrmMessageMultiple showing
 * the event's time as yyyy-MM-dd HH:mm:ss and the text returned by GetSelctDate.
 */
using System;
using System.Windows.Forms;
using EVBEVO.PublicControl;

namespace ControlsExample
{
    /// <summary>
    /// 公共控件示例：选日期后用多行消息框显示所选日期
    /// </summary>
    static class Program
    {
        /// <summary>
        /// WinForms controls and modal dialogs need the main thread to run in a single-threaded
        /// apartment.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Form form = new Form();
            form.Text = "DateTimeControl";
            DateTimeControl dateControl = new DateTimeControl();
            dateControl.Location = new System.Drawing.Point(20, 20);
            dateControl.Width = 180;
            dateControl.DataChange += e =>
            {
                FrmMessageMultiple message = new FrmMessageMultiple();
                message.strMainMessage = e.DataTime.ToString("yyyy-MM-dd HH:mm:ss");
                message.strMessageInformation = "GetSelctDate: " + dateControl.GetSelctDate();
                message.ShowDialog(form);
            };
            form.Controls.Add(dateControl);
            Application.Run(form);
        }
    }
}
