/*
 * Provides one dialog for a function card parameter of one or two values. Each public InitForm
 * overload calls Init with the title, the labels, the current values and a save delegate. That
 * delegate checks the edits and writes them back into the given parameter object. OK runs the
 * delegate and closes with OK only when it returns true. The number overloads check through
 * getNumber that each value times the card's scale fits an unsigned 32-bit field, and the
 * subclasses call Init directly with their own save step.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ZENTEDOR.DB;

namespace ZENTEDOR.SysSet
{
    /// <summary>
    /// 修改功能卡参数：shows a parameter's one or two values; OK writes them into the object it was
    /// given. frmKeyAPwd and frmUpdMeterPwd are built on it.
    /// </summary>
    public class frmUpdParam : Form
    {
        /// <summary>
        /// Each subclass keeps its own m_frm. The FormClosed handler clears this one only when the
        /// closing form is this same instance.
        /// </summary>
        private static frmUpdParam m_frm = null;
        public static frmUpdParam getClass()
        {
            if (m_frm == null)
            {
                m_frm = new frmUpdParam();
            }
            return m_frm;
        }

        public static void CloseForm()
        {
            if (m_frm != null)
            {
                m_frm.Close();
            }
            m_frm = null;
        }

        protected Label lbValue1;
        protected TextEdit edtValue1;
        protected Label lbValue2;
        protected TextEdit edtValue2;
        private SimpleButton btnConfirm;
        private SimpleButton btnCancel;
        /// <summary>
        /// Writes the values into the parameter; false when a value is refused.
        /// </summary>
        private Func<bool> m_Save = null;

        public frmUpdParam()
        {
            InitializeComponent();
            btnConfirm.Text = CConfig.getStrText(1031);
            btnCancel.Text = CConfig.getStrText(1032);
        }

        /// <summary>
        /// sName2 null shows one value.
        /// </summary>
        protected void Init(int iTitle, string sName1, object Value1, string sName2, object Value2, Func<bool> Save)
        {
            this.Text = CConfig.getStrText(iTitle);
            lbValue1.Text = sName1;
            edtValue1.Text = Convert.ToString(Value1);
            lbValue2.Text = sName2;
            edtValue2.Text = Convert.ToString(Value2);
            // When sName2 is null, the second label and edit are hidden. Convert.ToString of a
            // null value gives an empty string, so the edit is blank.
            lbValue2.Visible = edtValue2.Visible = (sName2 != null);
            m_Save = Save;
        }

        /// <summary>
        /// The edit's number, which the card holds times Scale in an unsigned 32-bit field; text
        /// that is no such number (negative, too large, or with group separators) is refused with
        /// a message.
        /// </summary>
        protected bool getNumber(TextEdit edt, Label lb, double Scale, ref double Value)
        {
            // The current culture decides the decimal separator. With scale 100, "12.34" passes,
            // because 1234 fits. 42949672.96 times 100 is just over 4294967295, so that value is
            // refused.
            if (double.TryParse(edt.Text.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out Value) &&
                Value >= 0 && Value * Scale <= uint.MaxValue) return true;
            CToolunit.showMessHintError(string.Format(CConfig.getStrText(3143), lb.Text));
            // Selecting and focusing the text lets the user retype the refused value at once.
            edt.SelectAll();
            edt.Focus();
            return false;
        }

        private void InitForm(int iTitle, string sName, double Value, double Scale, Action<double> Set)
        {
            Init(iTitle, sName, Value, null, null, () =>
            {
                double v = 0;
                if (!getNumber(edtValue1, lbValue1, Scale, ref v)) return false;
                Set(v);
                return true;
            });
        }

        /// <summary>
        /// Two amounts, each held times 100 on the card.
        /// </summary>
        private void InitForm(int iTitle, string sName1, double Value1, string sName2, double Value2, Action<double, double> Set)
        {
            Init(iTitle, sName1, Value1, sName2, Value2, () =>
            {
                double v1 = 0, v2 = 0;
                // The second value is checked only after the first passes, so at most one message
                // appears.
                if (!getNumber(edtValue1, lbValue1, 100, ref v1) || !getNumber(edtValue2, lbValue2, 100, ref v2)) return false;
                Set(v1, v2);
                return true;
            });
        }

        public void InitForm(CParam_OneDec Data)
        {
            // Scale 100 means the value is held in hundredths. CParam_OneDecTime below uses scale
            // 1, so it is only bounded by uint.MaxValue.
            InitForm(3066, CConfig.getStrText(3075), Data.Value, 100, v => Data.Value = v);
        }

        public void InitForm(CParam_OneDecTime Data)
        {
            InitForm(3098, CConfig.getStrText(3097), Data.Value, 1, v => Data.Value = v);
        }

        public void InitForm(CParam_SOS Data)
        {
            InitForm(Constant.EStrText.S_SOSCF, CConfig.getStrText(3101), Data.Value, 100, v => Data.Value = v);
        }

        public void InitForm(CParam_Alarm Data)
        {
            string sName = CConfig.getStrText(3071);
            InitForm(Constant.EStrText.S_AlarmCF, sName + "1", Data.m1, sName + "2", Data.m2, (v1, v2) => { Data.m1 = v1; Data.m2 = v2; });
        }

        public void InitForm(CParam_TarPrice Data)
        {
            InitForm(Constant.EStrText.S_TarPriceCF, CConfig.getStrText(3072), Data.T1, CConfig.getStrText(3073), Data.T2, (v1, v2) => { Data.T1 = v1; Data.T2 = v2; });
        }

        public void InitForm(CParam_TimePrice Data)
        {
            string sName = CConfig.getStrText(3086);
            InitForm(3085, sName + "1", Data.Value1, sName + "2", Data.Value2, (v1, v2) => { Data.Value1 = v1; Data.Value2 = v2; });
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                // A false result keeps the dialog open with the edits in place. An exception is
                // shown as a message and also keeps it open.
                if (m_Save()) this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                CToolunit.showMessHintError(ex.Message);
            }
        }

        private void frmUpdParam_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_frm == this) m_frm = null;
        }

        /// <summary>
        /// AcceptButton and CancelButton make Enter run the save step and Escape close the dialog
        /// without running it.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbValue1 = new Label();
            this.edtValue1 = new TextEdit();
            this.lbValue2 = new Label();
            this.edtValue2 = new TextEdit();
            this.btnConfirm = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.SuspendLayout();
            this.lbValue1.AutoSize = true;
            this.lbValue1.Location = new Point(30, 33);
            this.lbValue1.Name = "lbValue1";
            this.edtValue1.Location = new Point(170, 30);
            this.edtValue1.Name = "edtValue1";
            this.edtValue1.Size = new Size(140, 20);
            this.edtValue1.TabIndex = 0;
            this.lbValue2.AutoSize = true;
            this.lbValue2.Location = new Point(30, 63);
            this.lbValue2.Name = "lbValue2";
            this.edtValue2.Location = new Point(170, 60);
            this.edtValue2.Name = "edtValue2";
            this.edtValue2.Size = new Size(140, 20);
            this.edtValue2.TabIndex = 1;
            this.btnConfirm.Location = new Point(116, 105);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new Size(94, 30);
            this.btnConfirm.TabIndex = 2;
            this.btnConfirm.Click += new EventHandler(this.btnConfirm_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(216, 105);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(94, 30);
            this.btnCancel.TabIndex = 3;
            this.AcceptButton = this.btnConfirm;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(340, 155);
            this.Controls.Add(this.lbValue1);
            this.Controls.Add(this.edtValue1);
            this.Controls.Add(this.lbValue2);
            this.Controls.Add(this.edtValue2);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "frmUpdParam";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosed += new FormClosedEventHandler(this.frmUpdParam_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
