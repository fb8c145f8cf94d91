/*
 * Dialog that adds or edits a house record: a house number, a meter serial, a meter model and a
 * group. InitForm loads the groups into m_Groups and the combo box side by side, fills the fields,
 * and returns false when the form should not be shown. The confirm handler checks each field, maps
 * the chosen combo row back to a group ID and saves through CHouseDB. In edit mode the number and
 * group controls are disabled, so the saved record keeps the values loaded from the database. One
 * instance is shared through getClass until the form closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ZENTEDOR.DB;

namespace ZENTEDOR
{
    /// <summary>
    /// 增加、修改门牌：门牌号、表端通信地址、表端型号和分类
    /// </summary>
    public class frmHouse : Form
    {
        private static frmHouse m_frm = null;
        public static frmHouse getClass()
        {
            if (m_frm == null)
            {
                m_frm = new frmHouse();
            }
            return m_frm;
        }

        private EFormStatus m_Status = EFormStatus.AddData;
        /// <summary>
        /// Kept parallel to the combo box items: entry n holds the ID of the group shown at combo
        /// index n, and Idx stores that position.
        /// </summary>
        private List<TItemData> m_Groups = new List<TItemData>();
        private Label lbHouseNO;
        private TextEdit edtHouseNO;
        private Label lbMeterSN;
        private TextEdit edtMeterSN;
        private Label lbMeterModel;
        private TextEdit edtMeterModel;
        private Label lbGroup;
        private ComboBoxEdit cmbGroup;
        private SimpleButton btnConfirm;
        private SimpleButton btnCancel;

        public frmHouse()
        {
            InitializeComponent();
            this.Text = CConfig.getStrText(1087);
            lbHouseNO.Text = CConfig.getStrText(1027);
            lbMeterSN.Text = CConfig.getStrText(1088);
            lbMeterModel.Text = CConfig.getStrText(1089);
            lbGroup.Text = CConfig.getStrText(1090);
            btnConfirm.Text = CConfig.getStrText(1031);
            btnCancel.Text = CConfig.getStrText(1032);
        }

        /// <summary>
        /// A new house goes into the group GroupID; an edited one keeps its number and group.
        /// </summary>
        public bool InitForm(EFormStatus Status, string HouseNO, int GroupID)
        {
            try
            {
                m_Status = Status;
                m_Groups.Clear();
                cmbGroup.Properties.Items.Clear();
                foreach (DataRow Row in CGroupDB.getClass().getList().Rows)
                {
                    TItemData Item = new TItemData();
                    Item.Idx = m_Groups.Count;
                    Item.Value = Convert.ToInt32(Row["GroupID"]);
                    Item.Text = Convert.ToString(Row["GroupName"]);
                    m_Groups.Add(Item);
                    cmbGroup.Properties.Items.Add(Item.Text);
                }
                // Only a new house may choose its number and group.
                edtHouseNO.Enabled = cmbGroup.Enabled = (Status == EFormStatus.AddData);
                edtHouseNO.Text = HouseNO;
                edtMeterSN.Text = "";
                edtMeterModel.Text = "0";
                if (Status == EFormStatus.UpdData)
                {
                    THouse House = new THouse();
                    // An unknown house number shows text 3032 and returns false, so the caller
                    // skips ShowDialog.
                    if (!CHouseDB.getClass().getHouseByNO(HouseNO, ref House))
                    {
                        CToolunit.showMessHintError(CConfig.getStrText(3032));
                        return false;
                    }
                    edtMeterSN.Text = House.MeterSN.ToString();
                    edtMeterModel.Text = House.MeterModel.ToString();
                    GroupID = House.GroupID;
                }
                int Idx = m_Groups.FindIndex(g => g.Value == GroupID);
                // An ID not in the list, such as -1, falls back to the first group; with no groups
                // the index stays -1 and confirm then refuses to save.
                cmbGroup.SelectedIndex = (Idx < 0 && m_Groups.Count > 0) ? 0 : Idx;
                return true;
            }
            catch (Exception ex)
            {
                CToolunit.showMessHintError(ex.Message);
                return false;
            }
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                THouse House = new THouse();
                House.HouseNO = edtHouseNO.Text.Trim();
                if (House.HouseNO.Equals(""))
                {
                    CToolunit.showMessHintError(lbHouseNO.Text + CConfig.getStrText(3028));
                    return;
                }
                // The serial must parse as a uint, 0 to 4294967295; the 10-character limit still
                // lets "4294967296" into the box, and it fails here.
                if (!uint.TryParse(edtMeterSN.Text.Trim(), out House.MeterSN))
                {
                    CToolunit.showMessHintError(string.Format(CConfig.getStrText(3143), lbMeterSN.Text));
                    return;
                }
                // The model must fit a byte: the 3-character box accepts "300", which fails this
                // parse.
                if (!byte.TryParse(edtMeterModel.Text.Trim(), out House.MeterModel))
                {
                    CToolunit.showMessHintError(string.Format(CConfig.getStrText(3143), lbMeterModel.Text));
                    return;
                }
                if (cmbGroup.SelectedIndex < 0)
                {
                    CToolunit.showMessHintError(lbGroup.Text + CConfig.getStrText(3028));
                    return;
                }
                House.GroupID = m_Groups[cmbGroup.SelectedIndex].Value;

                if (m_Status == EFormStatus.AddData)
                {
                    // Duplicate house numbers are refused before adding; updates skip this check
                    // since the number cannot be edited.
                    if (CHouseDB.getClass().ExsitHouseNO(House.HouseNO))
                    {
                        CToolunit.showMessHintError(string.Format(CConfig.getStrText(3129), House.HouseNO));
                        return;
                    }
                    CHouseDB.getClass().Add(House);
                }
                else
                {
                    CHouseDB.getClass().Upd(House);
                }
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                CToolunit.showMessHintError(ex.Message);
            }
        }

        private void frmHouse_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_frm = null;
        }

        private void AddRow(Label lb, Control edt, int y)
        {
            lb.AutoSize = true;
            // The label sits 3 pixels lower than its editor so their text lines up.
            lb.Location = new Point(30, y + 3);
            edt.Location = new Point(150, y);
            edt.Size = new Size(160, 20);
            // TabIndex is the control count before this row is added, and each row adds two
            // controls, so the four editors get 0, 2, 4 and 6, leaving 8 and 9 for the buttons.
            edt.TabIndex = this.Controls.Count;
            this.Controls.Add(lb);
            this.Controls.Add(edt);
        }

        private void InitializeComponent()
        {
            this.lbHouseNO = new Label();
            this.edtHouseNO = new TextEdit();
            this.lbMeterSN = new Label();
            this.edtMeterSN = new TextEdit();
            this.lbMeterModel = new Label();
            this.edtMeterModel = new TextEdit();
            this.lbGroup = new Label();
            this.cmbGroup = new ComboBoxEdit();
            this.btnConfirm = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.SuspendLayout();
            this.edtHouseNO.Name = "edtHouseNO";
            this.edtHouseNO.Properties.MaxLength = 30;
            this.edtMeterSN.Name = "edtMeterSN";
            this.edtMeterSN.Properties.MaxLength = 10;
            this.edtMeterModel.Name = "edtMeterModel";
            this.edtMeterModel.Properties.MaxLength = 3;
            this.cmbGroup.Name = "cmbGroup";
            AddRow(this.lbHouseNO, this.edtHouseNO, 25);
            AddRow(this.lbMeterSN, this.edtMeterSN, 55);
            AddRow(this.lbMeterModel, this.edtMeterModel, 85);
            AddRow(this.lbGroup, this.cmbGroup, 115);
            this.btnConfirm.Location = new Point(116, 160);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new Size(94, 30);
            this.btnConfirm.TabIndex = 8;
            this.btnConfirm.Click += new EventHandler(this.btnConfirm_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(216, 160);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(94, 30);
            this.btnCancel.TabIndex = 9;
            this.AcceptButton = this.btnConfirm;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(340, 210);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "frmHouse";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosed += new FormClosedEventHandler(this.frmHouse_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
