// Stand-in for the maker's serial connector library (namespace ConnectorTool), which is not here.
// It carries only the members the dialogs call, over System.IO.Ports.SerialPort. No member
// throws: the callers run on worker threads without try/catch, so a failed write is dropped and
// a read returns the bytes that came before its timeout (0 for a silent device).
using System;
using System.Diagnostics;
using System.IO.Ports;

namespace ConnectorTool
{
    public class SerialConnector
    {
        private SerialPort port;
        private int readTimeout = 500;

        public void SetSerialItem(SerialPort serialPort)
        {
            port = serialPort;
        }

        /// <summary>Closes the port if it is open, sets the rate and opens it again.</summary>
        public bool OpenPort(int baudRate)
        {
            try
            {
                if (port.IsOpen)
                {
                    port.Close();
                }
                port.BaudRate = baudRate;
                port.Open();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool IsOpen()
        {
            return port != null && port.IsOpen;
        }

        public void ClearReadBuf()
        {
            try
            {
                port.DiscardInBuffer();
            }
            catch (Exception)
            {
            }
        }

        public void SendData(byte[] buf, int offset, int count)
        {
            try
            {
                port.Write(buf, offset, count);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>Waits up to ReadTimeout for count bytes and returns how many came.</summary>
        public int ReadData(byte[] buf, int offset, int count)
        {
            int got = 0;
            Stopwatch clock = Stopwatch.StartNew();
            while (got < count)
            {
                int left = readTimeout - (int)clock.ElapsedMilliseconds;
                if (left <= 0)
                {
                    break;
                }
                try
                {
                    port.ReadTimeout = left;
                    got += port.Read(buf, offset + got, count - got);
                }
                catch (Exception)
                {
                    break;
                }
            }
            return got;
        }

        public int ReadData_NC(byte[] buf, int offset, int count)
        {
            return ReadData(buf, offset, count);
        }

        public int WriteTimeout
        {
            set { port.WriteTimeout = value; }
        }

        public int ReadTimeout
        {
            set { readTimeout = value; }
        }

        public int Buadrate
        {
            set
            {
                try
                {
                    port.BaudRate = value;
                }
                catch (Exception)
                {
                }
            }
        }

        public bool Rts
        {
            set
            {
                try
                {
                    port.RtsEnable = value;
                }
                catch (Exception)
                {
                }
            }
        }

        public bool Dtr
        {
            set
            {
                try
                {
                    port.DtrEnable = value;
                }
                catch (Exception)
                {
                }
            }
        }

        public bool Break
        {
            set
            {
                try
                {
                    port.BreakState = value;
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
