/*
 * Login dialog that looks up an employee by trimmed code and untrimmed password through
 * CY_Employee.GetModel. On a match it copies code and name into a new AdminInfo.adminInfo and
 * closes with DialogResult.OK.
 */
using System;
using System.Windows.Forms;

namespace TouchCY
{
    /// <summary>
    /// 登录：工号和密码对照员工表
    /// </summary>
    public class FrmLogin : Form
    {
        EVBEVO.BLL.CY_Employee empBll = new EVBEVO.BLL.CY_Employee();

        public FrmLogin()
        {
            InitializeComponent();
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            EVBEVO.Model.CY_Employee emp = null;
            // A blank code or password skips the lookup, which leaves emp null so the same error
            // path runs.
            if (txtEmpCode.Text.Trim() != "" && txtPassWord.Text != "")
            {
                emp = empBll.GetModel(txtEmpCode.Text.Trim(), txtPassWord.Text);
            }
            if (emp == null)
            {
                labMessage.Text = "工号或密码错误";
                // Only the password box is cleared, so the code stays for another try.
                txtPassWord.Text = "";
                return;
            }
            AdminInfo.adminInfo = new AdminInfo();
            AdminInfo.adminInfo.EmpCode = emp.EmpCode;
            AdminInfo.adminInfo.EmpName = emp.EmpName;
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        #region Windows Form Designer generated code

        private Label label1;
        private Label label2;
        private Label labMessage;
        private TextBox txtEmpCode;
        private TextBox txtPassWord;
        private Button btnLogin;
        private Button btnCancel;

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.labMessage = new Label();
            this.txtEmpCode = new TextBox();
            this.txtPassWord = new TextBox();
            this.btnLogin = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(30, 28);
            this.label1.Size = new System.Drawing.Size(50, 20);
            this.label1.Text = "工号";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(30, 63);
            this.label2.Size = new System.Drawing.Size(50, 20);
            this.label2.Text = "密码";
            // 
            // txtEmpCode
            // 
            this.txtEmpCode.Location = new System.Drawing.Point(85, 25);
            this.txtEmpCode.Name = "txtEmpCode";
            this.txtEmpCode.Size = new System.Drawing.Size(160, 21);
            this.txtEmpCode.TabIndex = 0;
            // 
            // txtPassWord
            // 
            this.txtPassWord.Location = new System.Drawing.Point(85, 60);
            this.txtPassWord.Name = "txtPassWord";
            this.txtPassWord.PasswordChar = '*';
            this.txtPassWord.Size = new System.Drawing.Size(160, 21);
            this.txtPassWord.TabIndex = 1;
            // 
            // labMessage
            // 
            this.labMessage.ForeColor = System.Drawing.Color.Red;
            this.labMessage.Location = new System.Drawing.Point(30, 92);
            this.labMessage.Name = "labMessage";
            this.labMessage.Size = new System.Drawing.Size(215, 20);
            // 
            // btnLogin
            // 
            this.btnLogin.Location = new System.Drawing.Point(85, 118);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(75, 28);
            this.btnLogin.TabIndex = 2;
            this.btnLogin.Text = "登录";
            this.btnLogin.Click += new EventHandler(this.btnLogin_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(170, 118);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 28);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // FrmLogin
            // 
            this.AcceptButton = this.btnLogin;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(280, 165);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtEmpCode);
            this.Controls.Add(this.txtPassWord);
            this.Controls.Add(this.labMessage);
            this.Controls.Add(this.btnLogin);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "FrmLogin";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "登录";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
