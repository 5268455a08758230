using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;

namespace Network_Setup
{
    /// <summary>
    /// Serial transport for the Modbus requests built by ModbusProtocol. HasCRC is set so every
    /// expected response length includes the two CRC bytes that RTU framing carries.
    /// </summary>
    public sealed class ModbusSerialComm : ModbusProtocol
    {
        private string[] AvailablePorts { get; set; }

        public string PortName { get; private set; }

        private readonly SerialPort serialPort = new SerialPort();

        public ModbusSerialComm()
        {
            HasCRC = true;
        }


        /// <summary>
        /// ModbusTransaction normally throws a ModbusException, however, the initial
        /// comm scan may try to communicate on a port that is NOT the comm port
        /// For this case we just want a bad Result - not a thrown exception.
        /// This relies on the TransactionShouldThrow flag
        /// </summary>
        protected override void ModbusTransaction()
        {
            BuildRequestRTU();
            List<byte> adu = null;

            try
            {
                SendRequest(Request);
                // if we are trying to comm with the wrong port then this may 
                // never return a response
                adu = ReceiveResponse();
            }
            catch (Exception)
            {
                ClosePort();
                ValidationResult = "Error 0: Serial communication error";
                Result = TransactionResult.E_COMM_ERROR;

                if (TransactionShouldThrow)
                {
                    throw new ModbusException(ValidationResult);
                }
                return;
            }

            // ReceiveResponse never returns null, so validation always runs once a send has
            // succeeded. Response is replaced only when the reply is valid.
            if (adu != null)
            {
                ValidateResponse(adu);

                if (Success)
                {
                    Response = adu;
                }
            }
        }

        /// <summary>
        /// Must run before ScanPorts, which would throw on a null AvailablePorts. The names are
        /// sorted so the scan tries ports in a stable order, and it returns false when no ports
        /// exist.
        /// </summary>
        public bool DiscoverPorts()
        {
            AvailablePorts = SerialPort.GetPortNames();

            if (AvailablePorts.Length != 0)
            {
                Array.Sort(AvailablePorts);
                return true;
            }

            return false;
        }

        public bool ScanPorts()
        {
            // Failures must come back as a bad Result while probing, because ports that are not
            // the board may stay silent or answer with rubbish. The flag is set back to true on
            // both exits.
            TransactionShouldThrow = false;

            // Try to communicate with all ports discovered by DiscoverPorts
            foreach (string port in AvailablePorts)
            {
                // last PortName is the first one tried, any old port open should close out here
                ClosePort();

                PortName = port;

                if (!OpenPort())
                {
                    continue;
                }


                // Input register 242 (1-based, so 241 on the wire) on unit 1 is read as a board
                // id. Only ids 80 to 96 count as a supported board, and any other reply moves the
                // scan on to the next port.
                ushort id = ReadInputRegister(1, 242);
                if (!Success)
                {
                    continue;
                }

                if (id >= 80 && id <= 96)
                {
                    TransactionShouldThrow = true;
                    return true;
                }
            }

            // no successful communication, we can barely detect the DUT
            ClosePort();
            TransactionShouldThrow = true;
            return false;
        }

        /// <summary>
        /// Uses 38400 baud, 8 data bits, no parity, one stop bit and no handshake. It returns false
        /// rather than throwing when the port is busy or missing, so ScanPorts can skip that port.
        /// </summary>
        private bool OpenPort()
        {
            // hard coded to N, 8, 1 for all comm
            serialPort.PortName = PortName;
            serialPort.BaudRate = 38400;
            serialPort.Parity = Parity.None;
            serialPort.DataBits = 8;
            serialPort.StopBits = StopBits.One;
            serialPort.Handshake = Handshake.None;
            serialPort.WriteBufferSize = 2048;
            serialPort.ReadBufferSize = 2048;
            serialPort.RtsEnable = true;
            serialPort.ReadTimeout = 500;
            serialPort.WriteTimeout = 100;
            try
            {
                serialPort.Open();
                return serialPort.IsOpen;
            }
            catch
            {
                return false;
            }
        }

        public void ClosePort()
        {
            if (serialPort.IsOpen)
            {
                serialPort.Close();
            }

            // The same SerialPort instance is reopened later by OpenPort or SendRequest even after
            // Dispose.
            serialPort.Dispose();
        }
        private void SendRequest(List<byte> sendData)
        {
            if (!serialPort.IsOpen)
            {
                serialPort.Open();
            }

            // Discards stale bytes left over from an earlier or aborted exchange so they are not
            // read as part of this reply.
            serialPort.DiscardInBuffer();

            serialPort.Write(sendData.ToArray(), 0, sendData.Count);

            Debug.Write("\nTx:  ");
            foreach (byte b in sendData)
            {
                Debug.Write(string.Format("{0:X2} ", b));
            }
            Debug.Write('\n');
            Debug.Flush();
        }

        /// <summary>
        /// The first byte may take up to 200 ms to arrive. After each byte the wait drops to 50 ms,
        /// so a gap that long ends the frame. Reading stops after 256 bytes, which is more than any
        /// valid RTU frame. A silent port returns an empty list, and validation reports that as
        /// E_EMPTY.
        /// </summary>
        private List<byte> ReceiveResponse()
        {
            List<byte> response = new List<byte>(mbResponseLen);

            int i = 0;
            Stopwatch stopWatch = Stopwatch.StartNew();
            int timeOut = 200;

            stopWatch.Reset();
            stopWatch.Start();

            do
            {
                if (serialPort.BytesToRead > 0)
                {
                    stopWatch.Restart();
                    timeOut = 50;
                    response.Add((byte)serialPort.ReadByte());

                    if (++i == 256)
                    {
                        break;
                    }
                }

            } while (stopWatch.ElapsedMilliseconds < timeOut);

            Debug.Write("Rx:  ");
            foreach (byte b in response)
            {
                Debug.Write(string.Format("{0:X2} ", b));
            }
            Debug.Write('\n');
            Debug.Flush();

            return response;
        }
    }
}
