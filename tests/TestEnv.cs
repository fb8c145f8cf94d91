/*
 * Gives the test run its own folder under the temp directory, with the database file and the
 * reader folder in it. It hands out new card serials and house numbers, and it issues or reads
 * user cards through CCardOP. The static constructor runs on first use, so calling Init at the
 * start of each test is enough to set the paths up.
 */
using System;
using System.IO;

namespace ZENTEDOR.Tests
{
    /// <summary>
    /// The tests' own database and reader folder, set before the program's singletons start.
    /// </summary>
    static class TestEnv
    {
        public static readonly string Dir = Path.Combine(Path.GetTempPath(), "zentedor-tests-" + Guid.NewGuid().ToString("N"));
        public static readonly string ReaderDir = Path.Combine(Dir, "reader");
        /// <summary>
        /// Serials count up from this value, so the first card is "10000001" in X8 hex.
        /// </summary>
        private static int s_Serial = 0x10000000;
        private static int s_House = 0;

        static TestEnv()
        {
            // Both environment variables are set before CConfig.getClass runs.
            Directory.CreateDirectory(ReaderDir);
            Environment.SetEnvironmentVariable("ZENTEDOR_DB", Path.Combine(Dir, "test.db"));
            Environment.SetEnvironmentVariable("ZENTEDOR_READER", ReaderDir);
            CConfig.getClass();
        }

        /// <summary>
        /// Empty on purpose: calling it only makes sure the static constructor has run.
        /// </summary>
        public static void Init()
        {
        }

        /// <summary>
        /// Puts a new blank card on the reader and gives its serial.
        /// </summary>
        public static string PutNewCard()
        {
            string sSN = (++s_Serial).ToString("X8");
            PutCard(sSN);
            return sSN;
        }

        public static void PutCard(string sSN)
        {
            // The reader holds whatever serial is written in on_reader.txt, and writing a new one
            // replaces the card.
            File.WriteAllText(Path.Combine(ReaderDir, "on_reader.txt"), sSN);
        }

        /// <summary>
        /// Opens an account with a new card on the reader, as the new card window does.
        /// </summary>
        public static DB.TBill IssueCard(double fMoney)
        {
            DB.CBillDB BillDB = DB.CBillDB.getClass();
            DB.TBill Bill = new DB.TBill();
            Bill.BillCode = BillDB.getNewBillCode();
            Bill.HouseNO = NewHouseNO();
            Bill.UserName = "Ann";
            Bill.CardSN = PutNewCard();
            Bill.UpdateTime = DateTime.Now;
            string sError = "";
            // The card is written first; if that fails, the method throws with the reader's error
            // text before any bill row is added.
            if (!CCardOP.getClass().NewCard(CCardOP.getClass().getBCode(Bill.BillCode), 7, fMoney, ref sError)) throw new Exception(sError);
            // The bill and its PreStore_New detail of fMoney are stored just as the tests expect
            // for a new card.
            BillDB.Add(Bill);
            DB.TBillDetail Detail = new DB.TBillDetail();
            Detail.BillCode = Bill.BillCode;
            Detail.CardSN = Bill.CardSN;
            Detail.mType = DB.CBillDB.C_mType_PreStore_New;
            Detail.Money = fMoney;
            Detail.UpdateTime = DateTime.Now;
            BillDB.AddDetail(Detail);
            return Bill;
        }

        public static TUserCardInfo ReadCard()
        {
            TUserCardInfo Card = new TUserCardInfo();
            string sError = "";
            // Throws with the reader's error text, so a test using it fails at the read.
            if (!CCardOP.getClass().ReadUserCard(ref Card, ref sError)) throw new Exception(sError);
            return Card;
        }

        public static string NewHouseNO()
        {
            // Gives "T" with a three-digit counter and six hex digits from a Guid, for example
            // T001- followed by six characters.
            return "T" + (++s_House).ToString("D3") + "-" + Guid.NewGuid().ToString("N").Substring(0, 6);
        }
    }
}
