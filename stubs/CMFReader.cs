// Stand-in for the desk's Mifare card reader, a device that is not here. It simulates Mifare 1K
// cards: 16 sectors of 4 blocks of 16 bytes, block 3 of each sector holding that sector's KeyA.
// Each card is a text file <serial>.card (64 lines of 32 hex digits, one line a block) in the
// reader folder: "reader" beside the program, or the folder the ZENTEDOR_READER environment
// variable names. The card on the reader is the one whose serial (8 hex digits) the file
// on_reader.txt in that folder holds, read again at every call; a serial with no card file yet is
// a new blank card (zeros, every KeyA FF FF FF FF FF FF), and no serial means no card.
using System;
using System.IO;

namespace ZENTEDOR
{
    class CMFReader
    {
        public const byte C_Err_NoCard = 1;
        public const byte C_Err_Param = 2;
        public const byte C_Err_CardFile = 3;
        public const byte C_Err_Auth = 140;

        private static readonly byte[] C_TransportKey = { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };

        public static string getReaderDir()
        {
            string sDir = Environment.GetEnvironmentVariable("ZENTEDOR_READER");
            if (string.IsNullOrEmpty(sDir))
            {
                sDir = Path.Combine(Path.GetDirectoryName(typeof(CMFReader).Assembly.Location), "reader");
            }
            return sDir;
        }

        /// <summary>
        /// The serial of the card on the reader, or null when there is none.
        /// </summary>
        private static string getCardSN()
        {
            string sFile = Path.Combine(getReaderDir(), "on_reader.txt");
            if (!File.Exists(sFile)) return null;
            string sSN = File.ReadAllText(sFile).Trim().ToUpperInvariant();
            byte[] SN = CToolunit.HexStrToBuff(sSN);
            return (SN != null && SN.Length == 4) ? sSN : null;
        }

        private static string getCardFile(string sSN)
        {
            return Path.Combine(getReaderDir(), sSN + ".card");
        }

        /// <summary>
        /// The 1024 bytes of the card on the reader, or null with errCode set.
        /// </summary>
        private static byte[] LoadCard(ref string sSN, ref byte errCode)
        {
            sSN = getCardSN();
            if (sSN == null) { errCode = C_Err_NoCard; return null; }

            byte[] Card = new byte[1024];
            string sFile = getCardFile(sSN);
            if (!File.Exists(sFile))
            {
                for (int sec = 0; sec < 16; sec++) C_TransportKey.CopyTo(Card, sec * 64 + 48);
                return Card;
            }
            string[] Lines = File.ReadAllLines(sFile);
            if (Lines.Length < 64) { errCode = C_Err_CardFile; return null; }
            for (int i = 0; i < 64; i++)
            {
                byte[] Blk = CToolunit.HexStrToBuff(Lines[i]);
                if (Blk == null || Blk.Length != 16) { errCode = C_Err_CardFile; return null; }
                Blk.CopyTo(Card, i * 16);
            }
            return Card;
        }

        private static void SaveCard(string sSN, byte[] Card)
        {
            string[] Lines = new string[64];
            for (int i = 0; i < 64; i++)
            {
                byte[] Blk = new byte[16];
                Array.Copy(Card, i * 16, Blk, 0, 16);
                Lines[i] = CToolunit.BytesToHexStr(Blk, "");
            }
            File.WriteAllLines(getCardFile(sSN), Lines);
        }

        private static bool IsKey(byte[] Card, int Sec, byte[] Key)
        {
            if (Key == null || Key.Length < 6) return false;
            for (int i = 0; i < 6; i++)
            {
                if (Card[Sec * 64 + 48 + i] != Key[i]) return false;
            }
            return true;
        }

        /// <summary>
        /// Loads the card and checks the sector, the data blocks, the buffer and the key.
        /// </summary>
        private static byte[] OpenSector(EKeyType KeyType, int Sec, int nBlk, int Num, byte[] Key, byte[] Buff,
            ref string sSN, ref byte errCode)
        {
            byte[] Card = LoadCard(ref sSN, ref errCode);
            if (Card == null) return null;
            if (Sec < 0 || Sec > 15 || nBlk < 0 || Num < 1 || nBlk + Num > 3 || Buff == null || Buff.Length < Num * 16)
            {
                errCode = C_Err_Param;
                return null;
            }
            if (KeyType != EKeyType.KeyA || !IsKey(Card, Sec, Key))
            {
                errCode = C_Err_Auth;
                return null;
            }
            return Card;
        }

        public static bool ReadSNR(byte[] SN, ref byte errCode)
        {
            string sSN = getCardSN();
            if (sSN == null) { errCode = C_Err_NoCard; return false; }
            CToolunit.HexStrToBuff(sSN).CopyTo(SN, 0);
            errCode = 0;
            return true;
        }

        public static bool SelCard(ref byte errCode)
        {
            byte[] SN = new byte[4];
            return ReadSNR(SN, ref errCode);
        }

        public static bool ReadData(EKeyType KeyType, int Sec, int nBlk, int Num, byte[] Key, byte[] Buff, ref byte errCode)
        {
            string sSN = null;
            return ReadData(KeyType, Sec, nBlk, Num, Key, Buff, ref errCode, ref sSN);
        }

        /// <summary>
        /// Also gives the card's serial in CardSN.
        /// </summary>
        public static bool ReadData(EKeyType KeyType, int Sec, int nBlk, int Num, byte[] Key, byte[] Buff, ref byte errCode, ref string CardSN)
        {
            string sSN = null;
            byte[] Card = OpenSector(KeyType, Sec, nBlk, Num, Key, Buff, ref sSN, ref errCode);
            if (Card == null) return false;
            Array.Copy(Card, Sec * 64 + nBlk * 16, Buff, 0, Num * 16);
            CardSN = sSN;
            errCode = 0;
            return true;
        }

        /// <summary>
        /// The device reads here without selecting the card again; the stand-in reads the same way.
        /// </summary>
        public static bool ReadDataNoSel(EKeyType KeyType, int Sec, int nBlk, int Num, byte[] Key, byte[] Buff, ref byte errCode)
        {
            return ReadData(KeyType, Sec, nBlk, Num, Key, Buff, ref errCode);
        }

        public static bool WriteData(EKeyType KeyType, int Sec, int nBlk, int Num, byte[] Key, byte[] Buff, ref byte errCode)
        {
            string sSN = null;
            byte[] Card = OpenSector(KeyType, Sec, nBlk, Num, Key, Buff, ref sSN, ref errCode);
            if (Card == null) return false;
            Array.Copy(Buff, 0, Card, Sec * 64 + nBlk * 16, Num * 16);
            SaveCard(sSN, Card);
            errCode = 0;
            return true;
        }

        /// <summary>
        /// Gives the sector the KeyA Key; the sector's current key or the transport key opens it.
        /// </summary>
        public static bool InitCard(int Sec, byte[] Key, ref byte errCode)
        {
            if (Key == null || Key.Length < 6) { errCode = C_Err_Param; return false; }
            string sSN = null;
            byte[] Card = OpenSector(EKeyType.KeyA, Sec, 0, 1, Key, new byte[16], ref sSN, ref errCode);
            if (Card == null && errCode == C_Err_Auth)
            {
                Card = OpenSector(EKeyType.KeyA, Sec, 0, 1, C_TransportKey, new byte[16], ref sSN, ref errCode);
            }
            if (Card == null) return false;
            Array.Copy(Key, 0, Card, Sec * 64 + 48, 6);
            SaveCard(sSN, Card);
            errCode = 0;
            return true;
        }

        /// <summary>
        /// Gives the sector back the transport key; its data stays.
        /// </summary>
        public static bool ClearCard(int Sec, ref byte errCode)
        {
            string sSN = null;
            byte[] Card = LoadCard(ref sSN, ref errCode);
            if (Card == null) return false;
            if (Sec < 0 || Sec > 15) { errCode = C_Err_Param; return false; }
            C_TransportKey.CopyTo(Card, Sec * 64 + 48);
            SaveCard(sSN, Card);
            errCode = 0;
            return true;
        }

        public static void Buzzer(bool blnOK)
        {
            Console.WriteLine(blnOK ? "Card reader: beep (success)" : "Card reader: beep beep beep (failure)");
        }

        public static string getErrDescript(byte errCode)
        {
            switch (errCode)
            {
                case 0: return "Success.";
                case C_Err_NoCard: return "No card on the reader.";
                case C_Err_Param: return "The reader was asked for a sector or block that does not exist.";
                case C_Err_CardFile: return "The card could not be read.";
                case C_Err_Auth: return "The card's password does not match.";
                case 252: return "The card's data has been taken by the meter.";
                case 253: return "The card's data is damaged.";
                case 254: return "The card's data failed its check.";
            }
            return string.Format("Card reader error {0}.", errCode);
        }
    }
}
