/*
 * Drives the recharge, check-out and open-accounts windows on a card that TestEnv issues, and
 * afterwards reads the card and the bill's stored rows back through CBillDB and the card reader.
 * All window work runs inside Ui.Run, and error cases are checked by the last message box text
 * that Ui records. The open-accounts test instead looks straight into the two DataGridViews that
 * the GridControl stub builds.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZENTEDOR.DB;

namespace ZENTEDOR.Tests
{
    public class AccountWindowTests
    {
        private readonly CBillDB m_BillDB = CBillDB.getClass();

        /// <summary>
        /// Returns every detail row of one bill, so callers can use Single to prove that exactly
        /// one row of a given type was written.
        /// </summary>
        private DataRow[] Details(string sBillCode)
        {
            return m_BillDB.getDetailByBillCode(sBillCode).Rows.Cast<DataRow>().ToArray();
        }

        /// <summary>
        /// InitForm is given whatever card is in the reader now, so a card must be issued or put
        /// back first.
        /// </summary>
        private static frmReCharge OpenReCharge(string sCharge, string sReceived)
        {
            frmReCharge frm = frmReCharge.getClass();
            Assert.True(frm.InitForm(TestEnv.ReadCard()));
            frm.Show();
            Ui.Ctl<TextBox>(frm, "edtCharge").Text = sCharge;
            Ui.Ctl<TextBox>(frm, "edtReceived").Text = sReceived;
            return frm;
        }

        [Fact]
        public void RechargeWritesTheCardAndTheDetail()
        {
            TBill Bill = new TBill();
            Ui.Run(() =>
            {
                Bill = TestEnv.IssueCard(30);
                frmReCharge frm = OpenReCharge("7", "50");
                // Trace: the card is issued with 30, then charge 7 and received 50. Clearing the
                // amount is expected to show 0.00, with change 50 − 0 = 50. Typing "20x.5" is
                // expected to drop the letter and give 20.5, with change 50 − 20.5 = 29.5.
                TextBox Amount = Ui.Ctl<TextBox>(frm, "edtCharge"), Changes = Ui.Ctl<TextBox>(frm, "edtChanges");
                Amount.SelectAll();
                Ui.Type(Amount, "\b");
                Assert.Equal(new[] { "0.00", "50" }, new[] { Amount.Text, Changes.Text });
                Ui.Type(Amount, "20x.5");
                Assert.Equal(new[] { "20.5", "29.5" }, new[] { Amount.Text, Changes.Text });
                Assert.True(frm.Visible);
                Ui.Click(frm, "btnConfirm");
                Assert.False(frm.Visible);
            });

            // The card balance 30 + 20.5 = 50.5 proves the confirmed charge was written to the
            // card as well as to the detail table.
            Assert.Equal(50.5, TestEnv.ReadCard().CardMoney);
            DataRow Charge = Details(Bill.BillCode).Single(r => Convert.ToInt32(r["mType"]) == CBillDB.C_mType_Charge);
            Assert.Equal(20.5, Convert.ToDouble(Charge["Money"]));
            Assert.Equal(Bill.CardSN, Convert.ToString(Charge["CardSN"]));
        }

        [Fact]
        public void RechargeIsRefusedOverTheMaximumShortPaidOrOnAnotherCard()
        {
            TBill Bill = new TBill();
            double fSumMax = CConfig.getClass().getSysInfo().MaxSumReChage;
            Ui.Run(() =>
            {
                // Leaves 10 of room under the total maximum, so a top-up of 5 would fit and a
                // top-up of 20 would not.
                Bill = TestEnv.IssueCard(fSumMax - 10);
                double fMax = CConfig.getClass().getSysInfo().MaxOneReChage;
                // Received equals the charge, so only the single top-up maximum can refuse it.
                frmReCharge frm = OpenReCharge((fMax + 1).ToString(), (fMax + 1).ToString());
                Ui.Click(frm, "btnConfirm");
                Assert.Equal(CConfig.getStrText(3130), Ui.LastMessage());

                // Charge 5 with 1 received is short paid, and the window must stay open for
                // another try.
                Ui.Ctl<TextBox>(frm, "edtCharge").Text = "5";
                Ui.Ctl<TextBox>(frm, "edtReceived").Text = "1";
                Ui.Click(frm, "btnConfirm");
                Assert.Equal(CConfig.getStrText(3039), Ui.LastMessage());
                Assert.True(frm.Visible);

                // The top-ups so far are under the total's maximum, but not with this one.
                Ui.Ctl<TextBox>(frm, "edtCharge").Text = "20";
                Ui.Ctl<TextBox>(frm, "edtReceived").Text = "20";
                Ui.Click(frm, "btnConfirm");
                Assert.Equal(CConfig.getStrText(3131), Ui.LastMessage());

                TestEnv.PutNewCard();
                // The received box still holds 20 from the step before, so only the swapped card
                // can cause the refusal.
                Ui.Ctl<TextBox>(frm, "edtCharge").Text = "5";
                Ui.Click(frm, "btnConfirm");
                Assert.Equal(CConfig.getStrText(3053), Ui.LastMessage());
                frm.Close();
            });

            // The original card goes back in the reader so its balance can be read. The unchanged
            // fSumMax − 10 and a single detail row show that none of the refused top-ups was
            // stored.
            TestEnv.PutCard(Bill.CardSN);
            Assert.Equal(fSumMax - 10, TestEnv.ReadCard().CardMoney);
            Assert.Single(Details(Bill.BillCode));
        }

        [Fact]
        public void CheckOutClearsTheCardRefundsAndClosesTheBill()
        {
            TBill Bill = new TBill();
            Ui.Run(() =>
            {
                Bill = TestEnv.IssueCard(40);
                frmCheckOut frm = frmCheckOut.getClass();
                Assert.True(frm.InitForm(TestEnv.ReadCard()));
                frm.Show();
                // Of the 40 on the card, 35 is refunded.
                Ui.Ctl<TextBox>(frm, "edtRefund").Text = "35";
                Ui.Click(frm, "btnConfirm");
                frm.Close();
            });

            byte errCode = 0;
            Assert.True(CCardOP.getClass().IsNullCard(ref errCode));
            DataRow Refund = Details(Bill.BillCode).Single(r => Convert.ToInt32(r["mType"]) == CBillDB.C_mType_CheckOut);
            // The refund is stored as a negative amount, −35, in the same detail table as top-ups.
            Assert.Equal(-35, Convert.ToDouble(Refund["Money"]));
            TBill Closed = new TBill();
            // getBillByBillCode fills Closed by ref and returns true only when the bill is found.
            Assert.True(m_BillDB.getBillByBillCode(Bill.BillCode, ref Closed));
            Assert.Equal(CBillDB.C_Bill_CheckOuted, Closed.BillState);
        }

        [Fact]
        public void OpenAccountsListTheBillsAndTheFocusedBillsDetails()
        {
            Ui.Run(() =>
            {
                TBill First = TestEnv.IssueCard(10);
                TBill Second = TestEnv.IssueCard(25);
                Form Main = new Form();
                Main.IsMdiContainer = true;
                Main.Show();
                // getClass is given the main form, which is shown first as an MDI container.
                frmQryOnLiveByHosuse frm = frmQryOnLiveByHosuse.getClass(Main);
                frm.Show();

                // The GridControl stub adds its master grid in the constructor and its detail grid
                // later in EndInit, so the first DataGridView in Controls is the master. A caption
                // label, if any, is filtered out by OfType.
                DataGridView[] Grids = Ui.Ctl<Control>(frm, "gridControl_Data").Controls.OfType<DataGridView>().ToArray();
                DataGridView Master = Grids[0], Detail = Grids[1];
                DataGridViewRow Row = Master.Rows.Cast<DataGridViewRow>()
                    .Single(r => Convert.ToString(((DataRowView)r.DataBoundItem)["BillCode"]) == Second.BillCode);
                Assert.Equal(25, Convert.ToDouble(((DataRowView)Row.DataBoundItem)["MoneyS"]));
                Assert.Contains(Master.Rows.Cast<DataGridViewRow>(), r => Convert.ToString(((DataRowView)r.DataBoundItem)["BillCode"]) == First.BillCode);

                // Moving the current cell raises FocusedRowChanged, which calls ShowDetail to bind
                // the second bill's children. DoEvents then lets pending grid messages finish
                // before the detail rows are read.
                Master.CurrentCell = Row.Cells[0];
                Application.DoEvents();
                Assert.Equal(1, Detail.Rows.Count);
                // The single detail row is the 25 deposit made when the card was issued. Its first
                // cell is compared by formatted value, so the window's display-text handling is
                // what is checked.
                Assert.Equal(CConfig.getStrText(Constant.EStrText.SBill_Prestore_New), Detail.Rows[0].Cells[0].FormattedValue);
                Assert.Equal("25", Convert.ToString(Detail.Rows[0].Cells[1].Value));
                frm.Close();
                Main.Close();
            });
        }
    }
}
