/*
 * Checks how bills and their money details are numbered, summed and listed, against the test
 * database that TestEnv sets up. Each test makes its own bills through AddBill and AddDetail,
 * which assert that every insert succeeds. A random house number and card serial keep one test's
 * rows apart from another's in the shared database.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;
using ZENTEDOR.DB;

namespace ZENTEDOR.Tests
{
    public class BillDbTests
    {
        private readonly CBillDB m_BillDB = CBillDB.getClass();

        public BillDbTests()
        {
            TestEnv.Init();
        }

        private TBill AddBill(string sHouseNO)
        {
            TBill Bill = new TBill();
            Bill.BillCode = m_BillDB.getNewBillCode();
            Bill.HouseNO = sHouseNO;
            Bill.UserName = "Ann";
            // "AB" followed by six uppercase hex digits from a new Guid, so each bill gets its own
            // card serial.
            Bill.CardSN = "AB" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpper();
            Bill.UpdateTime = DateTime.Now;
            Assert.True(m_BillDB.Add(Bill));
            return Bill;
        }

        private void AddDetail(TBill Bill, byte mType, double Money)
        {
            TBillDetail Detail = new TBillDetail();
            Detail.BillCode = Bill.BillCode;
            Detail.CardSN = Bill.CardSN;
            Detail.mType = mType;
            Detail.Money = Money;
            Detail.UpdateTime = DateTime.Now;
            Assert.True(m_BillDB.AddDetail(Detail));
        }

        [Fact]
        public void NewBillCodeCountsUpWithinTheDay()
        {
            TBill Bill = AddBill(TestEnv.NewHouseNO());
            string sNext = m_BillDB.getNewBillCode();

            // A code is "B" plus the date as yyyyMMdd, nine characters in all, then a counter; the
            // next code's counter is one more than the bill just added, and getBCode and
            // getBillCode turn a code into its card number and back.
            Assert.Equal("B" + DateTime.Now.ToString("yyyyMMdd"), sNext.Substring(0, 9));
            Assert.Equal(Convert.ToInt32(Bill.BillCode.Substring(9)) + 1, Convert.ToInt32(sNext.Substring(9)));
            Assert.Equal(Bill.BillCode, CCardOP.getClass().getBillCode(CCardOP.getClass().getBCode(Bill.BillCode)));
        }

        [Fact]
        public void DetailsAddUpPerBill()
        {
            TBill Bill = AddBill(TestEnv.NewHouseNO());
            AddDetail(Bill, CBillDB.C_mType_PreStore_New, 50);
            AddDetail(Bill, CBillDB.C_mType_Charge, 20.5);
            AddDetail(Bill, CBillDB.C_mType_Charge, 10);
            AddDetail(Bill, CBillDB.C_mType_CheckOut, -30);

            // The check-out refund is left out of the recharge sum, not of the open account's total.
            Assert.Equal(80.5, m_BillDB.getSumRechageByBillCode(Bill.BillCode));
            // MoneyS is 80.5 minus the 30 refund, 50.5. ReChargeCnts is 2, one for each Charge
            // detail, so the PreStore_New detail is not counted.
            DataRow Row = m_BillDB.getQryOnLiveByHouse().Rows.Cast<DataRow>()
                .Single(r => Convert.ToString(r["BillCode"]) == Bill.BillCode);
            Assert.Equal(50.5, Convert.ToDouble(Row["MoneyS"]));
            Assert.Equal(2, Convert.ToInt32(Row["ReChargeCnts"]));

            // Once the bill's state is C_Bill_CheckOuted, it no longer appears in the on-live
            // list.
            m_BillDB.UpdState(Bill.BillCode, CBillDB.C_Bill_CheckOuted);
            Assert.DoesNotContain(m_BillDB.getQryOnLiveByHouse().Rows.Cast<DataRow>(),
                r => Convert.ToString(r["BillCode"]) == Bill.BillCode);

            TBill Refunded = AddBill(TestEnv.NewHouseNO());
            AddDetail(Refunded, CBillDB.C_mType_CheckOut, -5);
            // A bill whose only detail is a refund sums to 0 rather than failing.
            Assert.Equal(0, m_BillDB.getSumRechageByBillCode(Refunded.BillCode));
        }
    }
}
