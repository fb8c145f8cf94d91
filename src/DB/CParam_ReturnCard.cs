/*
 * Encodes and decodes return-card data through one shared instance. getCardBuf builds a 16-byte
 * image holding the Return function code and four fixed marker bytes, then runs the Crc16 step.
 * Parse fills BCode, MeterSN and CardMoney from a 16-byte buffer.
 */
using System;
using PlayCard;

namespace ZENTEDOR.DB
{
    /// <summary>
    /// 退卡参数
    /// </summary>
    public class CParam_ReturnCard
    {
        private byte[] CardBuf;

        /// <summary>
        /// 表计序号
        /// </summary>
        public uint BCode;
        /// <summary>
        /// 用户编号
        /// </summary>
        public uint MeterSN;

        /// <summary>
        /// 卡金额
        /// </summary>
        public double CardMoney;

        #region --构造方法-

        public static CParam_ReturnCard getClass()
        {
            if (m_Obj == null)
            {
                m_Obj = new CParam_ReturnCard();
            }
            return m_Obj;
        }

        public bool Parse(byte[] Buff)
        {
            // A buffer that is null, not exactly 16 bytes long, or whose first byte is not 0xD1
            // returns false and leaves the three fields unchanged.
            if (Buff == null || Buff.Length != 16) return false;

            if (Buff[0] != 0xD1) return false;

            //表计序号
            BCode = Buff[4];
            // Bytes 1-4 form BCode most significant first; bytes 5-8 form MeterSN the same way.
            BCode |= Convert.ToUInt32(Buff[3]) << 8;
            BCode |= Convert.ToUInt32(Buff[2]) << 16;
            BCode |= Convert.ToUInt32(Buff[1]) << 24;

            //用户编号
            MeterSN = Buff[8];
            MeterSN |= Convert.ToUInt32(Buff[7]) << 8;
            MeterSN |= Convert.ToUInt32(Buff[6]) << 16;
            MeterSN |= Convert.ToUInt32(Buff[5]) << 24;



            //卡金额
            int Money;
            Money = Buff[12];
            Money |= Convert.ToInt32(Buff[11]) << 8;
            Money |= Convert.ToInt32(Buff[10]) << 16;
            Money |= Convert.ToInt32(Buff[9]) << 24;
            // Bytes 9-12 form a signed amount in hundredths: 00 00 27 10 is 10000, which gives a
            // CardMoney of 100.00.
            CardMoney = Money / 100.0;
            return true;
        }
        /// <summary>
        /// 退卡代码
        /// </summary>
        /// <returns></returns>
        public byte[] getCardBuf()
        {

            CardBuf = new byte[16];
            CardBuf[0] = Convert.ToByte(ECardFunCode.Return);
            CardBuf[1]=0x52;
            CardBuf[2]=0x45;
            CardBuf[3]=0x41;
            CardBuf[4] = 0x44;

            CardBuf = Crc16.getCrc16_Buf(CardBuf, 14);
            return CardBuf;
        }
        #endregion

        private static CParam_ReturnCard m_Obj = null;

    }
}
