/*
 * Tests ModbusProtocol's request building and reply validation without a wire. A subclass builds
 * each request, keeps a copy of it and validates a reply that the test supplies. Cases cover byte
 * order, CRC placement, 1-based register numbering, bit unpacking and each rejection result. One
 * test uses ModbusSerialComm against the simulated board to check a multi-coil write end to end.
 */
using System.Collections.Generic;
using Xunit;

namespace Network_Setup.Tests
{
    /// <summary>
    /// Runs the real ModbusProtocol request building and reply checks over a transport that keeps
    /// the request and hands back a given reply, as ModbusSerialComm does over the wire.
    /// </summary>
    public class ModbusProtocolTests
    {
        /// <summary>
        /// Response is replaced only when validation succeeds. A failed transaction therefore
        /// leaves the previous good reply in place, which the last test depends on.
        /// </summary>
        private sealed class ReplyTransport : ModbusProtocol
        {
            public List<byte> Reply = new List<byte>();
            public List<byte> Sent;

            public ReplyTransport()
            {
                HasCRC = true;
                // With TransactionShouldThrow false, a failure shows only in Result and
                // ValidationResult. The last test switches it on to get a ModbusException instead.
                TransactionShouldThrow = false;
            }

            protected override void ModbusTransaction()
            {
                BuildRequestRTU();
                Sent = new List<byte>(Request);
                ValidateResponse(Reply);

                if (Success)
                {
                    Response = Reply;
                }
            }
        }

        /// <summary>
        /// The CRC goes after the data bytes, low byte first.
        /// </summary>
        private static List<byte> WithCrc(params byte[] bytes)
        {
            List<byte> frame = new List<byte>(bytes);
            CRC.AppendCRC(frame);
            return frame;
        }

        [Fact]
        public void ReadRequestIsOneBasedWithCrcAppended()
        {
            ReplyTransport t = new ReplyTransport { Reply = WithCrc(1, 3, 2, 0x12, 0x34) };

            // Register 1 goes on the wire as address 0. The two data bytes 0x12 and 0x34 combine
            // high byte first into 0x1234.
            Assert.Equal(0x1234, t.ReadHoldingRegister(1, 1));
            // 01 03 0000 0001 is the Modbus RTU reference frame, whose CRC is 84 0A.
            Assert.Equal(new byte[] { 1, 3, 0, 0, 0, 1, 0x84, 0x0A }, t.Sent);
        }

        [Fact]
        public void WriteRegistersRequestHoldsByteCountAndBigEndianWords()
        {
            // The echoed start 0x010A is 266, which is register 267 minus one.
            ReplyTransport t = new ReplyTransport { Reply = WithCrc(1, 0x10, 0x01, 0x0A, 0, 2) };

            t.WriteHoldingRegisters(1, 267, new List<ushort> { 0xC000, 0x0201 });

            Assert.True(t.Success);
            // After the fixed header the request carries the byte count 4 (two words), then each
            // word high byte first.
            Assert.Equal(WithCrc(1, 0x10, 0x01, 0x0A, 0, 2, 4, 0xC0, 0x00, 0x02, 0x01), t.Sent);
        }

        [Fact]
        public void ReadCoilsUnpacksBitsLeastSignificantFirst()
        {
            // Byte 0x05 sets bits 0 and 2. Byte 0x02 sets bit 1 of the second byte, which is bit 9
            // overall. The 16 bits received are cut to the 10 that were asked for.
            ReplyTransport t = new ReplyTransport { Reply = WithCrc(1, 1, 2, 0x05, 0x02) };

            System.Collections.BitArray bits = t.ReadCoils(1, 1, 10);

            Assert.Equal(10, bits.Length);
            Assert.True(bits[0] && !bits[1] && bits[2] && bits[9]);
        }

        [Fact]
        public void WriteCoilsWritesEveryCoilOfTheBitArrayOnTheBoard()
        {
            using (new SimulatedBoard("85", "0"))
            {
                ModbusSerialComm mbc = new ModbusSerialComm();
                Assert.True(mbc.DiscoverPorts() && mbc.ScanPorts());

                // Coils 100..109 lie outside the board's command range 528..546, so it stores them
                // as plain values. Reading 16 coils shows exactly the 10 that were written as set.
                mbc.WriteCoils(1, 100, new System.Collections.BitArray(10, true));
                System.Collections.BitArray bits = mbc.ReadCoils(1, 100, 16);
                mbc.ClosePort();

                for (int i = 0; i < 16; i++)
                {
                    Assert.Equal(i < 10, bits[i]);
                }
            }
        }

        [Theory]
        [InlineData(new byte[] { 1, 0x08, 0, 0 }, ModbusProtocol.TransactionResult.E_CRC_ERROR, "Error 1")]
        [InlineData(new byte[] { 1, 0x84, 3, 0, 0 }, ModbusProtocol.TransactionResult.E_DEVICE_ERROR, "03 - Illegal Data Value")]
        [InlineData(new byte[] { 1, 0x84, 12, 0, 0 }, ModbusProtocol.TransactionResult.E_DEVICE_ERROR, "12 - Unknown exception")]
        [InlineData(new byte[0], ModbusProtocol.TransactionResult.E_EMPTY, "Error 3")]
        [InlineData(new byte[] { 1, 4, 2, 0, 85, 0 }, ModbusProtocol.TransactionResult.E_INVLID_LENGTH, "Error 4")]
        [InlineData(new byte[] { 1, 4, 2, 0, 85, 0, 0 }, ModbusProtocol.TransactionResult.E_Response_CRC, "Error 5")]
        public void BadRepliesAreRejected(byte[] reply, ModbusProtocol.TransactionResult result, string text)
        {
            // Every failed read returns 0xFFFF. The cases are: a reply with CRC-error function
            // 0x08; device exception codes 3 and 12; an empty reply; a reply one byte short of the
            // 7 that a two-byte read needs; and a 7-byte reply whose last two bytes are not its
            // CRC.
            ReplyTransport t = new ReplyTransport { Reply = new List<byte>(reply) };

            Assert.Equal(0xFFFF, t.ReadInputRegister(1, 242));
            Assert.Equal(result, t.Result);
            Assert.Contains(text, t.ValidationResult);
        }

        [Fact]
        public void GoodReplyIsKeptAndFailureThrowsWhenAsked()
        {
            ReplyTransport t = new ReplyTransport { Reply = WithCrc(1, 4, 2, 0, 85) };

            // The reply carries value 85 in register 242, which is read back as 85.
            Assert.Equal(85, t.ReadInputRegister(1, 242));
            Assert.True(t.Success);

            t.TransactionShouldThrow = true;
            t.Reply = new List<byte>();
            ModbusException e = Assert.Throws<ModbusException>(() => t.ReadInputRegister(1, 242));
            Assert.Equal("Error 3: Network board did not respond", e.Message);
            // A failed transaction keeps the last good reply.
            Assert.Equal(WithCrc(1, 4, 2, 0, 85), t.Response);
        }
    }
}
