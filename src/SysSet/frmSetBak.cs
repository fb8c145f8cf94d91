/*
 * Runs a backup-settings dialog kept as a single shared instance: callers get it through getClass,
 * fill it from a DB.CParam_Bak with InitForm, and drop it with CloseForm or by closing the window.
 * The first tab edits the automatic-backup cycle, day, start time and folder, and writes them back
 * into that same parameter object before passing it to DB.CSysParamDB. The other buttons hand the
 * real backup and restore work to frmMain. cmbType's selection handler controls which other inputs
 * are enabled and what cmbDay_Week lists, so the order in which values are set matters.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZENTEDOR.SysSet
{
    public partial class frmSetBak : System.Windows.Forms.Form
    {
        #region 接口
        /// <summary>
        /// Shared instance; getClass creates it on demand, and both CloseForm and the FormClosed
        /// handler set it back to null so the next getClass builds a new form.
        /// </summary>
        private static frmSetBak m_frm = null;
        /// <summary>
        /// 外部接口 返回本窗口对象 单例模式
        /// </summary>
        /// <returns></returns>
        public static frmSetBak getClass()
        {
            if (m_frm == null)
            {
                m_frm = new frmSetBak();
            }
            return m_frm;
        }
        /// <summary>
        /// 关闭窗体
        /// </summary>
        public static void CloseForm()
        {
            if (m_frm != null)
            {
                // Closing raises FormClosed, which also clears m_frm; the assignment below clears
                // it even when no form exists.
                m_frm.Close();
            }
            m_frm = null;
        }
        /// <summary>
        /// 初始化
        /// </summary>
        public void InitForm(DB.CParam_Bak Data)
        {
            string strTime = "";
            // Setting cmbType first fires cmbType_SelectedIndexChanged, which refills cmbDay_Week
            // and resets its index to 0 or -1. The next line must come after this to put back the
            // stored day or weekday.
            cmbType.SelectedIndex = Data.BakCycle;
            cmbDay_Week.SelectedIndex = Data.BakDay_Week;
            // Pads both parts to two digits, e.g. hour 7 and minute 5 give "07:05".
            strTime = string.Format("{0:00}:{1:00}", Data.StartHour, Data.StartMin);
            edtStartTime.EditValue = strTime;
            btnEdtDir.Text = Data.BakDir;

            // Kept by reference; SavaData writes the edited values into this same object, and
            // btnBakUp_Click reads its BakDir.
            m_ParamBak = Data;
        }
        #endregion

        DB.CParam_Bak m_ParamBak = null;
        private IContainer components = null;

        public frmSetBak()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it replaces the designer's captions and
            // cmbType items with text from CConfig.
            InitCaption();
        }
        /// <summary>
        /// 画面加载
        /// </summary>
        private void InitCaption()
        {
            //参数类型 (1.不启用 2.每月 3.每周 4.每天)
            cmbType.Properties.Items.Clear();
            // The four items are added in the order the index cases in
            // cmbType_SelectedIndexChanged depend on: 0, 1, 2, 3.
            cmbType.Properties.Items.Add(CConfig.getStrText(1143));
            cmbType.Properties.Items.Add(CConfig.getStrText(1144));
            cmbType.Properties.Items.Add(CConfig.getStrText(1145));
            cmbType.Properties.Items.Add(CConfig.getStrText(1146));

            lbAutoBak.Text = CConfig.getStrText(1151);
            lbBakDir.Text = CConfig.getStrText(1152);
            btnSave.Text = CConfig.getStrText(1153);
            btnBakUp.Text = CConfig.getStrText(1154);
            xtraTabPage1.Text = CConfig.getStrText(1149);
            xtraTabPage2.Text = CConfig.getStrText(1150);
            btnRestore.Text = CConfig.getStrText(1150);
            btnCancel.Text = CConfig.getStrText(1081);
            
        }



        private void frmSetBak_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_frm = null;
        }
        /// <summary>
        /// 确认 保存更改
        /// </summary>
        private void btnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
            }
            catch (System.Exception Err)
            {
                CToolunit.showMessHintError(Err.Message);
            }
            finally
            {
                // Runs whether or not the try body throws, so the wait form is always closed.
                frmWait.CloseForm();
            }
        }
        /// <summary>
        /// 取消 不保存更改
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 根据参数不同进行初始化--自动备份方式改变事件
        /// </summary>
        private void cmbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            string[] listString=null;
            switch (cmbType.SelectedIndex)
            {
                // Indices 0 and 3 share this branch: the day/week box is cleared and disabled. The
                // start time is disabled only for index 0.
                case 0://不启用
                case 3://每天
                    cmbDay_Week.SelectedIndex = -1;
                    cmbDay_Week.Enabled = false;
                    if (cmbType.SelectedIndex == 0)//不启用
                        edtStartTime.Enabled = false;
                    else
                        edtStartTime.Enabled = true;
                    break;
                case 1://每月
                    cmbDay_Week.Enabled = true;
                    edtStartTime.Enabled = true;
                    cmbDay_Week.Properties.Items.Clear();

                    listString = CConfig.getDays();
                    foreach (string str in listString)
                    {
                        cmbDay_Week.Properties.Items.Add(str);
                    }
                    // Each refill selects the first entry, so a cycle change never leaves an index
                    // from the other list.
                    cmbDay_Week.SelectedIndex = 0;
                    break;
                case 2://每周
                    cmbDay_Week.Enabled = true;
                    edtStartTime.Enabled = true;
                    cmbDay_Week.Properties.Items.Clear();

                    listString = CConfig.getWeeks();
                    foreach (string str in listString)
                    {
                        cmbDay_Week.Properties.Items.Add(str);
                    }
                    cmbDay_Week.SelectedIndex = 0;
                    break;
                default:
                    break;
            }
            
        }
        /// <summary>
        /// 保存设置信息
        /// </summary>
        private void SavaData()
        {
            try
            {
                m_ParamBak.BakCycle = cmbType.SelectedIndex;
                m_ParamBak.BakDay_Week = cmbDay_Week.SelectedIndex;
                m_ParamBak.BakDir = btnEdtDir.Text;
                // Hour and minute start at zero, so a time value without a colon is saved as
                // 00:00.
                m_ParamBak.StartHour = 0;
                m_ParamBak.StartMin = 0;
                // EditValue can be the string set in InitForm or a TimeSpan after editing. Both
                // split on ':' into at least two parts, and only the first two are read.
                string strTime = System.Convert.ToString(edtStartTime.EditValue);
                string[] listvalue = strTime.Split(':');
                if (listvalue == null || listvalue.Length < 2)
                {
                }
                else
                {
                    // Convert.ToByte throws on non-numeric or out-of-range text. The catch below
                    // shows the error, and nothing is written to the database.
                    m_ParamBak.StartHour = System.Convert.ToByte(listvalue[0]);
                    m_ParamBak.StartMin = System.Convert.ToByte(listvalue[1]);
                }

                DB.CSysParamDB.getClass().UpdBakParam(m_ParamBak);
                CToolunit.showMessHint(CConfig.getStrText(3137));
            }
            catch (System.Exception Err)
            {
                CToolunit.showMessHintError(Err.Message);
            }
        }
        /// <summary>
        /// 选择自动备份地址
        /// </summary>
        private void btnEdtDir_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            using (FolderBrowserDialog odlgFileDir = new FolderBrowserDialog())
            {
                odlgFileDir.Description = CConfig.getStrText(1147);
                if (odlgFileDir.ShowDialog() == DialogResult.OK)
                {
                    btnEdtDir.Text = odlgFileDir.SelectedPath;
                }
            }
        }

        /// <summary>
        /// 保存设置
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            SavaData();
        }
        /// <summary>
        /// 立即备份
        /// </summary>
        private void btnBakUp_Click(object sender, EventArgs e)
        {
            try
            {
                // Uses the directory last loaded or saved into m_ParamBak, not any unsaved text in
                // btnEdtDir. The file is named by the current time down to the second.
                string strFile = string.Format(@"{0}\{1}.bak", m_ParamBak.BakDir, DateTime.Now.ToString("yyyyMMddHHmmss"));
                if (frmMain.getClass().BackUpDB(strFile))
                {
                    CToolunit.showMessHint(CConfig.getStrText(3139));
                }
            }
            catch (Exception Err)
            {
                CToolunit.showMessHintError(Err.Message);
            }
        }
        /// <summary>
        /// 恢复数据库
        /// </summary>
        private void btnRestore_Click(object sender, EventArgs e)
        {
            try
            {
                // The success message is shown before the restart. A false result only shows the
                // failure text, and the form stays open.
                if (frmMain.getClass().RestoreDB())
                {
                    CToolunit.showMessHint(CConfig.getStrText(3140));
                    //退出应用程序
                    Application.Restart();
                }
                else
                {
                    CToolunit.showMessHintError(CConfig.getStrText(3141));
                }
            }
            catch (Exception Err)
            {
                CToolunit.showMessHintError(Err.Message);
            }
        }
    }
}
