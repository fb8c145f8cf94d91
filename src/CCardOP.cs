/*
 * Reads, writes and clears the sectors of a contactless card through CMFReader, using the sector
 * numbers and the shared MF_KeyA key held in CConfig. A user card keeps its balance and its bill
 * and meter numbers in a primary sector and a backup sector. Writers put the same CRC-protected
 * 16-byte block into both sectors, and they undo or clear the primary copy when the backup write
 * fails. Readers fall back to the backup copy when the primary fails ChkData. Function-card data
 * lives in sectors 9 to 14; the WrData_ methods write it, and readFunCardInfo lists it according
 * to a flag byte in the set-ident sector. NewCard chains a blank check, key setup, the numbers,
 * the balance and function-card clearing, and CConfig.ReadSysInfo must have loaded MF_KeyA before
 * any of this runs.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace ZENTEDOR
{
    /// <summary>
    /// Reached through getClass and keeps no card state of its own, so every method talks to the
    /// reader directly and reports failure through errCode or an error text.
    /// </summary>
    class CCardOP
    {
        /// <summary>
        /// Single shared instance, created on the first getClass call and returned by every later
        /// call.
        /// </summary>
        private static CCardOP m_Obj = null;
        public static CCardOP getClass()
        {
            if (m_Obj == null)
            { m_Obj = new CCardOP(); }
            return m_Obj;
        }
        /// <summary>
        /// 读卡序列号
        /// </summary>
        public bool ReadCardSN(ref string CardSN, ref byte errCode)
        {
            // ReadSNR fills four serial bytes, which are turned into a hex string with an empty
            // separator; CardSN is left unchanged when the read fails.
            byte[] SN = new byte[4];
            if (!CMFReader.ReadSNR(SN, ref errCode )) return false;
            CardSN = CToolunit.BytesToHexStr(SN, "");
            return true; 
        }
        /// <summary>
        /// 测试是否为空白卡 并且 无任何密码
        /// </summary>
        public bool IsNullCard(ref byte errCode)
        {
            // The probe key here is six 0xFF bytes, not MF_KeyA, so the reads below succeed only
            // on sectors that still accept that key.
            byte[] pwd = { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
            byte[] pBuff = new byte[16 * 5];
            errCode = 0;
            //读卡用户Sec6
            if (!CMFReader.ReadData(EKeyType.KeyA, CConfig.C_MF_Sec_User, 0, 1, pwd, pBuff, ref errCode))
            {
                //未写初始密码 认为未写初始值
                if (140 == errCode)
                {
                    // Clearing errCode is what lets NewCard tell this case (false with code 0)
                    // apart from a reader fault (false with the reader's code). Any other failure
                    // code falls through to the final return false with its value kept.
                    errCode = 0;
                    return false;
                }
            }
            else if (!CMFReader.ReadData(EKeyType.KeyA, CConfig.C_MF_Sec_UserBak, 0, 1, pwd, pBuff, ref errCode))
            {
                //未写初始密码 认为未写初始值
                if (140 == errCode)
                {
                    errCode = 0;
                    return false;
                }
            }
            else
            {
                // Both sector 6 and sector 15 accepted the probe key, so the card counts as blank.
                errCode = 0;
                return true; 
            }
            return false;
        }
        /// <summary>
        /// 设置普通卡初始密码 级 Sec6 和 Sec15
        /// </summary>
        public bool InitUserCardPWD(ref byte errCode)
        {
            // Sector 6 is set first. If it fails, sector 15 is not touched; if sector 15 fails,
            // sector 6 stays set.
            if(!CMFReader.InitCard(CConfig.C_MF_Sec_User,CConfig.MF_KeyA,ref errCode)) return false;
            if(!CMFReader.InitCard(CConfig.C_MF_Sec_UserBak,CConfig.MF_KeyA,ref errCode)) return false;
            return true;
        }
        /// <summary>
        /// 设置功能卡初始密码 级 Sec9 到 Sec14
        /// </summary>
        public bool InitFunCardPWD(ref byte errCode)
        {
            bool blnRes = false;
            // Sectors 9 through 14 are set in order, and the first failure stops the run. The
            // earlier sectors stay set, and errCode holds the code from the failing call.
            blnRes = CMFReader.InitCard(9, CConfig.MF_KeyA, ref errCode);
            if (!blnRes) return false;
            blnRes = CMFReader.InitCard(10, CConfig.MF_KeyA, ref errCode);
            if (!blnRes) return false;
            blnRes = CMFReader.InitCard(11, CConfig.MF_KeyA, ref errCode);
            if (!blnRes) return false;
            blnRes = CMFReader.InitCard(12, CConfig.MF_KeyA, ref errCode);
            if (!blnRes) return false;
            blnRes = CMFReader.InitCard(13, CConfig.MF_KeyA, ref errCode);
            if (!blnRes) return false;
            blnRes = CMFReader.InitCard(14, CConfig.MF_KeyA, ref errCode);
            if (!blnRes) return false;
            return true;
        }
        /// <summary>
        /// 清除卡内Sec 指定Block的数据
        /// </summary>
        public bool ClearCardData(byte Sec, byte blk, byte blkNum, ref byte errCode)
        {
            // The 48-byte zero buffer covers up to three 16-byte blocks; every caller in this
            // class passes blkNum 1 or 2.
            byte[] Buff = new byte[48];
            for (byte i = 0; i < 48; i++)
            { Buff[i] =0; }
            if (!CMFReader.WriteData(EKeyType.KeyA, Sec, blk, blkNum, CConfig.MF_KeyA, Buff, ref errCode)) return false;
            return true;
        }
        /// <summary>
        /// 清除一次购电量数据
        /// </summary>
        public bool ClearOneDecData(ref byte errCode)
        {
            // Block 0 of sector 9; the alarm data and the KeyA data share that sector in blocks 1
            // and 2.
            return ClearCardData(CConfig.C_MF_SEC_OneDec, 0, 1, ref errCode);
        }
        /// <summary>
        /// 清除报警数据
        /// </summary>
        public bool ClearSosData(ref byte errCode)
        {
            // Block 1 of sector 9, the same sector as the one-time purchase data.
            return ClearCardData(CConfig.C_MF_SEC_Alarm, 1, 1, ref errCode);
        }
        /// <summary>
        /// 清除一次购电价格数据
        /// </summary>
        public bool ClearTarPriceData(ref byte errCode)
        {
            // Block 0 of the tariff sector; blocks 1 and 2 of that sector hold the rate periods
            // cleared by ClearTarTimeData.
            return ClearCardData(CConfig.C_MF_SEC_Tar, 0, 1, ref errCode);
        }
        /// <summary>
        /// 清除费率参数数据
        /// </summary>
        public bool ClearTarTimeData(ref byte errCode)
        {
            // Two blocks, 1 and 2, because the rate periods take 32 bytes; readFunCardInfo reads
            // them back as one pair.
            return ClearCardData(CConfig.C_MF_SEC_Tar, 1, 2, ref errCode);
        }
        /// <summary>
        /// 清除数据清除参数
        /// </summary>
        public bool ClearClearData(ref byte errCode)
        {
            // Block 0 of sector 12, whose blocks 1 and 2 hold the meter password data and the
            // meter mode data.
            return ClearCardData(CConfig.C_MF_SEC_Clear, 0, 1, ref errCode);
        }
        /// <summary>
        /// 写一次购电量 
        /// </summary>
        public bool WrData_OneDec(byte [] Buff,ref byte errCode) 
        {
            // A null buffer clears the block instead of writing it. Every WrData_ method here
            // follows the same pattern except SetIdent and ReturnData.
            if (Buff == null)
            { return ClearOneDecData(ref errCode); }
            return CMFReader.WriteData(EKeyType.KeyA,CConfig.C_MF_SEC_OneDec,0,1,CConfig.MF_KeyA, Buff,ref  errCode); 
        }
         /// <summary>
        /// 写报警数据 
        /// </summary>
        public bool WrData_Alarm(byte[] Buff, ref byte errCode)
        {
            if (Buff == null)
            { return ClearSosData(ref errCode); }
            return CMFReader.WriteData(EKeyType.KeyA, CConfig.C_MF_SEC_Alarm, 1, 1, CConfig.MF_KeyA, Buff, ref errCode); 
        }
        /// <summary>
        /// 写设置初始化参数数据 
        /// </summary>
        public bool WrData_SetIdent(byte[] Buff, ref byte errCode)
        {
            // Unlike the other writers, a null buffer writes nothing here and returns false,
            // leaving errCode as it was.
            if (Buff == null)
            { return false; }
            return CMFReader.WriteData(EKeyType.KeyA, CConfig.C_MF_SEC_SetIdent, 0, 1, CConfig.MF_KeyA, Buff, ref errCode); 
        }
        /// <summary>
        /// 写费率价格数据
        /// </summary>
        public bool WrData_TarPrice(byte[] Buff, ref byte errCode)
        { 
            if (Buff == null)
            { return ClearTarPriceData(ref errCode); }
            return CMFReader.WriteData(EKeyType.KeyA, CConfig.C_MF_SEC_Tar, 0, 1, CConfig.MF_KeyA, Buff, ref errCode); 
        }
        /// <summary>
        /// 写数据清除参数
        /// </summary>
        public bool WrData_ClearData(byte[] Buff, ref byte errCode)
        {
            if (Buff == null)
            { return ClearClearData(ref errCode); }
            return CMFReader.WriteData(EKeyType.KeyA, CConfig.C_MF_SEC_Clear, 0, 1, CConfig.MF_KeyA, Buff, ref errCode);
        }
        /// <summary>
        /// 写退电数量
        /// </summary>
        public bool WrData_ReturnData(byte[] Buff, ref byte errCode)
        {
            // Buff is passed to WriteData as given and lands in block 0 of sector 14.
            return CMFReader.WriteData(EKeyType.KeyA, CConfig.C_MF_SEC_Return, 0, 1, CConfig.MF_KeyA, Buff, ref errCode); 
        }
        /// <summary>
        /// 写费率时段
        /// </summary>
        public bool WrData_TarTime(byte[] Buff, ref byte errCode)
        {
            if (Buff == null)
            { return ClearTarTimeData(ref errCode); }
            // Writes blocks 1 and 2 of the tariff sector, so Buff carries two blocks of data.
            // readFunCardInfo expects the TarParam code in byte 0 and a valid CRC after the first
            // 14 bytes.
            return CMFReader.WriteData(EKeyType.KeyA, CConfig.C_MF_SEC_Tar, 1, 2, CConfig.MF_KeyA, Buff, ref errCode);
        }
        /// <summary>
        /// 写KeyA密码数据
        /// </summary>
        public bool WrData_KeyAData(byte[] Buff, ref byte errCode)
        {
            if (Buff == null)
            { return ClearCardData(CConfig.C_MF_SEC_KeyA, 2, 1, ref errCode); }
            // Block 2 of sector 9 holds the KeyA data; a null buffer clears only that block.
            return CMFReader.WriteData(EKeyType.KeyA, CConfig.C_MF_SEC_KeyA, 2, 1, CConfig.MF_KeyA, Buff, ref errCode);
        }
        /// <summary>
        /// 写时控价格数据
        /// </summary>
        public bool WrData_TimePrice(byte[] Buff, ref byte errCode)
        {
            if (Buff == null)
            { return ClearCardData(CConfig.C_MF_SEC_TimePrice, 0, 1, ref errCode); }
            // Block 0 of sector 11; the purchase-time data and the SOS data use blocks 1 and 2 of
            // the same sector.
            return CMFReader.WriteData(EKeyType.KeyA, CConfig.C_MF_SEC_TimePrice, 0, 1, CConfig.MF_KeyA, Buff, ref errCode); 
        }
        /// <summary>
        /// 写一次购电时间
        /// </summary>
        public bool WrData_OneDecTime(byte[] Buff, ref byte errCode)
        {
            if (Buff == null)
            { return ClearCardData(CConfig.C_MF_SEC_OneDecTime, 1, 1, ref errCode); }
            // Block 1 of sector 11.
            return CMFReader.WriteData(EKeyType.KeyA, CConfig.C_MF_SEC_OneDecTime, 1, 1, CConfig.MF_KeyA, Buff, ref errCode); 
        }
        /// <summary>
        /// 写换表费用数据
        /// </summary>
        public bool WrData_SOS(byte[] Buff, ref byte errCode)
        {
            if (Buff == null)
            { return ClearCardData(CConfig.C_MF_SEC_SOS, 2, 1, ref errCode); }
            // Block 2 of sector 11, which readFunCardInfo reports when flag bit 0x20 is set.
            return CMFReader.WriteData(EKeyType.KeyA, CConfig.C_MF_SEC_SOS, 2, 1, CConfig.MF_KeyA, Buff, ref errCode);
        }
        /// <summary>
        /// 写表密码清除数据
        /// </summary>
        public bool WrData_MeterPwd(byte[] Buff, ref byte errCode)
        {
            if (Buff == null)
            { return ClearCardData(CConfig.C_MF_SEC_MeterPWD, 1, 1, ref errCode); }
            // Block 1 of sector 12, read back by readFunCardInfo under flag bit 0x40.
            return CMFReader.WriteData(EKeyType.KeyA, CConfig.C_MF_SEC_MeterPWD, 1, 1, CConfig.MF_KeyA, Buff, ref errCode); 
        }
        /// <summary>
        /// 写表模式清除数据
        /// </summary>
        public bool WrData_MeterMode(byte[] Buff, ref byte errCode)
        {
            if (Buff == null)
            { return ClearCardData(CConfig.C_MF_SEC_MeterMode, 2, 1, ref errCode); }
            // Block 2 of sector 12; readFunCardInfo doesn't read this block.
            return CMFReader.WriteData(EKeyType.KeyA, CConfig.C_MF_SEC_MeterMode, 2, 1, CConfig.MF_KeyA, Buff, ref errCode); 
        }
        /// <summary>
        /// 写售电卡序号数据
        /// </summary>
        public bool WriteBCode_MeterSN(uint  BCode, uint MeterSN, ref byte errCode)
        {
            // Layout: byte 0 is the Bill_SN function code, bytes 1–4 are BCode and bytes 5–8 are
            // the meter number, both most significant byte first. The last two bytes are left for
            // the CRC that ChkData later checks.
            byte[] Buff = new byte[16];
            bool blnRes= true;
            Buff[0] = Convert.ToByte(ECardFunCode.Bill_SN);
            byte[] tBCode = BitConverter.GetBytes(BCode);
            // GetBytes gives the low byte first on a little-endian host, so reading index 3 - i
            // reverses the order. BCode 0x00012345 becomes bytes 00 01 23 45 at positions 1–4.
            for (int i = 0; i < tBCode.Length; i++)
            { Buff[1 + i] = tBCode[3 - i]; }
            byte[] tMeterSn = BitConverter.GetBytes(MeterSN);
            for (int i = 0; i < tMeterSn.Length; i++)
            { Buff[5 + i] = tMeterSn[3 - i]; }
            // Len is 14, so the CRC covers the first 14 bytes, the same length ReadUserCard passes
            // to ChkData.
            uint Len = Convert.ToUInt32(Buff.Length - 2);
            Buff = Crc16.getCrc16_Buf(Buff, Len);
            blnRes = CMFReader.WriteData(EKeyType.KeyA, CConfig.C_MF_Sec_User, 1, 1, CConfig.MF_KeyA, Buff, ref errCode);
            if (!blnRes) return false;
            // Sector 15 gets the identical block, so the backup copy matches the primary.
            blnRes = CMFReader.WriteData(EKeyType.KeyA, CConfig.C_MF_Sec_UserBak, 1, 1, CConfig.MF_KeyA, Buff, ref errCode);
            if (!blnRes)
            {
                // A separate code variable keeps errCode holding the backup write's failure. Block
                // 1 of the primary sector is zeroed so that only one copy doesn't remain.
                byte clrErrCode = 0;
                ClearCardData(CConfig.C_MF_Sec_User, 1, 1, ref clrErrCode);
                return false;
            }
            return true;        
        }
        /// <summary>
        /// 写卡余额差
        /// </summary>
        public bool WriteMoney(double fOldMoney, double fNewMoney, ref byte errCode)
        {
            // Only the new balance is stored. Bytes 1–4 stay zero, and fOldMoney is used only to
            // restore the primary copy when the backup write fails.
            byte[] Buff = new byte[16];
            bool blnRes =true;
            uint nMoney = 0;

            Buff[0] = Convert.ToByte(ECardFunCode.UserCard);
            for (int i = 0; i < 4; i++)
            { Buff[1 + i] = 0; }
            // The amount is kept in hundredths: 12.34 gives 1234, stored as 00 00 04 D2 in bytes
            // 5–8. Convert.ToUInt32 rounds to the nearest integer and throws OverflowException for
            // negative amounts.
            nMoney = Convert.ToUInt32(fNewMoney * 100);
            byte[] tMoney = BitConverter.GetBytes(nMoney);
            for (int i = 0; i < tMoney.Length; i++)
            { Buff[5 + i] = tMoney[3 - i]; }
            uint Len = Convert.ToUInt32(Buff.Length - 2);
            Buff = Crc16.getCrc16_Buf(Buff, Len);
            // Primary first, then backup, so a failed primary write leaves both copies untouched.
            blnRes=CMFReader.WriteData(EKeyType.KeyA, CConfig.C_MF_Sec_User, 0, 1, CConfig.MF_KeyA, Buff, ref errCode);
            if (!blnRes) return false;
            blnRes=CMFReader.WriteData(EKeyType.KeyA, CConfig.C_MF_Sec_UserBak, 0, 1, CConfig.MF_KeyA, Buff, ref errCode);
            if (!blnRes)
            {
                // The backup write failed, so the old amount is encoded into the same block, its
                // CRC is recomputed and the block is written back to the primary sector. The
                // method returns false whatever that restore returns, and errCode then holds the
                // restore write's result.
                nMoney = Convert.ToUInt32(fOldMoney * 100);
                tMoney = BitConverter.GetBytes(nMoney);
                for (int i = 0; i < tMoney.Length; i++)
                { Buff[5 + i] = tMoney[3 - i]; }
                Len = Convert.ToUInt32(Buff.Length - 2);
                Buff = Crc16.getCrc16_Buf(Buff, Len);
                blnRes = CMFReader.WriteData(EKeyType.KeyA, CConfig.C_MF_Sec_User, 0, 1, CConfig.MF_KeyA, Buff, ref errCode);
                return false;
            }
            // Once both copies are written, block 2 of the primary sector is filled with sixteen
            // 0xD3 bytes. 0xD3 lies outside the 0xC1–0xD1 range ChkData accepts, so ReadUserCard's
            // fallback check of that block fails.
            for (int i = 0; i < 16; i++)
            { Buff[i] = 0xD3; }
            blnRes = CMFReader.WriteData(EKeyType.KeyA, CConfig.C_MF_Sec_User, 2, 1, CConfig.MF_KeyA, Buff, ref errCode); 
            if(!blnRes) return false;
            return true;        
        }
        /// <summary>
        /// 计算CRC 效验数据
        /// </summary>
        /// <param name="Buff"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        public bool ChkData(byte[] Buff, uint len)
        {
            // The stored CRC is read low byte first from Buff[len] and Buff[len+1]. With len 14,
            // bytes 34 12 give 0x1234, which must equal what Crc16.getCrc16 computes for Buff and
            // len. Buff therefore needs at least len + 2 bytes.
            uint tcrc16 = Crc16.getCrc16(Buff,len);
            uint cardCrc16 = Convert.ToUInt32( Buff[len + 1] <<8 | Buff[len]);
            if (tcrc16 != cardCrc16) { return false; }
            // Byte 0 must also be a function code between 0xC1 and 0xD1 inclusive, so a block with
            // a matching CRC but another first byte still fails.
            if (Buff[0] < 0xC1 ||Buff[0] >0xD1)
            { return false; }
            return true;
        }
        /// <summary>
        /// 读取钥匙卡信息 Buff长度至少16  该扇区第四块数据无须读出
        /// </summary>
        /// <param name="blnBakSec"> 是否读取备份扇区</param>
        /// <param name="nBlk">起始数据机</param>
        /// <param name="blkNum">读取块长度 1 单块 3 连读多块</param>
        /// <param name="Buff">返回数据</param>
        /// <param name="errCode">返回错误码</param>
        /// <param name="CardSN">返回卡号</param>
        /// <returns>TRUE：读取成功 False：读取不成功</returns>
        public bool ReadUserCard(bool blnBakSec, byte nBlk, byte blkNum, byte[] Buff, ref byte errCode, ref string CardSN)
        { 
            // Defaults to primary sector 6; blnBakSec switches to backup sector 15.
            byte tSec=CConfig.C_MF_Sec_User;
            if (blkNum > 3 || nBlk >3) return false;
            // Buff must hold 16 bytes per requested block, for example 48 for blkNum 3. The read
            // also returns the card serial in CardSN.
            if (Buff.Length < 16 * blkNum) return false;
            if (blnBakSec) { tSec = CConfig.C_MF_Sec_UserBak; }
            if (!CMFReader.ReadData(EKeyType.KeyA,tSec,0, blkNum,CConfig.MF_KeyA,Buff, ref errCode,ref CardSN)) return false;
            return true;
        }
        /// <summary>
        /// 读取用户卡数据 
        /// </summary>
        /// <param name="Card">用户卡参数</param> 
        /// <param name="sError">错误信息</param> 
        /// <returns>TRUE：读取成功 False：读取不成功</returns>
        public bool ReadUserCard(ref TUserCardInfo Card, ref string sError)
        {
            // Buff receives blocks 0–2 of one sector. Card2Buff is the balance block under test,
            // and Card3Buff is the bill-number block kept from the primary sector.
            byte[] Buff = new byte[48];
            byte[] Card2Buff = new byte[16];
            byte[] Card3Buff = new byte[16];
            byte[] NBuff = new byte[4];
            byte ErrCode = 0;
            uint nMoney = 0;
            bool blnBakSec = false;
            // The first pass reads sector 6. If neither block 0 nor block 2 passes ChkData, a
            // second pass reads sector 15, where a bad block 0 ends with error 254. Each pass
            // breaks or returns, so the loop runs at most twice.
            while (true)
            {
                //Sec6 和 Sec15 block0 和 block1的数据是自动效验做对比效验的 数据都一样 这里是读取的block0的数据 
                if (!ReadUserCard(blnBakSec, 0, 3, Buff, ref ErrCode, ref Card.CardSN)) { sError = CMFReader.getErrDescript(ErrCode); return false; }
                if (!blnBakSec)
                {
                    // Block 1 is saved only on the first pass, so Card3Buff holds the primary
                    // sector's bill-number block.
                    Array.Copy(Buff, 16, Card3Buff, 0, 16);
                }
                Array.Copy(Buff, 0, Card2Buff, 0, 16);
                if (ChkData(Card2Buff, 14)) break;
                if (blnBakSec) { sError = CMFReader.getErrDescript(254); return false; }
                // Block 2 of the primary sector is tried as the balance block when block 0 fails;
                // this point is reached only on the first pass.
                Array.Copy(Buff, 32, Card2Buff, 0, 16);
                if (ChkData(Card2Buff, 14)) break;
                blnBakSec = true;
                // When block 2 is sixteen bytes of 90, sError gets text 252, otherwise text 253.
                // The text is set before the backup pass runs.
                bool Reflag = true;
                for (int i = 0; i < 16; i++)
                { if (Card2Buff[i] != 90) { Reflag = false; break; } }
                if (Reflag)
                { sError = CMFReader.getErrDescript(252); }
                else
                { sError = CMFReader.getErrDescript(253); }
            }
            // The accepted block must carry the UserCard code; a block with another valid function
            // code gets text 3049.
            if (Card2Buff[0] != Convert.ToByte(ECardFunCode.UserCard)) { sError = CConfig.getStrText(3049); return false; }
            // Bytes 5–8 hold the balance in hundredths, most significant byte first: 00 00 04 D2
            // gives 1234, so CardMoney is 12.34.
            NBuff[3] = Card2Buff[5];
            NBuff[2] = Card2Buff[6];
            NBuff[1] = Card2Buff[7];
            NBuff[0] = Card2Buff[8];
            nMoney = BitConverter.ToUInt32(NBuff, 0);
            Card.CardMoney = nMoney / 100.0;
            // If the saved bill-number block fails, bytes 16–31 of Buff are tried. After a backup
            // pass those bytes are block 1 of sector 15; after a primary-only pass they are the
            // same bytes just rejected.
            if (!ChkData(Card3Buff, 14) || Card3Buff[0] != Convert.ToByte(ECardFunCode.Bill_SN))
            {
                Array.Copy(Buff, 16, Card3Buff, 0, 16);
                if (!ChkData(Card3Buff, 14) || Card3Buff[0] != Convert.ToByte(ECardFunCode.Bill_SN))
                {
                    sError = CMFReader.getErrDescript(254);
                    return false;
                }
            }
            // BCode is rebuilt from bytes 1–4, most significant first, mirroring
            // WriteBCode_MeterSN.
            Card.BCode = (uint)(Card3Buff[1] << 24 | Card3Buff[2] << 16 | Card3Buff[3] << 8 | Card3Buff[4]);
            return true;        
        }
        /// <summary>
        /// Issues a user card: it requires IsNullCard to succeed, then sets keys on sectors 6 and
        /// 15, writes the bill and meter numbers, writes fMoney as the balance with 0 as the
        /// restore value, and clears sector 13 through ClearFunCard.
        /// </summary>
        public bool NewCard(uint BCode,uint MeterSN,double fMoney, ref string sError)
        {
            byte[] Buff = new byte[4]; 
            byte[] pBuff = new byte[16 * 5];
            byte ErrCode =0;
            bool blnFlag=false;
            string str ="";
            blnFlag = IsNullCard(ref ErrCode);
            if(!blnFlag)
            {   
                // A zero code means the probe key was refused and is reported as text 3047; a
                // nonzero code is turned into the reader's error text.
                if(ErrCode==0)
                {  sError= CConfig.getStrText(3047); return false;}
                else
                {
                    sError = CMFReader.getErrDescript(ErrCode);
                    return false;
                }
            }
            // Each step runs only if the previous one succeeded, and the empty branches just stop
            // the chain. Only ClearFunCard fills str, so earlier failures take their text from
            // ErrCode; either way the text is wrapped in format text 3046.
            if (!InitUserCardPWD(ref ErrCode)) { }
            else if (!WriteBCode_MeterSN(BCode, MeterSN, ref ErrCode)) { }
            else if (!WriteMoney(0, fMoney, ref ErrCode)) { }
            else if (!ClearFunCard(ref str)) { }
            else { return true; }
            if(str.Equals("")) str= CMFReader.getErrDescript(ErrCode);
            sError = string.Format( CConfig.getStrText(3046),str );
            return false;
        }
        /// <summary>
        /// 台账编号转数据库编号
        /// </summary>
        public uint getBCode(string BillCode)
        {
            // Drops the first three characters and parses the rest, so "B20123" gives 123. Strings
            // shorter than three characters throw ArgumentOutOfRangeException, and a non-numeric
            // rest throws FormatException.
            string tStr = BillCode.Substring(3);
            return Convert.ToUInt32( tStr);
        }
        /// <summary>
        /// 数据库编号转台账编号
        /// </summary>
        public string getBillCode(uint BCode)
        {
            // Inverse of getBCode: 123 becomes "B20123", and getBCode strips those first three
            // characters again.
            string SBcode = string.Format("B20{0}", BCode);
            return SBcode;
        }
        /// <summary>
        /// 清除普通卡初始化数据
        /// </summary>
        public bool ClearUserCard(ref string sError)
        {
            byte errCode = 0;
            // Sector 6, then sector 15; the first failure stops the chain, and its code becomes
            // sError.
            if (!CMFReader.ClearCard(CConfig.C_MF_Sec_User, ref errCode)) { }
            else if (!CMFReader.ClearCard(CConfig.C_MF_Sec_UserBak, ref errCode)) { }
            else { return true; }
            sError = CMFReader.getErrDescript(errCode);
            return false; 
        }
        /// <summary>
        /// 清除功能卡初始化数据
        /// </summary>
        public bool ClearFunCard(ref string sError)
        {
            byte errCode = 0;
            // Only set-ident sector 13 is cleared; the other function sectors keep their data.
            if (!CMFReader.ClearCard(CConfig.C_MF_SEC_SetIdent, ref errCode)) { }
            else { return true; }
            sError = CMFReader.getErrDescript(errCode);
            return false; 
        }
        /// <summary>
        /// 清除卡所有Sec
        /// </summary>
        public bool ClearCardAllSec(ref string sError)
        {
            // The zeroing writes after the ClearCard calls authenticate with six 0xFF bytes rather
            // than MF_KeyA, so they succeed only if the cleared sectors accept that key.
            byte[] KeyA = new byte[] { 0xFF, 0xFF, 0XFF, 0xFF, 0xFF, 0xFF };
            byte errCode = 0;
            // Order: ClearCard on sectors 6, 15 and 9 to 14, then zeroed data in sectors 6 and 15,
            // then in 9 to 14. The first failure stops the rest, and its code becomes sError.
            if (!CMFReader.ClearCard(CConfig.C_MF_Sec_User, ref errCode)) { }
            else if (!CMFReader.ClearCard(CConfig.C_MF_Sec_UserBak, ref errCode)) { }
            else if (!CMFReader.ClearCard(9, ref errCode)) { }
            else if (!CMFReader.ClearCard(10, ref errCode)) { }
            else if (!CMFReader.ClearCard(11, ref errCode)) { }
            else if (!CMFReader.ClearCard(12, ref errCode)) { }
            else if (!CMFReader.ClearCard(13, ref errCode)) { }
            else if (!CMFReader.ClearCard(14, ref errCode)) { }
            else if (!ClearUserCardData(KeyA, ref errCode)) { }
            else if (!ClearFunCardData(KeyA, ref errCode)) { }
            else { return true; }
            sError = CMFReader.getErrDescript(errCode);
            return false; 
        }
        /// <summary>
        /// Writes three zeroed blocks, 0 to 2, to sector 6 and then to sector 15 with the key
        /// passed in; block 3 is not written.
        /// </summary>
        public bool ClearUserCardData(byte[] KeyA,ref byte errCode)
        {
            byte[] Buff = new byte[48];
            for (byte i = 0; i < 48; i++)
            { Buff[i] = 0; }
            if (!CMFReader.WriteData(EKeyType.KeyA, CConfig.C_MF_Sec_User, 0, 3, KeyA, Buff, ref errCode)) return false;
            if (!CMFReader.WriteData(EKeyType.KeyA, CConfig.C_MF_Sec_UserBak, 0, 3, KeyA, Buff, ref errCode)) return false;
            return true;
        }
        /// <summary>
        /// Writes blocks 0 to 2 of sectors 9 through 14 in order from an 80-byte zero buffer. It
        /// stops at the first failure, with errCode from that write.
        /// </summary>
        public bool ClearFunCardData( byte[] KeyA,ref byte errCode)
        {
            byte[] Buff = new byte[16 * 5];
            for (byte i = 0; i < 48; i++)
            { Buff[i] = 0; }
            if (!CMFReader.WriteData(EKeyType.KeyA, 9, 0, 3, KeyA, Buff, ref errCode)) { }
            else if (!CMFReader.WriteData(EKeyType.KeyA, 10, 0, 3, KeyA, Buff, ref errCode)) { }
            else if (!CMFReader.WriteData(EKeyType.KeyA, 11, 0, 3, KeyA, Buff, ref errCode)) { }
            else if (!CMFReader.WriteData(EKeyType.KeyA, 12, 0, 3, KeyA, Buff, ref errCode)) { }
            else if (!CMFReader.WriteData(EKeyType.KeyA, 13, 0, 3, KeyA, Buff, ref errCode)) { }
            else if (!CMFReader.WriteData(EKeyType.KeyA, 14, 0, 3, KeyA, Buff, ref errCode)) { }
            else { return true; }
            return false;
        }
        /// <summary>
        /// Reads without calling CMFReader.SelCard first, then requires the first 16 bytes to pass
        /// ChkData. A failed check is reported as code 254, the code ReadUserCard also uses for a
        /// bad block.
        /// </summary>
        public bool ReadCard( int Sec,int nBlk ,int num_Blk ,byte[] Buff ,ref byte errCode)
        { 
            if(!CMFReader.ReadDataNoSel (EKeyType.KeyA,Sec,nBlk,num_Blk , CConfig.MF_KeyA,Buff,ref errCode ))return false;
            if (!ChkData(Buff, 14)) { errCode = 254; return false; }
            return true;
        }
        /// <summary>
        /// 读功能卡信息
        /// </summary>
        public System.Collections.Generic.List<TCardInfo> readFunCardInfo(ref byte errCode)
        { 
            // Any failed reader call or failed CRC returns null, never a partial list. A block
            // whose first byte is not the expected function code is skipped without error.
            System.Collections.Generic.List<TCardInfo> tagList = new System.Collections.Generic.List<TCardInfo>();
            TCardInfo tag;
            byte[] buff = new byte[48];
            byte[] Nbuff = new byte[4];
            int Nval = 0;
            double fval = 0;
            // The money unit text is appended to every amount in the descriptions and comes from
            // the settings CConfig loaded.
            string sunit = CConfig.getClass().getSysInfo().MoneyUnit;
            byte bitFlag = 0;
            Array.Clear(buff, 0, buff.Length);
            // The card is selected once here; every later read uses the no-select call.
            if(!CMFReader.SelCard(ref errCode)) return null;
            if (!CMFReader.ReadDataNoSel(EKeyType.KeyA, CConfig.C_MF_SEC_SetIdent, 0, 1, CConfig.MF_KeyA, buff, ref errCode)) return null;
            // bitFlag stays 0 when block 0 of sector 13 lacks the Ident code, and then nothing
            // else is read and an empty list comes back. Bits tested below: 0x01 alarm, 0x04
            // tariff price, 0x08 rate periods, 0x20 SOS, 0x80 data clear, 0x40 meter password.
            if (buff[0] == Convert.ToByte(ECardFunCode.Ident)) { if (!ChkData(buff, 14)) return null; bitFlag =buff[1]; }
            if ((bitFlag & 0x01)!=0) 
            {
                if (!CMFReader.ReadDataNoSel(EKeyType.KeyA, CConfig.C_MF_SEC_Alarm, 1, 1, CConfig.MF_KeyA, buff, ref errCode)) return null;
                if (buff[0] == Convert.ToByte(ECardFunCode.Alarm))
                {
                    if (!ChkData(buff, 14)) return null;
                    tag = new TCardInfo();
                    tag.FunCode = ECardFunCode.Alarm;
                    tag.DataLen = 16;
                    tag.DataBuf = new byte[tag.DataLen];
                    Array.Copy(buff, tag.DataBuf, tag.DataLen);
                    // The block holds two signed amounts in hundredths, bytes 1–4 and 5–8, most
                    // significant first: 00 00 27 10 gives 10000, shown as 100.00 with the money
                    // unit.
                    Nbuff[3] = tag.DataBuf[1];
                    Nbuff[2] = tag.DataBuf[2];
                    Nbuff[1] = tag.DataBuf[3];
                    Nbuff[0] = tag.DataBuf[4];
                    Nval = BitConverter.ToInt32(Nbuff, 0);
                    fval = Nval / 100.0;
                    tag.Descript = string.Format("{0}_1 = {1}{2}; ", CConfig.getStrText(3071), fval.ToString("F2"), sunit);
                    Nbuff[3] = tag.DataBuf[5];
                    Nbuff[2] = tag.DataBuf[6];
                    Nbuff[1] = tag.DataBuf[7];
                    Nbuff[0] = tag.DataBuf[8];
                    Nval = BitConverter.ToInt32(Nbuff, 0);
                    fval = Nval / 100.0;
                    tag.Descript += string.Format("{0}_2 = {1}{2};", CConfig.getStrText(3071), fval.ToString("F2"), sunit); 
                    tagList.Add(tag);
                }
                // DoEvents lets the window process pending messages between card reads.
                Application.DoEvents();
            }
            if ((bitFlag & 0x04) != 0) 
            {
                if (!CMFReader.ReadDataNoSel(EKeyType.KeyA, CConfig.C_MF_SEC_Tar, 0, 1, CConfig.MF_KeyA, buff, ref errCode)) return null;
                if (buff[0] == Convert.ToByte(ECardFunCode.TarPrice))
                {
                    if (!ChkData(buff, 14)) return null;
                    tag = new TCardInfo();
                    tag.FunCode = ECardFunCode.TarPrice;
                    tag.DataLen = 16;
                    tag.DataBuf = new byte[tag.DataLen];
                    Array.Copy(buff, tag.DataBuf, tag.DataLen);
                    // Same encoding as the alarm block, with the two amounts labelled by texts
                    // 3072 and 3073.
                    Nbuff[3] = tag.DataBuf[1];
                    Nbuff[2] = tag.DataBuf[2];
                    Nbuff[1] = tag.DataBuf[3];
                    Nbuff[0] = tag.DataBuf[4];
                    Nval = BitConverter.ToInt32(Nbuff, 0);
                    fval = Nval / 100.0;
                    tag.Descript = string.Format("{0} = {1}{2};", CConfig.getStrText(3072), fval.ToString("F2"), sunit);
                    Nbuff[3] = tag.DataBuf[5];
                    Nbuff[2] = tag.DataBuf[6];
                    Nbuff[1] = tag.DataBuf[7];
                    Nbuff[0] = tag.DataBuf[8];
                    Nval = BitConverter.ToInt32(Nbuff, 0);
                    fval = Nval / 100.0;
                    tag.Descript += string.Format("{0} = {1}{2};", CConfig.getStrText(3073), fval.ToString("F2"), sunit);
                    tagList.Add(tag);
                }
                Application.DoEvents();
            }
            if ((bitFlag & 0x08) != 0)
            {
                // Reads blocks 1 and 2 into the first 32 bytes of buff; the CRC check covers only
                // the first of the two blocks.
                if (!CMFReader.ReadDataNoSel(EKeyType.KeyA, CConfig.C_MF_SEC_Tar, 1, 2, CConfig.MF_KeyA, buff, ref errCode)) return null;
                if (buff[0] == Convert.ToByte(ECardFunCode.TarParam))
                {
                    if (!ChkData(buff, 14)) return null;
                    tag = new TCardInfo();
                    tag.FunCode = ECardFunCode.TarParam;
                    tag.DataLen = 32;
                    tag.DataBuf = new byte[tag.DataLen];
                    Array.Copy(buff, tag.DataBuf, tag.DataLen);
                    // Each block holds four 3-byte slots, starting at byte 1 in the first block
                    // and byte 17 in the second. A slot holds the rate number plus one, then
                    // minutes and hours converted by BCD2Int, and a zero rate byte marks an empty
                    // slot.
                    int BaseIdx = 1;
                    int Index;
                    string DescriptHead;
                    string DescriptL = "";
                    string sDescript = "";
                    while (true)
                    {
                        for (Index = 0; Index < 4; Index++)
                        {
                            if (buff[BaseIdx + Index * 3] == 0) continue;
                            int Rate = buff[BaseIdx + Index * 3] - 1;
                            int Hour = CToolunit.BCD2Int(buff[BaseIdx + Index * 3 + 2]);
                            int Min = CToolunit.BCD2Int(buff[BaseIdx + Index * 3 + 1]);
                            // The first slot opens the text and keeps its start time in sDescript.
                            // Each later slot closes the previous period at its own start time and
                            // opens the next. With slots (1, 08:00) and (2, 20:00) the text
                            // becomes A(08:00-20:00);B(20:00-08:00), where A and B are what
                            // getRateName returns for rates 0 and 1.
                            if (Index == 0 && BaseIdx == 1)
                            {
                                DescriptHead = "{0}({1:00}:{2:00}-";
                                sDescript = string.Format("{0:00}:{1:00})", Hour, Min);
                            }
                            else
                            {
                                DescriptHead = "{1:00}:{2:00});{0}({1:00}:{2:00}-";
                            }
                            DescriptL += string.Format(DescriptHead, ZENTEDOR.DB.CTariffsDB.getClass().getRateName(Rate), Hour, Min);
                        }
                        // The slot loop runs twice, once per block.
                        if (BaseIdx == 1) { BaseIdx = 17; }
                        else break;
                    }
                    // Appending the first start time closes the last period, so the final period
                    // wraps round to where the first began.
                    if (!DescriptL.Equals("")) DescriptL += sDescript;
                    tag.Descript = DescriptL;
                    tagList.Add(tag);
                }
                Application.DoEvents();
            }
            if ((bitFlag & 0x20) != 0)
            {
                if (!CMFReader.ReadDataNoSel(EKeyType.KeyA, CConfig.C_MF_SEC_SOS, 2, 1, CConfig.MF_KeyA, buff, ref errCode)) return null;
                if (buff[0] == Convert.ToByte(ECardFunCode.SOS))
                {
                    if (!ChkData(buff, 14)) return null;
                    tag = new TCardInfo();
                    tag.FunCode = ECardFunCode.SOS;
                    tag.DataLen = 16;
                    tag.DataBuf = new byte[tag.DataLen];
                    Array.Copy(buff, tag.DataBuf, tag.DataLen);
                    // Only one amount, bytes 1–4, is shown for this block.
                    Nbuff[3] = tag.DataBuf[1];
                    Nbuff[2] = tag.DataBuf[2];
                    Nbuff[1] = tag.DataBuf[3];
                    Nbuff[0] = tag.DataBuf[4];
                    Nval = BitConverter.ToInt32(Nbuff, 0);
                    fval = Nval / 100.0;
                    tag.Descript = string.Format("{0} = {1}{2}; ", CConfig.getStrText(3101), fval.ToString("F2"), sunit);
                    tagList.Add(tag);
                }
                Application.DoEvents();
            }
            if ((bitFlag & 0x80) != 0)
            {
                if (!CMFReader.ReadDataNoSel(EKeyType.KeyA, CConfig.C_MF_SEC_Clear, 0, 1, CConfig.MF_KeyA, buff, ref errCode)) return null;
                if (buff[0] == Convert.ToByte(ECardFunCode.ClearData))
                {
                    if (!ChkData(buff, 14)) return null;
                    tag = new TCardInfo();
                    tag.FunCode = ECardFunCode.ClearData;
                    tag.DataLen = 16;
                    tag.DataBuf = new byte[tag.DataLen];
                    Array.Copy(buff, tag.DataBuf, tag.DataLen);
                    // The data-clear value is the 16-bit number in bytes 12 and 13, high byte
                    // first: 01 2C gives 300.
                    ushort t = Convert.ToUInt16(buff[12] << 8 | buff[13]);
                    tag.Descript = string.Format("{0} = {1};", CConfig.getStrText(1022), t); 
                    tagList.Add(tag);
                }
                Application.DoEvents();
            }
            if ((bitFlag & 0x40) != 0) 
            {
                if (!CMFReader.ReadDataNoSel(EKeyType.KeyA, CConfig.C_MF_SEC_MeterPWD, 1, 1, CConfig.MF_KeyA, buff, ref errCode)) return null;
                if (buff[0] == Convert.ToByte(ECardFunCode.MeterPWD))
                {
                    if (!ChkData(buff, 14)) return null;
                    tag = new TCardInfo();
                    tag.FunCode = ECardFunCode.MeterPWD;
                    tag.DataLen = 16;
                    tag.DataBuf = new byte[tag.DataLen];
                    Array.Copy(buff, tag.DataBuf, tag.DataLen);
                    // The meter password is the number in bytes 1 and 2, high byte first, padded
                    // to four digits: 00 7B gives 123, shown as 0123.
                    Nbuff[3] = 0;
                    Nbuff[2] = 0;
                    Nbuff[1] = tag.DataBuf[1];
                    Nbuff[0] = tag.DataBuf[2];
                    Nval = BitConverter.ToInt32(Nbuff, 0);
                    tag.Descript = string.Format("{0} = {1:0000};", CConfig.getStrText(3104), Nval); 
                    tagList.Add(tag);
                }
                Application.DoEvents();
            }  
            
            // Entries appear in the order the flag bits are tested above, not by bit value.
            return tagList ;
        }
    }
}
