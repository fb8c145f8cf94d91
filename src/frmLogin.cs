/*
 * Login dialog. InitForm fills the operator list and preselects the last user stored in system
 * parameters. Confirm looks up the chosen user and compares the typed password; on a match it
 * stores the login as the current one in the shared system info and records the user as the last
 * one. One instance is shared through getClass until the form closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ZENTEDOR.DB;

namespace ZENTEDOR
{
    /// <summary>
    /// 操作员登录
    /// </summary>
    public class frmLogin : Form
    {
        private static frmLogin m_frm = null;
        public static frmLogin getClass()
        {
            if (m_frm == null)
            {
                m_frm = new frmLogin();
            }
            return m_frm;
        }

        private Label lbUser;
        private ComboBoxEdit cmbUser;
        private Label lbPwd;
        private TextEdit edtPwd;
        private SimpleButton btnConfirm;
        private SimpleButton btnCancel;

        public frmLogin()
        {
            InitializeComponent();
            InitCaption();
        }

        private void InitCaption()
        {
            this.Text = CConfig.getStrText(1003);
            lbUser.Text = CConfig.getStrText(1004);
            lbPwd.Text = CConfig.getStrText(1005);
            btnConfirm.Text = CConfig.getStrText(1031);
            btnCancel.Text = CConfig.getStrText(1032);
        }

        /// <summary>
        /// Lists the operators with the last one chosen.
        /// </summary>
        public void InitForm()
        {
            cmbUser.Properties.Items.Clear();
            cmbUser.Properties.Items.AddRange(CLoginDB.getClass().getLoginUserList());
            // IndexOf gives -1 when the last user is not in the list, and Math.Max turns that into
            // the first entry.
            cmbUser.SelectedIndex = Math.Max(0, cmbUser.Items.IndexOf(CSysParamDB.getClass().getLastLoginUser()));
            edtPwd.Text = "";
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                TLogin Login = new TLogin();
                string sUser = Convert.ToString(cmbUser.SelectedItem);
                // An unknown user and a wrong password give the same message; the comparison is
                // exact and case-sensitive.
                if (!CLoginDB.getClass().getLoginByUser(sUser, ref Login) || !Login.LoginPWD.Equals(edtPwd.Text))
                {
                    CToolunit.showMessHintError(CConfig.getStrText(3128));
                    // Selecting the password text lets the operator retype it at once.
                    edtPwd.SelectAll();
                    edtPwd.Focus();
                    return;
                }
                // currLogin is set before DialogResult closes the dialog, so code after ShowDialog
                // sees the logged-in operator.
                CConfig.getClass().getSysInfo().currLogin = Login;
                CSysParamDB.getClass().UpdLastLoginUser(sUser);
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                CToolunit.showMessHintError(ex.Message);
            }
        }

        private void frmLogin_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_frm = null;
        }

        private void InitializeComponent()
        {
            this.lbUser = new Label();
            this.cmbUser = new ComboBoxEdit();
            this.lbPwd = new Label();
            this.edtPwd = new TextEdit();
            this.btnConfirm = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.SuspendLayout();
            this.lbUser.AutoSize = true;
            this.lbUser.Location = new Point(30, 33);
            this.lbUser.Name = "lbUser";
            this.cmbUser.Location = new Point(130, 30);
            this.cmbUser.Name = "cmbUser";
            this.cmbUser.Size = new Size(160, 20);
            this.cmbUser.TabIndex = 0;
            this.lbPwd.AutoSize = true;
            this.lbPwd.Location = new Point(30, 68);
            this.lbPwd.Name = "lbPwd";
            this.edtPwd.Location = new Point(130, 65);
            this.edtPwd.Name = "edtPwd";
            this.edtPwd.PasswordChar = '*';
            this.edtPwd.Size = new Size(160, 20);
            this.edtPwd.TabIndex = 1;
            this.btnConfirm.Location = new Point(100, 110);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new Size(94, 30);
            this.btnConfirm.TabIndex = 2;
            this.btnConfirm.Click += new EventHandler(this.btnConfirm_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(200, 110);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(94, 30);
            this.btnCancel.TabIndex = 3;
            this.AcceptButton = this.btnConfirm;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(330, 160);
            this.Controls.Add(this.lbUser);
            this.Controls.Add(this.cmbUser);
            this.Controls.Add(this.lbPwd);
            this.Controls.Add(this.edtPwd);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLogin";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosed += new FormClosedEventHandler(this.frmLogin_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
