/*
 * Builds the meter-mode card image from a mode and a use count. getDesCript looks up display text
 * for the mode through CSysParamDB, and getCardBuf encodes both values into a fresh 16-byte buffer
 * before the Crc16 step.
 */
using System;

namespace ZENTEDOR.DB
{
    /// <summary>
    /// 表计模式参数
    /// </summary>
    public class CParam_MeterMode
    {
        /// <summary>
        /// 使用次数
        /// </summary>
        public byte UseTimes;

        /// <summary>
        /// 表计模式：1=节电；2=正常
        /// </summary>
        public byte MeterMode;


        private byte[] CardBuf;

        public CParam_MeterMode()
        {
            MeterMode = 1;
            UseTimes = 1;
        }


        public string getDesCript()
        {
            return CSysParamDB.getClass().getStrByMeterMode(MeterMode);
        }

        public void SetMode(byte Mode)
        {
            MeterMode = Mode;
            
        }

        public void SetUseTimes(byte nUseTimes)
        {
            UseTimes = nUseTimes;
        }

        public byte[] getCardBuf()
        { 
            CardBuf=new byte[16] ;
            Array.Clear(CardBuf,0,16);

            //表计模式 0xCA
            CardBuf[0] = Convert.ToByte(ECardFunCode.MeterMode); 

            //模式标志
            if (MeterMode == 1)
            {
                // Mode 1 gives marker 0x55; any other mode value, not only 2, gives 0xAA.
                CardBuf[1] = 0x55;
            }
            else
            {
                CardBuf[1] = 0xAA;
            }

            //第13,14字节， 使用次数
            CardBuf[12] = Convert.ToByte((UseTimes >> 8) & (0xFF));
            // UseTimes is a byte, so byte 12 always ends up 0 and the whole count sits in byte 13.
            CardBuf[13] = Convert.ToByte(UseTimes & 0xFF);


            CardBuf=Crc16.getCrc16_Buf(CardBuf,14);

            return CardBuf;
        }

    }
}
