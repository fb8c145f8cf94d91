/*
 * Shows the function-card types from CFunCardDB in a checkbox multi-select grid, lets the user
 * edit the parameters of the focused type, and writes the checked types onto a card through
 * CMFReader and CCardOP. One instance is shared through getClass, and FormClosed clears that
 * static reference. The constructor must run InitializeComponent, InitForm and InitCaption in that
 * order. To make a card, the toolbar handler turns the checked rows into an 11-entry flag array
 * and an identity byte, and stores that byte in the SetIdent parameter. MakeFunCard then writes
 * each block in a fixed order and stops at the first failure through ShowCardError.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Data;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using DevExpress.XtraGrid.Views.Base;


using System.Drawing.Printing;
using DevExpress.XtraReports;
using DevExpress.XtraReports.Serialization;
using DevExpress.XtraReports.Parameters;
using ZENTEDOR.DB;


namespace ZENTEDOR.SysSet
{
    /// <summary>
    /// 制作功能卡
    /// </summary>
    public class frmMakeCardFun : Form
    {
        /// <summary>
        /// Table from CFunCardDB bound to the grid; each row carries the FunCode column that
        /// UpdParam and the make-card handler convert to ECardFunCode.
        /// </summary>
        private DataTable m_Tb=null;
        private DevExpress.XtraGrid.GridControl gridControl_Data;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView_Data;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn_CardName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn_ParamDescript;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar barTool;
        private DevExpress.XtraBars.BarButtonItem barBtnMakCard;
        private DevExpress.XtraBars.BarButtonItem barBtnSet;
        private DevExpress.XtraBars.BarButtonItem barBtnClose;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        /// <summary>
        /// Repository combo whose designer items are replaced in InitForm by two CConfig texts.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox cmbMode;
        private DevExpress.XtraBars.BarButtonItem barBtnReadFunCard;
        /// <summary>
        /// 类实例窗口
        /// </summary>
        private static frmMakeCardFun m_frm = null;
        /// <summary>
        /// 获取框体
        /// </summary>
        /// <returns></returns>
        public static frmMakeCardFun getClass(System.Windows.Forms.Form MDIForm)
        {
            // A new form is built on the first call and again after a close has nulled the
            // reference; otherwise the existing one is reused.
            if (m_frm == null)
            {
                m_frm = new frmMakeCardFun();
            }
            //框体归属容器
            m_frm.MdiParent = MDIForm;
            return m_frm;
        }
        /// <summary>
        /// 功能卡信息表
        /// </summary>
        private CFunCardDB m_FunCardDB = CFunCardDB.getClass();
        /// <summary>
        /// 卡操作
        /// </summary>
        private CCardOP m_CardOP = CCardOP.getClass();

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public frmMakeCardFun()
        {
            InitializeComponent();

            // InitForm needs the controls created by InitializeComponent, so it must run after it.
            InitForm();

            // Runs last so the CConfig texts replace the designer captions.
            InitCaption();
        }
        //退出释放对象
        private void frmMakeCardFun_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            // Clearing the reference makes the next getClass call construct a fresh form instead
            // of returning the closed one.
            m_frm = null;
        }
        private void InitCaption()
        {
            // Captions are looked up by numeric text IDs in CConfig.
            this.barBtnClose.Caption = CConfig.getStrText(1081);
            this.barBtnMakCard.Caption = CConfig.getStrText(1078);
            this.barBtnSet.Caption = CConfig.getStrText(1079);
            this.barBtnReadFunCard.Caption = CConfig.getStrText(1080);
            this.gridColumn_CardName.Caption = CConfig.getStrText(1082);
            this.gridColumn_ParamDescript.Caption = CConfig.getStrText(1083);
            this.Text= CConfig.getStrText(1084);
        }
        private void InitForm()
        {
            try
            {
                // Stays disabled until gridView_Data_SelectionChanged sees at least one checked
                // row.
                this.barBtnMakCard.Enabled = false;
               // If loading throws, the error is shown and the grid stays unbound.
               m_Tb = m_FunCardDB.getTable();
                    this.gridControl_Data.DataSource = m_Tb;

                    // Cleared first so the designer's two items are replaced rather than appended
                    // to.
                    this.cmbMode.Items.Clear();
                    this.cmbMode.Items.Add(CConfig.getStrText(3002));
                    this.cmbMode.Items.Add(CConfig.getStrText(3003));
            }
            catch(Exception ee)
            {
                CToolunit.showMessHintError(ee.Message);
            }
        }
     
        //修改参数
        private void UpdParam()
        {
            try
            {
                // Works on the focused row, not on the checked selection used for card making.
                DevExpress.XtraGrid.Views.Grid.GridView cv= this.gridView_Data ;

                if( (cv.GetFocusedDataRow()==null) )return;
                DataRow DR = cv.GetFocusedDataRow();
                if (DR == null) return;
                // FunCode is stored as a number; Convert.ToByte then a cast picks the enum case,
                // and a bad value throws into the catch below.
                ECardFunCode FunCode=(ECardFunCode)(Convert.ToByte(DR["FunCode"]));
                // Fetched before the switch, so every branch that does not use this dialog must
                // call frmUpdParam.CloseForm itself.
                frmUpdParam frm = frmUpdParam.getClass();
                switch (FunCode)
                {
                    // These six cases only load the matching parameter into the shared dialog and
                    // break to the ShowDialog below.
                    case ECardFunCode.OneDec:
                        frm.InitForm(m_FunCardDB.getParam_OneDec());
                        break;
                    case ECardFunCode.OneDecTime:
                        frm.InitForm(m_FunCardDB.getParam_OneDecTime());
                        break;
                    case ECardFunCode.SOS:
                        frm.InitForm(m_FunCardDB.getParam_SOS());
                        break;
                    case ECardFunCode.Alarm:
                        frm.InitForm(m_FunCardDB.getParam_Alarm());
                        break;
                    case ECardFunCode.TarPrice:
                        frm.InitForm(m_FunCardDB.getParam_TarPrice());
                        break;
                    case ECardFunCode.TimePrice:
                        frm.InitForm(m_FunCardDB.getParam_TimePrice());
                        break;
                    // Tariff parameters have their own dialog, and the store is saved and
                    // refreshed whatever that dialog returns.
                    case ECardFunCode.TarParam:
                        {
                            frmUpdParam.CloseForm();
                            //调出分时电价设置
                            frmMgTariffs.getClass().ShowDialog();
                            m_FunCardDB.SaveAllParam();
                            m_FunCardDB.Refesh();
                        }
                        return ;
                    case ECardFunCode.CardPWD:
                        frmUpdParam.CloseForm();
                        // When CBillDB.ExsitNoCheck returns true, editing the card password is
                        // refused with message 3100.
                        if (CBillDB.getClass().ExsitNoCheck())
                        {
                            CToolunit.showMessHintError(CConfig.getStrText(3100));
                            return;
                        }
                        frmKeyAPwd.getClass().InitForm(m_FunCardDB.getParam_CardPWD());
                        // Only an OK result saves; the dialog is closed either way.
                        if (frmKeyAPwd.getClass().ShowDialog() == DialogResult.OK)
                        {
                            m_FunCardDB.SaveAllParam();
                            m_FunCardDB.Refesh();
                        }
                        frmKeyAPwd.CloseForm();
                        return;
                    case ECardFunCode.MeterPWD:
                        frmUpdParam.CloseForm();
                        frmUpdMeterPwd.getClass().InitForm(m_FunCardDB.getParam_MeterPWD());
                        if (frmUpdMeterPwd.getClass().ShowDialog() == DialogResult.OK)
                        {
                            m_FunCardDB.SaveAllParam();
                            m_FunCardDB.Refesh();
                        }
                        frmUpdMeterPwd.CloseForm();
                        return;
                    // Codes without an editor, such as ClearData and MeterMode, just close the
                    // unused dialog.
                    default:
                        frmUpdParam.CloseForm();
                        return  ;
                }
                // Cancel leaves the store unchanged; OK saves all parameters and reloads so the
                // grid shows the new descriptions.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    m_FunCardDB.SaveAllParam();
                
                    m_FunCardDB.Refesh();
                }
                frmUpdParam.CloseForm();
            }
            catch (Exception ee)
            {
                // The dialog is also closed on an exception so the next edit starts with a fresh
                // one.
                frmUpdParam.CloseForm();
                CToolunit.showMessHintError(ee.Message);
            }
        }

        /// <summary>
        /// Same action as double-clicking a row.
        /// </summary>
        private void barBtnSet_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            UpdParam();
        }
        //制作一张功能卡
        private bool MakeFunCard( bool [] lstBln )
        {
            byte[] Buff = null;
            bool blnRes = false;
            byte Err = 0;
            byte[] CardID=new byte[4];
            string ShowStr="";

            // Indexes up to 10 are read, so the array must be the 11 flags built by
            // barBtnMakCard_ItemClick.
            if (lstBln.Length < 11)return false ;

            // ReadSNR fills the 4-byte CardID; if it fails, control drops to the final
            // ShowCardError with the reader's Err.
            if (CMFReader.ReadSNR(CardID, ref Err))
            {
                // A card already registered as a user card is rejected, with the returned ShowStr
                // formatted into message 3145.
                if (CBillDB.getClass().ExistUserCard(CardID,ref  ShowStr))
                {
                    ShowStr = string.Format(CConfig.getStrText(3145), ShowStr);
                    CMFReader.Buzzer(false);
                    CToolunit.showMessHintError(ShowStr);
                    return false;
                }

            // A failed password initialisation also falls through to the final ShowCardError.
            if (m_CardOP.InitFunCardPWD(ref Err))
            {

                // The card is cleared before any block is written; a failure shows ShowStr rather
                // than a reader error code.
                if (!m_CardOP.ClearUserCard(ref ShowStr))
                {
                    CMFReader.Buzzer(false);
                    CToolunit.showMessHintError(ShowStr);
                    return false ;
                }
                // Every block is written on each card, with a null buffer when its type was not
                // checked.
                if (lstBln[1])
                {
                    Buff = m_FunCardDB.getParam_Alarm().CardBuf;
                }
                else Buff = null;
                blnRes = m_CardOP.WrData_Alarm(Buff, ref Err);
                if (!blnRes) return ShowCardError(Err);
                // DoEvents between writes lets the wait form keep repainting during the card
                // writes.
                Application.DoEvents();

                if (lstBln[2])
                {
                    Buff = m_FunCardDB.getParam_TarPrice().CardBuf;
                }
                else Buff = null;
                blnRes = m_CardOP.WrData_TarPrice(Buff, ref Err);
                if (!blnRes) return ShowCardError(Err);
                Application.DoEvents();

                if (lstBln[3])
                {
                    Buff = m_FunCardDB.getParam_Tarffs().CardBuf;
                }
                else Buff = null;
                blnRes = m_CardOP.WrData_TarTime(Buff, ref Err);
                if (!blnRes) return ShowCardError(Err);
                Application.DoEvents();

                if (lstBln[4])
                {
                    // The clear-data block gets a null buffer in both branches.
                    Buff = null;
                }
                else Buff = null;
                blnRes = m_CardOP.WrData_ClearData(Buff, ref Err);
                if (!blnRes) return ShowCardError(Err);
                Application.DoEvents();

                // The card password block is written from the stored parameter whether or not
                // lstBln[5] is set.
                Buff = m_FunCardDB.getParam_CardPWD().CardBuf;
                blnRes = m_CardOP.WrData_KeyAData(Buff, ref Err);
                if (!blnRes) return ShowCardError(Err);
                Application.DoEvents();

                if (lstBln[6])
                {
                    Buff = null;
                }
                else Buff = null;
                blnRes = m_CardOP.WrData_MeterMode(Buff, ref Err);
                if (!blnRes) return ShowCardError(Err);
                Application.DoEvents();

                if (lstBln[7])
                {
                    Buff = m_FunCardDB.getParam_MeterPWD().CardBuf;
                }
                else Buff = null;
                blnRes = m_CardOP.WrData_MeterPwd(Buff, ref Err);
                if (!blnRes) return ShowCardError(Err);
                Application.DoEvents();

                if (lstBln[10])
                {
                    Buff = m_FunCardDB.getParam_SOS().CardBuf;
                }
                else Buff = null;
                blnRes = m_CardOP.WrData_SOS(Buff, ref Err);
                if (!blnRes) return ShowCardError(Err);
                Application.DoEvents();

                // Written last, from the identity byte the click handler stored just before
                // calling this method.
                blnRes = m_CardOP.WrData_SetIdent(m_FunCardDB.getParam_SetIdent().CardBuf, ref Err);
                if (!blnRes) return ShowCardError(Err);
                Application.DoEvents();

                // Reached only after all nine writes succeeded.
                return true ;
            }
            }
            // Reached when ReadSNR or InitFunCardPWD fails.
            return ShowCardError(Err);
        }
        //提示写卡错误
        private bool ShowCardError(byte Err)
        {
            // Turns the reader's error code into text, sounds the failure buzzer and shows the
            // message; returning false lets callers write return ShowCardError(Err).
            string ErrDesr = CMFReader.getErrDescript(Err);
            CMFReader.Buzzer(false);
            CToolunit.showMessHintError(ErrDesr);
            return false;
        }

        private void barBtnMakCard_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // Starts at 0x02 and each checked type ORs in its mask, e.g. Alarm plus SOS gives
                // 0x02|0x01|0x20 = 0x23, and TarParam adds two bits with 0x18.
                byte SetIdent=0x02;
                DevExpress.XtraGrid.Views.Grid.GridView cv = this.gridView_Data;
                // Returning here still runs the finally block, so frmWait.CloseForm is called even
                // though the wait form was not shown.
                if (cv.SelectedRowsCount == 0) return;
                bool[]  lstBln =new bool[11];
                // Row handles of the checked rows; a repeated code just sets the same flag again.
                int[] lstIdx = cv.GetSelectedRows();
                frmWait.ShowForm("Programing...");
                for (int i = 0; i < lstBln.Length; i++) lstBln[i] = false;
                for (int j = 0; j < lstIdx.Length; j++)
                {
                    int nIdx = lstIdx[j];
                    DataRow DR= cv.GetDataRow(nIdx);

                    // Codes not listed fall into default and change neither the flags nor the
                    // identity byte.
                    switch ((ECardFunCode) (Convert.ToByte(DR["FunCode"])))
                    {
                        case ECardFunCode.OneDec:
                            lstBln[0] = true;
                            break;
                        case ECardFunCode.Alarm:
                            lstBln[1] = true;
                            SetIdent |= 0x01;
                            break;
                        case ECardFunCode.TarPrice:
                            lstBln[2] = true;
                            SetIdent |= 0x04;
                            break;
                        case ECardFunCode.TarParam:
                            lstBln[3] = true;
                            SetIdent |= 0x18;
                            break;
                        case ECardFunCode.ClearData:
                            lstBln[4] = true;
                            break;
                        case ECardFunCode.CardPWD:
                            lstBln[5] = true;
                            SetIdent |= 0x02;
                            break;
                        case ECardFunCode.MeterMode:
                            lstBln[6] = true;
                            break;
                        case ECardFunCode.MeterPWD:
                            lstBln[7] = true;
                            SetIdent |= 0x40;
                            break;
                        case ECardFunCode.TimePrice:
                            lstBln[8] = true;
                            break;
                        case ECardFunCode.OneDecTime:
                            lstBln[9] = true;
                            break;
                        case ECardFunCode.SOS:
                            lstBln[10] = true;
                            SetIdent |= 0x20;
                            break;
                        default :
                            break;
                    }
                }
                // Must happen before MakeFunCard, which reads getParam_SetIdent().CardBuf for its
                // last write.
                m_FunCardDB.getParam_SetIdent().SetIdent(SetIdent);
                
                    if (!MakeFunCard(lstBln))
                    {
                        return;
                    }
                    // Success signal: buzzer with true, then message 3076.
                    CMFReader.Buzzer(true);
                    CToolunit.showMessHint(CConfig.getStrText(3076));
            }
            catch (Exception ee)
            {
                // On an exception the failure buzzer sounds and the message is shown after the
                // wait form is closed.
                CMFReader.Buzzer(false);
                frmWait.CloseForm();
                CToolunit.showMessHintError(ee.Message);
            }
            finally
            { frmWait.CloseForm(); }

        }

        private void barBtnClose_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.Close();
        }

        private void gridView_Data_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            // With no checked rows card making is disabled; one or more checked rows enable it.
            if (this.gridView_Data.SelectedRowsCount < 1)
            {
                this.barBtnMakCard.Enabled = false;
                return;
            }
            else if (this.gridView_Data.SelectedRowsCount == 1)
            {
                this.barBtnMakCard.Enabled = true;
                return;
            }
            else
            {
                this.barBtnMakCard.Enabled = true;
                return;
            }
        }

        private void cmbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the read-function-card dialog modally and closes its shared instance after it
        /// returns.
        /// </summary>
        private void barBtnReadFunCard_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ZENTEDOR.SysSet.frmReadFunCard frm = ZENTEDOR.SysSet.frmReadFunCard.getClass();
            frm.ShowDialog();
            ZENTEDOR.SysSet.frmReadFunCard.CloseForm();
        }

        private void gridView_Data_DoubleClick(object sender, EventArgs e)
        {
            UpdParam();
        }

        /// <summary>
        /// Disposes the designer components container before the base form.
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
        /// Builds the grid with checkbox multi-select and no editing, wires SelectionChanged,
        /// DoubleClick, the toolbar clicks and FormClosed, and sets designer captions that
        /// InitCaption later replaces.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMakeCardFun));
            this.gridControl_Data = new DevExpress.XtraGrid.GridControl();
            this.gridView_Data = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn_CardName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn_ParamDescript = new DevExpress.XtraGrid.Columns.GridColumn();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barTool = new DevExpress.XtraBars.Bar();
            this.barBtnMakCard = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnSet = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnReadFunCard = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnClose = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.cmbMode = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl_Data)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView_Data)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbMode)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl_Data
            // 
            this.gridControl_Data.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl_Data.Location = new System.Drawing.Point(0, 47);
            this.gridControl_Data.MainView = this.gridView_Data;
            this.gridControl_Data.Name = "gridControl_Data";
            this.gridControl_Data.Size = new System.Drawing.Size(916, 479);
            this.gridControl_Data.TabIndex = 7;
            this.gridControl_Data.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView_Data});
            // 
            // gridView_Data
            // 
            this.gridView_Data.Appearance.ViewCaption.Options.UseTextOptions = true;
            this.gridView_Data.Appearance.ViewCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gridView_Data.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn_CardName,
            this.gridColumn_ParamDescript});
            this.gridView_Data.GridControl = this.gridControl_Data;
            this.gridView_Data.Name = "gridView_Data";
            this.gridView_Data.OptionsBehavior.AutoSelectAllInEditor = false;
            this.gridView_Data.OptionsBehavior.Editable = false;
            this.gridView_Data.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridView_Data.OptionsFilter.AllowFilterEditor = false;
            this.gridView_Data.OptionsFilter.AllowFilterIncrementalSearch = false;
            this.gridView_Data.OptionsFilter.AllowMRUFilterList = false;
            this.gridView_Data.OptionsFilter.AllowMultiSelectInCheckedFilterPopup = false;
            this.gridView_Data.OptionsFilter.FilterEditorUseMenuForOperandsAndOperators = false;
            this.gridView_Data.OptionsFilter.ShowAllTableValuesInCheckedFilterPopup = false;
            this.gridView_Data.OptionsFind.AllowFindPanel = false;
            this.gridView_Data.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView_Data.OptionsSelection.MultiSelect = true;
            this.gridView_Data.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.gridView_Data.OptionsView.ColumnAutoWidth = false;
            this.gridView_Data.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridView_Data.OptionsView.ShowGroupPanel = false;
            this.gridView_Data.OptionsView.ShowViewCaption = true;
            this.gridView_Data.RowHeight = 28;
            this.gridView_Data.ViewCaption = "Please choose the function card you want to issue. It can be multi-options.";
            this.gridView_Data.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gridView_Data_SelectionChanged);
            this.gridView_Data.DoubleClick += new System.EventHandler(this.gridView_Data_DoubleClick);
            // 
            // gridColumn_CardName
            // 
            this.gridColumn_CardName.Caption = "功能卡名称";
            this.gridColumn_CardName.FieldName = "CardName";
            this.gridColumn_CardName.Name = "gridColumn_CardName";
            this.gridColumn_CardName.Visible = true;
            this.gridColumn_CardName.VisibleIndex = 1;
            this.gridColumn_CardName.Width = 263;
            // 
            // gridColumn_ParamDescript
            // 
            this.gridColumn_ParamDescript.Caption = "参数描述";
            this.gridColumn_ParamDescript.FieldName = "ParamDescript";
            this.gridColumn_ParamDescript.Name = "gridColumn_ParamDescript";
            this.gridColumn_ParamDescript.Visible = true;
            this.gridColumn_ParamDescript.VisibleIndex = 2;
            this.gridColumn_ParamDescript.Width = 500;
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barTool});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barBtnMakCard,
            this.barBtnSet,
            this.barBtnClose,
            this.barBtnReadFunCard});
            this.barManager1.MaxItemId = 6;
            this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.cmbMode});
            // 
            // barTool
            // 
            this.barTool.BarName = "Tools";
            this.barTool.DockCol = 0;
            this.barTool.DockRow = 0;
            this.barTool.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barTool.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barBtnMakCard, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barBtnSet, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barBtnReadFunCard, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barBtnClose, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph)});
            this.barTool.OptionsBar.AllowQuickCustomization = false;
            this.barTool.OptionsBar.UseWholeRow = true;
            this.barTool.Text = "Tools";
            // 
            // barBtnMakCard
            // 
            this.barBtnMakCard.Caption = "制作功能卡";
            this.barBtnMakCard.Glyph = ((System.Drawing.Image)(resources.GetObject("barBtnMakCard.Glyph")));
            this.barBtnMakCard.Id = 0;
            this.barBtnMakCard.Name = "barBtnMakCard";
            this.barBtnMakCard.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnMakCard_ItemClick);
            // 
            // barBtnSet
            // 
            this.barBtnSet.Caption = "参数设置";
            this.barBtnSet.Glyph = ((System.Drawing.Image)(resources.GetObject("barBtnSet.Glyph")));
            this.barBtnSet.Id = 1;
            this.barBtnSet.Name = "barBtnSet";
            this.barBtnSet.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnSet_ItemClick);
            // 
            // barBtnReadFunCard
            // 
            this.barBtnReadFunCard.Caption = "读功能卡";
            this.barBtnReadFunCard.Glyph = ((System.Drawing.Image)(resources.GetObject("barBtnReadFunCard.Glyph")));
            this.barBtnReadFunCard.Id = 5;
            this.barBtnReadFunCard.Name = "barBtnReadFunCard";
            this.barBtnReadFunCard.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnReadFunCard_ItemClick);
            // 
            // barBtnClose
            // 
            this.barBtnClose.Caption = "关闭";
            this.barBtnClose.Glyph = ((System.Drawing.Image)(resources.GetObject("barBtnClose.Glyph")));
            this.barBtnClose.Id = 2;
            this.barBtnClose.Name = "barBtnClose";
            this.barBtnClose.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnClose_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(916, 47);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 526);
            this.barDockControlBottom.Size = new System.Drawing.Size(916, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 47);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 479);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(916, 47);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 479);
            // 
            // cmbMode
            // 
            this.cmbMode.AutoHeight = false;
            this.cmbMode.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbMode.Items.AddRange(new object[] {
            "电表模式",
            "定时器模式"});
            this.cmbMode.Name = "cmbMode";
            this.cmbMode.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbMode.SelectedIndexChanged += new System.EventHandler(this.cmbMode_SelectedIndexChanged);
            // 
            // frmMakeCardFun
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(916, 526);
            this.Controls.Add(this.gridControl_Data);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "frmMakeCardFun";
            this.Text = "其它参数设置卡";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMakeCardFun_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl_Data)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView_Data)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbMode)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
