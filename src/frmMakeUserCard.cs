/*
 * Issues a prepaid card for a house, either opening a new account or reissuing a card for an
 * existing bill. getClass hands out one shared form bound to a house number, and InitForm loads
 * that house and picks the new or reissue mode. Confirming runs ChkData, getData and OperCard,
 * which writes the card through the reader. It then saves the bill and detail rows in one
 * transaction, refreshes the main tree and optionally prints a receipt. The static m_frm keeps the
 * instance alive until FormClosed or CloseForm clears it, and the change field is recomputed on
 * each key release in the amount fields.
 */
namespace ZENTEDOR
{
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Mask;
    using DevExpress.XtraReports.UI;
    using DevExpress.XtraTab;
    using ZENTEDOR.DB;
    using ZENTEDOR.Report;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class frmMakeUserCard : Form
    {
        /// <summary>
        /// Set only by getClass; every database lookup and card operation in the form is keyed on
        /// this house number.
        /// </summary>
        private string m_HouseNO;
        private SimpleButton btnCancel;
        private SimpleButton btnConfirm;
        private XtraTabControl xtraTab;
        private XtraTabPage xtraTabPage1;
        private TextEdit edtCharge;
        private Label lbCharge;
        private TextEdit edtUserName;
        private Label lbUserName;
        private TextEdit edtChanges;
        private Label lbChanges;
        private Label lbReceived;
        private Label label2;
        private TextEdit edtReceived;
        private MemoEdit edtContactAddress;
        private Label lbContactAddress;
        private TextEdit edtEmail;
        private Label lbEmail;
        private TextEdit edtID_Card;
        private Label lbID_Card;
        private TextEdit edtTel;
        private Label lbTel;
        /// <summary>
        /// Creates the shared instance on first use, then rebinds it to the given house number and
        /// puts that number in the title. The house record and mode are not reloaded here, so
        /// callers need InitForm afterwards.
        /// </summary>
        public static frmMakeUserCard getClass(string HouseNO)
        {
            if (m_frm == null)
            {
                m_frm = new frmMakeUserCard();
            }
            m_frm.m_HouseNO = HouseNO;
            m_frm.Text = HouseNO;
            return m_frm;
        }
        /// <summary>
        /// Filled by getHouseByNO in InitForm; OperCard writes its MeterSN onto the card.
        /// </summary>
        private THouse m_House = new THouse();
        private CBillDB m_BillDB = new CBillDB();
        /// <summary>
        /// True inserts a new bill and locks nothing; false reuses the house's existing bill and
        /// only rebinds the card. getData, ChkData and btnConfirm_Click all branch on it.
        /// </summary>
        private bool m_BlnNewUser = true;
        private IContainer components = null;
        /// <summary>
        /// Cleared on FormClosed, so the next getClass after a close builds a fresh form instead of
        /// touching a disposed one.
        /// </summary>
        private static frmMakeUserCard m_frm = null;

        public frmMakeUserCard()
        {
            this.InitializeComponent();
            this.InitCaption();
        }

        /// <summary>
        /// Replaces the designer captions with configured texts. Money labels get the configured
        /// unit in parentheses, as "{text}({unit})".
        /// </summary>
        private void InitCaption()
        {
            string sMoneyUnit = CConfig.getClass().getSysInfo().MoneyUnit;
            this.lbUserName.Text = CConfig.getStrText(1036);
            this.lbReceived.Text = string.Format("{0}({1})", CConfig.getStrText(1042), sMoneyUnit);
            this.lbCharge.Text = string.Format("{0}({1})", CConfig.getStrText(1041), sMoneyUnit);
            this.lbChanges.Text = string.Format("{0}({1})", CConfig.getStrText(1043), sMoneyUnit);
            this.xtraTabPage1.Text = CConfig.getStrText(1044);
            this.btnConfirm.Text = CConfig.getStrText(1031);
            this.btnCancel.Text = CConfig.getStrText(1032);
        }

        /// <summary>
        /// The reference is nulled even when no form exists, so a later getClass always starts from
        /// a new instance.
        /// </summary>
        public static void CloseForm()
        {
            if (m_frm != null)
            {
                m_frm.Close();
            }
            m_frm = null;
        }

        private void frmMakeUserCard_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_frm = null;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void lbChanges_Click(object sender, EventArgs e)
        {
        }

        private void frmMakeUserCard_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns false after showing an error in three cases: the house is not found, new mode
        /// finds HouseHasRen true, or reissue mode finds no bill for the house. In reissue mode the
        /// user name comes from the existing bill and is locked. Any exception is shown and also
        /// reported as false.
        /// </summary>
        public bool InitForm(bool blnNewCard)
        {
            this.m_BlnNewUser = blnNewCard;
            try
            {
                if (!CHouseDB.getClass().getHouseByNO(this.m_HouseNO, ref this.m_House))
                {
                    CToolunit.showMessHintError(CConfig.getStrText(3032));
                    return false;
                }
                if (this.m_BlnNewUser)
                {
                    this.xtraTabPage1.Text = CConfig.getStrText(1001);
                    this.edtUserName.Enabled = true;
                    if (CHouseDB.getClass().HouseHasRen(this.m_HouseNO))
                    {
                        CToolunit.showMessHintError(CConfig.getStrText(3040));
                        return false;
                    }
                }
                else
                {
                    TBill bill = new TBill();
                    if (!this.m_BillDB.getBillByHoseNO(this.m_HouseNO, ref bill))
                    {
                        CToolunit.showMessHintError(string.Format(CConfig.getStrText(3059), this.m_HouseNO));
                        return false;
                    }
                    this.xtraTabPage1.Text = CConfig.getStrText(1002);
                    this.edtUserName.Text = bill.UserName;
                    this.edtUserName.Enabled = false;
                }
                return true;
            }
            catch (Exception exception)
            {
                CToolunit.showMessHintError(exception.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns an empty string when the input is valid, or else the message to show, and moves
        /// focus to the offending field. Required fields are checked first, then the amounts.
        /// Example: charge 50 and received 40 fail the received-below-charge test, and the received
        /// field is selected. Unparsable amounts fall into the catch and return the exception text.
        /// </summary>
        private string ChkData()
        {
            if (this.edtUserName.Text.Trim().Equals(""))
            {
                this.edtUserName.Focus();
                return (this.lbUserName.Text + CConfig.getStrText(3028));
            }
            if (this.edtCharge.Text.Trim().Equals(""))
            {
                this.edtCharge.Focus();
                return (this.lbCharge.Text + CConfig.getStrText(3028));
            }
            if (this.edtReceived.Text.Trim().Equals(""))
            {
                this.edtReceived.Focus();
                return (this.lbReceived.Text + CConfig.getStrText(3028));
            }
            if (this.edtTel.Text.Trim().Equals(""))
            {
                this.edtTel.Focus();
                return (this.lbTel.Text + " " + CConfig.getStrText(3028));
            }
            try
            {
                double fCharge = double.Parse(this.edtCharge.Text);
                double fReceived = double.Parse(this.edtReceived.Text);
                // The upper limit on one charge comes from system settings and is tested before
                // the sign checks.
                if (fCharge > CConfig.getClass().getSysInfo().MaxOneReChage)
                {
                    return CConfig.getStrText(3130);
                }
                if (fCharge < 0.0)
                {
                    this.edtCharge.SelectAll();
                    this.edtCharge.Focus();
                    return CConfig.getStrText(3054);
                }
                if (fReceived < 0.0)
                {
                    this.edtReceived.SelectAll();
                    this.edtReceived.Focus();
                    return CConfig.getStrText(3054);
                }
                if (fReceived < fCharge)
                {
                    this.edtReceived.SelectAll();
                    this.edtReceived.Focus();
                    return CConfig.getStrText(3039);
                }
                // HouseHasRen is checked again at confirm time, because it can change after
                // InitForm ran.
                if (this.m_BlnNewUser && CHouseDB.getClass().HouseHasRen(this.m_HouseNO))
                {
                    return CConfig.getStrText(3040);
                }
                return "";
            }
            catch (Exception exception)
            {
                return exception.Message;
            }
        }

        /// <summary>
        /// New mode builds the whole bill from the fields, with a fresh bill code and the
        /// C_Bill_NoCheck state. Reissue mode loads the stored bill so its BillCode is reused. Both
        /// modes then stamp the detail with that bill code, the charge amount and the current time.
        /// Errors are rethrown with the same message, and a normal return is always true.
        /// </summary>
        private bool getData(ref TBill bill, ref TBillDetail billdetail)
        {
            try
            {
                if (this.m_BlnNewUser)
                {
                    bill.BillCode = this.m_BillDB.getNewBillCode();
                    bill.BillState = CBillDB.C_Bill_NoCheck;
                    bill.Tel = this.edtTel.Text.Trim();
                    bill.IDCard = this.edtID_Card.Text.Trim();
                    bill.ContactAddress = this.edtContactAddress.Text.Trim();
                    bill.Email = this.edtEmail.Text.Trim();
                    bill.HouseNO = this.m_HouseNO;
                    bill.UserName = this.edtUserName.Text.Trim();
                    bill.UpdateTime = DateTime.Now;
                    billdetail.mType = CBillDB.C_mType_PreStore_New;
                }
                else
                {
                    if (!this.m_BillDB.getBillByHoseNO(this.m_HouseNO, ref bill))
                    {
                        throw new Exception(string.Format(CConfig.getStrText(3059), this.m_HouseNO));
                    }
                    billdetail.mType = CBillDB.C_mType_PreStroe_Reissue;
                }
                // Set after the branch so the detail carries the generated code in new mode and
                // the stored code in reissue mode.
                billdetail.BillCode = bill.BillCode;
                billdetail.Money = double.Parse(this.edtCharge.Text);
                billdetail.UpdateTime = DateTime.Now;
                return true;
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message);
            }
        }

        /// <summary>
        /// Reads the 4-byte card serial and stores its hex string on both the bill and the detail.
        /// It refuses a card already bound to a different bill and names that bill's house.
        /// Otherwise it writes the card from the numeric bill code, the house meter serial and the
        /// charge. Every failure path sounds the error buzzer and shows the message, then returns
        /// false.
        /// </summary>
        private bool OperCard(ref TBill bill, ref TBillDetail billdetail)
        {
            byte[] SN = new byte[4];
            string sError = "";
            byte errCode = 0;
            if (!CMFReader.ReadSNR(SN, ref errCode))
            {
                sError = CMFReader.getErrDescript(errCode);
            }
            else
            {
                bill.CardSN = CToolunit.BytesToHexStr(SN, "");
                billdetail.CardSN = bill.CardSN;
                TBill CardBill = new TBill();
                // A card already bound to this same bill passes, so a reissue can reuse the card
                // it replaces.
                if (this.m_BillDB.getBillByCardSN(bill.CardSN, ref CardBill) && !bill.BillCode.Trim().Equals(CardBill.BillCode.Trim()))
                {
                    sError = string.Format(CConfig.getStrText(3050), CardBill.HouseNO);
                }
                else
                {
                    uint BCode = CCardOP.getClass().getBCode(bill.BillCode);
                    if (!CCardOP.getClass().NewCard(BCode, this.m_House.MeterSN, billdetail.Money, ref sError))
                    {
                        sError = string.Format(CConfig.getStrText(3046), sError);
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            CMFReader.Buzzer(false);
            CToolunit.showMessHintError(sError);
            return false;
        }

        /// <summary>
        /// Builds the receipt from the bill and the three amount fields, with remaining and refund
        /// fixed at 0. The report is closed right after the preview call.
        /// </summary>
        private void PrintData(TBill Bill)
        {
            Report.XReport_Charge xReport_Charge = Report.XReport_Charge.getClass();
            TRpChartge infor = new TRpChartge();
            infor.BillCode = Bill.BillCode;
            infor.HouseNO = Bill.HouseNO;
            infor.Remaining = 0.0;
            infor.Recharge = double.Parse(this.edtCharge.Text);
            infor.Received = double.Parse(this.edtReceived.Text);
            infor.Changes = double.Parse(this.edtChanges.Text);
            infor.time = DateTime.Now;
            infor.Refund = 0.0;
            infor.ComputerInfo = CConfig.getClass().getSysInfo().CompanyInfo;
            infor.Operator = CConfig.getClass().getSysInfo().currLogin.LoginUser;
            xReport_Charge.InitReport(infor);
            xReport_Charge.ShowPreview();
            xReport_Charge.CloseReport();
        }

        /// <summary>
        /// Order matters. Validation comes first, then the card is written, then both rows are
        /// stored in one transaction. A card failure returns before any database change.
        /// </summary>
        private void btnConfirm_Click(object sender, EventArgs e)
        {
            string sError = this.ChkData();
            bool blnTrans = false;
            if (!sError.Trim().Equals(""))
            {
                CToolunit.showMessHintError(sError);
            }
            else
            {
                try
                {
                    TBillDetail billdetail = new TBillDetail();
                    TBill bill = new TBill();
                    this.getData(ref bill, ref billdetail);
                    if (!this.OperCard(ref bill, ref billdetail))
                    {
                        return;
                    }
                    // The transaction opens only after the card write succeeds, so a failed write
                    // leaves the database untouched.
                    this.m_BillDB.getSqlite().BeginTransaction();
                    blnTrans = true;
                    // New mode inserts the bill, while reissue only updates the card number on the
                    // existing bill. Both modes add one detail row.
                    if (this.m_BlnNewUser)
                    {
                        this.m_BillDB.Add(bill);
                    }
                    else
                    {
                        this.m_BillDB.UpdNewCardNO(bill.BillCode, bill.CardSN);
                    }
                    this.m_BillDB.AddDetail(billdetail);
                    this.m_BillDB.getSqlite().Commit();
                    blnTrans = false;
                    // Runs after Commit so the main tree reflects the stored rows.
                    frmMain.getClass().InitTreeMain();
                    CMFReader.Buzzer(true);
                    if (DialogResult.Yes == CToolunit.showMessHintQuestion(CConfig.getStrText(3055)))
                    {
                        this.PrintData(bill);
                    }
                    // Setting DialogResult reports success to the caller, and on a form shown
                    // modally it also closes the form.
                    base.DialogResult = DialogResult.OK;
                }
                catch (Exception exception)
                {
                    // blnTrans is true only while the transaction is open. A failure in that
                    // window rolls back the rows and clears the card just written, so card and
                    // database stay in step.
                    if (blnTrans)
                    {
                        this.m_BillDB.getSqlite().Rollback();
                        CCardOP.getClass().ClearUserCard(ref sError);
                    }
                    CMFReader.Buzzer(false);
                    CToolunit.showMessHintError(exception.Message);
                }
            }
        }

        /// <summary>
        /// Swallows the numeric-keypad minus key so it is not passed on to the received field.
        /// </summary>
        private void edtReceived_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Subtract)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Enter moves focus to confirm, and any other key recomputes the change. Example: charge
        /// 50 and received 80 give "30.00", while received 40 gives "0.00". Parse errors while a
        /// field is half typed are ignored, which leaves the previous change shown.
        /// </summary>
        private void edtReceived_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    this.btnConfirm.Focus();
                }
                else
                {
                    float fCharge = float.Parse(this.edtCharge.Text);
                    float fReceived = float.Parse(this.edtReceived.Text);
                    if (fReceived < fCharge)
                    {
                        this.edtChanges.Text = "0.00";
                    }
                    else
                    {
                        this.edtChanges.Text = (fReceived - fCharge).ToString("0.00");
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs once the form is first displayed, so the cursor starts in the name field.
        /// </summary>
        private void frmMakeUserCard_Shown(object sender, EventArgs e)
        {
            this.edtUserName.SelectAll();
            this.edtUserName.Focus();
        }

        /// <summary>
        /// Enter steps focus along name, charge, received and confirm, in that order.
        /// </summary>
        private void edtUserName_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.edtCharge.SelectAll();
                this.edtCharge.Focus();
            }
        }

        private void edtCharge_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.edtReceived.SelectAll();
                this.edtReceived.Focus();
            }
            else
            {
                // A new prepaid amount changes the change too.
                this.edtReceived_KeyUp(sender, e);
            }
        }

        /// <summary>
        /// Disposes the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the form. InitCaption later overwrites most of the captions set here. The three
        /// amount fields use a numeric mask with two decimals and start at "0.00". The change field
        /// is disabled and filled only by edtReceived_KeyUp. Tab order runs name, tel, ID card,
        /// email and address, then charge and received.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(frmMakeUserCard));
            this.btnCancel = new SimpleButton();
            this.btnConfirm = new SimpleButton();
            this.xtraTab = new XtraTabControl();
            this.xtraTabPage1 = new XtraTabPage();
            this.edtChanges = new TextEdit();
            this.lbChanges = new Label();
            this.edtReceived = new TextEdit();
            this.label2 = new Label();
            this.lbReceived = new Label();
            this.edtCharge = new TextEdit();
            this.lbCharge = new Label();
            this.edtUserName = new TextEdit();
            this.lbUserName = new Label();
            this.edtTel = new TextEdit();
            this.lbTel = new Label();
            this.edtID_Card = new TextEdit();
            this.lbID_Card = new Label();
            this.edtEmail = new TextEdit();
            this.lbEmail = new Label();
            this.lbContactAddress = new Label();
            this.edtContactAddress = new MemoEdit();
            ((ISupportInitialize) this.xtraTab).BeginInit();
            this.xtraTab.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            this.edtChanges.Properties.BeginInit();
            this.edtReceived.Properties.BeginInit();
            this.edtCharge.Properties.BeginInit();
            this.edtUserName.Properties.BeginInit();
            this.edtTel.Properties.BeginInit();
            this.edtID_Card.Properties.BeginInit();
            this.edtEmail.Properties.BeginInit();
            this.edtContactAddress.Properties.BeginInit();
            base.SuspendLayout();
            this.btnCancel.Image = (Image) manager.GetObject("btnCancel.Image");
            this.btnCancel.Location = new Point(411, 370);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(94, 37);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.btnConfirm.Image = (Image) manager.GetObject("btnConfirm.Image");
            this.btnConfirm.Location = new Point(311, 370);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new Size(94, 37);
            this.btnConfirm.TabIndex = 10;
            this.btnConfirm.Text = "确定";
            this.btnConfirm.Click += new EventHandler(this.btnConfirm_Click);
            this.xtraTab.Location = new Point(12, 12);
            this.xtraTab.Name = "xtraTab";
            this.xtraTab.SelectedTabPage = this.xtraTabPage1;
            this.xtraTab.Size = new Size(493, 352);
            this.xtraTab.TabIndex = 9;
            this.xtraTab.TabPages.AddRange(new XtraTabPage[] { this.xtraTabPage1 });
            this.xtraTabPage1.Appearance.HeaderActive.Font = new Font("Tahoma", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.xtraTabPage1.Appearance.HeaderActive.Options.UseFont = true;
            this.xtraTabPage1.Controls.Add(this.edtContactAddress);
            this.xtraTabPage1.Controls.Add(this.lbContactAddress);
            this.xtraTabPage1.Controls.Add(this.edtEmail);
            this.xtraTabPage1.Controls.Add(this.lbEmail);
            this.xtraTabPage1.Controls.Add(this.edtID_Card);
            this.xtraTabPage1.Controls.Add(this.lbID_Card);
            this.xtraTabPage1.Controls.Add(this.edtTel);
            this.xtraTabPage1.Controls.Add(this.lbTel);
            this.xtraTabPage1.Controls.Add(this.edtChanges);
            this.xtraTabPage1.Controls.Add(this.lbChanges);
            this.xtraTabPage1.Controls.Add(this.edtReceived);
            this.xtraTabPage1.Controls.Add(this.label2);
            this.xtraTabPage1.Controls.Add(this.lbReceived);
            this.xtraTabPage1.Controls.Add(this.edtCharge);
            this.xtraTabPage1.Controls.Add(this.lbCharge);
            this.xtraTabPage1.Controls.Add(this.edtUserName);
            this.xtraTabPage1.Controls.Add(this.lbUserName);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Padding = new Padding(5);
            this.xtraTabPage1.Size = new Size(487, 323);
            this.xtraTabPage1.Text = "新开卡";
            this.edtChanges.EditValue = "0.00";
            this.edtChanges.Enabled = false;
            this.edtChanges.Location = new Point(200, 248);
            this.edtChanges.Name = "edtChanges";
            this.edtChanges.Properties.Mask.EditMask = "f2";
            this.edtChanges.Properties.Mask.MaskType = MaskType.Numeric;
            this.edtChanges.Size = new Size(100, 20);
            this.edtChanges.TabIndex = 9;
            this.lbChanges.AutoSize = true;
            this.lbChanges.Location = new Point(56, 251);
            this.lbChanges.Name = "lbChanges";
            this.lbChanges.Size = new Size(53, 14);
            this.lbChanges.TabIndex = 8;
            this.lbChanges.Text = "找零(元)";
            this.lbChanges.Click += new EventHandler(this.lbChanges_Click);
            this.edtReceived.EditValue = "0.00";
            this.edtReceived.Location = new Point(200, 220);
            this.edtReceived.Name = "edtReceived";
            this.edtReceived.Properties.Mask.EditMask = "f2";
            this.edtReceived.Properties.Mask.MaskType = MaskType.Numeric;
            this.edtReceived.Size = new Size(100, 20);
            this.edtReceived.TabIndex = 7;
            this.edtReceived.KeyDown += new KeyEventHandler(this.edtReceived_KeyDown);
            this.edtReceived.KeyUp += new KeyEventHandler(this.edtReceived_KeyUp);
            this.label2.AutoSize = true;
            this.label2.ForeColor = Color.Red;
            this.label2.Location = new Point(73, 287);
            this.label2.Name = "label2";
            this.label2.Size = new Size(271, 14);
            this.label2.TabIndex = 0;
            this.label2.Text = "Please put a new card on the card programmer.";
            this.lbReceived.AutoSize = true;
            this.lbReceived.Location = new Point(56, 223);
            this.lbReceived.Name = "lbReceived";
            this.lbReceived.Size = new Size(53, 14);
            this.lbReceived.TabIndex = 6;
            this.lbReceived.Text = "收款(元)";
            this.edtCharge.EditValue = "0.00";
            this.edtCharge.Location = new Point(200, 192);
            this.edtCharge.Name = "edtCharge";
            this.edtCharge.Properties.Mask.EditMask = "f2";
            this.edtCharge.Properties.Mask.MaskType = MaskType.Numeric;
            this.edtCharge.Size = new Size(100, 20);
            this.edtCharge.TabIndex = 6;
            this.edtCharge.KeyUp += new KeyEventHandler(this.edtCharge_KeyUp);
            this.lbCharge.AutoSize = true;
            this.lbCharge.Location = new Point(56, 195);
            this.lbCharge.Name = "lbCharge";
            this.lbCharge.Size = new Size(77, 14);
            this.lbCharge.TabIndex = 4;
            this.lbCharge.Text = "预存金额(元)";
            this.edtUserName.Location = new Point(200, 28);
            this.edtUserName.Name = "edtUserName";
            this.edtUserName.Size = new Size(127, 20);
            this.edtUserName.TabIndex = 1;
            this.edtUserName.KeyUp += new KeyEventHandler(this.edtUserName_KeyUp);
            this.lbUserName.AutoSize = true;
            this.lbUserName.Location = new Point(56, 31);
            this.lbUserName.Name = "lbUserName";
            this.lbUserName.Size = new Size(31, 14);
            this.lbUserName.TabIndex = 0;
            this.lbUserName.Text = "姓名";
            this.edtTel.Location = new Point(200, 54);
            this.edtTel.Name = "edtTel";
            this.edtTel.Properties.MaxLength = 30;
            this.edtTel.Size = new Size(127, 20);
            this.edtTel.TabIndex = 2;
            this.lbTel.AutoSize = true;
            this.lbTel.Location = new Point(56, 57);
            this.lbTel.Name = "lbTel";
            this.lbTel.Size = new Size(24, 14);
            this.lbTel.TabIndex = 10;
            this.lbTel.Text = "Tel";
            this.edtID_Card.Location = new Point(200, 80);
            this.edtID_Card.Name = "edtID_Card";
            this.edtID_Card.Properties.MaxLength = 30;
            this.edtID_Card.Size = new Size(127, 20);
            this.edtID_Card.TabIndex = 3;
            this.lbID_Card.AutoSize = true;
            this.lbID_Card.Location = new Point(56, 83);
            this.lbID_Card.Name = "lbID_Card";
            this.lbID_Card.Size = new Size(46, 14);
            this.lbID_Card.TabIndex = 12;
            this.lbID_Card.Text = "ID card";
            this.edtEmail.Location = new Point(200, 106);
            this.edtEmail.Name = "edtEmail";
            this.edtEmail.Properties.MaxLength = 30;
            this.edtEmail.Size = new Size(127, 20);
            this.edtEmail.TabIndex = 4;
            this.lbEmail.AutoSize = true;
            this.lbEmail.Location = new Point(56, 109);
            this.lbEmail.Name = "lbEmail";
            this.lbEmail.Size = new Size(34, 14);
            this.lbEmail.TabIndex = 14;
            this.lbEmail.Text = "Email";
            this.lbContactAddress.AutoSize = true;
            this.lbContactAddress.Location = new Point(56, 134);
            this.lbContactAddress.Name = "lbContactAddress";
            this.lbContactAddress.Size = new Size(97, 14);
            this.lbContactAddress.TabIndex = 16;
            this.lbContactAddress.Text = "Contact Address";
            this.edtContactAddress.Location = new Point(200, 133);
            this.edtContactAddress.Name = "edtContactAddress";
            this.edtContactAddress.Properties.MaxLength = 100;
            this.edtContactAddress.Size = new Size(217, 50);
            this.edtContactAddress.TabIndex = 5;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(522, 419);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnConfirm);
            base.Controls.Add(this.xtraTab);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.Name = "frmMakeUserCard";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            base.FormClosed += new FormClosedEventHandler(this.frmMakeUserCard_FormClosed);
            base.Load += new EventHandler(this.frmMakeUserCard_Load);
            base.Shown += new EventHandler(this.frmMakeUserCard_Shown);
            ((ISupportInitialize) this.xtraTab).EndInit();
            this.xtraTab.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage1.PerformLayout();
            this.edtChanges.Properties.EndInit();
            this.edtReceived.Properties.EndInit();
            this.edtCharge.Properties.EndInit();
            this.edtUserName.Properties.EndInit();
            this.edtTel.Properties.EndInit();
            this.edtID_Card.Properties.EndInit();
            this.edtEmail.Properties.EndInit();
            this.edtContactAddress.Properties.EndInit();
            base.ResumeLayout(false);
        }
    }
}
