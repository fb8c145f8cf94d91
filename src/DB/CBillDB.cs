/*
 * Stores and reads bills and their money movements in the SQLite tables tBill and tBillDetail,
 * using one shared CSqlite object. A bill row ties a house and a card to a bill code. Each detail
 * row records one movement, and its mType (0 charge, 1 check-out, 3 new pre-store, 4 reissue
 * pre-store) drives every sum in the report queries. Single-bill lookups build an " and ..."
 * fragment, pass it to getList, and turn the first row into a TBill through getBillByRow. Text
 * values go through SqlStr before they are placed inside quoted SQL literals.
 */
using System;
using System.Linq;
using System.Data;

using ZENTEDOR;


namespace ZENTEDOR.DB
{
    class CBillDB
    {
        /// <summary>
        /// One CSqlite object per instance, and since getClass hands out a single instance, all
        /// bill queries share it.
        /// </summary>
        private SqliteAccess.CSqlite m_SQLite = SqliteAccess.CSqlite.getClass();
        private static CBillDB m_Obj = null;

        /// <summary>
        /// Creates the single instance on the first call and returns that same object on every
        /// later call.
        /// </summary>
        public static CBillDB getClass()
        {
            if (m_Obj == null)
            {
                m_Obj = new CBillDB();
            }

            return m_Obj;
        }
         /// <summary>
         /// Lets callers run their own statements on the same CSqlite object this class uses.
         /// </summary>
         public SqliteAccess.CSqlite getSqlite()
        {
            return m_SQLite;
        }

        /// <summary>
        /// Turns any value into text and doubles each single quote, so the text stays inside a
        /// '...' SQL literal; for example it's becomes it''s. A null value becomes an empty string.
        /// </summary>
        private static string SqlStr(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        
        //组合最新的账单号
        public string getNewBillCode()
        {
            // Numbers bills per day: the code is "B", eight date digits and a sequence of at least
            // four digits. The sequence comes from today's bill with the highest AutoID. On any
            // exception the error is shown and "" is returned, so callers must treat an empty code
            // as a failure.
            try
            {
                string sql = "select * from tbill where UpdateTime>='{0}' and UpdateTime < '{1}' order by AutoID DESC  limit 1";
                DateTime dt = DateTime.Now;
                // The bounds are midnight today and midnight tomorrow, written in the same
                // fixed-width text layout that Add stores. Because of that, comparing the stored
                // text orders the values correctly.
                string dtline1 = dt.ToString("yyyy-MM-dd 00:00:00");
                string dtline2 = dt.AddDays(1).ToString("yyyy-MM-dd 00:00:00");

                sql = string.Format(sql, dtline1, dtline2);

                DataTable tb = m_SQLite.ExecuteQueryTable(sql);
                // If no bill exists yet today, the sequence starts at 1 and gives a code ending in
                // 0001.
                UInt32 newNum = 1;

                if (tb.Rows.Count > 0)
                {
                    DataRow dr = tb.Rows[0];
                    string OldBillNum = Convert.ToString(dr["BillCode"]);
                    // Skips the leading "B" and the eight date digits, leaving only the sequence.
                    // Example: a code ending in 0007 gives "0007", then 7 + 1 = 8, and D4 formats
                    // it as 0008. Beyond 9999, D4 just prints more digits.
                    OldBillNum = OldBillNum.Trim().Substring(9);
                    newNum = Convert.ToUInt32(OldBillNum) + 1;
                }

                string RS = "B" + dt.ToString("yyyyMMdd") + string.Format("{0:D4}", newNum);

                return RS;
            }
            catch (Exception ex)
            {
                CToolunit.showMessHintError(ex.Message);
                return "";
            }

        }
        /// <summary>
        /// BillState values. The queries below write the literal 0 for an open bill, so changing
        /// these fields does not change those queries.
        /// </summary>
        public static byte C_Bill_NoCheck = 0;
        public static byte C_Bill_CheckOuted = 1;

        /// <summary>
        /// Detail mType values. getDescriptBymType and the report SQL use the literals 0, 1, 3 and
        /// 4 directly, not these fields.
        /// </summary>
        public static byte C_mType_Charge = 0;
        public static byte C_mType_CheckOut = 1;
        public static byte C_mType_PreStore_New = 3;
        public static byte C_mType_PreStroe_Reissue = 4;


        /// <summary>
        /// sFilter is appended after "where 1=1", so it must be empty or start with " and ". Rows
        /// come newest AutoID first, so callers that take Rows[0] get the latest matching bill.
        /// </summary>
        public DataTable getList(string sFilter)
        {
            string sql = " Select * from tBill where 1=1 {0}  Order By AutoID DESC";
            sql = string.Format(sql, sFilter);

            return m_SQLite.ExecuteQueryTable(sql);
        }
        /// <summary>
        /// Same filter rule as getList, but the result has no ordering.
        /// </summary>
        public DataTable getDetailList(string sFilter)
        {
            string sql = " Select * from tBillDetail where 1=1 {0} ";
            sql = string.Format(sql, sFilter);

            return m_SQLite.ExecuteQueryTable(sql);
        }

        //通过账单号得到 充值金额汇总
        public double getSumRechageByBillCode(string BillCode)
        {
            // Every mType except 1 counts as money paid in: charges, new pre-stores and reissue
            // pre-stores. Check-out rows are left out.
            string sql = "Select Sum(Money) as sumM from tBillDetail\r\n                            where mType<> 1 and BillCode = '{0}'";

            sql = string.Format(sql, SqlStr(BillCode));
            DataTable tb = m_SQLite.ExecuteQueryTable(sql);
            // Sum is NULL when the bill has no detail rows but check-out ones: no top-up yet.
            return tb.Rows[0].IsNull("sumM") ? 0 : Convert.ToDouble(tb.Rows[0]["sumM"]);
        }

        //存在未结账的账单
        public bool ExsitNoCheck()
        {
            // Any bill still in state 0 makes this true.
            string sFilter = " and BillState = 0 ";
            DataTable tb = getList(sFilter);

            return tb.Rows.Count > 0;
        }

        public DataTable getQryHisDetail(DateTime dt1, DateTime dt2)
        {
            // Each detail row gets the HouseNO and UserName of its bill through a left join. The
            // range runs from midnight of dt1 up to midnight of dt2, so later rows on dt2's own
            // day fall outside it (for example, a row at 08:00 that day).
            string sql = " select t1.*, t2.HouseNO as HouseNO, t2.UserName as UserName  from \r\n                                (Select * from tBillDetail where 1=1 and UpdateTime >= '{0}' and UpdateTime <= '{1}') as t1 \r\n                                left join \r\n                                tBill as t2 on t1.BillCode = t2.BillCode\r\n                                Order by UpdateTime Desc                                 \r\n                                ";
            sql = string.Format(sql, dt1.ToString("yyyy-MM-dd 00:00:00"), dt2.ToString("yyyy-MM-dd 00:00:00"));

            DataTable tb = m_SQLite.ExecuteQueryTable(sql);
            return tb;
        }

        public DataTable getQryHisByDay(int Year, int Month, int Days)
        {
            // tDayConst supplies the list of day numbers, and its first Days rows are left-joined
            // to per-day sums for the month. Days with no detail rows still appear, with zeros,
            // and Year and Month are taken from the parameters. For each row, Money counts as
            // outMoney when mType is 1 and as inMoney otherwise. Example: one charge of 50 and one
            // check-out of 20 on the same day give inMoneyS 50, outMoneyS 20, MoneyS 70 and
            // ReChageCntS 1.
            string sql = "\r\n                           Select ifnull(tt2.Year, {0}) as Year,ifnull(tt2.Month, {1}) as Month,\r\n                            ifnull(tt2.Day, tt1.Day) as Day, ifnull(tt2.outMoneyS, 0) as outMoneyS, \r\n                            ifnull(tt2.inMoneyS, 0) as inMoneyS, ifnull(tt2.NewCnts, 0) as NewCntS, \r\n                            ifnull(tt2.ReChageCntS, 0) as ReChageCntS, \r\n                            ifnull(tt2.ReCntS,0) as ReCntS, ifnull(tt2.Moneys, 0) as MoneyS   from\r\n                            (Select * from tDayConst order by Day limit {2}) as tt1\r\n                            left join     \r\n                            (\r\n                           select Year,Month,Day, \r\n                            sum(Money) as MoneyS, sum(outMoney) as outMoneyS, \r\n                            sum(inMoney) as inMoneyS, sum(NewCnt) as NewCntS, \r\n                            sum(ReissueTime) as ReCntS, sum(ReChageCnt) as ReChageCntS from\r\n                            (\r\n                            select t1.mType as mType,\r\n                            ( CASE t1.mType WHEN 1 THEN t1.Money   \r\n                                            else 0\r\n                                            end ) as outMoney, \r\n                            ( CASE t1.mType WHEN 1 THEN 0   \r\n                                            else t1.Money\r\n                                            end ) as inMoney, \r\n\r\n                                (CASE t1.mType WHEN 4 THEN 1   \r\n                                            else 0\r\n                                            end ) as ReissueTime,   \r\n\r\n                            (CASE t1.mType WHEN 3 THEN 1   \r\n                                            else 0\r\n                                            end ) as NewCnt,\r\n                            (CASE t1.mType WHEN 0 THEN 1   \r\n                                          else 0\r\n                                          end ) as ReChageCnt,\r\n                                t1.Money as Money, Year, Month, Day from\r\n                            (Select * from tBillDetail  where  Year = '{0}' and Month = '{1}' ) as t1\r\n\r\n                            )\r\n                            group by Year, Month, Day ) as tt2\r\n                            on tt1.Day = tt2.Day ";

            // Year and Month each fill two places, the ifnull defaults and the detail filter. Days
            // sets the row limit.
            sql = string.Format(sql, Year, Month, Days);

            DataTable tb = m_SQLite.ExecuteQueryTable(sql);
            return tb;
        }

        public DataTable getQryHisByHouse( DateTime dt1, DateTime dt2)
        {
            // Same in/out and count derivation as getQryHisByDay, but grouped by the house of each
            // detail's bill, over the same midnight-to-midnight range as getQryHisDetail. Details
            // whose bill is not found join with a NULL HouseNO and are totalled together.
            string sql = "\r\n                           select HouseNO,sum(Money) as MoneyS, sum(outMoney) as outMoneyS, \r\n                           sum(inMoney) as inMoneyS, sum(NewCnt) as NewCntS, \r\n                           sum(ReissueTime) as ReCntS from\r\n                            (\r\n                            select t2.*, t1.mType as mType,\r\n                            ( CASE t1.mType WHEN 1 THEN t1.Money   \r\n                                            else 0\r\n                                            end ) as outMoney, \r\n                            ( CASE t1.mType WHEN 1 THEN 0   \r\n                                          else t1.Money\r\n                                          end ) as inMoney, \r\n \r\n                             (CASE t1.mType WHEN 4 THEN 1   \r\n                                          else 0\r\n                                          end ) as ReissueTime,   \r\n             \r\n                            (CASE t1.mType WHEN 3 THEN 1   \r\n                                          else 0\r\n                                          end ) as NewCnt,\r\n                             t1.Money as Money from\r\n                            (Select * from tBillDetail where  UpdateTime >= '{0}' and UpdateTime <= '{1}' ) as t1\r\n                            left join tBill as t2 \r\n                            on t1.Billcode = t2.BillCode\r\n                            )\r\n                            group by HouseNO";

            sql = string.Format(sql, dt1.ToString("yyyy-MM-dd 00:00:00"), dt2.ToString("yyyy-MM-dd 00:00:00"));

            DataTable tb = m_SQLite.ExecuteQueryTable(sql);
            return tb;
        }

        public DataTable getQryOnLiveByHouse( )
        {
            // Starts from open bills and left-joins their details, so an open bill with no detail
            // rows still appears. Its counts are 0, because CASE on a NULL mType falls to else,
            // and its MoneyS is NULL. MoneyS adds every movement, check-outs included. The contact
            // columns come from the bill side, so they are the same within each group.
            string sql = "\r\n                            select HouseNO,UserName,Tel, IDCard, ContactAddress, Email,\r\n                             BillCode,sum(Money) as MoneyS,\r\n                             sum(ReChargeCnt) as ReChargeCnts,\r\n                           sum(ReCnt) as ReCntS from\r\n                            (\r\n                            select t2.*, t1.mType as mType,\r\n                            ( CASE t1.mType WHEN 1 THEN t1.Money   \r\n                                            else 0\r\n                                            end ) as outMoney, \r\n                            ( CASE t1.mType WHEN 1 THEN 0   \r\n                                          else t1.Money\r\n                                          end ) as inMoney, \r\n \r\n                             (CASE t1.mType WHEN 4 THEN 1   \r\n                                          else 0\r\n                                          end ) as ReCnt,  \r\n                                          \r\n                            (CASE t1.mType WHEN 0 THEN 1   \r\n                            else 0\r\n                            end ) as ReChargeCnt, \r\n             \r\n                            (CASE t1.mType WHEN 3 THEN 1   \r\n                                          else 0\r\n                                          end ) as NewCnt,                            \r\n                             t1.Money as Money from\r\n                            (Select * from tBill where  Billstate = 0) as t2\r\n                            left join tBillDetail as t1 \r\n                            on t1.Billcode = t2.BillCode\r\n                            )\r\n                            group by HouseNO, UserName, Billcode";

   

            DataTable tb = m_SQLite.ExecuteQueryTable(sql);
            return tb;
        }


        /// <summary>
        /// Only an open bill matches, and the card number is trimmed first. On success, bill is
        /// replaced by a new TBill holding the latest matching row. On failure, bill is left
        /// untouched.
        /// </summary>
        public bool getBillByCardSN(string CardSN , ref TBill bill)
        {
            string sql = " and BillState = 0 and CardSN = '{0}'";
            sql = string.Format(sql, SqlStr(CardSN.Trim()));

            DataTable tb = getList(sql);
            if (tb.Rows.Count < 1) return false;

            DataRow dr = tb.Rows[0];

            bill = new TBill();
            getBillByRow(dr, ref bill);

            return true;
        }

         //将DataRow转为TBill
        public bool getBillByRow(DataRow dr, ref TBill bill)
        {
            // The remaining fields are copied without null checks, so a DBNull in a numeric or
            // date column makes Convert throw. Tel, IDCard, ContactAddress and Email are not
            // copied into the TBill.
            if (dr == null) return false;

            bill.AutoID = Convert.ToUInt32(dr["AutoID"]);
            bill.BillCode = Convert.ToString(dr["BillCode"]);
            bill.CardSN = Convert.ToString(dr["CardSN"]);
            bill.HouseNO = Convert.ToString(dr["HouseNO"]);
            bill.UpdateTime = Convert.ToDateTime(dr["UpdateTime"]);
            bill.UserName = Convert.ToString(dr["UserName"]);
            bill.BillState = Convert.ToByte(dr["BillState"]);
            return true;
        }

        //通过账单编号获取账单
        public bool getBillByBillCode(string BillCode, ref TBill bill)
        {
            // Unlike the card and house lookups, this matches bills in any state.
            string sql = " and BillCode = '{0}'";
            sql = string.Format(sql, SqlStr(BillCode.Trim()));

            DataTable tb = getList(sql);
            if (tb.Rows.Count < 1) return false;

            DataRow dr = tb.Rows[0];

            bill = new TBill();
            getBillByRow(dr, ref bill);

            return true;
        }

        //通过门牌号获取账单
        public bool getBillByHoseNO(string HouseNO, ref TBill bill)
        {
            // Returns the latest open bill for the house.
            string sql = " and HouseNO = '{0}' and BillState = 0 ";
            sql = string.Format(sql, SqlStr(HouseNO.Trim()));

            DataTable tb = getList(sql);
            if (tb.Rows.Count < 1) return false;

            DataRow dr = tb.Rows[0];

            bill = new TBill();
            getBillByRow(dr, ref bill);

            return true;
        }

        //通过账单编号获取账单明细
        public DataTable getDetailByBillCode(string BillCode)
        {
            // The code is not trimmed here, unlike in getBillByBillCode.
            string sql = " and BillCode = '{0}' ";
            sql = string.Format(sql, SqlStr(BillCode));

            DataTable tb = getDetailList(sql);
            return tb;
        }

       //CardSN激活情况
        public bool ExsiActiveCardSN(string CardSN)
        {
            // The found bill is thrown away; only whether the card belongs to an open bill
            // matters.
            TBill bill = new TBill();
            return  getBillByCardSN(CardSN, ref bill);
        }         
        public bool Add(TBill bill)
        {
            // AutoID is not in the column list. BillState is written as a bare number, and
            // UpdateTime in the millisecond text layout that the range queries compare against.
            // Success means exactly one row was affected.
            string sql = " Insert into tbill(BillCode, BillState, HouseNO, UserName, UpdateTime, CardSN, Tel,IDCard, ContactAddress, Email) \r\n                            Values( '{0}', {1}, '{2}', '{3}', '{4}', '{5}','{6}', '{7}','{8}','{9}') ";
            sql = string.Format(sql, SqlStr(bill.BillCode), bill.BillState, SqlStr(bill.HouseNO), SqlStr(bill.UserName), bill.UpdateTime.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                        SqlStr(bill.CardSN), SqlStr(bill.Tel), SqlStr(bill.IDCard), SqlStr(bill.ContactAddress), SqlStr(bill.Email));
            int effs = m_SQLite.ExecuteNonQuery(sql);

            return effs == 1;
        }
        public bool UpdState(string BillCode, byte BillSate)
        {
            // True only when exactly one bill carries this code. The code is not trimmed.
            string sql = " Update tbill set BillState = {0} \r\n                            where BillCode = '{1}' ";
            sql = string.Format(sql, BillSate, SqlStr(BillCode));
            int effs = m_SQLite.ExecuteNonQuery(sql);

            return effs == 1;
        }

        //更新账户的卡片号
        public bool UpdNewCardNO(string BillCode, string NewCardNO)
        {
            // Replaces the card linked to the bill. Later card lookups then find the bill only by
            // the new number.
            string sql = " Update tbill set CardSN = '{0}' \r\n                            where BillCode = '{1}' ";
            sql = string.Format(sql, SqlStr(NewCardNO), SqlStr(BillCode));
            int effs = m_SQLite.ExecuteNonQuery(sql);

            return effs == 1;
        }
        
       
        public bool AddDetail(TBillDetail BillDetail)
        {
            // Year, Month and Day are split out of UpdateTime into their own columns, because
            // getQryHisByDay filters and groups on them, not on the timestamp.
            string sql = " Insert into tBillDetail(BillCode,mType, Money, UpdateTime, CardSN, Year, Month, Day) \r\n                            Values('{0}', {1}, {2}, '{3}', '{4}',{5}, {6}, {7}) ";
            sql = string.Format(sql, SqlStr(BillDetail.BillCode), BillDetail.mType, BillDetail.Money, BillDetail.UpdateTime.ToString("yyyy-MM-dd HH:mm:ss.fff"), SqlStr(BillDetail.CardSN), BillDetail.UpdateTime.Year, BillDetail.UpdateTime.Month, BillDetail.UpdateTime.Day);
            int effs = m_SQLite.ExecuteNonQuery(sql);

            return effs == 1;
        }

        //检查用户门牌是否存在
        public bool ExistUserCard(byte[] CardSN, ref string HouseNO)
        {
            // The card bytes become a hex string with no separator, which is the form CardSN is
            // looked up by. HouseNO is always assigned: the bill's house on a match, "" otherwise.
            string strCKSn = CToolunit.BytesToHexStr(CardSN, "");
            TBill bill = new TBill();
            if (getBillByCardSN(strCKSn, ref bill))
            {
                HouseNO = bill.HouseNO;
                return true;
            }
            else
            {
                HouseNO = "";
                return false;
            }
        }

        public String getDescriptBymType(Byte mType)
        {
            // Any mType outside 0, 1, 3 and 4 gives an empty description.
            switch (mType)
            {
                case 0:
                    return CConfig.getStrText(Constant.EStrText.SBill_Charge);
                case 1:
                    return CConfig.getStrText(Constant.EStrText.SBill_Checkout);
                case 3:
                    return CConfig.getStrText(Constant.EStrText.SBill_Prestore_New);
                case 4:
                    return CConfig.getStrText(Constant.EStrText.SBill_Prestore_Reissue);
                default:
                    return "";

            }
        }
    }
}
