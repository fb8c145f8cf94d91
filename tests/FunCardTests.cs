/*
 * Writes a function card from saved parameters and reads it back, and checks how tariff periods
 * become card blocks and a description. Parameters are changed on the CFunCardDB singleton, saved
 * with SaveAllParam and reloaded with Refesh before anything is written. Writing starts with
 * InitFunCardPWD, then one block per parameter, then the SetIdent block. readFunCardInfo returns
 * one entry per function, and each description must match the one the parameter object gives.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Xunit;
using ZENTEDOR.DB;

namespace ZENTEDOR.Tests
{
    public class FunCardTests
    {
        private readonly CCardOP m_CardOP = CCardOP.getClass();
        private readonly CFunCardDB m_FunCardDB;

        public FunCardTests()
        {
            TestEnv.Init();
            // Fetched after TestEnv.Init, whose first call runs TestEnv's static constructor,
            // which sets the database and reader paths.
            m_FunCardDB = CFunCardDB.getClass();
        }

        private static string Plain(string s)
        {
            // Drops spaces and underscores, so that a description read from the card and one built
            // from the parameter compare only by their other characters.
            return s.Replace(" ", "").Replace("_", "");
        }

        [Fact]
        public void FunctionCardIsReadBackWithItsParameters()
        {
            m_FunCardDB.getParam_Alarm().m1 = 5;
            m_FunCardDB.getParam_Alarm().m2 = 9.5;
            m_FunCardDB.getParam_TarPrice().T1 = 1.25;
            m_FunCardDB.getParam_TarPrice().T2 = 0.75;
            m_FunCardDB.getParam_SOS().Value = 12;
            m_FunCardDB.getParam_MeterPWD().Pwd = 4321;
            m_FunCardDB.SaveAllParam();
            Assert.True(m_FunCardDB.Refesh());

            TestEnv.PutNewCard();
            byte errCode = 0;
            // The password step comes before any block is written, and every write below must also
            // report success.
            Assert.True(m_CardOP.InitFunCardPWD(ref errCode));
            Assert.True(m_CardOP.WrData_Alarm(m_FunCardDB.getParam_Alarm().CardBuf, ref errCode));
            Assert.True(m_CardOP.WrData_TarPrice(m_FunCardDB.getParam_TarPrice().CardBuf, ref errCode));
            Assert.True(m_CardOP.WrData_SOS(m_FunCardDB.getParam_SOS().CardBuf, ref errCode));
            Assert.True(m_CardOP.WrData_MeterPwd(m_FunCardDB.getParam_MeterPWD().CardBuf, ref errCode));
            m_FunCardDB.getParam_SetIdent().SetIdent(0x01 | 0x02 | 0x04 | 0x20 | 0x40);
            Assert.True(m_CardOP.WrData_SetIdent(m_FunCardDB.getParam_SetIdent().CardBuf, ref errCode));

            // The entries come back in the order Alarm, TarPrice, SOS, MeterPWD, and the test
            // relies on that order when it indexes Infos.
            List<TCardInfo> Infos = m_CardOP.readFunCardInfo(ref errCode);
            Assert.NotNull(Infos);
            Assert.Equal(new[] { ECardFunCode.Alarm, ECardFunCode.TarPrice, ECardFunCode.SOS, ECardFunCode.MeterPWD },
                Infos.Select(i => i.FunCode).ToArray());
            Assert.Equal(Plain(m_FunCardDB.getParam_Alarm().Descript), Plain(Infos[0].Descript));
            Assert.Equal(Plain(m_FunCardDB.getParam_TarPrice().Descript), Plain(Infos[1].Descript));
            Assert.Equal(Plain(m_FunCardDB.getParam_SOS().Descript), Plain(Infos[2].Descript));
            // The meter password is described exactly, as text 3104 followed by " = 4321;", with
            // no stripping.
            Assert.Equal(CConfig.getStrText(3104) + " = 4321;", Infos[3].Descript);
        }

        [Fact]
        public void TariffPeriodsGiveTheirCardBlocksAndDescription()
        {
            CTariffsDB TariffsDB = CTariffsDB.getClass();
            DataTable tb = TariffsDB.getList().Clone();
            // The periods are added with rate 1 first, yet the description below lists rate 0
            // first. Each period is shown as T plus RateNO+1, so RateNO 0 is T1(08:00-18:30).
            TariffsDB.Add2TB(new CTariffs { RateNO = 1, StartTime_Hour = 18, StartTime_Min = 30, EndTime_Hour = 8, EndTime_Min = 0 }, tb);
            TariffsDB.Add2TB(new CTariffs { RateNO = 0, StartTime_Hour = 8, StartTime_Min = 0, EndTime_Hour = 18, EndTime_Min = 30 }, tb);
            Assert.True(TariffsDB.SaveData(tb));

            // Clone copies the table's columns but not its rows, so after SaveData exactly these
            // two periods are stored.
            Assert.Equal(2, TariffsDB.getCount());
            Assert.Equal("T1(08:00-18:30); T2(18:30-08:00); ", TariffsDB.getDescript());
            byte[] Buf = TariffsDB.getCardBuf();
            // The buffer holds two blocks, the second starting at offset 16. Each block passes
            // ChkData over its first 14 bytes.
            Assert.Equal(new byte[] { 0xC6, 0x01, 0x00, 0x08, 0x02, 0x30, 0x18 }, Buf.Take(7));
            Assert.Equal(0xC7, Buf[16]);
            Assert.True(m_CardOP.ChkData(Buf, 14));
            Assert.True(m_CardOP.ChkData(Buf.Skip(16).ToArray(), 14));
        }
    }
}
