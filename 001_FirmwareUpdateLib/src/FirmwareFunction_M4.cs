using System;

namespace FirmwareUpdateLib
{
    /// <summary>
    /// Worker of the TI_M4 dialog. It sends the payload in p.m_pBuf (p.m_Len bytes) to the
    /// Cortex-M4 serial boot loader, whose packets are [size][checksum][command and data].
    /// </summary>
    class FirmwareFunction_M4
    {
        public TI_M4 p;

        // bootloader commands
        private const byte COMMAND_PING = 0x20;
        private const byte COMMAND_DOWNLOAD = 0x21;
        private const byte COMMAND_GET_STATUS = 0x23;
        private const byte COMMAND_SEND_DATA = 0x24;
        private const byte COMMAND_RESET = 0x25;
        private const byte COMMAND_RET_SUCCESS = 0x40;

        private const byte ACK = 0xCC;
        private const int MAX_DATA_SIZE = 64;

        public void Excute()
        {
            byte[] sendBuf = new byte[MAX_DATA_SIZE + 1];
            int sent = 0;
            int size;

            p.SetProgressBarMaxNum((int)p.m_Len);
            p.SetBarValue(0);

            if (!p.m_Port.OpenPort(p.DeviceBuadrate))
            {
                Finish("Fail to open COM port!");
                return;
            }
            p.m_Port.ClearReadBuf();

            // Two 0x55 bytes let the boot loader find the baud rate; it answers ACK.
            p.SetStatusInfo("Connecting...");
            sendBuf[0] = 0x55;
            sendBuf[1] = 0x55;
            p.m_Port.SendData(sendBuf, 0, 2);
            if (!GetAck())
            {
                Finish("Fail to Connect the boot loader!");
                return;
            }

            sendBuf[0] = COMMAND_PING;
            if (!SendCommand(sendBuf, 1))
            {
                Finish("Ping failed!");
                return;
            }

            // DOWNLOAD takes the program address and size, most significant byte first, and erases
            // that range.
            p.SetStatusInfo("Erasing flash ...");
            sendBuf[0] = COMMAND_DOWNLOAD;
            PutLong(sendBuf, 1, 0);
            PutLong(sendBuf, 5, p.m_Len);
            if (!SendCommand(sendBuf, 9) || !GetStatus())
            {
                Finish("Fail to erase flash !");
                return;
            }

            p.SetStatusInfo("Writing...");
            while (sent < p.m_Len)
            {
                if (p.m_bStop)
                {
                    Finish("Fail to write flash !");
                    return;
                }
                size = (int)Math.Min(MAX_DATA_SIZE, p.m_Len - sent);
                sendBuf[0] = COMMAND_SEND_DATA;
                Array.Copy(p.m_pBuf, sent, sendBuf, 1, size);
                if (!SendCommand(sendBuf, size + 1) || !GetStatus())
                {
                    Finish("Fail to write flash !");
                    return;
                }
                sent += size;
                p.SetBarValue(sent);
            }

            sendBuf[0] = COMMAND_RESET;
            if (!SendCommand(sendBuf, 1))
            {
                Finish("Fail to reset the device !");
                return;
            }
            Finish("Complete !");
        }

        private void Finish(string text)
        {
            p.SetStatusInfo(text);
            p.m_bTheadIsOn = false;
            p.SetStartBn(true);
        }

        private static void PutLong(byte[] buf, int offset, long value)
        {
            buf[offset] = (byte)(value >> 24);
            buf[offset + 1] = (byte)(value >> 16);
            buf[offset + 2] = (byte)(value >> 8);
            buf[offset + 3] = (byte)value;
        }

        /// <summary>
        /// Sends count bytes of data as one packet. The size byte counts the whole packet and the
        /// checksum is the low byte of the sum of the data.
        /// </summary>
        private bool SendCommand(byte[] data, int count)
        {
            byte[] packet = new byte[count + 2];
            packet[0] = (byte)(count + 2);
            for (int i = 0; i < count; i++)
            {
                packet[1] += data[i];
            }
            Array.Copy(data, 0, packet, 2, count);
            p.m_Port.SendData(packet, 0, packet.Length);
            return GetAck();
        }

        /// <summary>
        /// Zero bytes before the answer are skipped. True for ACK; false for NAK or no answer.
        /// </summary>
        private bool GetAck()
        {
            byte[] answer = new byte[1];
            while (p.m_Port.ReadData(answer, 0, 1) == 1)
            {
                if (answer[0] != 0)
                {
                    return answer[0] == ACK;
                }
            }
            return false;
        }

        /// <summary>
        /// GET_STATUS makes the device send a packet holding one status byte, which the host
        /// acknowledges with 0x00 ACK.
        /// </summary>
        private bool GetStatus()
        {
            byte[] packet = new byte[3];
            packet[0] = COMMAND_GET_STATUS;
            if (!SendCommand(packet, 1))
            {
                return false;
            }
            do
            {
                if (p.m_Port.ReadData(packet, 0, 1) != 1)
                {
                    return false;
                }
            } while (packet[0] == 0);
            if (p.m_Port.ReadData(packet, 1, 2) != 2)
            {
                return false;
            }
            p.m_Port.SendData(new byte[] { 0x00, ACK }, 0, 2);
            return packet[0] == 3 && packet[1] == packet[2] && packet[2] == COMMAND_RET_SUCCESS;
        }
    }
}
