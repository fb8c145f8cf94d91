/*
 * Exercises card operations on the file-based reader: issuing, reading back, recharging and
 * clearing a user card, reporting an empty reader, and checking a block's CRC. Before each test,
 * TestEnv.PutNewCard places a new blank card on the reader. TestEnv.ReadCard then checks what was
 * written, and it throws if the read fails.
 */
using Xunit;

namespace ZENTEDOR.Tests
{
    public class CardTests
    {
        private readonly CCardOP m_CardOP = CCardOP.getClass();

        public CardTests()
        {
            TestEnv.Init();
        }

        [Fact]
        public void NewCardIsReadBackAndCannotBeIssuedTwice()
        {
            string sSN = TestEnv.PutNewCard();
            string sError = "";
            Assert.True(m_CardOP.NewCard(2612130007, 4242, 50.25, ref sError), sError);

            TUserCardInfo Card = TestEnv.ReadCard();
            Assert.Equal(sSN, Card.CardSN);
            Assert.Equal(2612130007u, Card.BCode);
            Assert.Equal(50.25, Card.CardMoney);

            // A second NewCard on the same card fails with text 3047, and the card keeps the first
            // card number.
            Assert.False(m_CardOP.NewCard(2612130008, 4242, 10, ref sError));
            Assert.Equal(CConfig.getStrText(3047), sError);
            Assert.Equal(2612130007u, TestEnv.ReadCard().BCode);
        }

        [Fact]
        public void RechargeWritesTheNewBalance()
        {
            TestEnv.PutNewCard();
            string sError = "";
            byte errCode = 0;
            Assert.True(m_CardOP.NewCard(2612130009, 1, 20, ref sError), sError);

            // WriteMoney gets 20, the amount the card was issued with, and 55.5; the card then
            // reads back 55.5.
            Assert.True(m_CardOP.WriteMoney(20, 55.5, ref errCode));
            Assert.Equal(55.5, TestEnv.ReadCard().CardMoney);
        }

        [Fact]
        public void ClearedUserCardIsBlankAgain()
        {
            TestEnv.PutNewCard();
            string sError = "";
            byte errCode = 0;
            Assert.True(m_CardOP.NewCard(2612130010, 1, 20, ref sError), sError);
            Assert.False(m_CardOP.IsNullCard(ref errCode));

            // After clearing, the card can no longer be read as a user card: the read reports the
            // authentication error, and IsNullCard turns true.
            Assert.True(m_CardOP.ClearUserCard(ref sError), sError);
            TUserCardInfo Card = new TUserCardInfo();
            Assert.False(m_CardOP.ReadUserCard(ref Card, ref sError));
            Assert.Equal(CMFReader.getErrDescript(CMFReader.C_Err_Auth), sError);
            Assert.True(m_CardOP.IsNullCard(ref errCode));
        }

        [Fact]
        public void NoCardOnTheReaderIsReported()
        {
            // The reader holds a card only while on_reader.txt exists, so deleting that file
            // leaves it empty.
            System.IO.File.Delete(System.IO.Path.Combine(TestEnv.ReaderDir, "on_reader.txt"));
            TUserCardInfo Card = new TUserCardInfo();
            string sError = "";
            Assert.False(m_CardOP.ReadUserCard(ref Card, ref sError));
            Assert.Equal(CMFReader.getErrDescript(CMFReader.C_Err_NoCard), sError);
        }

        [Fact]
        public void ChangedBlockFailsItsCheck()
        {
            // The buffer returned by getCrc16_Buf passes ChkData over 14 bytes. Flipping a single
            // bit of byte 5 is then enough to make the check fail.
            byte[] Buff = new DB.CParam_SetIdent().CardBuf;
            Buff[0] = 0xCE;
            Buff[1] = 0x23;
            Buff = Crc16.getCrc16_Buf(Buff, 14);
            Assert.True(m_CardOP.ChkData(Buff, 14));

            Buff[5] ^= 0x01;
            Assert.False(m_CardOP.ChkData(Buff, 14));
        }
    }
}
