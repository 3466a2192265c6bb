/*
 * Wraps a date-time picker and a text box in one control that shows the chosen moment as
 * "yyyy-MM-dd HH:mm:ss" and passes each change to subscribers through DataChange. When the
 * picker's value changes or its drop-down closes, the text box is refreshed and the event is
 * raised. SetDefaultValue loads a value from outside, and GetSelctDate reads the value back as
 * text.
 */
using System;

using System.Drawing;

using System.Windows.Forms;

using EVBEVO.BLL;





namespace EVBEVO.PublicControl

{

    public class DateTimeControl : UserControl

    {



        private DateTimePicker dateTimePicker1;

        private TextBox txtSelDate;

        private System.ComponentModel.IContainer components = null;

        public event ChanageDelegate DataChange;
        public delegate void ChanageDelegate(DataTimeControlEventArgs e);

        public DateTimeControl()

        {

            InitializeComponent();

            // The picker starts at its own default value, so the text box shows that value before
            // any default is set.
            this.txtSelDate.Text = dateTimePicker1.Value.ToString("yyyy-MM-dd HH:mm:ss");

         }



        /// <summary>
        /// The drop-down closing raises DataChange even when ValueChanged has already raised it, so
        /// subscribers can get the same value twice.
        /// </summary>
        private void dateTimePicker1_CloseUp(object sender, EventArgs e)

        {

            this.txtSelDate.Text = this.dateTimePicker1.Value.ToString("yyyy-MM-dd HH:mm:ss");



            if (DataChange != null)

            {

                // The value is formatted to whole seconds and then parsed back, so any fractional
                // seconds are dropped from the event.
                DataChange(new DataTimeControlEventArgs(Convert.ToDateTime(this.txtSelDate.Text)));

            }



        }



        /// <summary>



        /// 设置默认值



        /// </summary>



        /// <param name="defaultValue"></param>



        public void SetDefaultValue(string defaultValue)

        {

            // A null or empty default is ignored. A string DateTime.Parse cannot read throws.
            if (!String.IsNullOrEmpty(defaultValue))

            {

                defaultValue = DateTime.Parse(defaultValue).ToString("yyyy-MM-dd HH:mm:ss");

                // Assigning a different value here fires ValueChanged, which raises DataChange
                // before this method returns.
                this.dateTimePicker1.Value = Convert.ToDateTime(defaultValue);

                this.txtSelDate.Text = defaultValue;

            }



        }



        /// <summary>



        /// 获取选中的时间值



        /// </summary>



        /// <returns></returns>



        public string GetSelctDate()

        {

            // The text box is returned as it stands, so if the user has typed into it, that text
            // is returned without being checked.
            return this.txtSelDate.Text;

        }



        private void dateTimePicker1_ValueChanged(object sender, EventArgs e)

        {

            this.txtSelDate.Text = this.dateTimePicker1.Value.ToString("yyyy-MM-dd HH:mm:ss");

            if (DataChange != null)

            {

                DataChange(new DataTimeControlEventArgs(Convert.ToDateTime(this.txtSelDate.Text)));

            }

        }



        protected override void Dispose(bool disposing)

        {

            if (disposing && (components != null))

            {

                components.Dispose();

            }

            base.Dispose(disposing);

        }



        private void InitializeComponent()

        {

            this.dateTimePicker1 = new DateTimePicker();

            this.txtSelDate = new TextBox();

            this.SuspendLayout();

            // 

            // dateTimePicker1

            // 

            this.dateTimePicker1.CustomFormat = "yyyy-MM-dd HH:mm:ss";

            this.dateTimePicker1.Dock = DockStyle.Fill;

            this.dateTimePicker1.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));

            this.dateTimePicker1.Format = DateTimePickerFormat.Custom;

            this.dateTimePicker1.Location = new Point(0, 0);

            this.dateTimePicker1.Margin = new Padding(4);

            this.dateTimePicker1.Name = "dateTimePicker1";

            this.dateTimePicker1.Size = new Size(120, 21);

            this.dateTimePicker1.TabIndex = 3;

            this.dateTimePicker1.CloseUp += new EventHandler(this.dateTimePicker1_CloseUp);

            this.dateTimePicker1.ValueChanged += new EventHandler(this.dateTimePicker1_ValueChanged);

            // 

            // txtSelDate

            // 

            this.txtSelDate.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));

            this.txtSelDate.Location = new Point(0, 0);

            this.txtSelDate.Margin = new Padding(4);

            this.txtSelDate.Name = "txtSelDate";

            this.txtSelDate.Size = new Size(120, 26);

            this.txtSelDate.TabIndex = 2;

            // 

            // DateTimeControl

            // 

            this.AutoScaleDimensions = new SizeF(9F, 20F);

            this.AutoScaleMode = AutoScaleMode.Font;

            this.Controls.Add(this.dateTimePicker1);

            this.Controls.Add(this.txtSelDate);

            this.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));

            this.Margin = new Padding(4);

            this.Name = "DateTimeControl";

            this.Size = new Size(120, 21);

            this.ResumeLayout(false);

            this.PerformLayout();

        }

    }

}
