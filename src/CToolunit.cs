/*
 * Shows the program's message boxes, all titled with the product name and differing only in icon
 * and buttons. It also converts between bytes and hex text, and between small numbers and packed
 * BCD. For well-formed input the hex helpers undo each other: BytesToHexStr with an empty
 * separator gives text that HexStrToBuff reads back to the same bytes.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace ZENTEDOR
{
    /// <summary>
    /// 公共工具：提示框、十六进制和BCD转换
    /// </summary>
    class CToolunit
    {
        public static void showMessHint(string sMsg)
        {
            MessageBox.Show(sMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void showMessHintError(string sMsg)
        {
            MessageBox.Show(sMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void showMessHintWarning(string sMsg)
        {
            MessageBox.Show(sMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static DialogResult showMessHintQuestion(string sMsg)
        {
            // Only this helper returns the user's choice, Yes or No; the other three show a
            // message and return nothing.
            return MessageBox.Show(sMsg, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        /// <summary>
        /// "0A1B" gives { 0x0A, 0x1B }; empty text, an odd length or a character that is not a
        /// hex digit gives null.
        /// </summary>
        public static byte[] HexStrToBuff(string sHex)
        {
            if (sHex == null) return null;
            // Only white space at the ends is trimmed. Separated text such as "0A 1B 2C" either
            // has an odd length or fails the digit check, so it gives null.
            sHex = sHex.Trim();
            if (sHex.Length == 0 || sHex.Length % 2 != 0) return null;

            byte[] Buff = new byte[sHex.Length / 2];
            for (int i = 0; i < Buff.Length; i++)
            {
                // The digit check comes before Convert.ToByte, so a bad character gives null
                // instead of an exception.
                if (!Uri.IsHexDigit(sHex[2 * i]) || !Uri.IsHexDigit(sHex[2 * i + 1])) return null;
                Buff[i] = Convert.ToByte(sHex.Substring(2 * i, 2), 16);
            }
            return Buff;
        }

        /// <summary>
        /// Upper-case hex digits, sSplit between the bytes.
        /// </summary>
        public static string BytesToHexStr(byte[] Buff, string sSplit)
        {
            StringBuilder sb = new StringBuilder();
            // An empty array gives an empty string. The separator goes only between bytes: { 0x0A,
            // 0x1B } with "-" gives "0A-1B".
            for (int i = 0; i < Buff.Length; i++)
            {
                if (i > 0) sb.Append(sSplit);
                sb.Append(Buff[i].ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 两位十进制数压缩为BCD：25 gives 0x25
        /// </summary>
        public static byte PackBCD(byte Value)
        {
            // Only 0 to 99 give two BCD digits. For example, 123 gives (12 << 4) | 3 = 0xC3.
            return (byte)((Value / 10) << 4 | Value % 10);
        }

        /// <summary>
        /// BCD转整数：0x25 gives 25
        /// </summary>
        public static int BCD2Int(byte Value)
        {
            // Nibbles above 9 are not checked: 0x3A gives 3 * 10 + 10 = 40.
            return (Value >> 4) * 10 + (Value & 0x0F);
        }
    }
}
