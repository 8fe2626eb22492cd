/*
 * Flashes a firmware image to a device over a serial port, using two byte-level protocols that
 * share one block encoding. Each Excute method first turns an Intel hex buffer into a binary image
 * in place when the buffer starts with ':', optionally sends a switch command and checks its
 * one-byte reply, then drives the device and reports status and progress through p. Excute_365
 * runs Connect365 (baud sync), erase365 and then WriteFlash365 until that succeeds or the stop
 * flag is set. Excute_365_DB streams the image byte by byte, with a reply to each byte. Both
 * writers swap each byte's nibbles and add its position before sending, and every exit clears
 * m_bTheadIsOn.
 */
using System;
using ConnectorTool;

namespace FirmwareUpdateLib
{
    class FirmwareFunction_365
    {
        /// <summary>
        /// 256-entry lookup table for the 16-bit CRC with polynomial 0x1021 (entry 1 is the
        /// polynomial itself), indexed by one byte at a time in GetCRC.
        /// </summary>
        private ulong[] table = { 0x0000, 0x1021, 0x2042, 0x3063, 0x4084, 0x50a5,
	        0x60c6, 0x70e7, 0x8108, 0x9129, 0xa14a, 0xb16b, 0xc18c, 0xd1ad, 0xe1ce, 0xf1ef,
	        0x1231, 0x0210, 0x3273, 0x2252, 0x52b5, 0x4294, 0x72f7, 0x62d6, 0x9339, 0x8318,
	        0xb37b, 0xa35a, 0xd3bd, 0xc39c, 0xf3ff, 0xe3de, 0x2462, 0x3443, 0x0420, 0x1401,
	        0x64e6, 0x74c7, 0x44a4, 0x5485, 0xa56a, 0xb54b, 0x8528, 0x9509, 0xe5ee, 0xf5cf,
	        0xc5ac, 0xd58d, 0x3653, 0x2672, 0x1611, 0x0630, 0x76d7, 0x66f6, 0x5695, 0x46b4,
	        0xb75b, 0xa77a, 0x9719, 0x8738, 0xf7df, 0xe7fe, 0xd79d, 0xc7bc, 0x48c4, 0x58e5,
	        0x6886, 0x78a7, 0x0840, 0x1861, 0x2802, 0x3823, 0xc9cc, 0xd9ed, 0xe98e, 0xf9af,
	        0x8948, 0x9969, 0xa90a, 0xb92b, 0x5af5, 0x4ad4, 0x7ab7, 0x6a96, 0x1a71, 0x0a50,
	        0x3a33, 0x2a12, 0xdbfd, 0xcbdc, 0xfbbf, 0xeb9e, 0x9b79, 0x8b58, 0xbb3b, 0xab1a,
	        0x6ca6, 0x7c87, 0x4ce4, 0x5cc5, 0x2c22, 0x3c03, 0x0c60, 0x1c41, 0xedae, 0xfd8f,
	        0xcdec, 0xddcd, 0xad2a, 0xbd0b, 0x8d68, 0x9d49, 0x7e97, 0x6eb6, 0x5ed5, 0x4ef4,
	        0x3e13, 0x2e32, 0x1e51, 0x0e70, 0xff9f, 0xefbe, 0xdfdd, 0xcffc, 0xbf1b, 0xaf3a,
	        0x9f59, 0x8f78, 0x9188, 0x81a9, 0xb1ca, 0xa1eb, 0xd10c, 0xc12d, 0xf14e, 0xe16f,
	        0x1080, 0x00a1, 0x30c2, 0x20e3, 0x5004, 0x4025, 0x7046, 0x6067, 0x83b9, 0x9398,
	        0xa3fb, 0xb3da, 0xc33d, 0xd31c, 0xe37f, 0xf35e, 0x02b1, 0x1290, 0x22f3, 0x32d2,
	        0x4235, 0x5214, 0x6277, 0x7256, 0xb5ea, 0xa5cb, 0x95a8, 0x8589, 0xf56e, 0xe54f,
	        0xd52c, 0xc50d, 0x34e2, 0x24c3, 0x14a0, 0x0481, 0x7466, 0x6447, 0x5424, 0x4405,
	        0xa7db, 0xb7fa, 0x8799, 0x97b8, 0xe75f, 0xf77e, 0xc71d, 0xd73c, 0x26d3, 0x36f2,
	        0x0691, 0x16b0, 0x6657, 0x7676, 0x4615, 0x5634, 0xd94c, 0xc96d, 0xf90e, 0xe92f,
	        0x99c8, 0x89e9, 0xb98a, 0xa9ab, 0x5844, 0x4865, 0x7806, 0x6827, 0x18c0, 0x08e1,
	        0x3882, 0x28a3, 0xcb7d, 0xdb5c, 0xeb3f, 0xfb1e, 0x8bf9, 0x9bd8, 0xabbb, 0xbb9a,
	        0x4a75, 0x5a54, 0x6a37, 0x7a16, 0x0af1, 0x1ad0, 0x2ab3, 0x3a92, 0xfd2e, 0xed0f,
	        0xdd6c, 0xcd4d, 0xbdaa, 0xad8b, 0x9de8, 0x8dc9, 0x7c26, 0x6c07, 0x5c64, 0x4c45,
	        0x3ca2, 0x2c83, 0x1ce0, 0x0cc1, 0xef1f, 0xff3e, 0xcf5d, 0xdf7c, 0xaf9b, 0xbfba,
	        0x8fd9, 0x9ff8, 0x6e17, 0x7e36, 0x4e55, 0x5e74, 0x2e93, 0x3eb2, 0x0ed1, 0x1ef0
        };

        /// <summary>
        /// Used only to build the failure message when the switch reply is wrong.
        /// </summary>
        private string FW_update_type;

        /// <summary>
        /// Must be assigned before the Excute methods, hexTobin, Connect365, erase365 or
        /// WriteFlash365 run, since they read its buffer, length, port, stop flag and status
        /// methods without a null check.
        /// </summary>
        public W78E365 p;

        public FirmwareFunction_365(String FirmwareType) : base()
        {
            FW_update_type = FirmwareType;
        }

        /// <summary>
        /// Runs the full update in order: optional hex conversion, optional switch handshake,
        /// connect, erase, write. Each failing step sets a status text, clears m_bTheadIsOn and
        /// returns.
        /// </summary>
        public void Excute_365()
        {
            int ret = 0, Retry;
            String Line;
            byte[] InBuffer = new byte[5];

            // 58 is ':', the first character of an Intel hex record; any other first byte means
            // the buffer is taken as a binary image already.
            if (p.m_pBuf[0] == 58)
            {
                if (!this.hexTobin())
                {
                    // The buffer is dropped because hexTobin has already cleared it and may have
                    // partly overwritten it.
                    p.m_pBuf = null;
                    p.SetStatusInfo("Fail to convert the input from hex to bin!");
                    p.m_bTheadIsOn = false;
                    return;
                }
            }

            if (p.NeedSwitchRS232)
            {
                // The port is opened here only on the switch path; otherwise Connect365 expects it
                // to be open already and fails if it is not.
                p.m_Port.OpenPort(p.DeviceBuadrate);
                if (!p.m_Port.IsOpen())
                {
                    p.SetStatusInfo("Fail to open COM port!");
                    p.m_bTheadIsOn = false;
                    return;
                }
                p.m_Port.ClearReadBuf();

                p.m_Port.SendData(p.SwitchCmd, 0, p.SwitchCmdLength);
                System.Threading.Thread.Sleep(10);

                // Polls up to 20 times, 50 ms apart, for one reply byte; if none arrives
                // InBuffer[0] keeps its initial 0 and the check below fails.
                Retry = 20;
                ret = 0;
                while (ret != 1 && Retry > 0)
                {
                    ret = p.m_Port.ReadData(InBuffer, 0, 1);
                    System.Threading.Thread.Sleep(50);
                    Retry--;
                }

                if (InBuffer[0] != 0xaa)
                {
                    Line = "Fail to Connect the " + FW_update_type + " !";
                    p.SetStatusInfo(Line);
                    p.m_bTheadIsOn = false;
                    return;
                }
            }

            p.SetStatusInfo("Connecting...!");

            if (!this.Connect365())
            {
                p.SetStatusInfo("Connect to device failed !");
                p.m_bTheadIsOn = false;
                return;
            }

            p.SetStatusInfo("Erasing flash ...");

            // erase365 runs once with no retry, unlike the write step below.
            if (!this.erase365())
            {
                p.SetStatusInfo("Fail to erase flash !");
                p.m_bTheadIsOn = false;
                return;
            }

            p.SetStatusInfo("Writing...");
            p.ShowLoading(true);
            p.ShowProgressText(true);
            p.SetProgressNum("0%");
            // WriteFlash365 restarts the whole transfer each time it returns false, so this loop
            // ends only on success or when m_bStop is set; an image under 256 bytes makes every
            // attempt fail at once.
            while (!p.m_bStop)
            {
                if (this.WriteFlash365())
                {
                    break;
                }
            }
            // Reaching here with m_bStop set is reported as a failed write.
            if (p.m_bStop)
            {
                p.SetStatusInfo("Fail to write flash !");
                p.m_bTheadIsOn = false;
                p.ShowLoading(false);
                p.ShowProgressText(false);
                return;
            }
            p.SetStatusInfo("Complete !");
            p.m_bTheadIsOn = false;
            p.ShowLoading(false);
            p.ShowProgressText(false);
        }

        /// <summary>
        /// Writes the image with a different protocol: there are no connect or erase steps, the
        /// length is announced once, and each encoded byte is sent alone and answered by the
        /// device. Two 128-byte blocks form one sector, and the second block of a pair adds 128
        /// more to each byte's offset.
        /// </summary>
        public void Excute_365_DB()
        {
            int ret, Retry;
            long len;
            int i, sector, start;
            byte SUM_Out;
            String Line;
            byte[] InBuffer = new byte[5];
            // OutBuffer holds one encoded 128-byte block; INIT carries the length header and later
            // the bytes of the sum exchange.
            byte[] OutBuffer = new byte[128];
            byte[] INIT = new byte[30];

            if (p.m_pBuf[0] == 58)
            {
                if (!this.hexTobin())
                {
                    p.m_pBuf = null;
                    p.SetStatusInfo("Fail to convert the input from hex to bin!");
                    p.m_bTheadIsOn = false;
                    return;
                }
            }

            // The firmware is copied after any hex conversion, so Firm holds the binary image.
            // The 128 spare bytes let the last partial block read zeros.
            len = p.m_Len;
            byte[] Firm = new byte[len + 128];
            System.Array.Copy(p.m_pBuf, Firm, len);

            if (p.NeedSwitchRS232)
            {
                p.m_Port.OpenPort(p.DeviceBuadrate);
                if (!p.m_Port.IsOpen())
                {
                    p.SetStatusInfo("Fail to open COM port!");
                    p.m_bTheadIsOn = false;
                    return;
                }
                p.m_Port.ClearReadBuf();

                p.m_Port.SendData(p.SwitchCmd, 0, p.SwitchCmdLength);
                // This protocol waits longer (250 ms, then up to 10 polls 200 ms apart) and
                // expects 0xcc rather than 0xaa.
                System.Threading.Thread.Sleep(250);

                Retry = 10;
                ret = 0;
                while (ret != 1 && Retry > 0)
                {
                    ret = p.m_Port.ReadData(InBuffer, 0, 1);
                    System.Threading.Thread.Sleep(200);   // 轉換需要時間
                    Retry--;
                }

                if (InBuffer[0] != 0xcc)
                {
                    Line = "Fail to Connect the " + FW_update_type + " !";
                    p.SetStatusInfo(Line);
                    p.m_bTheadIsOn = false;
                    return;
                }
            }

            // Announces the length as three single bytes 25 ms apart: 0, then the low byte, then
            // the high byte. Only bits 0–15 of len survive the byte casts; e.g. 0x1234 bytes go as
            // 0x34, 0x12.
            INIT[0] = 0x0;
            INIT[1] = (byte)(len & 255);
            INIT[2] = (byte)(len >> 8);

            p.m_Port.SendData(INIT, 0, 1);
            System.Threading.Thread.Sleep(25);
            p.m_Port.SendData(INIT, 1, 1);
            System.Threading.Thread.Sleep(25);
            p.m_Port.SendData(INIT, 2, 1);
            System.Threading.Thread.Sleep(25);

            InBuffer[0] = 0;   // clear before read it back        
            p.m_Port.ReadData(InBuffer, 0, 1);

            if (InBuffer[0] != 0xaa)
            {
                p.SetStatusInfo("Failed");
                p.m_bTheadIsOn = false;
                return;
            }

            p.SetStatusInfo("Writing...");
            p.ShowLoading(true);
            p.ShowProgressText(true);
            p.SetProgressNum("0%");

            // sector counts completed 256-byte pairs and start is the byte offset into Firm; both
            // feed the block encoding.
            sector = 0;
            start = 0;
            while (len > 0)
            {
                if (p.m_bStop)
                {
                    p.ShowLoading(false);
                    p.ShowProgressText(false);
                    p.SetStatusInfo("Failed");
                    p.m_bTheadIsOn = false;
                    return;
                }

                // Each byte's nibbles are swapped and its index plus sector added, mod 256; e.g.
                // 0x12 at i = 3 in sector 0 becomes 0x21 + 3 = 0x24.
                for (i = 0; i < 128; i++)
                    OutBuffer[i] = (byte)((((Firm[i + start] & 15) << 4) + (Firm[i + start] >> 4) + i + (sector)) % 256);
                // SUM_Out is the byte sum of the encoded block, wrapping mod 256; the value the
                // device sends after 0xdd is compared with it.
                SUM_Out = 0;
                for (i = 0; i < 128; i++)
                    SUM_Out += OutBuffer[i];

                // Every byte is sent alone and answered: 0xaa accepts it, 0xa4 asks for it again
                // (up to two resends), 0xdd starts the sum exchange, and any other reply aborts
                // the run.
                for (i = 0; i < 128; i++)
                {

                    p.m_Port.SendData(OutBuffer, i, 1);
                    InBuffer[0] = 0;
                    ret = 0;
                    ret = p.m_Port.ReadData(InBuffer, 0, 1);
                    // If no byte came, one more read is tried after 500 ms; ret keeps its old
                    // value, so the next check of ret still sees the miss and waits again.
                    if (ret != 1)
                    {
                        System.Threading.Thread.Sleep(500);
                        p.m_Port.ReadData(InBuffer, 0, 1);
                    }
                    if (InBuffer[0] == 0xa4)
                    {
                        p.m_Port.SendData(OutBuffer, i, 1);
                        System.Threading.Thread.Sleep(5);
                        ret = p.m_Port.ReadData(InBuffer, 0, 1);
                    }
                    if (ret != 1)
                    {
                        System.Threading.Thread.Sleep(500);
                        p.m_Port.ReadData(InBuffer, 0, 1);
                    }
                    if (InBuffer[0] == 0xa4)
                    {
                        p.m_Port.SendData(OutBuffer, i, 1);
                        System.Threading.Thread.Sleep(5);
                        ret = p.m_Port.ReadData(InBuffer, 0, 1);
                    }
                    if (ret != 1)
                    {
                        System.Threading.Thread.Sleep(500);
                        p.m_Port.ReadData(InBuffer, 0, 1);
                    }
                    if (InBuffer[0] != 0xaa && InBuffer[0] != 0xdd)
                    {
                        p.ShowLoading(false);
                        p.ShowProgressText(false);
                        p.SetStatusInfo("Failed");
                        p.m_bTheadIsOn = false;
                        return;
                    }
                    // On 0xdd the host reads the device's sum and answers 0xaa on a match or 0x55
                    // on a mismatch; a mismatch ends the run after the answer is sent.
                    if (InBuffer[0] == 0xdd)
                    {
                        System.Threading.Thread.Sleep(50);
                        INIT[0] = 0;
                        p.m_Port.ReadData(INIT, 0, 1);
                        if (INIT[0] != SUM_Out)
                        {
                            INIT[1] = 0x55;
                        }
                        else
                        {
                            INIT[1] = 0xaa;
                        }
                        p.m_Port.SendData(INIT, 1, 1);

                        if (INIT[1] == 0x55)
                        {
                            p.ShowLoading(false);
                            p.ShowProgressText(false);
                            p.SetStatusInfo("Failed");
                            p.m_bTheadIsOn = false;
                            return;
                        }

                        // SUM_Out is reused as a counter here: up to 20 reads, 10 ms apart, for
                        // the device's closing 0xaa.
                        SUM_Out = 0;
                        INIT[0] = 0;
                        while (p.m_Port.ReadData(INIT, 0, 1) != 1 && ++SUM_Out < 20)
                        {
                            System.Threading.Thread.Sleep(10);
                        }

                        if (INIT[0] != 0xaa)
                        {
                            p.ShowLoading(false);
                            p.ShowProgressText(false);
                            p.SetStatusInfo("Failed");
                            p.m_bTheadIsOn = false;
                            return;
                        }
                    }
                }


                start += 128;
                len -= 128;

                // An image that ends within the first block of a pair leaves here, before the
                // progress update and the sector increment.
                if (len <= 0)
                {
                    p.m_Port.SendData(OutBuffer, i, 1);
                    break;
                }

                // Progress is the share already sent; with m_Len 1000 and len 872 after one block
                // this gives 128 * 100 / 1000 = 12%.
                p.SetProgressNum(((p.m_Len - len) * 100 / p.m_Len).ToString() + "%");

                if (p.m_bStop)
                {
                    p.ShowLoading(false);
                    p.ShowProgressText(false);
                    p.SetStatusInfo("Failed");
                    p.m_bTheadIsOn = false;
                    return;
                }

                // The second block of each pair adds 128 to the index, so positions run 0–255
                // across the sector.
                for (i = 0; i < 128; i++)
                    OutBuffer[i] = (byte)((((Firm[i + start] & 15) << 4) + (Firm[i + start] >> 4) + i + 128 + (sector)) % 256);
                SUM_Out = 0;
                for (i = 0; i < 128; i++)
                    SUM_Out += OutBuffer[i];

                // Same per-byte replies, resends and sum exchange as for the first block of the
                // pair.
                for (i = 0; i < 128; i++)
                {

                    p.m_Port.SendData(OutBuffer, i, 1);
                    InBuffer[0] = 0;
                    ret = 0;
                    ret = p.m_Port.ReadData(InBuffer, 0, 1);
                    if (ret != 1)
                    {
                        System.Threading.Thread.Sleep(500);
                        p.m_Port.ReadData(InBuffer, 0, 1);
                    }
                    if (InBuffer[0] == 0xa4)
                    {
                        p.m_Port.SendData(OutBuffer, i, 1);
                        System.Threading.Thread.Sleep(5);
                        ret = p.m_Port.ReadData(InBuffer, 0, 1);
                    }
                    if (ret != 1)
                    {
                        System.Threading.Thread.Sleep(500);
                        p.m_Port.ReadData(InBuffer, 0, 1);
                    }
                    if (InBuffer[0] == 0xa4)
                    {
                        p.m_Port.SendData(OutBuffer, i, 1);
                        System.Threading.Thread.Sleep(5);
                        ret = p.m_Port.ReadData(InBuffer, 0, 1);
                    }
                    if (ret != 1)
                    {
                        System.Threading.Thread.Sleep(500);
                        p.m_Port.ReadData(InBuffer, 0, 1);
                    }
                    if (InBuffer[0] != 0xaa && InBuffer[0] != 0xdd)
                    {
                        p.ShowLoading(false);
                        p.ShowProgressText(false);
                        p.SetStatusInfo("Failed");
                        p.m_bTheadIsOn = false;
                        return;
                    }
                    if (InBuffer[0] == 0xdd)
                    {
                        System.Threading.Thread.Sleep(50);
                        INIT[0] = 0;
                        p.m_Port.ReadData(INIT, 0, 1);
                        if (INIT[0] != SUM_Out)
                        {
                            INIT[1] = 0x55;
                        }
                        else
                        {
                            INIT[1] = 0xaa;
                        }
                        p.m_Port.SendData(INIT, 1, 1);

                        if (INIT[1] == 0x55)
                        {
                            p.ShowLoading(false);
                            p.ShowProgressText(false);
                            p.SetStatusInfo("Failed");
                            p.m_bTheadIsOn = false;
                            return;
                        }

                        SUM_Out = 0;
                        INIT[0] = 0;
                        while (p.m_Port.ReadData(INIT, 0, 1) != 1 && ++SUM_Out < 20)
                        {
                            System.Threading.Thread.Sleep(10);
                        }

                        if (INIT[0] != 0xaa)
                        {
                            p.ShowLoading(false);
                            p.ShowProgressText(false);
                            p.SetStatusInfo("Failed");
                            p.m_bTheadIsOn = false;
                            return;
                        }
                    }
                }

                start += 128;
                len -= 128;
                // sector advances once per 256 bytes, shifting every offset of the next pair by
                // one.
                sector++;

                p.SetProgressNum(((p.m_Len - len) * 100 / p.m_Len).ToString() + "%");
            }

            p.SetStatusInfo("Complete !");
            p.m_bTheadIsOn = false;
            p.ShowLoading(false);
            p.ShowProgressText(false);
        }

        // convert intel hex to bin
        public bool hexTobin()
        {
            // Parses the Intel hex text held in p.m_pBuf and writes the decoded bytes back into
            // the same buffer at their addresses, leaving p.m_Len as the highest address written
            // plus one. Returns true on an end-of-file record and false if the text runs out
            // first.
            bool flag = true;
            int Length = 0, address = 0, data = 0;

            char[] c = new char[255];
            char[] hexText;
            string str;
            // ptr starts at 1 to step over the first ':'; c[0] is set to ':' by hand so field
            // offsets inside c match the record layout.
            int ptr = 1;
            int i;
            int Hi_Bi = 0, Lo_Bi = 0;

            // One extra char holds '\0' so the scan below can read hexText[ptr] when ptr reaches
            // Len, since it tests the character before the bound.
            hexText = new char[p.m_Len + 1];
            long Len = p.m_Len;
            System.Array.Copy(p.m_pBuf, hexText, p.m_Len);
            // The old text is zeroed so gaps between records read as 0 in the binary image.
            System.Array.Clear(p.m_pBuf, 0, (int)p.m_Len);
            hexText[p.m_Len] = '\0';
            p.m_Len = 0;

            // Each pass copies one record, up to the next ':', into c from index 1: c[1..2] is the
            // byte count, c[3..6] the address, c[7..8] the type, and data starts at c[9]. Only the
            // second type digit, c[8], picks the case.
            while (flag && ptr < Len)
            {
                c[0] = ':';
                i = 1;
                str = "";
                while (hexText[ptr] != ':' && ptr < Len)
                    c[i++] = hexText[ptr++];
                ptr++;                                          // jump ':'

                // Example: ':0400100001020304E2' has count 4, address 0x0010 and type 00, so bytes
                // 1, 2, 3 and 4 land at 0x10–0x13 plus Hi_Bi, and m_Len becomes at least 0x14 +
                // Hi_Bi.
                if (c[8] == '0')
                {
                    str += c[3];
                    str += c[4];
                    str += c[5];
                    str += c[6];
                    Lo_Bi = Convert.ToInt32(str, 16);           // Lower 16-bit address ready

                    // A data record is stored only when its 16-bit address is below 0xFFF8: the
                    // first test rejects 0xFFF8–0xFFFF and the other two reject nothing beyond
                    // that range.
                    if ((Lo_Bi & 0xfff8) != 0xfff8 && (Lo_Bi & 0xfffa) != 0xfffa && (Lo_Bi & 0xfffd) != 0xfffb)
                    {
                        // The checksum and the line break (CR LF or LF alone) before the terminator
                        // are cut off and never validated.
                        c[i - (c[i - 2] == '\r' ? 4 : 3)] = '\0';
                        str = "";
                        str += c[1];
                        str += c[2];
                        Length = Convert.ToInt32(str, 16);          // Data Length Ready
                        address = 0;
                        for (data = 0; data < Length; data++)
                        {
                            str = "";
                            str += c[9 + (address++)];
                            str += c[9 + (address++)];
                            // The destination is the record address plus the base set by the last
                            // type 2 or type 4 record.
                            p.m_pBuf[Lo_Bi + Hi_Bi + data] = (byte)Convert.ToInt32(str, 16);    // update PROM[]
                        }
                        // m_Len follows the end of the highest record rather than a byte total, so
                        // records in any order give the same length.
                        if (Lo_Bi + Hi_Bi + data > p.m_Len)
                            p.m_Len = Lo_Bi + Hi_Bi + data;
                    }
                }
                else if (c[8] == '4')
                {
                    str = "";
                    str += c[9];
                    str += c[10];
                    str += c[11];
                    str += c[12];
                    // Type 4 (extended linear address) puts its value in bits 16–31 of the base;
                    // e.g. 0001 gives 0x10000.
                    Hi_Bi = Convert.ToInt32(str, 16) << 16;
                }
                else if (c[8] == '2')
                {
                    str = "";
                    str += c[9];
                    str += c[10];
                    str += c[11];
                    str += c[12];
                    // Type 2 (extended segment address) gives a base of its value times 16; e.g.
                    // 1000 gives 0x10000.
                    Hi_Bi = Convert.ToInt32(str, 16) << 4;
                }
                else if (c[8] == '1') // the end of file
                {
                    // The end-of-file record is the only way to return true; other types such as
                    // 03 or 05 fall through and are ignored.
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Table-driven CRC with start value 0 over the first len bytes. Only bits 8–15 of u feed
        /// the index, so the low 16 bits of the result follow the 16-bit CRC; u is never masked, so
        /// bits above 16 keep the shifted-out history.
        /// </summary>
        public ulong GetCRC(byte[] Byte, ulong len)
        {
            uint i;
            ulong u = 0;

            for (i = 0; i < len; i++)
                u = table[((u >> 8) ^ Byte[i]) & 0xff] ^ (u << 8);

            return u;
        }

        /// <summary>
        /// Byte-stuffs the first len bytes of In in place: each 0x0f, 0x04 or 0x05 gets a 0x05
        /// before it, and a final 0x04 ends the frame. Returns the new length, so In must have room
        /// for up to 2 * len + 1 bytes. Example: {0x01, 0x04} becomes {0x01, 0x05, 0x04, 0x04} and
        /// 4 is returned.
        /// </summary>
        public int appendEscaped(byte[] In, uint len)
        {
            int d = 0;
            int j = 0;

            byte[] Out = new byte[len * 2 + 1];

            for (d = 0; d < len; d++)
            {
                if (In[d] == 0x0f || In[d] == 0x04 || In[d] == 0x05)
                    Out[j++] = 0x05;
                Out[j++] = (byte)In[d];
            }
            Out[j++] = 0x04;
            System.Array.Copy(Out, In, j);

            return j;
        }

        /// <summary>
        /// Synchronises with the device: waits for a run of zero bytes, sends four zeros, moves to
        /// 38400 baud and, if 0x55 is not echoed there, scans the five rates. A rate-specific value
        /// must then be echoed, followed by a 0x33/0x00 exchange, before the closing bytes are
        /// sent.
        /// </summary>
        public bool Connect365()
        {
            int d, Retry;
            byte[] InBuffer = new byte[30];
            byte SUM;
            int[] BRTable = { 9600, 19200, 38400, 57600, 115200 };


            // Starts at 115200 and needs the port already open; this method never opens it.
            p.m_Port.Buadrate = BRTable[4];  // start with high rate
            if (!p.m_Port.IsOpen())
            {
                return false;
            }

            d = 0;
            InBuffer[1] = 0x05;
            Retry = 3;

            // Waits for three zero bytes in a row, and any other byte resets the count; there is
            // no time limit other than m_bStop.
            while (d < Retry && !p.m_bStop)
            {
                p.m_Port.ReadData(InBuffer, 1, 1);
                if (InBuffer[1] == 0x00)
                {
                    d++;
                    InBuffer[1] = 0x05;
                }
                else
                {
                    d = 0;
                }
            }
            // A stop during this wait is consumed: m_bStop is reset to false before returning.
            if (p.m_bStop)
            {
                p.m_bStop = false;
                return false;
            }
            else
            {
                InBuffer[0] = 0x00;
                InBuffer[1] = 0x00;
                InBuffer[2] = 0x00;
                InBuffer[3] = 0x00;
                p.m_Port.SendData(InBuffer, 0, 4);

                p.m_Port.Buadrate = BRTable[2];
                System.Threading.Thread.Sleep(500);

                d = 0;
                Retry = 0;
                // 0xb2 is the value paired with 38400 in the scan below, matching the rate just
                // set.
                SUM = 0xb2;
                while (d < 2 && !p.m_bStop)
                {

                    InBuffer[0] = 0x55;
                    p.m_Port.SendData(InBuffer, 0, 1);
                    p.m_Port.ReadData(InBuffer, 1, 1);
                    if (InBuffer[1] != 0x55)
                    {
                        // The fallback scan makes up to 20 attempts, Retry 20 down to 1, using
                        // BRTable[Retry % 5]: 20 gives 9600, 19 gives 115200, 18 gives 57600, 17
                        // gives 38400, 16 gives 19200, and so on. SUM follows the rate: 0xb4 for
                        // 9600, 0xb3 for 19200, 0xb2 for 38400, 0xb1 for 57600, 0xb0 for 115200.
                        Retry = 20;
                        p.m_Port.ClearReadBuf();   // no response ,clear garbage
                        while (Retry > 0)
                        {
                            p.m_Port.Buadrate = BRTable[Retry % 5];
                            if (Retry % 5 == 0)
                                SUM = 0xb4;
                            if (Retry % 5 == 1)
                                SUM = 0xb3;
                            if (Retry % 5 == 2)
                                SUM = 0xb2;
                            if (Retry % 5 == 3)
                                SUM = 0xb1;
                            if (Retry % 5 == 4)
                                SUM = 0xb0;
                            Retry--;
                            InBuffer[0] = 0x55;
                            p.m_Port.SendData(InBuffer, 0, 1);
                            p.m_Port.ReadData(InBuffer, 1, 1);
                            if (InBuffer[1] == 0x55)
                                break;
                            p.m_Port.ClearReadBuf();
                        }
                        // Only an echo of 0x55 ends the attempts early; a match on the last one
                        // leaves Retry at 0 too.
                        if (InBuffer[1] != 0x55)
                            return false;
                    }
                    p.m_Port.ClearReadBuf();

                    // After the echo, 0x00 and then SUM are sent, and SUM must come back.
                    InBuffer[0] = 0x0;
                    p.m_Port.SendData(InBuffer, 0, 1);
                    InBuffer[0] = SUM;
                    p.m_Port.SendData(InBuffer, 0, 1);
                    p.m_Port.ReadData(InBuffer, 1, 1);
                    if (InBuffer[1] != SUM)
                    {
                        // On a mismatch the value rotates among 0xb0, 0xb1 and 0xb3 and the outer
                        // loop tries again, until it succeeds or m_bStop is set.
                        if (SUM == 0xb0)
                            SUM = 0xb1;
                        else if (SUM == 0xb1)
                            SUM = 0xb3;
                        else if (SUM == 0xb3)
                            SUM = 0xb0;
                    }
                    else
                    {
                        p.m_Port.ClearReadBuf();

                        // Next, a 0x00 must bring back 0x33, and sending 0x33 must bring back
                        // 0x00; only then does d count and the loop end.
                        InBuffer[0] = 0x0;
                        p.m_Port.SendData(InBuffer, 0, 1);
                        p.m_Port.ReadData(InBuffer, 1, 1);
                        if (InBuffer[1] != 0x33)
                        {
                            if (SUM == 0xb0)
                                SUM = 0xb1;
                            else if (SUM == 0xb1)
                                SUM = 0xb3;
                            else if (SUM == 0xb3)
                                SUM = 0xb0;
                        }
                        else
                        {
                            p.m_Port.ClearReadBuf();
                            InBuffer[0] = 0x33;
                            p.m_Port.SendData(InBuffer, 0, 1);
                            p.m_Port.ReadData(InBuffer, 1, 1);
                            if (InBuffer[1] != 0x0)
                            {
                                if (SUM == 0xb0)
                                    SUM = 0xb1;
                                else if (SUM == 0xb1)
                                    SUM = 0xb3;
                                else if (SUM == 0xb3)
                                    SUM = 0xb0;
                            }
                            else
                            {
                                d++;
                                p.m_Port.ClearReadBuf();
                                break;
                            }
                        }
                    }
                }
                // The closing bytes 0x00, 0x5e and 0x00 are sent whatever the device answers; the
                // one byte read in between is not checked.
                if (p.m_bStop)
                    return false;
                InBuffer[0] = 0x00;
                p.m_Port.SendData(InBuffer, 0, 1);
                InBuffer[0] = 0x5e;
                p.m_Port.SendData(InBuffer, 0, 1);
                p.m_Port.ReadData(InBuffer, 1, 1);
                InBuffer[0] = 0x0;
                p.m_Port.SendData(InBuffer, 0, 1);
            }
            // After 1 s, up to eight pending bytes are read and not used.
            System.Threading.Thread.Sleep(1000);
            p.m_Port.ReadData(InBuffer, 0, 8);

            return true;
        }

        /// <summary>
        /// Sends 0xc0 and needs it echoed, then a six-byte command whose reply must be 0x00, then
        /// two more 0x00 probes that must each be answered with 0x00. Any other reply returns false
        /// at once, with no retry here.
        /// </summary>
        public bool erase365()
        {
            byte[] InBuffer = new byte[30];
            // Stale input is cleared so the echo read next is the device's answer.
            p.m_Port.ClearReadBuf();
            InBuffer[0] = 0xc0;
            p.m_Port.SendData(InBuffer, 0, 1);
            p.m_Port.ReadData(InBuffer, 1, 1);
            if (InBuffer[1] != 0xc0)
            {
                return false;
            }
            InBuffer[0] = 0x00;
            InBuffer[1] = 0xaa;
            InBuffer[2] = 0x54;
            InBuffer[3] = 0xfe;
            InBuffer[4] = 0xa8;
            // do erase
            InBuffer[5] = 0x52;
            p.m_Port.SendData(InBuffer, 0, 6);
            p.m_Port.ReadData(InBuffer, 1, 1);
            if (InBuffer[1] != 0x00)
            {
                return false;
            }

            // verify
            InBuffer[0] = 0x0;
            p.m_Port.SendData(InBuffer, 0, 1);
            p.m_Port.ReadData(InBuffer, 1, 1);
            if (InBuffer[1] != 0x00)
            {
                return false;
            }
            // checksum
            InBuffer[0] = 0;
            p.m_Port.SendData(InBuffer, 0, 1);
            p.m_Port.ReadData(InBuffer, 1, 1);
            if (InBuffer[1] != 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sends the image as 128-byte blocks, each checked against three bytes read back, then
        /// finishes with a closing exchange. Returns false on any missing or mismatched reply, and
        /// Excute_365 then calls it again from the start; a non-zero reply to the per-block 0x00
        /// probe ends the data phase early without failing.
        /// </summary>
        public bool WriteFlash365()
        {
            // check empty firmware data
            long flash_byte = p.m_Len;

            // Images under 256 bytes, one full block pair, are rejected on every call.
            if (flash_byte < 256)
            {
                return false;
            }

            // The 128 spare zero bytes let the last partial block be encoded without reading past
            // the image.
            byte[] Buff = new byte[flash_byte + 128];
            System.Array.Copy(p.m_pBuf, Buff, flash_byte);

            byte[] pOutBuffer = new byte[128];
            byte[] pInBuffer = new byte[3];
            int i;
            int offset = 0;

            byte[] INIT = new byte[30];
            int start = 0;

            INIT[0] = 0xc2;
            p.m_Port.SendData(INIT, 0, 1);
            System.Threading.Thread.Sleep(50);
            p.m_Port.ReadData(INIT, 1, 1);
            if (INIT[1] != 0xc2)
            {
                return false;
            }

            INIT[0] = 0x0;
            // The length is sent minus one, low byte first. For 0x1200 bytes that is 0xFF and then
            // 0x11.
            INIT[1] = (byte)((flash_byte - 1) & 255);
            INIT[2] = (byte)((flash_byte - 1) >> 8);
            // 0x00 goes twice, then the two length bytes; three reply bytes must arrive, but their
            // values are not checked.
            p.m_Port.SendData(INIT, 0, 1);
            System.Threading.Thread.Sleep(25);
            p.m_Port.SendData(INIT, 0, 1);
            System.Threading.Thread.Sleep(25);
            p.m_Port.SendData(INIT, 1, 1);
            System.Threading.Thread.Sleep(25);
            p.m_Port.SendData(INIT, 2, 1);
            System.Threading.Thread.Sleep(50);
            if (p.m_Port.ReadData(INIT, 0, 3) != 3)
            {
                return false;
            }

            offset = 0;
            p.m_Port.ClearReadBuf();
            // Each pass sends up to two blocks. offset counts completed pairs and shifts the
            // encoding as in Excute_365_DB: nibbles swapped, then the index (plus 128 in the
            // second block) and offset added, mod 256.
            while (flash_byte > 0)
            {
                // Before every block a 0x00 must be answered with 0x00; no answer fails the write,
                // while any other byte leaves the loop for the closing exchange.
                INIT[0] = 0x00;
                p.m_Port.SendData(INIT, 0, 1);
                if (p.m_Port.ReadData(INIT, 1, 1) != 1)
                {
                    return false;
                }
                if (INIT[1] != 0x00)
                {
                    break;
                }
                // out data, and data sum
                for (i = 0; i < 128; i++)
                    pOutBuffer[i] = (byte)((((Buff[i + start] & 15) << 4) + (Buff[i + start] >> 4) + i + (offset)) % 256);
                p.m_Port.ClearReadBuf();
                // The whole block goes in one write, unlike the per-byte stream in Excute_365_DB,
                // and the three bytes read back must equal what checksum() computes for it.
                p.m_Port.SendData(pOutBuffer, 0, 128);
                checksum(pOutBuffer, pInBuffer);

                p.m_Port.ReadData_NC(INIT, 0, 1);
                p.m_Port.ReadData_NC(INIT, 1, 1);
                p.m_Port.ReadData_NC(INIT, 2, 1);
                if (INIT[0] != pInBuffer[0] || INIT[1] != pInBuffer[1] || INIT[2] != pInBuffer[2])
                {
                    return false;
                }

                start += 128;
                flash_byte -= 128;

                // With m_Len 0x1200 (4608) this shows 2% after the first block: 128 * 100 / 4608
                // rounds down to 2.
                p.SetProgressNum(((p.m_Len - flash_byte) * 100 / p.m_Len).ToString() + "%");

                if (flash_byte <= 0)
                    break;

                INIT[0] = 0x00;
                p.m_Port.SendData(INIT, 0, 1);
                if (p.m_Port.ReadData(INIT, 1, 1) != 1)
                {
                    return false;
                }
                if (INIT[1] != 0x00)
                {
                    break;
                }

                for (i = 0; i < 128; i++)
                    pOutBuffer[i] = (byte)((((Buff[i + start] & 15) << 4) + (Buff[i + start] >> 4) + i + 128 + (offset)) % 256);
                p.m_Port.ClearReadBuf();
                p.m_Port.SendData(pOutBuffer, 0, 128);
                checksum(pOutBuffer, pInBuffer);

                p.m_Port.ReadData_NC(INIT, 0, 1);
                p.m_Port.ReadData_NC(INIT, 1, 1);
                p.m_Port.ReadData_NC(INIT, 2, 1);
                if (INIT[0] != pInBuffer[0] || INIT[1] != pInBuffer[1] || INIT[2] != pInBuffer[2])
                {
                    return false;
                }

                start += 128;
                flash_byte -= 128;
                offset++;

                p.SetProgressNum(((p.m_Len - flash_byte) * 100 / p.m_Len).ToString() + "%");
            }

            // Closing exchange: 0x00, a 3 s wait, then two reply bytes must arrive; their values
            // are not checked.
            INIT[0] = 0x0;
            p.m_Port.SendData(INIT, 0, 1);

            System.Threading.Thread.Sleep(3000);
            if (p.m_Port.ReadData(INIT, 0, 2) != 2)
            {
                return false;
            }
            // 0xca is sent and one byte read; if 0xca comes back the final byte sent is 0x00,
            // otherwise INIT[0] is sent as it stands. This exchange does not affect the return
            // value.
            INIT[0] = 0xca;
            p.m_Port.SendData(INIT, 0, 1);
            p.m_Port.ReadData(INIT, 0, 1);
            if (INIT[0] == 0xca)
            {
                INIT[0] = 0x0;
            }
            p.m_Port.SendData(INIT, 0, 1);

            return true;
        }

        /// <summary>
        /// Computes the three-byte check over exactly 128 bytes of In, taken in pairs, and writes
        /// it to Out[0..2], each sum cut to its low 8 bits.
        /// </summary>
        public void checksum(byte[] In, byte[] Out)
        {
            long h = 0;
            long g = 0;
            long m = 0;
            long myTmp;
            int j = 0;
            // h adds the low nibble of even bytes and the high nibble of odd bytes, and g adds the
            // other two nibbles. m adds each nibble that went to h times 4, plus each nibble that
            // went to g times 64, folded into a byte as (x & 255) + (x >> 8). Example: In[0] =
            // 0x21 and the rest 0 gives h = 1, g = 2, m = 4 + 128 = 0x84.
            for (j = 0; j < 128; j += 2)
            {
                myTmp = In[j] >> 4;
                h += In[j] & 0xf;
                g += myTmp;
                m += ((In[j] & 15) * 4) % 256;
                myTmp *= 64;
                m += (myTmp & 255) + (myTmp >> 8);
                myTmp = In[j + 1] & 15;
                h += In[j + 1] >> 4;
                g += myTmp;
                m += ((In[j + 1] >> 4) * 4) % 256;
                myTmp *= 64;
                m += (myTmp & 255) + (myTmp >> 8);
            }
            Out[0] = (byte)h;
            Out[1] = (byte)g;
            Out[2] = (byte)m;
        }
    }
}
