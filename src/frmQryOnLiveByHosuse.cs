/*
 * Shows an MDI child window with one summary row per bill in a master grid, and the detail rows of
 * the focused bill shown beneath it. At construction the master table is loaded once into a shared
 * DataSet. Each time the focused master row changes, the previous detail table and its relation
 * are dropped, and a fresh detail table for that bill code is added and linked on BillCode. A
 * single form instance is kept in a static field; getClass reuses it, and closing the form clears
 * it. Column captions come from configured text IDs and replace the designer captions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraReports.UI;
using ZENTEDOR.Config;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Columns;

namespace ZENTEDOR
{
    public class frmQryOnLiveByHosuse : Form
    {
        private DevExpress.XtraGrid.GridControl gridControl_Data;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView_Master;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn_HouseNO;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn_BillCode;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn_ReCntS;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn_UserName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn_ReChargeCnts;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn_MoneyS;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView_Detail;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn_mType;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn_Money;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn_UpdateTime;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn_CardSN;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn_Tel;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn_IDCard;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn_Email;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn_ContactAddress;

        private ZENTEDOR.DB.CBillDB m_BillDB = ZENTEDOR.DB.CBillDB.getClass();
        /// <summary>
        /// Holds "MasterTable" at index 0 and at most one "SlaveTable" at index 1, plus the
        /// relation that joins them.
        /// </summary>
        private DataSet m_dsMain = new DataSet();

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The shared instance; the FormClosed handler sets it back to null so the next getClass
        /// call builds a new form.
        /// </summary>
        private static frmQryOnLiveByHosuse m_frm = null;

        /// <summary>
        /// Creates the form on the first call or after it was closed, otherwise returns the
        /// existing one, and sets MdiParent on every call.
        /// </summary>
        public static frmQryOnLiveByHosuse getClass(Form MDIForm)
        {
            if (m_frm == null)
            {
                m_frm = new frmQryOnLiveByHosuse();
            }
            m_frm.MdiParent = MDIForm;
            return m_frm;
        }

        public frmQryOnLiveByHosuse()
        {
            InitializeComponent();
            // Runs after InitializeComponent because ShowData binds data to gridControl_Data,
            // which exists only once that call has finished.
            InitForm();
            InitCaption();
        }

        private void InitCaption()
        {
            // Fetched once and appended to both money captions through "{0}({1})", so a text "X"
            // and a unit "U" become "X(U)".
            string strMoneyUnit = CConfig.getClass().getSysInfo().MoneyUnit;

            gridColumn_BillCode.Caption = CConfig.getStrText(1057);
            gridColumn_CardSN.Caption = CConfig.getStrText(1062);
            gridColumn_HouseNO.Caption = CConfig.getStrText(1027);
            gridColumn_Money.Caption = string.Format("{0}({1})", CConfig.getStrText(1059), strMoneyUnit);
            gridColumn_MoneyS.Caption = string.Format("{0}({1})", CConfig.getStrText(1055), strMoneyUnit);
            gridColumn_mType.Caption = CConfig.getStrText(1058);
            gridColumn_ReChargeCnts.Caption = CConfig.getStrText(1052);
            gridColumn_ReCntS.Caption = CConfig.getStrText(1051);
            gridColumn_UpdateTime.Caption = CConfig.getStrText(1046);
            gridColumn_UserName.Caption = CConfig.getStrText(1036);

            this.Text = CConfig.getStrText(1061);
        }

        private void InitForm()
        {
            ShowData();
        }

        private void ShowData()
        {
            try
            {
                // Called only from the constructor, so the master table is always the first table
                // added and can be renamed through index 0.
                m_dsMain.Tables.Add(m_BillDB.getQryOnLiveByHouse());
                m_dsMain.Tables[0].TableName = "MasterTable";
                gridControl_Data.DataSource = m_dsMain.Tables["MasterTable"];
            }
            catch (Exception ex)
            {
                // On failure the message is shown and the grid stays unbound.
                CToolunit.showMessHintError(ex.Message);
            }
        }

        private void frmQryOnLiveByHosuse_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_frm = null;
        }

        private void barBtnClose_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Close();
        }

        private void gridView_Master_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            DataRow Row;
            // GetDataRow returns null when no data row has focus, and the detail data is then left
            // unchanged.
            Row = gridView_Master.GetDataRow(gridView_Master.FocusedRowHandle);
            if (Row == null) return;
            //collapse the parent row to prevent nesting of level.
            //Otherwise the property "GridView.ActiveFilterEnabled" has no effect 
            //in Child/Sub-Level GridView
            gridView_Master.CollapseAllDetails();
            
            string BillCode = Convert.ToString(Row["BillCode"]); 
            // More than one table means a detail table from an earlier focus change is still
            // present. The relation is removed first, because a DataSet refuses to remove a table
            // that takes part in a relation.
            if (m_dsMain.Tables.Count > 1)
            {
                m_dsMain.Relations.Remove("【BillDetail List】");
                m_dsMain.Tables.Remove("SlaveTable");
            }
            m_dsMain.Tables.Add(m_BillDB.getDetailByBillCode(BillCode));
            m_dsMain.Tables[1].TableName = "SlaveTable";

            // Passing false creates no constraints, so the master BillCode column need not be
            // unique and no foreign key is placed on the detail rows.
            m_dsMain.Relations.Add("【BillDetail List】", m_dsMain.Tables["MasterTable"].Columns["BillCode"], 
                m_dsMain.Tables["SlaveTable"].Columns["BillCode"], false);
            gridControl_Data.Refresh();
        }

        private void gridView_Master_MasterRowGetLevelDefaultView(object sender, DevExpress.XtraGrid.Views.Grid.MasterRowGetLevelDefaultViewEventArgs e)
        {
            // Every detail level of the master view is drawn with the same detail view.
            e.DefaultView = gridView_Detail;
        }

        private void gridView_Master_FocusedRowLoaded(object sender, DevExpress.XtraGrid.Views.Base.RowEventArgs e)
        {

        }

        private void gridView_Master_RowClick(object sender, DevExpress.XtraGrid.Views.Grid.RowClickEventArgs e)
        {
            
        }

        private void gridView_Master_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            
        }

        private void gridView_Detail_CustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column.FieldName.Equals("mType"))
            {
                // Only the displayed text changes; the cell keeps its raw value. Convert.ToByte
                // throws for DBNull or for values outside 0 to 255.
                byte mType = Convert.ToByte(e.Value);
                e.DisplayText = m_BillDB.getDescriptBymType(mType);
            }
        }

        /// <summary>
        /// Releases the designer components before the base form disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Registers the detail view as the level template of the grid control and the master view
        /// as its main view, then adds the columns, sizes and event handlers.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.gridView_Detail = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn_mType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn_Money = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn_CardSN = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn_UpdateTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridControl_Data = new DevExpress.XtraGrid.GridControl();
            this.gridView_Master = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn_HouseNO = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn_BillCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn_ReCntS = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn_UserName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn_ReChargeCnts = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn_MoneyS = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn_Tel = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn_IDCard = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn_ContactAddress = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn_Email = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gridView_Detail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl_Data)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView_Master)).BeginInit();
            this.SuspendLayout();
            // 
            // gridView_Detail
            // 
            this.gridView_Detail.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn_mType,
            this.gridColumn_Money,
            this.gridColumn_CardSN,
            this.gridColumn_UpdateTime});
            this.gridView_Detail.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView_Detail.GridControl = this.gridControl_Data;
            this.gridView_Detail.Name = "gridView_Detail";
            this.gridView_Detail.OptionsBehavior.AutoSelectAllInEditor = false;
            this.gridView_Detail.OptionsBehavior.Editable = false;
            this.gridView_Detail.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView_Detail.OptionsView.ColumnAutoWidth = false;
            this.gridView_Detail.OptionsView.ShowDetailButtons = false;
            this.gridView_Detail.OptionsView.ShowGroupPanel = false;
            this.gridView_Detail.RowHeight = 28;
            this.gridView_Detail.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.gridView_Detail_CustomColumnDisplayText);
            // 
            // gridColumn_mType
            // 
            this.gridColumn_mType.Caption = "金额类型";
            this.gridColumn_mType.FieldName = "mType";
            this.gridColumn_mType.Name = "gridColumn_mType";
            this.gridColumn_mType.Visible = true;
            this.gridColumn_mType.VisibleIndex = 0;
            this.gridColumn_mType.Width = 100;
            // 
            // gridColumn_Money
            // 
            this.gridColumn_Money.Caption = "金额(元)";
            this.gridColumn_Money.FieldName = "Money";
            this.gridColumn_Money.Name = "gridColumn_Money";
            this.gridColumn_Money.Visible = true;
            this.gridColumn_Money.VisibleIndex = 1;
            this.gridColumn_Money.Width = 160;
            // 
            // gridColumn_CardSN
            // 
            this.gridColumn_CardSN.Caption = "卡号";
            this.gridColumn_CardSN.FieldName = "CardSN";
            this.gridColumn_CardSN.Name = "gridColumn_CardSN";
            this.gridColumn_CardSN.Visible = true;
            this.gridColumn_CardSN.VisibleIndex = 2;
            // 
            // gridColumn_UpdateTime
            // 
            this.gridColumn_UpdateTime.Caption = "时间";
            this.gridColumn_UpdateTime.FieldName = "UpdateTime";
            this.gridColumn_UpdateTime.Name = "gridColumn_UpdateTime";
            this.gridColumn_UpdateTime.Visible = true;
            this.gridColumn_UpdateTime.VisibleIndex = 3;
            this.gridColumn_UpdateTime.Width = 300;
            // 
            // gridControl_Data
            // 
            this.gridControl_Data.Dock = System.Windows.Forms.DockStyle.Fill;
            gridLevelNode1.LevelTemplate = this.gridView_Detail;
            gridLevelNode1.RelationName = "Level1";
            this.gridControl_Data.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gridControl_Data.Location = new System.Drawing.Point(0, 0);
            this.gridControl_Data.MainView = this.gridView_Master;
            this.gridControl_Data.Name = "gridControl_Data";
            this.gridControl_Data.Size = new System.Drawing.Size(944, 607);
            this.gridControl_Data.TabIndex = 5;
            this.gridControl_Data.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView_Master,
            this.gridView_Detail});
            // 
            // gridView_Master
            // 
            this.gridView_Master.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn_HouseNO,
            this.gridColumn_BillCode,
            this.gridColumn_ReCntS,
            this.gridColumn_UserName,
            this.gridColumn_ReChargeCnts,
            this.gridColumn_MoneyS,
            this.gridColumn_Tel,
            this.gridColumn_IDCard,
            this.gridColumn_Email,
            this.gridColumn_ContactAddress});
            this.gridView_Master.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView_Master.GridControl = this.gridControl_Data;
            this.gridView_Master.Name = "gridView_Master";
            this.gridView_Master.OptionsBehavior.AutoSelectAllInEditor = false;
            this.gridView_Master.OptionsBehavior.Editable = false;
            this.gridView_Master.OptionsDetail.AllowExpandEmptyDetails = true;
            this.gridView_Master.OptionsDetail.ShowDetailTabs = false;
            this.gridView_Master.OptionsDetail.SmartDetailExpandButtonMode = DevExpress.XtraGrid.Views.Grid.DetailExpandButtonMode.AlwaysEnabled;
            this.gridView_Master.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView_Master.OptionsView.ColumnAutoWidth = false;
            this.gridView_Master.OptionsView.ShowGroupPanel = false;
            this.gridView_Master.RowHeight = 25;
            this.gridView_Master.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.gridView_Master_RowClick);
            this.gridView_Master.MasterRowGetLevelDefaultView += new DevExpress.XtraGrid.Views.Grid.MasterRowGetLevelDefaultViewEventHandler(this.gridView_Master_MasterRowGetLevelDefaultView);
            this.gridView_Master.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gridView_Master_SelectionChanged);
            this.gridView_Master.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView_Master_FocusedRowChanged);
            this.gridView_Master.FocusedRowLoaded += new DevExpress.XtraGrid.Views.Base.RowEventHandler(this.gridView_Master_FocusedRowLoaded);
            // 
            // gridColumn_HouseNO
            // 
            this.gridColumn_HouseNO.Caption = "房号";
            this.gridColumn_HouseNO.FieldName = "HouseNO";
            this.gridColumn_HouseNO.Name = "gridColumn_HouseNO";
            this.gridColumn_HouseNO.Visible = true;
            this.gridColumn_HouseNO.VisibleIndex = 0;
            this.gridColumn_HouseNO.Width = 100;
            // 
            // gridColumn_BillCode
            // 
            this.gridColumn_BillCode.Caption = "帐单号";
            this.gridColumn_BillCode.FieldName = "BillCode";
            this.gridColumn_BillCode.Name = "gridColumn_BillCode";
            this.gridColumn_BillCode.Visible = true;
            this.gridColumn_BillCode.VisibleIndex = 1;
            this.gridColumn_BillCode.Width = 120;
            // 
            // gridColumn_ReCntS
            // 
            this.gridColumn_ReCntS.Caption = "补卡次数";
            this.gridColumn_ReCntS.FieldName = "ReCntS";
            this.gridColumn_ReCntS.Name = "gridColumn_ReCntS";
            this.gridColumn_ReCntS.Visible = true;
            this.gridColumn_ReCntS.VisibleIndex = 2;
            this.gridColumn_ReCntS.Width = 120;
            // 
            // gridColumn_UserName
            // 
            this.gridColumn_UserName.Caption = "姓名";
            this.gridColumn_UserName.FieldName = "UserName";
            this.gridColumn_UserName.Name = "gridColumn_UserName";
            this.gridColumn_UserName.Visible = true;
            this.gridColumn_UserName.VisibleIndex = 3;
            this.gridColumn_UserName.Width = 80;
            // 
            // gridColumn_ReChargeCnts
            // 
            this.gridColumn_ReChargeCnts.Caption = "再充值次数";
            this.gridColumn_ReChargeCnts.FieldName = "ReChargeCnts";
            this.gridColumn_ReChargeCnts.Name = "gridColumn_ReChargeCnts";
            this.gridColumn_ReChargeCnts.Visible = true;
            this.gridColumn_ReChargeCnts.VisibleIndex = 4;
            this.gridColumn_ReChargeCnts.Width = 120;
            // 
            // gridColumn_MoneyS
            // 
            this.gridColumn_MoneyS.Caption = "合计金额(元)";
            this.gridColumn_MoneyS.FieldName = "MoneyS";
            this.gridColumn_MoneyS.Name = "gridColumn_MoneyS";
            this.gridColumn_MoneyS.Visible = true;
            this.gridColumn_MoneyS.VisibleIndex = 5;
            this.gridColumn_MoneyS.Width = 135;
            // 
            // gridColumn_Tel
            // 
            this.gridColumn_Tel.Caption = "Tel";
            this.gridColumn_Tel.FieldName = "Tel";
            this.gridColumn_Tel.Name = "gridColumn_Tel";
            this.gridColumn_Tel.Visible = true;
            this.gridColumn_Tel.VisibleIndex = 6;
            this.gridColumn_Tel.Width = 100;
            // 
            // gridColumn_IDCard
            // 
            this.gridColumn_IDCard.Caption = "ID Card";
            this.gridColumn_IDCard.FieldName = "IDCard";
            this.gridColumn_IDCard.Name = "gridColumn_IDCard";
            this.gridColumn_IDCard.Visible = true;
            this.gridColumn_IDCard.VisibleIndex = 7;
            this.gridColumn_IDCard.Width = 113;
            // 
            // gridColumn_ContactAddress
            // 
            this.gridColumn_ContactAddress.Caption = "Contact Address";
            this.gridColumn_ContactAddress.FieldName = "ContactAddress";
            this.gridColumn_ContactAddress.Name = "gridColumn_ContactAddress";
            this.gridColumn_ContactAddress.Visible = true;
            this.gridColumn_ContactAddress.VisibleIndex = 9;
            this.gridColumn_ContactAddress.Width = 200;
            // 
            // gridColumn_Email
            // 
            this.gridColumn_Email.Caption = "Email";
            this.gridColumn_Email.FieldName = "Email";
            this.gridColumn_Email.Name = "gridColumn_Email";
            this.gridColumn_Email.Visible = true;
            this.gridColumn_Email.VisibleIndex = 8;
            // 
            // frmQryOnLiveByHosuse
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(944, 607);
            this.Controls.Add(this.gridControl_Data);
            this.Name = "frmQryOnLiveByHosuse";
            this.Text = "按在住房号统计";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmQryOnLiveByHosuse_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.gridView_Detail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl_Data)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView_Master)).EndInit();
            this.ResumeLayout(false);
        }

    }
}
