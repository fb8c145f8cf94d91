/*
 * Single-instance form that refunds the balance of a room user card at check-out. InitForm must
 * run before the form is shown: it loads the bill for the card's bill code, asks whether to
 * continue when the bill's card serial differs, reads the total recharged and fills the fields
 * that the Shown handler and the confirm path read. Confirm validates the refund, clears the card
 * on the reader, then writes a negative detail row and possibly the checked-out state in one
 * database transaction, and finally offers a printed receipt. Closing the form resets the static
 * instance and closes the report.
 */
using System;
using System.Windows.Forms;
using ZENTEDOR.DB;
using ZENTEDOR.Report;
using DevExpress.XtraReports.UI;
namespace ZENTEDOR
{
    public partial class frmCheckOut : Form
    {
        /// <summary>
        /// 取得唯一实例的一个函数 
        /// </summary>
        /// <returns>返回frmCheckOut的静态实例</returns>
        public static frmCheckOut getClass()
        {
            // The instance is created lazily and cleared again in FormClosed, so each call after a
            // close builds a new form.
            if (m_frm == null)
            {
                m_frm = new frmCheckOut();
            }

            return m_frm;
        }
        private static frmCheckOut m_frm = null;
        private TUserCardInfo m_Card;
        private CBillDB m_BillDB = new CBillDB();
        private TBill m_Bill = new TBill();
        private double m_SumReChage = 0;
        private XReport_Charge m_Report = XReport_Charge.getClass();
        /// <summary>
        /// frmCheckOut 窗体的构造函数
        /// </summary>
        public frmCheckOut()
        {
            InitializeComponent();
            // Replaces the designer captions with configured text; money labels become
            // "text(unit)" using the system money unit.
            InitCaption();
        }
        private void InitCaption()
        {
            string sMoneyUnit = CConfig.getClass().getSysInfo().MoneyUnit;
            lbUserName.Text = CConfig.getStrText(1036);
            lbRemaining.Text = string.Format("{0}({1})",CConfig.getStrText(1037),sMoneyUnit);
            lbSumReChageMoney.Text = string.Format("{0}({1})", CConfig.getStrText(1038), sMoneyUnit);
            lbRefund.Text = string.Format("{0}({1})", CConfig.getStrText(1039), sMoneyUnit);
            xtraTabPage1.Text = CConfig.getStrText(1040);
            btnConfirm.Text = CConfig.getStrText(1031);
            btnCancel.Text = CConfig.getStrText(1032);
        }
        
        private void frmCheckOut_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Without this reset getClass would keep returning the closed form.
            m_frm = null;
            m_Report.CloseReport();
        }

        /// <summary>
        /// 赋值函数
        /// </summary>
        public void FillData()
        {
            this.Text = m_Bill.HouseNO;
            edtUserName.Text = m_Bill.UserName;
            edtRemaining.Text = m_Card.CardMoney.ToString();
            // The refund starts at the full remaining card balance, which the user may lower.
            edtRefund.Text = edtRemaining.Text;
            edtSumReChageMoney.Text = m_SumReChage.ToString();
        }

        /// <summary>
        /// 初始化函数
        /// </summary>
        /// <param name="Card">客房用户卡</param>
        /// <returns>返回是否成功</returns>
        public bool InitForm(TUserCardInfo Card)
        {
            try
            {
                m_Card = Card;

                // The bill code is derived from the card's BCode field.
                string sBillCode = CCardOP.getClass().getBillCode(m_Card.BCode);
                
                if (!m_BillDB.getBillByBillCode(sBillCode, ref m_Bill))
                {
                    throw new Exception(CConfig.getStrText(3051));
                }

                // A serial mismatch does not stop the check-out if the user answers yes; confirm
                // then adds the refund detail but skips the state update.
                if (!m_Bill.CardSN.Trim().Equals(m_Card.CardSN))
                {
                    if (DialogResult.No == CToolunit.showMessHintQuestion(CConfig.getStrText(3056)))
                    {
                        return false;
                    }
                }

                // The total recharged becomes an upper bound for the refund in ChkData and
                // triggers the warning in the Shown handler.
                m_SumReChage = m_BillDB.getSumRechageByBillCode(sBillCode);

                FillData();

                return true;
            }
            catch (Exception err)
            {
                CToolunit.showMessHintError(err.Message);
                return false;
            }
        }

        /// <summary>
        /// 清除用户卡
        /// </summary>
        /// <returns></returns>
        private bool OperCard()
        {
            string sCardSN = "";

            string sErr = "";

            byte iRet = 0;

            // The serial read from the reader must match the card loaded in InitForm, so a
            // different card placed on the reader is not cleared.
            if (!CCardOP.getClass().ReadCardSN(ref sCardSN, ref iRet))
            {
                sErr = CMFReader.getErrDescript(iRet);
            }
            else if (!m_Card.CardSN.Trim().Equals(sCardSN.Trim()))
            {
                sErr = CConfig.getStrText(3057);
            }
            else if (CCardOP.getClass().ClearUserCard(ref sErr))
            {
                return true;
            }

            // Every failure branch reaches here with sErr set: read error, serial mismatch or
            // clear failure.
            CMFReader.Buzzer(false);
            CToolunit.showMessHintError(sErr);

            return false;
        }

        /// <summary>
        /// 内部打印函数
        /// </summary>
        private void PrintData()
        {
            TRpChartge rpData = new TRpChartge();
            rpData.BillCode = m_Bill.BillCode;
            rpData.HouseNO = m_Bill.HouseNO;
            // Check-out only refunds, so recharge, received and change amounts are fixed at zero.
            rpData.Remaining = Double.Parse(edtRemaining.Text);
            rpData.Recharge = 0.0;
            rpData.Received = 0.0;
            rpData.Changes = 0.0;
            rpData.time = DateTime.Now;
            rpData.Refund = Double.Parse(edtRefund.Text);
            rpData.ComputerInfo = CConfig.getClass().getSysInfo().CompanyInfo;
            rpData.Operator = CConfig.getClass().getSysInfo().currLogin.LoginUser;

            m_Report.InitReport(rpData);

            m_Report.ShowPreview();
        }//private void PrintData()

        /// <summary>
        /// Returns an empty string when the refund is valid, otherwise the first failing message.
        /// Example: balance 50, recharged 30, refund 40 passes the balance check but fails the
        /// recharge check.
        /// </summary>
        private string ChkData()
        {
            if (edtRefund.Text.Trim().Equals(""))
            {
                return CConfig.getStrText(3134);
            }

            // A value that cannot be converted throws here, and the caller's catch shows the
            // message.
            double dCheckOut = Convert.ToDouble(edtRefund.Text);
            if (dCheckOut < 0)
            {
                return CConfig.getStrText(3039);
            }
            
            if (dCheckOut > m_Card.CardMoney)
            {
                return CConfig.getStrText(3135);
            }

            if (dCheckOut > m_SumReChage)
            {
                return CConfig.getStrText(3133);
            }

            return "";
        }
        private void btnConfirm_Click(object sender, EventArgs e)
        {
            bool blnTrans = false;

            try
            {
                string sErr = ChkData();
                if (!sErr.Trim().Equals(""))
                {
                    CToolunit.showMessHintError(sErr);
                    edtRefund.Focus();
                    return;
                }

                if (!OperCard())
                    return;

                TBillDetail BillDetail = new TBillDetail();

                BillDetail.BillCode = m_Bill.BillCode;
                BillDetail.mType = CBillDB.C_mType_CheckOut;
                // The refund is stored as a negative amount, e.g. 40.00 becomes -40.
                BillDetail.Money = (0 - Convert.ToDouble(edtRefund.Text));
                BillDetail.UpdateTime = DateTime.Now;
                BillDetail.CardSN = m_Card.CardSN;
                // The card is already cleared here. The flag marks that a transaction is open, so
                // the catch rolls back only when one was begun and not yet committed.
                m_BillDB.getSqlite().BeginTransaction();
                blnTrans = true;
                m_BillDB.AddDetail(BillDetail);
                // The bill is marked checked out only when its card serial matches the presented
                // card.
                if (m_Bill.CardSN.Trim().Equals(m_Card.CardSN.Trim()))
                   m_BillDB.UpdState(m_Bill.BillCode, CBillDB.C_Bill_CheckOuted);

                m_BillDB.getSqlite().Commit();
                blnTrans = false;

                CMFReader.Buzzer(true);

                if (DialogResult.Yes == CToolunit.showMessHintQuestion(CConfig.getStrText(3055)))
                {
                    PrintData();
                }
                // Setting DialogResult closes a modal form and reports success to the caller.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception err)
            {
                if (blnTrans)
                {
                    m_BillDB.getSqlite().Rollback();
                }
                CMFReader.Buzzer(false);
                CToolunit.showMessHintError(err.Message);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();            
        }

        private void frmCheckOut_Shown(object sender, EventArgs e)
        {
            // This is only a warning; ChkData still blocks a refund above the recharged total.
            if (m_Card.CardMoney > m_SumReChage)
            {
                CToolunit.showMessHintWarning(CConfig.getStrText(3132));
            }
            edtRefund.Select();
            edtRefund.Focus();
        }

    }
}
