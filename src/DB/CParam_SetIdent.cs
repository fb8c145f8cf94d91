/*
 * Keeps the ident byte and its card image together: the constructor and SetIdent both rebuild
 * CardBuf, so the image follows Ident whenever Ident is changed through SetIdent.
 */
using System;

namespace ZENTEDOR.DB
{
    /// <summary>
    /// 红、蓝卡标识参数
    /// </summary>
    public class CParam_SetIdent
    {
        /// <summary>
        /// 标识
        /// </summary>
        public byte Ident;

        /// <summary>
        /// 描述
        /// </summary>
        public string Descript;

        /// <summary>
        /// 卡数据
        /// </summary>
        public byte[] CardBuf;


        public CParam_SetIdent()
        {
            CardBuf = new byte[16];
            Ident = 0;
            BuildCardBuf();
        }

        private void BuildCardBuf()
        {
            CardBuf[0] = Convert.ToByte(ECardFunCode.Ident);
            CardBuf[1] = Ident;
            // Writes into the current CardBuf array, then replaces it with the array returned by
            // the Crc16 step over 14 bytes.
            CardBuf = Crc16.getCrc16_Buf(CardBuf, 14); 
        }

        public void SetIdent(byte iIdent)
        {
            Ident = iIdent;
            BuildCardBuf();
        }
    }
}
