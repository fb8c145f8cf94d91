/*
 * Edits the list of tariff periods in a grid. The rows come from CTariffsDB.getList and are held
 * in m_Tb, where the form adds three display columns that FillRow fills. Add appends a period
 * built from the rate box and the two time editors, and Delete removes the focused row. Only OK
 * passes the whole table to SaveData; Cancel closes without calling it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using ZENTEDOR.DB;

namespace ZENTEDOR.SysSet
{
    /// <summary>
    /// 费率时段管理：add and delete periods, at most CTariffsDB.Max_Count; OK saves them.
    /// </summary>
    public class frmMgTariffs : Form
    {
        private static frmMgTariffs m_frm = null;
        public static frmMgTariffs getClass()
        {
            if (m_frm == null)
            {
                m_frm = new frmMgTariffs();
            }
            return m_frm;
        }

        private CTariffsDB m_TariffsDB = CTariffsDB.getClass();
        /// <summary>
        /// This table is both the grid's data source and the table handed to SaveData, so the grid
        /// shows exactly what OK saves.
        /// </summary>
        private DataTable m_Tb = null;
        private GridControl gridControl_Data;
        private GridView gridView_Data;
        private GridColumn gridColumn_Rate;
        private GridColumn gridColumn_Start;
        private GridColumn gridColumn_End;
        private Label lbRate;
        private ComboBoxEdit cmbRate;
        private Label lbStart;
        private TimeSpanEdit edtStart;
        private Label lbEnd;
        private TimeSpanEdit edtEnd;
        private SimpleButton btnAdd;
        private SimpleButton btnDel;
        private SimpleButton btnConfirm;
        private SimpleButton btnCancel;

        public frmMgTariffs()
        {
            InitializeComponent();
            InitCaption();
            InitForm();
        }

        private void InitCaption()
        {
            this.Text = CConfig.getStrText(1093);
            lbRate.Text = gridColumn_Rate.Caption = CConfig.getStrText(1094);
            lbStart.Text = gridColumn_Start.Caption = CConfig.getStrText(1095);
            lbEnd.Text = gridColumn_End.Caption = CConfig.getStrText(1096);
            btnAdd.Text = CConfig.getStrText(1097);
            btnDel.Text = CConfig.getStrText(1098);
            btnConfirm.Text = CConfig.getStrText(1031);
            btnCancel.Text = CConfig.getStrText(1032);
        }

        private void InitForm()
        {
            try
            {
                // Only rate numbers 0 and 1 are offered, so the selected index is the RateNO that
                // btnAdd stores.
                cmbRate.Properties.Items.Add(m_TariffsDB.getRateName(0));
                cmbRate.Properties.Items.Add(m_TariffsDB.getRateName(1));
                cmbRate.SelectedIndex = 0;
                m_Tb = m_TariffsDB.getList();
                // These untyped display columns are added after loading, so each loaded row needs
                // FillRow before it shows names and times.
                m_Tb.Columns.Add("RateName");
                m_Tb.Columns.Add("StartTime");
                m_Tb.Columns.Add("EndTime");
                foreach (DataRow Row in m_Tb.Rows) FillRow(Row);
                gridControl_Data.DataSource = m_Tb;
            }
            catch (Exception ex)
            {
                CToolunit.showMessHintError(ex.Message);
            }
        }

        /// <summary>
        /// 显示列：费率名称和时间
        /// </summary>
        private void FillRow(DataRow Row)
        {
            // A row with hour 8 and minute 5 shows "08:05".
            Row["RateName"] = m_TariffsDB.getRateName(Convert.ToInt32(Row["RateNO"]));
            Row["StartTime"] = string.Format("{0:00}:{1:00}", Row["StartTime_Hour"], Row["StartTime_Min"]);
            Row["EndTime"] = string.Format("{0:00}:{1:00}", Row["EndTime_Hour"], Row["EndTime_Min"]);
        }

        /// <summary>
        /// The editor's time of day into hour and minute.
        /// </summary>
        private void getTime(TimeSpanEdit edt, ref uint Hour, ref uint Min)
        {
            TimeSpan Time = (TimeSpan)edt.EditValue;
            // Only hours and minutes are kept: a span of 1 day 2 hours 30 minutes gives 2 and 30.
            Hour = (uint)Time.Hours;
            Min = (uint)Time.Minutes;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The limit counts the rows now in the table. That includes unsaved additions, and
            // deleting a row frees a place.
            if (m_Tb.Rows.Count >= CTariffsDB.Max_Count)
            {
                CToolunit.showMessHintError(string.Format(CConfig.getStrText(3144), CTariffsDB.Max_Count));
                return;
            }
            CTariffs Data = new CTariffs();
            Data.RateNO = (uint)cmbRate.SelectedIndex;
            // The ref arguments fill Data's fields in place.
            getTime(edtStart, ref Data.StartTime_Hour, ref Data.StartTime_Min);
            getTime(edtEnd, ref Data.EndTime_Hour, ref Data.EndTime_Min);
            m_TariffsDB.Add2TB(Data, m_Tb);
            // FillRow on the last row relies on Add2TB appending the new period as the table's
            // last row.
            FillRow(m_Tb.Rows[m_Tb.Rows.Count - 1]);
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            DataRow Row = gridView_Data.GetFocusedDataRow();
            // When the grid has no rows, nothing is focused, Row is null, and the click does
            // nothing.
            if (Row != null) m_Tb.Rows.Remove(Row);
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                m_TariffsDB.SaveData(m_Tb);
                // Setting DialogResult closes the modal form. If SaveData throws, the message is
                // shown and the form stays open with the edits kept.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                CToolunit.showMessHintError(ex.Message);
            }
        }

        private void frmMgTariffs_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The next getClass builds a new form, which loads the periods from the database
            // again.
            m_frm = null;
        }

        private static GridColumn NewColumn(string sField, int iIndex)
        {
            GridColumn Col = new GridColumn();
            Col.FieldName = sField;
            Col.Name = "gridColumn_" + sField;
            Col.Visible = true;
            Col.VisibleIndex = iIndex;
            Col.Width = 100;
            return Col;
        }

        private static void Place(Control Ctl, int x, int y, int w)
        {
            Ctl.Location = new Point(x, y);
            // Buttons are 28 high and all other controls 20.
            Ctl.Size = new Size(w, Ctl is SimpleButton ? 28 : 20);
        }

        private void InitializeComponent()
        {
            this.gridControl_Data = new GridControl();
            this.gridView_Data = new GridView();
            this.gridColumn_Rate = NewColumn("RateName", 0);
            this.gridColumn_Start = NewColumn("StartTime", 1);
            this.gridColumn_End = NewColumn("EndTime", 2);
            this.lbRate = new Label();
            this.cmbRate = new ComboBoxEdit();
            this.lbStart = new Label();
            this.edtStart = new TimeSpanEdit();
            this.lbEnd = new Label();
            this.edtEnd = new TimeSpanEdit();
            this.btnAdd = new SimpleButton();
            this.btnDel = new SimpleButton();
            this.btnConfirm = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.gridControl_Data.BeginInit();
            this.SuspendLayout();
            this.gridView_Data.Columns.AddRange(new GridColumn[] { this.gridColumn_Rate, this.gridColumn_Start, this.gridColumn_End });
            this.gridView_Data.GridControl = this.gridControl_Data;
            this.gridView_Data.Name = "gridView_Data";
            this.gridControl_Data.MainView = this.gridView_Data;
            this.gridControl_Data.Name = "gridControl_Data";
            this.gridControl_Data.Location = new Point(12, 12);
            this.gridControl_Data.Size = new Size(356, 220);
            this.lbRate.AutoSize = true;
            Place(this.lbRate, 12, 247, 60);
            Place(this.cmbRate, 12, 265, 70);
            this.lbStart.AutoSize = true;
            Place(this.lbStart, 92, 247, 60);
            Place(this.edtStart, 92, 265, 60);
            this.edtStart.EditValue = "00:00";
            this.lbEnd.AutoSize = true;
            Place(this.lbEnd, 162, 247, 60);
            Place(this.edtEnd, 162, 265, 60);
            this.edtEnd.EditValue = "00:00";
            this.btnAdd.Name = "btnAdd";
            Place(this.btnAdd, 232, 261, 65);
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.btnDel.Name = "btnDel";
            Place(this.btnDel, 303, 261, 65);
            this.btnDel.Click += new EventHandler(this.btnDel_Click);
            this.btnConfirm.Name = "btnConfirm";
            Place(this.btnConfirm, 168, 305, 94);
            this.btnConfirm.Click += new EventHandler(this.btnConfirm_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            Place(this.btnCancel, 274, 305, 94);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(380, 345);
            this.Controls.AddRange(new Control[] { this.gridControl_Data, this.lbRate, this.cmbRate, this.lbStart, this.edtStart,
                this.lbEnd, this.edtEnd, this.btnAdd, this.btnDel, this.btnConfirm, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "frmMgTariffs";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosed += new FormClosedEventHandler(this.frmMgTariffs_FormClosed);
            this.gridControl_Data.EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
