/*
 * Builds the 16-byte clear-meter card image from a shared instance that holds a use count:
 * getCardBuf writes the function code, three fixed marker bytes, zero padding and the count, then
 * runs the Crc16 step over 14 bytes.
 */
using System;

namespace ZENTEDOR.DB
{
    /// <summary>
    /// 清表参数
    /// </summary>
    public class CParam_ClearData
    {
        /// <summary>
        /// 使用次数,最大255
        /// </summary>
        public ushort UseTime;

        /// <summary>
        /// 描述
        /// </summary>
        public string Descript;

        private byte[] CardBuf;

        #region --构造方法-

        /// <summary>
        /// Creates one shared instance on the first call and returns it afterwards, so a SetUseTime
        /// call through it is seen by every caller of getClass.
        /// </summary>
        public static  CParam_ClearData getClass()
        {
            if (m_Obj == null)
            {
                m_Obj = new CParam_ClearData();
            }
            return m_Obj;
        }

        public CParam_ClearData()
        {
            UseTime = 1;
        }

        public void SetUseTime(ushort nUseTime)
        {
            UseTime = nUseTime;
        }

        /// <summary>
        /// 清表代码
        /// </summary>
        /// <returns></returns>
        public byte[] getCardBuf()
        {
            //C8 52 53 54 00 00 00 00 00 00 00 00 00 AA 13 00 
             CardBuf = new byte[16];
            CardBuf[0] = Convert.ToByte(ECardFunCode.ClearData);
            CardBuf[1] = 0x52;
            CardBuf[2] = 0x53;
            CardBuf[3] = 0x54;
            
            Array.Clear(CardBuf, 4, 8);
            // The count is stored high byte first: UseTime 300 (0x012C) gives byte 12 = 0x01 and
            // byte 13 = 0x2C.
            CardBuf[12] = Convert.ToByte((UseTime >> 8) & 0xFF);
            CardBuf[13] = Convert.ToByte(UseTime & 0xFF);

            CardBuf = Crc16.getCrc16_Buf(CardBuf, 14);
            return CardBuf;
        }
        #endregion

        private static CParam_ClearData m_Obj = null;

    }
}
