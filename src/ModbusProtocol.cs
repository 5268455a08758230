/*
 * Implements the master side of Modbus. Each FCxx method stores a function code, slave address,
 * start, quantity and expected reply length in private fields, then calls the abstract
 * ModbusTransaction that a transport subclass supplies. That subclass calls BuildRequestRTU to
 * turn those fields into Request and passes the reply to ValidateResponse. ValidateResponse sets
 * Result and ValidationResult, and it throws ModbusException when TransactionShouldThrow is true.
 * The Read and Write wrappers call an FC method, and the read wrappers decode Response only when
 * Success is true. Every FC call overwrites the shared fields, so a transaction sees only what its
 * own FC method just stored.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Network_Setup
{
    public abstract class ModbusProtocol
    {
        /// <summary>
        /// Outcome of the last transaction. ValidateResponseInternal picks every value except
        /// E_COMM_ERROR, which ModbusSerialComm sets when sending or receiving raises an exception.
        /// </summary>
        public enum TransactionResult
        {
            E_OK,
            E_COMM_ERROR,
            E_CRC_ERROR,
            E_DEVICE_ERROR,
            E_EMPTY,
            E_INVLID_LENGTH,
            E_Response_CRC
        }

        /// <summary>
        /// BuildADU clears and refills this on every transaction, so it holds only the latest
        /// frame.
        /// </summary>
        protected List<byte> Request { get; set; } = new List<byte>();
        /// <summary>
        /// The read wrappers decode from index 3 on, after the address, function code and byte
        /// count. ModbusSerialComm assigns it only after a reply passes validation.
        /// </summary>
        public List<byte> Response { get; protected set; } = new List<byte>();
        public TransactionResult Result { get; protected set; } = TransactionResult.E_OK;
        /// <summary>
        /// When false, a failure leaves Result and ValidationResult set instead of throwing, so
        /// callers must check Success. ModbusSerialComm.ScanPorts turns it off while it probes
        /// ports.
        /// </summary>
        public bool TransactionShouldThrow { get; set; } = true;

        public bool Success
        {
            get { return Result == TransactionResult.E_OK; }
        }

        /// <summary>
        /// Only the failure paths assign this, so its text means something only when Success is
        /// false.
        /// </summary>
        public string ValidationResult { get; protected set; }

        /// <summary>
        /// When true, two bytes are added to every expected reply length and validation verifies
        /// the CRC. ModbusSerialComm sets it in its constructor.
        /// </summary>
        protected bool HasCRC { get; set; } = false;

        protected ModbusProtocol() { }

        //Build our Request
        private byte mbFunctionCode;
        private byte mbAddress;
        private ushort mbStart;
        private UInt16 mbQtyData;
        // Needed since multiple data will not fit in UInt16
        private List<UInt16> mbDataWords;
        private List<byte> mbDataBytes;
        /// <summary>
        /// Exact byte count the reply must have, including the CRC when HasCRC is set.
        /// ModbusSerialComm also uses it as the starting capacity of its receive list.
        /// </summary>
        protected int mbResponseLen;

        protected abstract void ModbusTransaction();

        /// <summary>
        /// A frame is the slave address followed by the PDU.
        /// </summary>
        private void BuildADU()
        {
            Request.Clear();
            Request.Add(mbAddress);
            BuildPDU();
        }

        /// <summary>
        /// The PDU is the function code, then start and quantity as big-endian 16-bit values. FC15
        /// and FC16 then add a byte count and the data.
        /// </summary>
        private void BuildPDU()
        {
            // we expect 1 beased, so we can reduce our modbus calls to 1 based
            mbStart--;

            // The start field is decremented just before this point, so a 1-based caller address
            // is sent 0-based. For example, start 242 goes out as 241, bytes 0x00 0xF1. Because
            // mbStart changes in place, each FC method must set it again before the next build.
            Request.Add(mbFunctionCode);
            Request.Add((byte)(mbStart >> 8));
            Request.Add((byte)(mbStart & 0xFF));
            // For FC05 and FC06 this slot carries the coil value or the register data rather than
            // a count.
            Request.Add((byte)(mbQtyData >> 8));
            Request.Add((byte)(mbQtyData & 0xFF));

            // FC15 appends a byte count and packed coil bytes, and FC16 appends a byte count and
            // big-endian words. For FC15 the quantity is the coil count, set by FC0F.
            if (mbFunctionCode == 15)
            {
                // The FC15 byte count is the number of packed bytes, for example 2 bytes for 10
                // coils.
                Request.Add((byte)(mbDataBytes.Count));
                Request.AddRange(mbDataBytes);
            }
            else if (mbFunctionCode == 16)
            {
                // The FC16 byte count is two per register, at most 123 × 2 = 246, so it fits in
                // one byte.
                Request.Add((byte)(mbDataWords.Count * 2));

                foreach (UInt16 d in mbDataWords)
                {
                    // High byte first.
                    Request.Add((byte)(d >> 8));
                    Request.Add((byte)(d & 0xFF));
                }
            }
        }

        /// <summary>
        /// The transport's ModbusTransaction calls this. The CRC is appended after the complete
        /// ADU, so it covers both the address and the PDU.
        /// </summary>
        protected void BuildRequestRTU()
        {
            BuildADU();
            CRC.AppendCRC(Request);
        }

        /// <summary>
        /// Indexed by exception code minus one, which covers codes 1 to 11.
        /// </summary>
        private static readonly string[] modbusExceptionCodes = 
        {
            "01 - Illegal Function",
            "02 - Illegal Data Access",
            "03 - Illegal Data Value",
            "04 - Slave Device Failure",
            "05 - Acknowledge",
            "06 - Slave Device Busy",
            "07 - Negative Ackowledge",
            "08 - Memory Parity Error",
            "09 - Unknown exception",
            "10 - Gateway Parth Unavailable",
            "11 - Gateway Target Failed to Respond"
        };

        private static string ExceptionText(byte code)
        {
            // Code 0 and codes above 11 fall through to the generic text, for example code 12
            // gives "12 - Unknown exception".
            if (code > 0 && code <= modbusExceptionCodes.Length)
            {
                return modbusExceptionCodes[code - 1];
            }

            return $"{code} - Unknown exception";
        }

        protected void ValidateResponse(List<byte> adu)
        {
            // Result is stored before any throw, so it is already set when the exception
            // propagates.
            Result = ValidateResponseInternal(adu);

            if (TransactionShouldThrow)
            {
                if (!Success)
                {
                    throw new ModbusException(ValidationResult);
                }
            }
        }

        private TransactionResult ValidateResponseInternal(List<byte> adu)
        {
            // Look for NDS exceptions
            if ((adu.Count > 2) && (adu[1] == 0x08))
            {
                // This test runs first, so any reply longer than two bytes with 0x08 as its second
                // byte is reported here, whatever its length or function code.
                ValidationResult = "Error 1: Network board responded with a CRC exception";
                return TransactionResult.E_CRC_ERROR;
            }

            // Look for Modbus exceptions
            if ((adu.Count == (HasCRC ? 5 : 3)) && (adu[1] == (byte)(mbFunctionCode + 0x80)))
            {
                // An exception frame is the address, the function code with 0x80 added, and the
                // code, plus two CRC bytes when HasCRC is set. For example, FC03 answered with
                // 0x83 and code 0x02 gives "02 - Illegal Data Access". Its CRC is not checked.
                ValidationResult = "Error 2: Network board responded with a Modbus exception " + ExceptionText(adu[2]);
                return TransactionResult.E_DEVICE_ERROR;
            }

            // Look for empty responses - no bytes
            if (adu.Count == 0)
            {
                // An empty list reaches this test, because both earlier tests need more bytes.
                ValidationResult = "Error 3: Network board did not respond";
                return TransactionResult.E_EMPTY;
            }

            // Look for invalid lengths
            if (adu.Count != mbResponseLen)
            {
                // The FC method sets mbResponseLen. For example, reading 2 holding registers with
                // CRC expects 3 + 4 + 2 = 9 bytes.
                ValidationResult = "Error 4: Network board Response was of incorrect length";
                return TransactionResult.E_INVLID_LENGTH;
            }

            // Look for invalid CRCs
            if (HasCRC)
            {
                // The CRC is checked only after the length matches, so a short frame reports a
                // length error rather than a CRC error.
                if (!CRC.CheckCRC(adu))
                {
                    ValidationResult = "Error 5: Network board responded with an incorrect CRC";
                    return TransactionResult.E_Response_CRC;
                }
            }

            return TransactionResult.E_OK;
        }

        public void FC01(byte address, UInt16 startCoil, UInt16 coilCount)
        {
            // 0x07D8 is 2008.
            if (coilCount > 0x07D8)
                throw new ArgumentOutOfRangeException("Maximum 2008 colis can be read at one time");

            mbFunctionCode = 0x01;
            mbAddress = address;
            mbStart = startCoil;
            mbQtyData = coilCount;
            // One bit per coil, rounded up to whole bytes, after the address, function code and
            // byte count. For example, 10 coils give 3 + 2 = 5 bytes, or 7 with CRC.
            mbResponseLen = 3 + (coilCount + 7) / 8;

            if (HasCRC)
                mbResponseLen += 2;

            ModbusTransaction();
        }

        public BitArray ReadCoils(byte address, UInt16 startCoil, UInt16 coilCount = 1)
        {
            FC01(address, startCoil, coilCount);

            if (!Success)
            {
                // With TransactionShouldThrow true a failure has already thrown, so null comes
                // back only when throwing is off.
                return null;
            }

            // Response[2] is the byte count. BitArray reads each byte lowest bit first, so 10
            // coils arrive as 16 bits and are trimmed to 10 below.
            BitArray result = new BitArray(Response.GetRange(3, Response[2]).ToArray());

            if (result.Length > coilCount)
            {
                result.Length = coilCount;
            }

            return result;
        }

        public void FC02(byte address, UInt16 startInput, UInt16 inputCount)
        {
            if (inputCount > 0x07D8)
                throw new ArgumentOutOfRangeException("Maximum 2008 inputs can be read at one time");

            mbFunctionCode = 0x02;
            mbAddress = address;
            mbStart = startInput;
            mbQtyData = inputCount;
            // Sized the same way as FC01: one bit per input, rounded up to bytes.
            mbResponseLen = 3 + (inputCount + 7) / 8;

            if (HasCRC)
                mbResponseLen += 2;

            ModbusTransaction();
        }

        public BitArray ReadInputs(byte address, UInt16 startInput, UInt16 inputCount = 1)
        {
            FC02(address, startInput, inputCount);

            if (!Success)
            {
                return null;
            }

            // Decoded the same way as ReadCoils, and trimmed to the padding-free count below.
            BitArray result = new BitArray(Response.GetRange(3, Response[2]).ToArray());

            if (result.Length > inputCount)
            {
                result.Length = inputCount;
            }

            return result;
        }

        public void FC03(byte address, UInt16 startReg, UInt16 regCount)
        {
            if (regCount > 125)
                throw new ArgumentOutOfRangeException("Maximum 125 holding registers can be read at one time");

            mbFunctionCode = 0x03;
            mbAddress = address;
            mbStart = startReg;
            mbQtyData = regCount;
            // Two bytes per register. For example, 125 registers give 253 bytes, or 255 with CRC.
            mbResponseLen = 3 + regCount * 2;

            if (HasCRC)
                mbResponseLen += 2;

            ModbusTransaction();
        }

        public List<UInt16> ReadHoldingRegisters(byte address, UInt16 startReg, UInt16 regCount)
        {
            FC03(address, startReg, regCount);

            if (!Success)
            {
                return null;
            }

            List<UInt16> ret = new List<UInt16>(regCount);

            for (int i = 0; i < regCount; i++)
            {
                // Each register is big-endian: the high byte is at 3 + 2i and the low byte follows
                // it.
                ret.Add((UInt16)(Response[3 + i * 2] << 8 | Response[4 + i * 2]));
            }

            return ret;
        }

        public UInt16 ReadHoldingRegister(byte address, UInt16 startReg)
        {
            FC03(address, startReg, 1);

            if (!Success)
            {
                // 0xFFFF is also a valid register value, so callers must check Success to tell it
                // apart from a failure.
                return 0xFFFF;
            }

            return (UInt16)(Response[3] << 8 | Response[4]);
        }

        public void FC04(byte address, UInt16 startReg, UInt16 regCount)
        {
            if (regCount > 125)
                throw new ArgumentOutOfRangeException("Maximum 125 input registers can be read at one time");

            mbFunctionCode = 0x04;
            mbAddress = address;
            mbStart = startReg;
            mbQtyData = regCount;
            mbResponseLen = 3 + regCount * 2;

            if (HasCRC)
                mbResponseLen += 2;

            ModbusTransaction();
        }

        public List<UInt16> ReadInputRegisters(byte address, UInt16 startReg, UInt16 regCount)
        {
            FC04(address, startReg, regCount);

            if (!Success)
            {
                return null;
            }

            List<UInt16> ret = new List<UInt16>(regCount);

            for (int i = 0; i < regCount; i++)
            {
                ret.Add((UInt16)(Response[3 + i * 2] << 8 | Response[4 + i * 2]));
            }

            return ret;
        }

        public UInt16 ReadInputRegister(byte address, UInt16 startReg)
        {
            FC04(address, startReg, 1);

            if (!Success)
            {
                // Same sentinel as ReadHoldingRegister. ScanPorts checks Success before it uses
                // the value.
                return 0xFFFF;
            }

            return (UInt16)(Response[3] << 8 | Response[4]);
        }

        public void FC05(byte address, UInt16 coil, bool coilState)
        {
            mbFunctionCode = 0x05;
            mbAddress = address;
            mbStart = coil;
            // 0xFF00 switches the coil on and 0x0000 switches it off. The value travels in the
            // quantity slot.
            mbQtyData = (UInt16)(coilState ? 0xFF00 : 0x0000);
            // A write reply is expected to be 6 bytes (address, function code, start, and value or
            // quantity), or 8 with CRC.
            mbResponseLen = 6;

            if (HasCRC)
                mbResponseLen += 2;

            ModbusTransaction();
        }

        public void WriteCoil(byte address, UInt16 coil, bool coilState)
        {
            FC05(address, coil, coilState);
        }

        public void FC06(byte address, UInt16 register, UInt16 data)
        {
            mbFunctionCode = 0x06;
            mbAddress = address;
            mbStart = register;
            mbQtyData = data;
            mbResponseLen = 6;

            if (HasCRC)
                mbResponseLen += 2;

            ModbusTransaction();
        }

        public void WriteHoldingRegister(byte address, UInt16 register, UInt16 data)
        {
            FC06(address, register, data);
        }

        public void FC0F(byte address, UInt16 startCoil, List<byte> data, int? coilCount = null)
        {
            // 0xF6 is 246 bytes, which is 1968 coils.
            if (data.Count > 0x00F6)
                throw new ArgumentOutOfRangeException("Maximum 1968 coils can be written at one time");

            mbFunctionCode = 0x0F;
            mbAddress = address;
            mbStart = startCoil;
            // Without a coil count every bit of the given bytes is a coil.
            mbQtyData = (UInt16)(coilCount ?? data.Count * 8);
            mbDataBytes = data;
            mbResponseLen = 6;

            if (HasCRC)
                mbResponseLen += 2;

            ModbusTransaction();
        }

        public void WriteCoils(byte address, UInt16 startCoil, List<byte> data)
        {
            FC0F(address, startCoil, data);
        }

        public void WriteCoils(byte address, UInt16 startCoil, BitArray data)
        {
            // One byte per eight coils, rounded up, and CopyTo packs the bits lowest first. For
            // example, 10 coils fill 2 bytes and pass a count of 10, so the 6 padding bits are not
            // counted as coils.
            byte[] d = new byte[(data.Count + 7) / 8];

            data.CopyTo(d, 0);

            FC0F(address, startCoil, new List<byte>(d), data.Count);
        }

        public void FC10(byte address, UInt16 startReg, List<UInt16> data)
        {
            // 0x7B is 123 registers.
            if (data.Count > 0x7B)
                throw new ArgumentOutOfRangeException("Maximum 123 holding registers can be written at one time");

            mbFunctionCode = 0x10;
            mbAddress = address;
            mbStart = startReg;
            mbQtyData = (UInt16)data.Count;
            mbDataWords = data;
            mbResponseLen = 6;

            if (HasCRC)
                mbResponseLen += 2;

            ModbusTransaction();
        }

        public void WriteHoldingRegisters(byte address, UInt16 startReg, List<UInt16> data)
        {
            FC10(address, startReg, data);
        }
    }
}
