/*
 * Dialog that adds or renames a group. The caller calls InitForm with the mode and a group, then
 * ShowDialog; confirm writes the trimmed name onto that same group object and saves it through
 * CGroupDB. One instance is shared through getClass until the form closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ZENTEDOR.DB;

namespace ZENTEDOR
{
    /// <summary>
    /// 增加、修改分类
    /// </summary>
    public class frmGroup : Form
    {
        /// <summary>
        /// Shared instance; the FormClosed handler clears it so the next getClass builds a fresh
        /// form.
        /// </summary>
        private static frmGroup m_frm = null;
        public static frmGroup getClass()
        {
            if (m_frm == null)
            {
                m_frm = new frmGroup();
            }
            return m_frm;
        }

        private EFormStatus m_Status = EFormStatus.AddData;
        private TGroupDB m_Group = new TGroupDB();
        private Label lbGroupName;
        private TextEdit edtGroupName;
        private SimpleButton btnConfirm;
        private SimpleButton btnCancel;

        public frmGroup()
        {
            InitializeComponent();
            this.Text = CConfig.getStrText(1091);
            lbGroupName.Text = CConfig.getStrText(1092);
            btnConfirm.Text = CConfig.getStrText(1031);
            btnCancel.Text = CConfig.getStrText(1032);
        }

        public void InitForm(EFormStatus Status, TGroupDB Group)
        {
            m_Status = Status;
            // The caller's object is kept by reference, so the name set on confirm is also visible
            // to the caller.
            m_Group = Group;
            edtGroupName.Text = Status == EFormStatus.UpdData ? Group.GroupName : "";
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                // Whitespace-only names are rejected like empty ones; the message is the label
                // caption followed by text 3028.
                if (edtGroupName.Text.Trim().Equals(""))
                {
                    CToolunit.showMessHintError(lbGroupName.Text + CConfig.getStrText(3028));
                    return;
                }
                m_Group.GroupName = edtGroupName.Text.Trim();
                if (m_Status == EFormStatus.AddData)
                    CGroupDB.getClass().Add(m_Group);
                else
                    CGroupDB.getClass().Upd(m_Group);
                // Setting DialogResult closes the modal dialog; after an exception the dialog
                // stays open behind the message.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                CToolunit.showMessHintError(ex.Message);
            }
        }

        private void frmGroup_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_frm = null;
        }

        private void InitializeComponent()
        {
            this.lbGroupName = new Label();
            this.edtGroupName = new TextEdit();
            this.btnConfirm = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.SuspendLayout();
            this.lbGroupName.AutoSize = true;
            this.lbGroupName.Location = new Point(30, 33);
            this.lbGroupName.Name = "lbGroupName";
            this.edtGroupName.Location = new Point(130, 30);
            this.edtGroupName.Name = "edtGroupName";
            this.edtGroupName.Properties.MaxLength = 50;
            this.edtGroupName.Size = new Size(180, 20);
            this.edtGroupName.TabIndex = 0;
            this.btnConfirm.Location = new Point(116, 75);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new Size(94, 30);
            this.btnConfirm.TabIndex = 1;
            this.btnConfirm.Click += new EventHandler(this.btnConfirm_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(216, 75);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(94, 30);
            this.btnCancel.TabIndex = 2;
            this.AcceptButton = this.btnConfirm;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(340, 125);
            this.Controls.Add(this.lbGroupName);
            this.Controls.Add(this.edtGroupName);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "frmGroup";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosed += new FormClosedEventHandler(this.frmGroup_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
