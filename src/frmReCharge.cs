/*
 * Runs a recharge dialog for a user card. InitForm finds the bill for the card's code, checks that
 * the bill is not checked out and that its card serial matches the card, then loads the running
 * recharge total and the card balance into the fields. Confirm checks the input against the single
 * and running recharge limits, writes the new balance to the card, records a charge row inside a
 * SQLite transaction, can print a receipt, and then closes the form. The key handlers keep the
 * change field current and move focus when Return is pressed. One shared instance comes from
 * getClass, and closing the form clears it; InitForm must succeed before confirming, because the
 * later steps read m_Bill and m_CardMoney.
 */
using System;
using ZENTEDOR.DB;
using System.Windows.Forms;
using ZENTEDOR.Report;
using DevExpress.XtraReports.UI;

namespace ZENTEDOR
{
    public partial class frmReCharge : Form
    {
        /// <summary>
        /// Shared instance handed out by getClass; FormClosed sets it back to null so the next
        /// getClass call builds a new form.
        /// </summary>
        private static frmReCharge m_frm = null;

        public static frmReCharge getClass()
        {
            if (m_frm == null)
            {
                m_frm = new frmReCharge();
            }
            return m_frm;
        }

        /// <summary>
        /// Filled by InitForm through getBillByBillCode; later steps read its BillCode, CardSN and
        /// HouseNO.
        /// </summary>
        private TBill m_Bill = new TBill();
        private CBillDB m_BillDB = CBillDB.getClass();
        XReport_Charge m_Report = XReport_Charge.getClass();
        /// <summary>
        /// Card balance read in InitForm, replaced by the written balance only after WriteMoney
        /// succeeds.
        /// </summary>
        double m_CardMoney = 0.0;
        /// <summary>
        /// Running recharge total for the bill from the database, checked in ChkData against
        /// MaxSumReChage.
        /// </summary>
        double m_SumReChange = 0.0;

        public frmReCharge()
        {
            InitializeComponent();
            InitCaption();
        }

        /// <summary>
        /// Replaces the designer's fixed captions with strings from the CConfig text table and adds
        /// the configured money unit to each amount label.
        /// </summary>
        private void InitCaption()
        {
            string ucMoney = CConfig.getClass().getSysInfo().MoneyUnit;
            xtraTabPage1.Text = CConfig.getStrText(1064);
            lbChanges.Text = string.Format("{0}({1})", CConfig.getStrText(1043),ucMoney);
            lbCharge.Text = string.Format("{0}({1})", CConfig.getStrText(1065),ucMoney);
            lbReceived.Text = string.Format("{0}({1})", CConfig.getStrText(1042),ucMoney);
            lbRemaining.Text = string.Format("{0}({1})", CConfig.getStrText(1037),ucMoney);
            lbSumReChageMoney.Text = string.Format("{0}({1})", CConfig.getStrText(1038), ucMoney);
            btnConfirm.Text = CConfig.getStrText(1031);
            btnCancel.Text = CConfig.getStrText(1032);
            lbUserName.Text = CConfig.getStrText(1036);
        }

        private void frmReCharge_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_frm = null;
            m_Report.CloseReport();
        }

        /// <summary>
        /// Shows the bill's HouseNO as the window title and resets the charge and received fields
        /// to zero for new input.
        /// </summary>
        public void FillData()
        {
            this.Text = m_Bill.HouseNO;
            edtUserName.Text = m_Bill.UserName;
            edtSumReChageMoney.Text = m_SumReChange.ToString();
            edtRemaining.Text = m_CardMoney.ToString();
            edtCharge.Text = "0.0";
            edtReceived.Text = "0.0";
        }

        /// <summary>
        /// Returns false after showing the message on the first failed check. The serials are
        /// trimmed before they are compared, so padding on either side does not cause a mismatch.
        /// </summary>
        public bool InitForm(TUserCardInfo Card)
        {
            try
            {
                string BillCode = CCardOP.getClass().getBillCode(Card.BCode);
                if (!m_BillDB.getBillByBillCode(BillCode, ref m_Bill))
                {
                    throw new Exception(CConfig.getStrText(3051));
                }
                if (m_Bill.BillState == CBillDB.C_mType_CheckOut)
                {
                    throw new Exception(CConfig.getStrText(3052));
                }
                if (!m_Bill.CardSN.Trim().Equals(Card.CardSN.Trim()))
                {
                    throw new Exception(CConfig.getStrText(3062));
                }
                m_SumReChange = m_BillDB.getSumRechageByBillCode(BillCode);
                m_CardMoney = Card.CardMoney;
                FillData();
                return true;
            }
            catch (Exception exp)
            {
                CToolunit.showMessHintError(exp.Message);
                return false;
            }
        }

        /// <summary>
        /// Selects the charge field each time the form is activated, so typing replaces the old
        /// amount.
        /// </summary>
        private void frmReCharge_Activated(object sender, EventArgs e)
        {
            edtCharge.SelectAll();
            edtCharge.Focus();
        }

        /// <summary>
        /// Reads the serial of the card on the reader and requires it to match the bill's card,
        /// then writes the old balance plus the charge: 50.00 charged onto 20.00 writes 70.00.
        /// Every failure, including an exception, jumps to OvarError, which sounds the failure
        /// buzzer and shows the message.
        /// </summary>
        private bool OperCard()
        {
            string strErr = "";
            byte xErr = 0;

            try
            {
                string sCardSN = "";
                // 读取卡SN
                if (!CCardOP.getClass().ReadCardSN(ref sCardSN, ref xErr))
                {
                    strErr = CMFReader.getErrDescript(xErr);
                    goto OvarError;
                }
                if (!sCardSN.Trim().Equals(m_Bill.CardSN.Trim()))
                {
                    strErr = CConfig.getStrText(3053);
                    goto OvarError;
                }
                double xNewMoney = double.Parse(edtCharge.Text);
                xNewMoney = xNewMoney + m_CardMoney;
                uint bcode = CCardOP.getClass().getBCode(m_Bill.BillCode);
                if (!CCardOP.getClass().WriteMoney(m_CardMoney, xNewMoney, ref xErr))
                {
                    strErr = CMFReader.getErrDescript(xErr);
                    goto OvarError;
                }
                // Updating only after a successful write keeps this field in step with the card.
                m_CardMoney = xNewMoney;
                CMFReader.Buzzer(true);
            }
            catch (Exception ex)
            {
                strErr = ex.Message;
                goto OvarError;
            }
            return true;
        OvarError :
            CMFReader.Buzzer(false);
             CToolunit.showMessHintError(strErr);
            return false;
        }

        /// <summary>
        /// Returns an empty string when the input is valid, otherwise the message for the first
        /// rule broken; some cases move focus to the field at fault. Example: a running total of
        /// 900, a charge of 200 and a MaxSumReChage of 1000 give 1100 &gt; 1000, so text 3131 is
        /// returned. A parse failure returns the exception's message.
        /// </summary>
        private string ChkData()
        {
            if (edtCharge.Text.Trim().Equals(""))
            {
                edtCharge.Focus();
                return lbCharge.Text + CConfig.getStrText(3028);
            }

            if (edtReceived.Text.Trim().Equals(""))
            {
                edtReceived.Focus();
                return lbReceived.Text + CConfig.getStrText(3028);
            }

            try
            {
                double xCharge = double.Parse(edtCharge.Text);
                double xReceived = double.Parse(edtReceived.Text);

                if (xCharge > CConfig.getClass().getSysInfo().MaxOneReChage)
                {
                    return CConfig.getStrText(3130);
                }

                if (m_SumReChange + xCharge > CConfig.getClass().getSysInfo().MaxSumReChage)
                {
                    return CConfig.getStrText(3131);
                }

                if (xCharge < 0)
                {
                    edtCharge.SelectAll();
                    edtCharge.Focus();
                    return CConfig.getStrText(3054);
                }
                if (xReceived < 0)
                {
                    edtReceived.SelectAll();
                    edtReceived.Focus();
                    return CConfig.getStrText(3054);
                }
                if (xReceived < xCharge)
                {
                    edtReceived.SelectAll();
                    edtReceived.Focus();
                    return CConfig.getStrText(3039);
                }
                return "";
            }
            catch (Exception exp)
            {
                return exp.Message;
            }
        }

        /// <summary>
        /// Builds the charge row from the bill and the amount in edtCharge, stamped with the
        /// current time.
        /// </summary>
        private TBillDetail getData()
        {
            TBillDetail xData = new TBillDetail();

            xData.BillCode = m_Bill.BillCode;
            xData.Money = double.Parse(edtCharge.Text);
            xData.mType = CBillDB.C_mType_Charge;
            xData.UpdateTime = DateTime.Now;
            xData.CardSN = m_Bill.CardSN;

            return xData;
        }

        /// <summary>
        /// Fills the receipt from the field texts. Remaining comes from edtRemaining, which still
        /// holds the balance loaded in InitForm, and Refund is fixed at zero.
        /// </summary>
        private void PrintData()
        {
            TRpChartge rpData = new TRpChartge();

            rpData.BillCode = m_Bill.BillCode;
            rpData.HouseNO = m_Bill.HouseNO;
            rpData.Remaining = double.Parse(edtRemaining.Text);
            rpData.Recharge = double.Parse(edtCharge.Text);
            rpData.Received = double.Parse(edtReceived.Text);
            rpData.Changes = double.Parse(edtChanges.Text);
            rpData.time = System.DateTime.Now;
            rpData.Refund = 0.0;
            rpData.ComputerInfo = CConfig.getClass().getSysInfo().CompanyInfo;
            rpData.Operator = CConfig.getClass().getSysInfo().currLogin.LoginUser;
            m_Report.InitReport(rpData);
            m_Report.ShowPreview();
        }

        /// <summary>
        /// Returns early on the first failed check or card write, so no payment row is added unless
        /// the card has already accepted the new balance. The form then stays open for another try.
        /// </summary>
        private void btnConfirm_Click(object sender, EventArgs e)
        {
            // Validation runs before any card access, so invalid input never reaches the reader.
            string ErrMsg = ChkData();
            bool IsExBegin = false;
            if (!ErrMsg.Trim().Equals(""))
            {
                CToolunit.showMessHintError(ErrMsg);
                return;
            }
            #region  写卡操作
            try
            {
                if (!OperCard())
                {
                    return;
                }
                // The transaction starts only after the card write. IsExBegin tells the catch
                // block whether there is an open transaction to roll back.
                m_BillDB.getSqlite().BeginTransaction();
                IsExBegin = true;
                TBillDetail xData = getData();
                m_BillDB.AddDetail(xData);
                m_BillDB.getSqlite().Commit();
                IsExBegin = false;
                // Printing is optional; the form closes either way.
                if (DialogResult.Yes == CToolunit.showMessHintQuestion(CConfig.getStrText(3055)))
                {
                    PrintData();
                }
                Close();
            }
            catch (Exception ex)
            {
                if (IsExBegin)
                {
                    m_BillDB.getSqlite().Rollback();
                }
                CToolunit.showMessHintError(ex.Message);
                Close();
            }
            #endregion
        }

        /// <summary>
        /// Return moves focus to Confirm. Any other key recomputes change as received minus charge:
        /// 100 received for a 70 charge shows 30.00, and less than the charge shows 0.00. Parse
        /// errors are swallowed, so the last value stays.
        /// </summary>
        private void edtReceived_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    btnConfirm.Focus();
                    return;
                }
                double xCharge = double.Parse(edtCharge.Text);
                double xReceived = double.Parse(edtReceived.Text);
                if (xReceived < xCharge)
                {
                    edtChanges.Text = "0.00";
                }
                else
                {
                    edtChanges.Text = (xReceived - xCharge).ToString("0.00");
                }
            }
            catch { }
        }

        private void edtCharge_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Return moves on to the received field with its text selected.
        /// </summary>
        private void edtCharge_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                edtReceived.SelectAll();
                edtReceived.Focus();
                return;
            }
            // As in edtReceived_KeyUp, partly typed input keeps the last change shown.
            try
            {
                double xCharge = double.Parse(edtCharge.Text);
                double xReceived = double.Parse(edtReceived.Text);
                if (xReceived < xCharge)
                {
                    edtChanges.Text = "0.00";
                }
                else
                {
                    // Unlike edtReceived_KeyUp, this uses Convert.ToString, so the result is not
                    // forced to two decimals: 30 shows as "30".
                    edtChanges.Text = Convert.ToString(xReceived - xCharge);
                }
            }
            catch { }
        }

        /// <summary>
        /// Closing raises FormClosed, which clears the shared instance and closes the report.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
