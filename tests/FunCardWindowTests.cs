/*
 * Drives the function card window through its toolbar and dialogs, on Ui's window thread. Each
 * test opens the window from the main window with Open. It changes a parameter through SetParam,
 * whose callback is registered with Ui.WhenShown before the toolbar click that opens the modal
 * dialog. The callback then runs inside that dialog's loop. MakeCard checks rows and writes a card
 * on a new blank card. ReadCard collects the rows that the read window lists. Saved values are
 * checked through the database singletons once Ui.Run has returned.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZENTEDOR.DB;
using ZENTEDOR.SysSet;

namespace ZENTEDOR.Tests
{
    public class FunCardWindowTests
    {
        /// <summary>
        /// The function card window, opened from the main window.
        /// </summary>
        private static frmMakeCardFun Open()
        {
            // The window is an MDI child of the main window, so it is found among MdiChildren
            // after the toolbar click, and Single requires exactly one.
            frmMain.getClass().Show();
            Ui.Tool(frmMain.getClass(), "barBtnFunCard");
            return (frmMakeCardFun)frmMain.getClass().MdiChildren.Single(f => f is frmMakeCardFun);
        }

        private static DataGridView Grid(Form frm)
        {
            // The DataGridView is the only one inside the gridControl_Data control.
            return Ui.Ctl<Control>(frm, "gridControl_Data").Controls.OfType<DataGridView>().Single();
        }

        private static DataGridViewRow Row(Form frm, int iCardName)
        {
            // Rows are matched on their first cell, against the configured text for the card
            // name's number.
            return Grid(frm).Rows.Cast<DataGridViewRow>().Single(r => Convert.ToString(r.Cells[0].Value) == CConfig.getStrText(iCardName));
        }

        /// <summary>
        /// Set Parameters on the card's row, with Act on the dialog it opens.
        /// </summary>
        private static void SetParam<T>(frmMakeCardFun frm, int iCardName, Action<T> Act) where T : Form
        {
            Grid(frm).CurrentCell = Row(frm, iCardName).Cells[0];
            // Registered before the click, because the click does not return until the dialog
            // closes. Act runs first; if the dialog is still visible afterwards, as when an entry
            // was refused, it is closed so the click can return.
            Ui.WhenShown<T>(f => { Act(f); if (f.Visible) f.Close(); });
            Ui.Tool(frm, "barBtnSet");
        }

        /// <summary>
        /// Make Card with the rows of these cards checked, on a new card on the reader.
        /// </summary>
        private static void MakeCard(frmMakeCardFun frm, params int[] CardNames)
        {
            // Pending window messages are handled before the selection is set. Making the first
            // named row current, then clearing the selection, leaves selected only the rows named
            // here.
            Application.DoEvents();
            Grid(frm).CurrentCell = Row(frm, CardNames[0]).Cells[0];
            Grid(frm).ClearSelection();
            foreach (int iName in CardNames) Row(frm, iName).Selected = true;
            TestEnv.PutNewCard();
            Ui.Tool(frm, "barBtnMakCard");
        }

        /// <summary>
        /// Read Card in the function card window: the card names and parameters it lists.
        /// </summary>
        private static string[][] ReadCard(frmMakeCardFun frm)
        {
            string[][] Rows = null;
            // Rows stays null unless the read window is shown while the toolbar click below runs.
            Ui.WhenShown<frmReadFunCard>(f =>
            {
                Ui.Click(f, "btnRead");
                Application.DoEvents();
                // Each row becomes a pair of strings: the card name from cell 0 and its parameters
                // from cell 1.
                Rows = Grid(f).Rows.Cast<DataGridViewRow>().Select(r => new[] { Convert.ToString(r.Cells[0].Value), Convert.ToString(r.Cells[1].Value) }).ToArray();
                f.Close();
            });
            Ui.Tool(frm, "barBtnReadFunCard");
            return Rows;
        }

        [Fact]
        public void AlarmAmountsAreSavedAndListed()
        {
            Ui.Run(() =>
            {
                frmMakeCardFun frm = Open();
                // frmUpdParam is the dialog for the alarm row, 3067, and it takes the two amounts.
                SetParam<frmUpdParam>(frm, 3067, f =>
                {
                    Ui.Ctl<TextBox>(f, "edtValue1").Text = "6.5";
                    Ui.Ctl<TextBox>(f, "edtValue2").Text = "12";
                    Ui.Click(f, "btnConfirm");
                });
                // The listed parameters show 12 with two decimals, as "12.00".
                Assert.Contains("12.00", Convert.ToString(Row(frm, 3067).Cells[1].Value));
                frm.Close();
            });

            // Read on the test thread after Ui.Run has ended, straight from the saved system
            // parameters.
            CParam_Alarm Alarm = new CParam_Alarm();
            Assert.True(CSysParamDB.getClass().getAlarmParam(ref Alarm));
            Assert.Equal(6.5, Alarm.m1);
            Assert.Equal(12, Alarm.m2);
        }

        [Fact]
        public void TariffPeriodsAreSaved()
        {
            Ui.Run(() =>
            {
                frmMakeCardFun frm = Open();
                SetParam<frmMgTariffs>(frm, 3069, f =>
                {
                    // All existing periods are deleted first, so that the one added below is the
                    // only period saved.
                    while (Grid(f).Rows.Count > 0)
                    {
                        Grid(f).CurrentCell = Grid(f).Rows[0].Cells[0];
                        Ui.Click(f, "btnDel");
                    }
                    // Rate index 1 with 22:00 to 6:30 is described as "T2(22:00-06:30); ": index 1
                    // is shown as T2, and the hour is padded to two digits.
                    Ui.Ctl<ComboBox>(f, "cmbRate").SelectedIndex = 1;
                    Ui.Ctl<TextBox>(f, "edtStart").Text = "22:00";
                    Ui.Ctl<TextBox>(f, "edtEnd").Text = "6:30";
                    Ui.Click(f, "btnAdd");
                    Ui.Click(f, "btnConfirm");
                });
                frm.Close();
            });

            Assert.Equal("T2(22:00-06:30); ", CTariffsDB.getClass().getDescript());
        }

        [Fact]
        public void FunctionCardIsReadBackWithTheCheckedCards()
        {
            string[][] Read = null;
            Ui.Run(() =>
            {
                frmMakeCardFun frm = Open();
                SetParam<frmUpdParam>(frm, 3102, f => { Ui.Ctl<TextBox>(f, "edtValue1").Text = "7.25"; Ui.Click(f, "btnConfirm"); });
                // The SOS row, 3102, and row 3068 are both checked. Text 3076 is the message shown
                // once the card has been written.
                MakeCard(frm, 3102, 3068);
                Assert.Equal(CConfig.getStrText(3076), Ui.LastMessage());
                Read = ReadCard(frm);
                frm.Close();
            });

            // The card lists 3068 before 3102, whatever order the rows were checked in, and the
            // second entry carries the 7.25 entered above.
            Assert.Equal(new[] { CConfig.getStrText(3068), CConfig.getStrText(3102) }, Read.Select(r => r[0]).ToArray());
            Assert.Contains("7.25", Read[1][1]);
        }

        [Fact]
        public void MeterPasswordReachesTheCard()
        {
            string[][] Read = null;
            Ui.Run(() =>
            {
                frmMakeCardFun frm = Open();
                SetParam<frmUpdMeterPwd>(frm, 3082, f => { Ui.Ctl<TextBox>(f, "edtValue1").Text = "2468"; Ui.Click(f, "btnConfirm"); });
                MakeCard(frm, 3082);
                Read = ReadCard(frm);
                frm.Close();
            });

            // The card holds a single function, the meter password, described as text 3104
            // followed by " = 2468;".
            Assert.Equal(new[] { CConfig.getStrText(3082), CConfig.getStrText(3104) + " = 2468;" }, Read.Single());
        }

        [Fact]
        public void UserCardsAndValuesThatAreNotNumbersAreRefused()
        {
            Ui.Run(() =>
            {
                // IssueCard leaves a user card on the reader. Making a function card on it is
                // refused with text 3145 and the bill's house number, and the card's balance stays
                // at 20.
                TBill Bill = TestEnv.IssueCard(20);
                frmMakeCardFun frm = Open();
                Grid(frm).ClearSelection();
                Row(frm, 3102).Selected = true;
                Ui.Tool(frm, "barBtnMakCard");
                Assert.Equal(string.Format(CConfig.getStrText(3145), Bill.HouseNO), Ui.LastMessage());
                Assert.Equal(20, TestEnv.ReadCard().CardMoney);

                // Kept so that every refused entry can be checked to leave the saved SOS value as
                // it was.
                double fSOS = CFunCardDB.getClass().getParam_SOS().Value;
                // Not a number, below 0, with a group separator, and over the card's field times 100.
                foreach (string sValue in new[] { "abc", "-5", "12,5", "50000000" })
                {
                    // Cleared each time, so that LastMessage comes from this attempt alone.
                    Ui.Messages.Clear();
                    SetParam<frmUpdParam>(frm, 3102, f =>
                    {
                        Ui.Ctl<TextBox>(f, "edtValue1").Text = sValue;
                        Ui.Click(f, "btnConfirm");
                        // A refused value leaves the dialog open. An assertion failing here is
                        // caught by Ui, which closes the dialog and rethrows the failure from
                        // Ui.Run.
                        Assert.True(f.Visible);
                    });
                    Assert.Equal(string.Format(CConfig.getStrText(3143), CConfig.getStrText(3101)), Ui.LastMessage());
                    Assert.Equal(fSOS, CFunCardDB.getClass().getParam_SOS().Value);
                }
                frm.Close();
            });
        }
    }
}
