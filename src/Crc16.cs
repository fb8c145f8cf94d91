namespace ZENTEDOR
{
    /// <summary>
    /// CRC-16/MODBUS of the card blocks: initial value 0xFFFF, reflected polynomial 0xA001.
    /// </summary>
    class Crc16
    {
        /// <summary>
        /// CRC of the first len bytes of buf.
        /// </summary>
        public static uint getCrc16(byte[] buf, uint len)
        {
            uint crc = 0xFFFF;
            for (uint i = 0; i < len; i++)
            {
                crc ^= buf[i];
                for (int j = 0; j < 8; j++)
                {
                    if ((crc & 1) != 0)
                        crc = (crc >> 1) ^ 0xA001;
                    else
                        crc >>= 1;
                }
            }
            return crc;
        }

        /// <summary>
        /// Writes the CRC of the first len bytes into buf[len] (low byte) and buf[len+1] (high
        /// byte), and returns buf.
        /// </summary>
        public static byte[] getCrc16_Buf(byte[] buf, uint len)
        {
            uint crc = getCrc16(buf, len);
            buf[len] = (byte)(crc & 0xFF);
            buf[len + 1] = (byte)(crc >> 8);
            return buf;
        }
    }
}
