/*
 * Message dialog with a main line and a detail text pane that can be expanded. Callers must assign
 * strMainMessage and strMessageInformation before the form loads, because Load copies them into
 * the label and rich text box only once. Clicking the underlined label switches the form between a
 * collapsed height and an expanded height. The button sets DialogResult to OK, which ends a
 * ShowDialog call.
 */
namespace EVBEVO.PublicControl
{
    public class FrmMessageMultiple : System.Windows.Forms.Form
    {
        public FrmMessageMultiple()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Read only in InitForm during Load, so changes made after the form is shown are not
        /// displayed.
        /// </summary>
        public string strMainMessage;
        public string strMessageInformation;
        private void FrmMessageMultiple_Load(object sender, System.EventArgs e)
        {
            this.InitForm();
        }
        private void btnSure_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        private void InitForm()
        {
            // The collapsed height is small enough that the rich text box, docked under the
            // 128-pixel top panel, is cut off. This overrides the designer's larger ClientSize.
            this.Size = new System.Drawing.Size(420,158);
            this.labMessage.Text = strMainMessage;
            this.richTextBox1.Text = strMessageInformation;
        }
        /// <summary>
        /// Holds the expanded state. It must match the Size that InitForm and label1_Click set, or
        /// the next click will apply the wrong height.
        /// </summary>
        private bool isShowMore =false;
        private void label1_Click(object sender, System.EventArgs e)
        {
            if (isShowMore)
            {
                isShowMore=false;
                this.Size = new System.Drawing.Size(420,158);
            }
            else
            {
                isShowMore=true;
                // An outer height of 350 uncovers the rich text box that fills the area below the
                // top panel.
                this.Size = new System.Drawing.Size(420, 350);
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

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button btnSure;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labMessage;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RichTextBox richTextBox1;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnSure = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.labMessage = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSure
            // 
            this.btnSure.Location = new System.Drawing.Point(301, 73);
            this.btnSure.Name = "btnSure";
            this.btnSure.Size = new System.Drawing.Size(75, 26);
            this.btnSure.TabIndex = 0;
            this.btnSure.Text = "确定";
            this.btnSure.UseVisualStyleBackColor = true;
            this.btnSure.Click += new System.EventHandler(this.btnSure_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.Blue;
            this.label1.Location = new System.Drawing.Point(38, 77);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 15);
            this.label1.TabIndex = 1;
            this.label1.Text = "详细信息";
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // labMessage
            // 
            this.labMessage.AutoSize = true;
            this.labMessage.Location = new System.Drawing.Point(39, 36);
            this.labMessage.Name = "labMessage";
            this.labMessage.Size = new System.Drawing.Size(29, 12);
            this.labMessage.TabIndex = 2;
            this.labMessage.Text = "信息";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnSure);
            this.panel1.Controls.Add(this.labMessage);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(404, 128);
            this.panel1.TabIndex = 3;
            // 
            // richTextBox1
            // 
            this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox1.Location = new System.Drawing.Point(0, 128);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(404, 184);
            this.richTextBox1.TabIndex = 4;
            this.richTextBox1.Text = "";
            // 
            // FrmMessageMultiple
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(404, 312);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.panel1);
            this.Name = "FrmMessageMultiple";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "提示信息";
            this.Load += new System.EventHandler(this.FrmMessageMultiple_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
