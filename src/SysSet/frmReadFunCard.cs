/*
 * Lists the function blocks read from the card on the reader, in a grid bound to the table that
 * CRdFunCardDB keeps. A read runs when the form is first shown and again on each Read click.
 * readFunCardInfo returns the card's entries, and Parse fills the shared table. The grid was bound
 * to that table once, in the constructor.
 */
using System;
using System.Collections.Generic;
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
    /// 读功能卡：reads the card on the reader and lists its function blocks.
    /// </summary>
    public class frmReadFunCard : Form
    {
        private static frmReadFunCard m_frm = null;
        public static frmReadFunCard getClass()
        {
            if (m_frm == null)
            {
                m_frm = new frmReadFunCard();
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

        private GridControl gridControl_Data;
        private GridView gridView_Data;
        private GridColumn gridColumn_CardName;
        private GridColumn gridColumn_ParamDescript;
        private SimpleButton btnRead;
        private SimpleButton btnClose;

        public frmReadFunCard()
        {
            InitializeComponent();
            this.Text = CConfig.getStrText(1099);
            gridColumn_CardName.Caption = CConfig.getStrText(1082);
            gridColumn_ParamDescript.Caption = CConfig.getStrText(1083);
            btnRead.Text = CConfig.getStrText(1080);
            btnClose.Text = CConfig.getStrText(1081);
            // This binding happens only once; each later read changes the contents of this same
            // table.
            gridControl_Data.DataSource = CRdFunCardDB.getClass().getTable();
        }

        /// <summary>
        /// 读卡并显示；读卡失败时提示读卡器的错误
        /// </summary>
        private void ReadCard()
        {
            try
            {
                byte errCode = 0;
                List<TCardInfo> CardInfoList = CCardOP.getClass().readFunCardInfo(ref errCode);
                // Parse runs before the null check, so it is also given null when the read fails.
                CRdFunCardDB.getClass().Parse(CardInfoList);
                if (CardInfoList == null)
                {
                    // The read sets errCode through ref, and that code chooses which reader
                    // message is shown.
                    CToolunit.showMessHintError(CMFReader.getErrDescript(errCode));
                }
            }
            catch (Exception ex)
            {
                CToolunit.showMessHintError(ex.Message);
            }
        }

        private void frmReadFunCard_Shown(object sender, EventArgs e)
        {
            // Reading in Shown rather than in the constructor means any error message appears over
            // the form that is already visible.
            ReadCard();
        }

        private void btnRead_Click(object sender, EventArgs e)
        {
            ReadCard();
        }

        private void frmReadFunCard_FormClosed(object sender, FormClosedEventArgs e)
        {
            // A later getClass builds a new form bound to the table again.
            m_frm = null;
        }

        private void InitializeComponent()
        {
            this.gridControl_Data = new GridControl();
            this.gridView_Data = new GridView();
            this.gridColumn_CardName = new GridColumn();
            this.gridColumn_ParamDescript = new GridColumn();
            this.btnRead = new SimpleButton();
            this.btnClose = new SimpleButton();
            this.gridControl_Data.BeginInit();
            this.SuspendLayout();
            this.gridColumn_CardName.FieldName = "CardName";
            this.gridColumn_CardName.Name = "gridColumn_CardName";
            this.gridColumn_CardName.Visible = true;
            this.gridColumn_CardName.VisibleIndex = 0;
            this.gridColumn_CardName.Width = 180;
            this.gridColumn_ParamDescript.FieldName = "ParamDescript";
            this.gridColumn_ParamDescript.Name = "gridColumn_ParamDescript";
            this.gridColumn_ParamDescript.Visible = true;
            this.gridColumn_ParamDescript.VisibleIndex = 1;
            this.gridColumn_ParamDescript.Width = 420;
            this.gridView_Data.Columns.AddRange(new GridColumn[] { this.gridColumn_CardName, this.gridColumn_ParamDescript });
            this.gridView_Data.GridControl = this.gridControl_Data;
            this.gridView_Data.Name = "gridView_Data";
            this.gridControl_Data.MainView = this.gridView_Data;
            this.gridControl_Data.Name = "gridControl_Data";
            this.gridControl_Data.Location = new Point(12, 12);
            this.gridControl_Data.Size = new Size(640, 260);
            this.btnRead.Location = new Point(458, 285);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new Size(94, 30);
            this.btnRead.Click += new EventHandler(this.btnRead_Click);
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(558, 285);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(94, 30);
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(664, 330);
            this.Controls.Add(this.gridControl_Data);
            this.Controls.Add(this.btnRead);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "frmReadFunCard";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Shown += new EventHandler(this.frmReadFunCard_Shown);
            this.FormClosed += new FormClosedEventHandler(this.frmReadFunCard_FormClosed);
            this.gridControl_Data.EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
