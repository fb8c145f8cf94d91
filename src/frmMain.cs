/*
 * Main window: a tree of groups and their houses on the left, and a toolbar whose buttons open the
 * group, house, card, recharge, checkout, query and backup forms. Add, edit and delete actions
 * rebuild the tree through InitTreeMain after a successful dialog. Card actions first need the
 * selected house or a card read from the reader, and stop with a message when that fails. A
 * one-minute timer checks the backup schedule with IsBakDue and copies the database file through
 * BackUpDB, saving the new LastBakTime only when the copy succeeds.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraBars;
using SqliteAccess;
using ZENTEDOR.DB;
using ZENTEDOR.SysSet;

namespace ZENTEDOR
{
    /// <summary>
    /// 主窗口：分类和门牌树，开卡、补卡、充值、退卡和查询
    /// </summary>
    public class frmMain : Form
    {
        private static frmMain m_frm = null;
        public static frmMain getClass()
        {
            if (m_frm == null)
            {
                m_frm = new frmMain();
            }
            return m_frm;
        }

        private IContainer components = null;
        private TreeView treeMain;
        private BarManager barManager1;
        private Bar barTool;
        private BarDockControl barDockControlTop;
        private BarButtonItem barBtnAddGroup;
        private BarButtonItem barBtnUpdGroup;
        private BarButtonItem barBtnDelGroup;
        private BarButtonItem barBtnAddHouse;
        private BarButtonItem barBtnUpdHouse;
        private BarButtonItem barBtnDelHouse;
        private BarButtonItem barBtnNewCard;
        private BarButtonItem barBtnReissueCard;
        private BarButtonItem barBtnReCharge;
        private BarButtonItem barBtnCheckOut;
        private BarButtonItem barBtnQryOnLive;
        private BarButtonItem barBtnBak;
        private BarButtonItem barBtnFunCard;
        private Timer timerBak;

        public frmMain()
        {
            InitializeComponent();
            InitCaption();
            // The tree is filled during construction, so the window shows data before any toolbar
            // action.
            InitTreeMain();
        }

        private void InitCaption()
        {
            this.Text = CConfig.getStrText(1006);
            barBtnAddGroup.Caption = CConfig.getStrText(1066);
            barBtnUpdGroup.Caption = CConfig.getStrText(1067);
            barBtnDelGroup.Caption = CConfig.getStrText(1068);
            barBtnAddHouse.Caption = CConfig.getStrText(1069);
            barBtnUpdHouse.Caption = CConfig.getStrText(1070);
            barBtnDelHouse.Caption = CConfig.getStrText(1071);
            barBtnNewCard.Caption = CConfig.getStrText(1072);
            barBtnReissueCard.Caption = CConfig.getStrText(1073);
            barBtnReCharge.Caption = CConfig.getStrText(1074);
            barBtnCheckOut.Caption = CConfig.getStrText(1075);
            barBtnQryOnLive.Caption = CConfig.getStrText(1076);
            barBtnBak.Caption = CConfig.getStrText(1085);
            barBtnFunCard.Caption = CConfig.getStrText(1084);
        }

        /// <summary>
        /// 刷新分类和门牌树：each house shows its occupant from the open bill and its state.
        /// </summary>
        public void InitTreeMain()
        {
            try
            {
                // Group nodes are keyed "G" plus the group ID and house nodes by house number, so
                // this name finds the same node after the rebuild; the prefix keeps group 5 apart
                // from house "5".
                string sSelName = treeMain.SelectedNode == null ? "" : treeMain.SelectedNode.Name;
                treeMain.BeginUpdate();
                treeMain.Nodes.Clear();
                foreach (DataRow GroupRow in CGroupDB.getClass().getList().Rows)
                {
                    int GroupID = Convert.ToInt32(GroupRow["GroupID"]);
                    TreeNode GroupNode = treeMain.Nodes.Add("G" + GroupID, Convert.ToString(GroupRow["GroupName"]));
                    GroupNode.Tag = GroupID;
                    foreach (DataRow Row in CHouseDB.getClass().getListByGroupID(GroupID).Rows)
                    {
                        string sHouseNO = Convert.ToString(Row["HouseNO"]);
                        // A house whose row has a BillCode is state 1, otherwise 0; the state's
                        // display name comes from CHouseDB.
                        byte State = (byte)(Row["BillCode"] == DBNull.Value ? 0 : 1);
                        string sText = string.Format("{0}  {1} [{2}]", sHouseNO, Convert.ToString(Row["UserName"]),
                            CHouseDB.getClass().getStatusName(State));
                        // The Tag carries the house number for getSelHouseNO; group nodes carry
                        // the int ID for getSelGroupID.
                        GroupNode.Nodes.Add(sHouseNO, sText).Tag = sHouseNO;
                    }
                }
                treeMain.ExpandAll();
                // Find searches all levels and the first match is taken; when the old node no
                // longer exists, nothing is selected.
                TreeNode[] Sel = treeMain.Nodes.Find(sSelName, true);
                if (Sel.Length > 0) treeMain.SelectedNode = Sel[0];
            }
            catch (Exception ex)
            {
                CToolunit.showMessHintError(ex.Message);
            }
            finally
            {
                // EndUpdate runs in finally so drawing resumes even when loading fails.
                treeMain.EndUpdate();
            }
        }

        /// <summary>
        /// 选中的门牌号，未选中门牌时提示并返回null
        /// </summary>
        private string getSelHouseNO()
        {
            // Level 1 nodes are houses; a group node or no selection shows text 3136.
            if (treeMain.SelectedNode == null || treeMain.SelectedNode.Level != 1)
            {
                CToolunit.showMessHintError(CConfig.getStrText(3136));
                return null;
            }
            return (string)treeMain.SelectedNode.Tag;
        }

        /// <summary>
        /// 选中的分类（或选中门牌所在的分类），未选中时返回-1
        /// </summary>
        private int getSelGroupID()
        {
            TreeNode Node = treeMain.SelectedNode;
            if (Node == null) return -1;
            // A selected house maps to its parent group, so group actions work from either level.
            if (Node.Level == 1) Node = Node.Parent;
            return (int)Node.Tag;
        }

        private void barBtnAddGroup_ItemClick(object sender, ItemClickEventArgs e)
        {
            frmGroup.getClass().InitForm(EFormStatus.AddData, new TGroupDB());
            if (frmGroup.getClass().ShowDialog() == DialogResult.OK) InitTreeMain();
        }

        private void barBtnUpdGroup_ItemClick(object sender, ItemClickEventArgs e)
        {
            int GroupID = getSelGroupID();
            if (GroupID < 0) { CToolunit.showMessHintError(CConfig.getStrText(3138)); return; }
            frmGroup.getClass().InitForm(EFormStatus.UpdData, CGroupDB.getClass().get(GroupID));
            if (frmGroup.getClass().ShowDialog() == DialogResult.OK) InitTreeMain();
        }

        private void barBtnDelGroup_ItemClick(object sender, ItemClickEventArgs e)
        {
            int GroupID = getSelGroupID();
            if (GroupID < 0) { CToolunit.showMessHintError(CConfig.getStrText(3138)); return; }
            TGroupDB Group = CGroupDB.getClass().get(GroupID);
            // Deleting asks with text 3142 and the group name; any answer but Yes cancels.
            if (DialogResult.Yes != CToolunit.showMessHintQuestion(string.Format(CConfig.getStrText(3142), Group.GroupName))) return;
            CGroupDB.getClass().Del(GroupID);
            InitTreeMain();
        }

        private void barBtnAddHouse_ItemClick(object sender, ItemClickEventArgs e)
        {
            // With nothing selected, getSelGroupID gives -1, and InitForm then preselects the
            // first group.
            if (frmHouse.getClass().InitForm(EFormStatus.AddData, "", getSelGroupID()) &&
                frmHouse.getClass().ShowDialog() == DialogResult.OK)
            {
                InitTreeMain();
            }
        }

        private void barBtnUpdHouse_ItemClick(object sender, ItemClickEventArgs e)
        {
            string sHouseNO = getSelHouseNO();
            if (sHouseNO == null) return;
            // The 0 is ignored in edit mode, where the group comes from the stored house.
            if (frmHouse.getClass().InitForm(EFormStatus.UpdData, sHouseNO, 0) &&
                frmHouse.getClass().ShowDialog() == DialogResult.OK)
            {
                InitTreeMain();
            }
        }

        private void barBtnDelHouse_ItemClick(object sender, ItemClickEventArgs e)
        {
            string sHouseNO = getSelHouseNO();
            if (sHouseNO == null) return;
            if (DialogResult.Yes != CToolunit.showMessHintQuestion(string.Format(CConfig.getStrText(3142), sHouseNO))) return;
            CHouseDB.getClass().Del(sHouseNO);
            InitTreeMain();
        }

        /// <summary>
        /// 开卡（blnNewCard）或补卡
        /// </summary>
        private void MakeUserCard(bool blnNewCard)
        {
            string sHouseNO = getSelHouseNO();
            if (sHouseNO == null) return;
            frmMakeUserCard frm = frmMakeUserCard.getClass(sHouseNO);
            if (frm.InitForm(blnNewCard))
            {
                frm.ShowDialog();
            }
            // CloseForm runs whether or not InitForm allowed the dialog to be shown.
            frmMakeUserCard.CloseForm();
        }

        private void barBtnNewCard_ItemClick(object sender, ItemClickEventArgs e)
        {
            MakeUserCard(true);
        }

        private void barBtnReissueCard_ItemClick(object sender, ItemClickEventArgs e)
        {
            MakeUserCard(false);
        }

        /// <summary>
        /// 读取读卡器上的用户卡，失败时提示
        /// </summary>
        private bool ReadUserCard(ref TUserCardInfo Card)
        {
            string sError = "";
            if (CCardOP.getClass().ReadUserCard(ref Card, ref sError)) return true;
            CToolunit.showMessHintError(sError);
            return false;
        }

        private void barBtnReCharge_ItemClick(object sender, ItemClickEventArgs e)
        {
            TUserCardInfo Card = new TUserCardInfo();
            if (!ReadUserCard(ref Card)) return;
            // Recharge starts only from a card read successfully, and InitForm may still refuse
            // it.
            if (frmReCharge.getClass().InitForm(Card))
            {
                frmReCharge.getClass().ShowDialog();
            }
        }

        private void barBtnCheckOut_ItemClick(object sender, ItemClickEventArgs e)
        {
            TUserCardInfo Card = new TUserCardInfo();
            if (!ReadUserCard(ref Card)) return;
            if (frmCheckOut.getClass().InitForm(Card))
            {
                frmCheckOut.getClass().ShowDialog();
                // The tree is rebuilt whatever result the checkout dialog returns.
                InitTreeMain();
            }
        }

        private void barBtnQryOnLive_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The query and function-card forms are modeless; Activate brings an already open one
            // to the front.
            frmQryOnLiveByHosuse frm = frmQryOnLiveByHosuse.getClass(this);
            frm.Show();
            frm.Activate();
        }

        private void barBtnFunCard_ItemClick(object sender, ItemClickEventArgs e)
        {
            frmMakeCardFun frm = frmMakeCardFun.getClass(this);
            frm.Show();
            frm.Activate();
        }

        private void barBtnBak_ItemClick(object sender, ItemClickEventArgs e)
        {
            frmSetBak.getClass().InitForm(CConfig.getClass().getSysInfo().BakParam);
            frmSetBak.getClass().ShowDialog();
            frmSetBak.CloseForm();
        }

        /// <summary>
        /// 备份数据库到指定文件，目录不存在时创建
        /// </summary>
        public bool BackUpDB(string sFile)
        {
            try
            {
                // Backslashes become the platform separator and relative paths resolve against the
                // current directory, so the timer's "dir\name" format works either way.
                sFile = Path.GetFullPath(sFile.Replace('\\', Path.DirectorySeparatorChar));
                // CreateDirectory does nothing when the folder exists; an existing file with the
                // same name is overwritten by the copy.
                Directory.CreateDirectory(Path.GetDirectoryName(sFile));
                File.Copy(CSqlite.getDbFile(), sFile, true);
                return true;
            }
            catch (Exception ex)
            {
                CToolunit.showMessHintError(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 选择备份文件恢复数据库；取消或失败返回false
        /// </summary>
        public bool RestoreDB()
        {
            using (OpenFileDialog Dlg = new OpenFileDialog())
            {
                Dlg.Filter = CConfig.getStrText(1149) + " (*.bak)|*.bak";
                if (Dlg.ShowDialog() != DialogResult.OK) return false;
                return RestoreDB(Dlg.FileName);
            }
        }

        public bool RestoreDB(string sFile)
        {
            try
            {
                // The connection is closed first so the database file can be replaced.
                CSqlite.getClass().Close();
                File.Copy(sFile, CSqlite.getDbFile(), true);
                return true;
            }
            catch (Exception ex)
            {
                CToolunit.showMessHintError(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 自动备份是否到期：the last time the schedule fell due, at or before Now, is later than
        /// LastBakTime. BakCycle as frmSetBak lists it: 0 off, 1 monthly on day BakDay_Week+1,
        /// 2 weekly on the weekday BakDay_Week (0 is Sunday), 3 daily; at StartHour:StartMin.
        /// </summary>
        public static bool IsBakDue(CParam_Bak Param, DateTime Now)
        {
            // Due starts as today at StartHour:StartMin; each cycle then moves it to the latest
            // scheduled time not after Now.
            DateTime Due = Now.Date.AddHours(Param.StartHour).AddMinutes(Param.StartMin);
            switch (Param.BakCycle)
            {
                case 1:
                    // Monthly example: BakDay_Week 4 means day 5. On day 3, Due moves forward 2
                    // days to day 5, which is after Now, so it falls back to day 5 of the previous
                    // month.
                    Due = Due.AddDays(Param.BakDay_Week + 1 - Now.Day);
                    if (Due > Now) Due = Due.AddMonths(-1);
                    break;
                case 2:
                    // Weekly example: BakDay_Week 1 (Monday) on a Wednesday (3) moves Due back 2
                    // days; on a Sunday (0) it moves forward 1 day, past Now, so 7 days are taken
                    // off.
                    Due = Due.AddDays(Param.BakDay_Week - (int)Now.DayOfWeek);
                    if (Due > Now) Due = Due.AddDays(-7);
                    break;
                case 3:
                    // Daily example: at 01:00 with a start of 02:30, today's 02:30 is still ahead,
                    // so yesterday's 02:30 is the due time.
                    if (Due > Now) Due = Due.AddDays(-1);
                    break;
                default:
                    return false;
            }
            // A backup is due once LastBakTime is earlier than the latest scheduled time, so a
            // missed run happens on the next check.
            return Param.LastBakTime < Due;
        }

        /// <summary>
        /// 自动备份：每分钟检查一次备份计划
        /// </summary>
        private void timerBak_Tick(object sender, EventArgs e)
        {
            // The timer stops while a tick runs, so a slow copy or an open message box cannot
            // start a second backup; finally restarts it.
            timerBak.Stop();
            try
            {
                CParam_Bak Param = CConfig.getClass().getSysInfo().BakParam;
                DateTime Now = DateTime.Now;
                if (Param == null || !IsBakDue(Param, Now)) return;
                // The file is named by the current time down to the second, so successive backups
                // do not overwrite one another.
                if (BackUpDB(string.Format(@"{0}\{1}.bak", Param.BakDir, Now.ToString("yyyyMMddHHmmss"))))
                {
                    // LastBakTime moves only on success, so a failed copy is tried again on the
                    // next tick.
                    Param.LastBakTime = Now;
                    CSysParamDB.getClass().UpdBakParam(Param);
                }
            }
            catch (Exception ex)
            {
                CToolunit.showMessHintError(ex.Message);
            }
            finally
            {
                timerBak.Start();
            }
        }

        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_frm = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private BarButtonItem NewBarItem(string sName, ItemClickEventHandler Handler)
        {
            BarButtonItem Item = new BarButtonItem();
            // Id is the item count before adding, so items get 0, 1, 2 and on in creation order;
            // the call order also sets the toolbar order, which puts barBtnBak last.
            Item.Id = this.barManager1.Items.Count;
            Item.Name = sName;
            Item.ItemClick += Handler;
            this.barManager1.Items.Add(Item);
            this.barTool.LinksPersistInfo.Add(new LinkPersistInfo(BarLinkUserDefines.PaintStyle, Item, BarItemPaintStyle.CaptionGlyph));
            return Item;
        }

        /// <summary>
        /// The backup timer is started here with a 60000 ms (one-minute) interval, so schedule
        /// checks begin as soon as the form is constructed.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.treeMain = new TreeView();
            this.barManager1 = new BarManager(this.components);
            this.barTool = new Bar();
            this.barDockControlTop = new BarDockControl();
            this.barManager1.BeginInit();
            this.SuspendLayout();
            this.barBtnAddGroup = NewBarItem("barBtnAddGroup", this.barBtnAddGroup_ItemClick);
            this.barBtnUpdGroup = NewBarItem("barBtnUpdGroup", this.barBtnUpdGroup_ItemClick);
            this.barBtnDelGroup = NewBarItem("barBtnDelGroup", this.barBtnDelGroup_ItemClick);
            this.barBtnAddHouse = NewBarItem("barBtnAddHouse", this.barBtnAddHouse_ItemClick);
            this.barBtnUpdHouse = NewBarItem("barBtnUpdHouse", this.barBtnUpdHouse_ItemClick);
            this.barBtnDelHouse = NewBarItem("barBtnDelHouse", this.barBtnDelHouse_ItemClick);
            this.barBtnNewCard = NewBarItem("barBtnNewCard", this.barBtnNewCard_ItemClick);
            this.barBtnReissueCard = NewBarItem("barBtnReissueCard", this.barBtnReissueCard_ItemClick);
            this.barBtnReCharge = NewBarItem("barBtnReCharge", this.barBtnReCharge_ItemClick);
            this.barBtnCheckOut = NewBarItem("barBtnCheckOut", this.barBtnCheckOut_ItemClick);
            this.barBtnQryOnLive = NewBarItem("barBtnQryOnLive", this.barBtnQryOnLive_ItemClick);
            this.barBtnFunCard = NewBarItem("barBtnFunCard", this.barBtnFunCard_ItemClick);
            this.barBtnBak = NewBarItem("barBtnBak", this.barBtnBak_ItemClick);
            // 
            // barManager1
            // 
            this.barManager1.Bars.Add(this.barTool);
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.Form = this;
            this.barTool.BarName = "Tools";
            this.barTool.DockStyle = BarDockStyle.Top;
            this.barTool.Text = "Tools";
            this.barDockControlTop.Dock = DockStyle.Top;
            this.barDockControlTop.Size = new Size(1000, 30);
            // 
            // treeMain
            // 
            this.treeMain.Dock = DockStyle.Left;
            this.treeMain.HideSelection = false;
            this.treeMain.Name = "treeMain";
            this.treeMain.Size = new Size(300, 600);
            // 
            // timerBak
            // 
            this.timerBak = new Timer(this.components);
            this.timerBak.Interval = 60000;
            this.timerBak.Tick += new EventHandler(this.timerBak_Tick);
            this.timerBak.Start();
            // 
            // frmMain
            // 
            this.ClientSize = new Size(1000, 680);
            this.Controls.Add(this.treeMain);
            this.Controls.Add(this.barDockControlTop);
            this.IsMdiContainer = true;
            this.Name = "frmMain";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosed += new FormClosedEventHandler(this.frmMain_FormClosed);
            this.barManager1.EndInit();
            this.ResumeLayout(false);
        }
    }
}
