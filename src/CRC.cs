using System.Collections.Generic;

namespace Network_Setup
{
    /// <summary>
    /// Modbus RTU CRC-16: start value 0xFFFF, reflected polynomial 0xA001, sent low byte first.
    /// </summary>
    public static class CRC
    {
        private static ushort Compute(List<byte> data, int count)
        {
            ushort crc = 0xFFFF;

            for (int i = 0; i < count; i++)
            {
                crc ^= data[i];

                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
                }
            }

            return crc;
        }

        public static void AppendCRC(List<byte> data)
        {
            ushort crc = Compute(data, data.Count);
            data.Add((byte)(crc & 0xFF));
            data.Add((byte)(crc >> 8));
        }

        /// <summary>
        /// True when the last two bytes are the CRC of the bytes before them.
        /// </summary>
        public static bool CheckCRC(List<byte> data)
        {
            if (data.Count < 3)
            {
                return false;
            }

            ushort crc = Compute(data, data.Count - 2);
            return data[data.Count - 2] == (byte)(crc & 0xFF) && data[data.Count - 1] == (byte)(crc >> 8);
        }
    }
}
