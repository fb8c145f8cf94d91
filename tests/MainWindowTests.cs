/*
 * Drives the main window's tree and toolbar to add, edit and delete groups and houses, to issue
 * and reissue user cards, and to log in. House nodes are found by name, which is the house number.
 * Message boxes are answered by Ui, with queued Answers where a question must be answered Yes.
 * Bills, card contents and saved settings are checked through the database singletons and
 * TestEnv.ReadCard once Ui.Run has returned.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZENTEDOR.DB;

namespace ZENTEDOR.Tests
{
    public class MainWindowTests
    {
        private readonly CBillDB m_BillDB = CBillDB.getClass();

        private static TreeView Tree()
        {
            return Ui.Ctl<TreeView>(frmMain.getClass(), "treeMain");
        }

        private static void Select(string sNodeName)
        {
            // Nodes.Find with true searches the whole tree by node name, and Single requires
            // exactly one match.
            Tree().SelectedNode = Tree().Nodes.Find(sNodeName, true).Single();
        }

        private static string AddHouse()
        {
            // Each house gets a new group with a random name and meter number 77. InitTreeMain
            // then rebuilds the tree, so the house's node exists for Select.
            TGroupDB Group = new TGroupDB();
            Group.GroupName = "Block " + Guid.NewGuid().ToString("N").Substring(0, 4);
            CGroupDB.getClass().Add(Group);
            THouse House = new THouse();
            House.HouseNO = TestEnv.NewHouseNO();
            House.MeterSN = 77;
            House.GroupID = CGroupDB.getClass().getLastGoupID();
            CHouseDB.getClass().Add(House);
            frmMain.getClass().Show();
            frmMain.getClass().InitTreeMain();
            return House.HouseNO;
        }

        /// <summary>
        /// The new or reissue card command for the house, with the card window filled in and confirmed.
        /// </summary>
        private static void MakeCard(string sHouseNO, string sItem, string sCharge)
        {
            Select(sHouseNO);
            Ui.WhenShown<frmMakeUserCard>(f =>
            {
                // The user name is filled only when its box is enabled.
                if (Ui.Ctl<TextBox>(f, "edtUserName").Enabled) Ui.Ctl<TextBox>(f, "edtUserName").Text = "Bob";
                Ui.Ctl<TextBox>(f, "edtTel").Text = "555-0100";
                TextBox Received = Ui.Ctl<TextBox>(f, "edtReceived"), Charge = Ui.Ctl<TextBox>(f, "edtCharge");
                Received.SelectAll();
                // The amounts are typed as key messages rather than set as Text, so the window's
                // key handling runs. The change is worked out from them, for example 100 received
                // with 40 charged gives "60.00".
                Ui.Type(Received, "100");
                Charge.SelectAll();
                Ui.Type(Charge, sCharge);
                // The change follows the prepaid amount typed after the received one.
                Assert.Equal((100 - double.Parse(sCharge)).ToString("0.00"), Ui.Ctl<TextBox>(f, "edtChanges").Text);
                Ui.Click(f, "btnConfirm");
                if (f.Visible) f.Close();
            });
            // The handler is registered first; the click on sItem opens the card window, which the
            // handler fills and confirms.
            Ui.Tool(frmMain.getClass(), sItem);
        }

        /// <summary>
        /// The house's open bill is on the card sSN, which is on the reader with the bill number
        /// and fMoney, and the bill has one detail of mType with fMoney.
        /// </summary>
        private void AssertBillOnCard(string sHouseNO, string sSN, byte mType, double fMoney)
        {
            TBill Bill = new TBill();
            Assert.True(m_BillDB.getBillByHoseNO(sHouseNO, ref Bill));
            Assert.Equal(sSN, Bill.CardSN);
            // Single fails unless the bill has exactly one detail of mType.
            DataRow Detail = m_BillDB.getDetailByBillCode(Bill.BillCode).Rows.Cast<DataRow>().Single(r => Convert.ToInt32(r["mType"]) == mType);
            Assert.Equal(fMoney, Convert.ToDouble(Detail["Money"]));
            TUserCardInfo Card = TestEnv.ReadCard();
            // The card holds the number that getBCode derives from the bill code, and the same
            // money as the detail.
            Assert.Equal(CCardOP.getClass().getBCode(Bill.BillCode), Card.BCode);
            Assert.Equal(fMoney, Card.CardMoney);
        }

        [Fact]
        public void GroupsAndHousesAreAddedEditedAndDeletedInTheMainWindow()
        {
            string sHouseNO = TestEnv.NewHouseNO(), sGroup = "Group " + sHouseNO;
            THouse House = new THouse();
            Ui.Run(() =>
            {
                frmMain Main = frmMain.getClass();
                Main.Show();
                Ui.WhenShown<frmGroup>(f => { Ui.Ctl<TextBox>(f, "edtGroupName").Text = "New group"; Ui.Click(f, "btnConfirm"); });
                Ui.Tool(Main, "barBtnAddGroup");
                // Last is used because the tree may hold several groups named "New group"; the
                // group just added is the one selected and then renamed.
                Tree().SelectedNode = Tree().Nodes.Cast<TreeNode>().Last(n => n.Text == "New group");
                Ui.WhenShown<frmGroup>(f => { Ui.Ctl<TextBox>(f, "edtGroupName").Text = sGroup; Ui.Click(f, "btnConfirm"); });
                Ui.Tool(Main, "barBtnUpdGroup");
                Ui.WhenShown<frmHouse>(f =>
                {
                    Ui.Ctl<TextBox>(f, "edtHouseNO").Text = sHouseNO;
                    Ui.Ctl<TextBox>(f, "edtMeterSN").Text = "12345";
                    Ui.Click(f, "btnConfirm");
                });
                // The house is added under the group that is selected in the tree.
                Ui.Tool(Main, "barBtnAddHouse");
                Select(sHouseNO);
                Ui.WhenShown<frmHouse>(f => { Ui.Ctl<TextBox>(f, "edtMeterSN").Text = "54321"; Ui.Click(f, "btnConfirm"); });
                Ui.Tool(Main, "barBtnUpdHouse");
                Assert.Equal(sGroup, Tree().Nodes.Find(sHouseNO, true).Single().Parent.Text);

                // Adding the same house number again is refused with text 3129, and the dialog
                // stays open, so the handler closes it.
                Ui.WhenShown<frmHouse>(f =>
                {
                    Ui.Ctl<TextBox>(f, "edtHouseNO").Text = sHouseNO;
                    Ui.Ctl<TextBox>(f, "edtMeterSN").Text = "1";
                    Ui.Click(f, "btnConfirm");
                    f.Close();
                });
                Ui.Tool(Main, "barBtnAddHouse");
                Assert.Equal(string.Format(CConfig.getStrText(3129), sHouseNO), Ui.LastMessage());
                Assert.True(CHouseDB.getClass().getHouseByNO(sHouseNO, ref House));

                // Each delete asks a question; Ui answers No unless an answer is queued, so Yes is
                // queued before each click.
                Ui.Answers.Enqueue(DialogResult.Yes);
                Ui.Tool(Main, "barBtnDelHouse");
                Ui.Answers.Enqueue(DialogResult.Yes);
                Ui.Tool(Main, "barBtnDelGroup");
                Assert.DoesNotContain(Tree().Nodes.Cast<TreeNode>(), n => n.Text == sGroup);
            });

            // House was filled inside the window work, before the delete, and so holds the meter
            // number from the edit.
            Assert.Equal(54321u, House.MeterSN);
            Assert.False(CHouseDB.getClass().ExsitHouseNO(sHouseNO));
        }

        [Fact]
        public void NewCardForAHouseMadeInTheMainWindow()
        {
            string sHouseNO = null, sSN = null;
            Ui.Run(() =>
            {
                sHouseNO = AddHouse();
                sSN = TestEnv.PutNewCard();
                MakeCard(sHouseNO, "barBtnNewCard", "40");
                // The house's node shows the user name, followed by the S_NOFREE text in brackets.
                Assert.Contains("Bob [" + CConfig.getStrText(Constant.EStrText.S_NOFREE) + "]", Tree().Nodes.Find(sHouseNO, true).Single().Text);
            });

            AssertBillOnCard(sHouseNO, sSN, CBillDB.C_mType_PreStore_New, 40);
        }

        [Fact]
        public void ReissuePutsTheBillOnANewCard()
        {
            string sHouseNO = null, sNewSN = null;
            Ui.Run(() =>
            {
                sHouseNO = AddHouse();
                TestEnv.PutNewCard();
                MakeCard(sHouseNO, "barBtnNewCard", "40");
                // A second blank card is put on the reader, so the reissue writes to a card other
                // than the first.
                sNewSN = TestEnv.PutNewCard();
                MakeCard(sHouseNO, "barBtnReissueCard", "15");
            });

            // The bill moves to the new serial, with one PreStroe_Reissue detail of 15, and the
            // new card holds 15.
            AssertBillOnCard(sHouseNO, sNewSN, CBillDB.C_mType_PreStroe_Reissue, 15);
        }

        [Fact]
        public void CardsAreRefusedForAnOccupiedHouseAHouseWithNoBillAndACardOfAnotherBill()
        {
            Ui.Run(() =>
            {
                string sOccupied = AddHouse(), sFree = AddHouse();
                TestEnv.PutNewCard();
                MakeCard(sOccupied, "barBtnNewCard", "40");

                // Each refusal is reported with its own text: 3040 for the occupied house, and
                // 3059 with the house number for the free one.
                Assert.False(frmMakeUserCard.getClass(sOccupied).InitForm(true));
                Assert.Equal(CConfig.getStrText(3040), Ui.LastMessage());
                Assert.False(frmMakeUserCard.getClass(sFree).InitForm(false));
                Assert.Equal(string.Format(CConfig.getStrText(3059), sFree), Ui.LastMessage());
                frmMakeUserCard.CloseForm();

                // The reader still holds the occupied house's card, so the new card for the free
                // house is refused with text 3050 and the occupied house's number. The free house
                // is then not marked as occupied.
                MakeCard(sFree, "barBtnNewCard", "40");
                Assert.Equal(string.Format(CConfig.getStrText(3050), sOccupied), Ui.LastMessage());
                Assert.False(CHouseDB.getClass().HouseHasRen(sFree));
            });
        }

        [Fact]
        public void LoginRefusesAWrongPasswordAndSetsTheOperator()
        {
            Ui.Run(() =>
            {
                frmLogin frm = frmLogin.getClass();
                frm.InitForm();
                frm.Show();
                Ui.Ctl<ComboBox>(frm, "cmbUser").SelectedItem = "admin";
                Ui.Ctl<TextBox>(frm, "edtPwd").Text = "wrong";
                Ui.Click(frm, "btnConfirm");
                Assert.Equal(CConfig.getStrText(3128), Ui.LastMessage());
                // A wrong password leaves the dialog result at None, so the login window stays
                // open.
                Assert.Equal(DialogResult.None, frm.DialogResult);

                Ui.Ctl<TextBox>(frm, "edtPwd").Text = "admin";
                Ui.Click(frm, "btnConfirm");
                Assert.Equal(DialogResult.OK, frm.DialogResult);
                frm.Close();
            });
            // After the window work has ended, both the current operator and the saved last login
            // user are admin.
            Assert.Equal("admin", CConfig.getClass().getSysInfo().currLogin.LoginUser);
            Assert.Equal("admin", CSysParamDB.getClass().getLastLoginUser());
        }
    }
}
