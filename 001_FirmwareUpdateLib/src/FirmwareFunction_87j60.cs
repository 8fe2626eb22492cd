/*
 * Writes a firmware image held in p.m_pBuf to a device over a serial bootloader, driving the
 * status, progress and thread flags on p as it goes. Excute optionally turns Intel HEX text into a
 * flat binary image with hexTobin and optionally sends a switch command. It then sets up the port
 * and calls writeFlash232 until that succeeds or p.m_bStop is set. writeFlash232 saves the image's
 * first four bytes in Reset and puts a fixed jump in their place. It then calls erase232, streams
 * the image in chunks, writes the saved bytes to a separate block and sends a boot control
 * command. Each command waits for an STX handshake and is framed by GetCRC and appendEscaped.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Threading;

namespace FirmwareUpdateLib
{
    class FirmwareFunction_87j60
    {
        /// <summary>
        /// Supplies the image (m_pBuf, m_Len), the port, the stop and thread flags and the status
        /// and progress outputs, so it must be set before Excute runs.
        /// </summary>
        public Chip87J60 p;

        // framing bytes
        private const byte STX = 0x0F;
        private const byte ETX = 0x04;
        /// <summary>
        /// Inside a frame, DLE goes before any byte equal to STX, ETX or DLE, and ETX ends the
        /// frame.
        /// </summary>
        private const byte DLE = 0x05;

        // bootloader commands
        private const byte PAGEERASE = 0x03;
        /// <summary>
        /// Each command frame holds the command byte, a four-byte address sent low byte first and a
        /// one-byte count.
        /// </summary>
        private const byte PROGRAM_BLOCK = 0x04;
        private const byte BOOTCONTROL = 0x09;

        /// <summary>
        /// One program command carries at most 57 blocks of 64 bytes, which is 3648 bytes. A
        /// shorter last chunk is rounded up to whole blocks.
        /// </summary>
        private const int MAX_BLOCK_SIZE = 64;
        private const byte BLOCKS_PER = 57;
        /// <summary>
        /// One erase command covers at most ERASE_BLOCK_SIZE / ERASE_PAGE_SIZE = 4 pages of 1024
        /// bytes.
        /// </summary>
        private const int ERASE_PAGE_SIZE = 1024;
        private const int ERASE_BLOCK_SIZE = 4096;

        // The image's first four bytes, saved by the first write attempt: a retry finds them in
        // p.m_pBuf already replaced by the bootloader jump.
        private byte[] Reset;

        public void Excute()
        {

            {
                int TempReadLen; int TempI; byte[] response = new byte[5];

                // Only the first byte is tested. A leading ':' means the buffer is decoded in
                // place, and any other byte sends the buffer as raw binary.
                if (p.m_pBuf[0] == 0x3a) //Ascii is Hex File, MPLAB save as 
                {
                    if (!hexTobin())
                    {
                        // A failed decode discards the image, so it must be loaded again before
                        // another run.
                        p.m_pBuf = null;
                        p.SetStatusInfo("Fail to convert the input from hex to bin!");
                        p.m_bTheadIsOn = false;
                        return;
                    }
                }

                if (p.NeedSwitchRS232)
                {
                    p.m_Port.OpenPort(p.DeviceBuadrate);
                    p.m_Port.ClearReadBuf();
                    p.m_Port.SendData(p.SwitchCmd, 0, p.SwitchCmdLength);
                    System.Threading.Thread.Sleep(10);

                    // Polls up to 20 times, 10 ms apart, and stops once one byte arrives. If none
                    // comes, response[0] stays 0 and the check below fails.
                    for (TempI = 20, TempReadLen = 0; TempReadLen != 1 && TempI > 0; TempI--)
                    {
                        TempReadLen = p.m_Port.ReadData(response, 0, 1);
                        System.Threading.Thread.Sleep(10);
                    }

                    if (response[0] != 0xAA)
                    {
                        p.SetStatusInfo("Fail to Connect the Microchip!");
                        p.m_bTheadIsOn = false;
                        return;
                    }
                }


                // The control lines are set at 115200 before the user power cycles the device or
                // the 1.5 s wait passes. The bootloader is then addressed at 19200.
                p.m_Port.OpenPort(115200);
                if (p.m_Port.IsOpen())
                {
                    p.m_Port.ClearReadBuf();
                    p.m_Port.Rts = true; ;
                    p.m_Port.Dtr = false; ;
                    p.m_Port.Break = true;
                }
                else
                {
                    p.SetStatusInfo("COM port is occupied!");
                    p.m_bTheadIsOn = false;
                    return;
                }

                if (!p.NeedSwitchRS232)
                {
                    MessageBox.Show("First power cycle device then click \"OK\" to into bootloader entry!");
                }
                else
                {
                    Thread.Sleep(1500);
                }
                if (!p.m_Port.OpenPort(19200))
                {
                    p.SetStatusInfo("Fail to open COM port!");
                    p.m_bTheadIsOn = false;   //stop thread
                    return;
                }
                else
                {
                    p.SetStatusInfo("COM port Connected!");
                }

                p.ShowProgressText(true);
                // Each failed attempt repeats the whole erase and write. Only p.m_bStop ends this
                // loop without success.
                while ((!p.m_bStop) && (!writeFlash232()))
                {
                    System.Threading.Thread.Sleep(10);
                }

                if (p.m_bStop)
                {
                    p.SetStatusInfo("Fail to write flash!");
                }
                else
                {
                    p.SetStatusInfo("Complete!");
                }
                // Cleared on every exit path of Excute so the owner can see the job has ended.
                p.m_bTheadIsOn = false;
                p.ShowLoading(false);
                p.ShowProgressText(false);
                p.SetProgressNum("0%");
            }
        }

        //////////////////////////////////////////////////
        ///Convert Hex to Bin
        public bool hexTobin()
        {
            bool TempState = true;
            int Len = 0;
            int ExtAddr = 0;
            int LineAddr = 0;
            int TempAddr = 0;
            char[] LineBuf = new char[255];
            string TempStr;

            // i starts at 1 to skip the first ':'. Each pass copies one record up to the next ':'
            // and leaves i just past it.
            int i = 1; int j;

            char[] TempTestBuf;
            // The extra slot holds '\0' at index m_Len, which the inner scan reads when the last
            // record runs to the end of the text.
            TempTestBuf = new Char[p.m_Len + 1];
            long TempLen = p.m_Len;

            Array.Copy(p.m_pBuf, TempTestBuf, p.m_Len);
            // Decoded bytes go back into the same buffer at their absolute addresses, so it is
            // zeroed first. Gaps stay 0, and m_Len becomes the highest address written plus one.
            Array.Clear(p.m_pBuf, 0, (int)p.m_Len);

            TempTestBuf[p.m_Len] = '\0';
            p.m_Len = 0;

            while (TempState && i < TempLen)
            {
                LineBuf[0] = ':';
                j = 1;
                TempStr = "";
                while ((TempTestBuf[i] != ':') && (i < TempLen))
                {
                    LineBuf[j++] = TempTestBuf[i++];
                }
                i++;

                // Record layout is ':' LL AAAA TT data CC, and LineBuf[8] is the second digit of
                // TT. Types other than 00, 01, 02 and 04 are skipped.
                if (LineBuf[8] == '0') //data
                {
                    TempStr += LineBuf[3];
                    TempStr += LineBuf[4];
                    TempStr += LineBuf[5];
                    TempStr += LineBuf[6];
                    LineAddr = Convert.ToInt32(TempStr, 16);

                    // Any data record whose 16-bit address lies from 0xFFF8 to 0xFFFF is dropped,
                    // whatever the extended address.
                    if (((LineAddr & 0xfff8) == 0xfff8) || ((LineAddr & 0xfffa) == 0xfffa) || ((LineAddr & 0xfffd) == 0xfffb))
                    {
                        //mutiple devices use the fake VENDID to communicate the host, skip it.
                    }
                    else
                    {
                        // Cuts the two checksum characters and the line ending, CR LF or LF alone,
                        // so the record checksum is neither parsed nor checked.
                        LineBuf[j - (LineBuf[j - 2] == '\r' ? 4 : 3)] = '\0';
                        TempStr = "";
                        TempStr += LineBuf[1];
                        TempStr += LineBuf[2];
                        // For ":10010000..." Len is 0x10, so 16 bytes are written starting at
                        // LineAddr 0x0100 plus ExtAddr.
                        Len = Convert.ToInt32(TempStr, 16);
                        TempAddr = 0;
                        int k;
                        for (k = 0; k < Len; k++)
                        {
                            TempStr = "";
                            TempStr += LineBuf[9 + TempAddr++];
                            TempStr += LineBuf[9 + TempAddr++];
                            // Each byte is two hex characters from index 9. With ExtAddr 0x10000
                            // and LineAddr 0x0100, the first byte lands at 0x10100.
                            p.m_pBuf[LineAddr + ExtAddr + k] = Convert.ToByte(Convert.ToInt32(TempStr, 16));
                        }
                        // Only the highest end address is kept, so records may arrive in any
                        // order.
                        if ((LineAddr + ExtAddr + k) > p.m_Len) p.m_Len = LineAddr + ExtAddr + k;
                    }
                }
                else if (LineBuf[8] == '4')// ext address
                {
                    TempStr = "";
                    TempStr += LineBuf[9];
                    TempStr += LineBuf[10];
                    TempStr += LineBuf[11];
                    TempStr += LineBuf[12];
                    // ":020000040001F9" gives 0x0001 << 16 = 0x10000 as the base for later data
                    // records.
                    ExtAddr = Convert.ToInt32(TempStr, 16);
                    ExtAddr = ExtAddr << 16;
                }
                else if (LineBuf[8] == '2')// ext address
                {
                    TempStr = "";
                    TempStr += LineBuf[9];
                    TempStr += LineBuf[10];
                    TempStr += LineBuf[11];
                    TempStr += LineBuf[12];
                    // A segment record gives value << 4; for example 0x1000 becomes 0x10000. It
                    // replaces any earlier base.
                    ExtAddr = Convert.ToInt32(TempStr, 16);
                    ExtAddr = ExtAddr << 4;
                }
                else if (LineBuf[8] == '1')
                {
                    // The end-of-file record is the only way to succeed. Text that runs out
                    // without one falls through to false.
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Table-driven 16-bit CRC that starts from zero and shifts left one byte per input byte.
        /// Top is never masked, so bits above 16 build up, but the index uses only bits 8 to 15 and
        /// callers keep only the low 16 bits.
        /// </summary>
        public ulong GetCRC(byte[] Byte, ulong len)
        {
            uint i = 0;
            ulong Top = 0;
            for (i = 0; i < len; i++)
            {
                Top = table[((Top >> 8) ^ Byte[i]) & 0xFFu] ^ (Top << 8);
            }

            return Top;
        }

        /// <summary>
        /// Escapes the first len bytes of In and appends ETX, returning the new length. In must
        /// have room for the grown frame. For example {0x03, 0x05, 0x10} becomes {0x03, DLE, 0x05,
        /// 0x10, ETX}, length 5.
        /// </summary>
        public int appendEscaped(byte[] In, uint len)
        {
            int i = 0;
            int j = 0;
            // The worst case is len*2+1 once the trailing ETX is added.
            byte[] send_buf = new byte[len * 2 + 1];


            for (i = 0; i < len; i++)
            {
                if (In[i] == DLE || In[i] == STX || In[i] == ETX)
                {
                    send_buf[j++] = DLE;
                }
                send_buf[j++] = In[i];

            }
            send_buf[j++] = ETX;
            // Writing back into In lets callers send straight from their own buffer.
            Array.Copy(send_buf, In, j);


            return j;
        }

        ////////////////////////////////////////////////////////////////
        ///For 232 write flash
        public bool writeFlash232()
        {
            p.ShowLoading(true);

            byte[] sendBuf = new byte[5000];
            byte[] RecBuf = new byte[20];

            int i = 0;
            long j = 0;
            long bytesToWrite = 0;
            ulong sum = 0;

            if (Reset == null)
            {
                Reset = new byte[4];
                Array.Copy(p.m_pBuf, Reset, 4);
            }

            // These four bytes replace the image's start before anything is sent. The saved
            // originals are written last, to their own block.
            p.m_pBuf[0] = 0x01;
            p.m_pBuf[1] = 0xef;
            p.m_pBuf[2] = 0xfC;
            p.m_pBuf[3] = 0xF0;

            p.SetStatusInfo("Erase falsh...");
            // Erase runs at the start of every attempt, so a retry begins again on erased flash.
            if (!erase232())
            {
                return false;
            }


            p.SetProgressNum("0%");
            p.SetStatusInfo("Write falsh...");

            // One STX is sent and its answer read and ignored before the loop. After that, every
            // command needs STX echoed back first.
            sendBuf[0] = STX;
            System.Threading.Thread.Sleep(50);
            p.m_Port.SendData(sendBuf, 0, 1);

            System.Threading.Thread.Sleep(200);
            p.m_Port.ReadData(RecBuf, 0, 1);

            do
            {
                if (p.m_bStop)
                {
                    return false;
                }

                sendBuf[0] = STX;

                p.m_Port.ClearReadBuf();
                RecBuf[0] = 0;
                p.m_Port.SendData(sendBuf, 0, 1);
                System.Threading.Thread.Sleep(200);
                p.m_Port.ReadData(RecBuf, 0, 1);

                // Any other reply ends the attempt, and so does silence, since RecBuf[0] was set
                // to 0 before the read.
                if (RecBuf[0] != STX)
                {
                    return false;
                }


                sendBuf[0] = PROGRAM_BLOCK;

                // j is the byte offset into the image and is sent as the device address.
                sendBuf[1] = (byte)(j & 0xffu);
                sendBuf[2] = (byte)((j >> 8) & 0xffu);
                sendBuf[3] = (byte)((j >> 16) & 0xffu);
                sendBuf[4] = (byte)((j >> 24) & 0xffu);

                // More than 3648 bytes left means a full 57-block chunk. Otherwise the remainder
                // is rounded up to whole blocks.
                if ((p.m_Len - j) > (MAX_BLOCK_SIZE * BLOCKS_PER))
                {
                    sendBuf[5] = BLOCKS_PER;
                    bytesToWrite = BLOCKS_PER; ;

                }
                else
                {
                    // For m_Len 4000 and j 3648, 352 bytes remain: 352 / 64 = 5 with 32 over, so 6
                    // blocks and bytesToWrite 384.
                    sendBuf[5] = (byte)((p.m_Len - j) / MAX_BLOCK_SIZE);
                    bytesToWrite = (byte)((p.m_Len - j) / MAX_BLOCK_SIZE);

                    if (((p.m_Len - j) % MAX_BLOCK_SIZE) != 0)
                    {
                        sendBuf[5]++;
                        bytesToWrite++;
                    }
                }
                bytesToWrite *= MAX_BLOCK_SIZE; ;
                // Only the bytes that really remain are copied, and the rounded-up tail is padded
                // below.
                Array.Copy(p.m_pBuf, (long)j, sendBuf, 6, Math.Min(bytesToWrite, p.m_Len - j));




                if (bytesToWrite != (BLOCKS_PER * MAX_BLOCK_SIZE))
                {
                    // j is a multiple of 3648, and so of 64, which makes m_Len % 64 the overhang
                    // of the last chunk. For m_Len 4000 that is 32, so the last 64 - 32 = 32 of
                    // the 384 bytes become 0xFF.
                    i = (int)((p.m_Len) % MAX_BLOCK_SIZE);
                    if (i != 0)
                    {
                        i = MAX_BLOCK_SIZE - i;
                        while (i--!=0)
                        {
                            sendBuf[6 + bytesToWrite - i - 1] = 0xff;
                        }
                    }
                }
                // The CRC covers the command, address, count and data, 6 + bytesToWrite bytes, and
                // is appended low byte first before escaping.
                sum = GetCRC(sendBuf, (ulong)(6 + bytesToWrite));

                sendBuf[6 + bytesToWrite] = (byte)(sum & 0xffu);
                sendBuf[7 + bytesToWrite] = (byte)((sum >> 8) & 0xffu);

                i = appendEscaped(sendBuf, (uint)(8 + bytesToWrite));
               
                if (p.m_bStop)
                {
                    return false;
                }
              
                p.m_Port.SendData(sendBuf, 0, i);
                Thread.Sleep(800);
                // Exactly five reply bytes count as success, and their content is not examined.
                if (p.m_Port.ReadData(RecBuf, 0, 5) != 5)
                {
                    return false;
                }

                // The loop goes on only after a full 57-block chunk and while j has not passed
                // m_Len. A shorter chunk is always the last.
                j = j + bytesToWrite;

                // In the 4000-byte example, j ends at 4032, giving 4032 * 100 / 4000 = 100%.
                p.SetProgressNum(((j * 100) / p.m_Len).ToString() + "%");

            } while ((bytesToWrite == (BLOCKS_PER * MAX_BLOCK_SIZE)) && ((p.m_Len) >= j));


            // Program the reset Boot Vector
            sendBuf[0] = STX;
            // This second handshake reads at once, without the 200 ms wait used in the loop.
            p.m_Port.SendData(sendBuf, 0, 1);
            p.m_Port.ReadData(RecBuf, 0, 1);
            if (RecBuf[0] != STX)
            {
                return false;
            }

            // One 64-byte block goes to the address in bytes 1 to 4 (low byte first): 60 bytes of
            // 0xFF, then the four saved Reset bytes as its last four.
            sendBuf[0] = PROGRAM_BLOCK;
            sendBuf[1] = 0xc0;
            sendBuf[2] = 0xf7;
            sendBuf[3] = 0x01;
            sendBuf[4] = 0x00;
            sendBuf[5] = 0x01;
            j = 0;
            while (j < 60)
            {
                sendBuf[6 + j] = 0xff;
                j++;
            }
            Array.Copy(Reset, 0, sendBuf, 66, 4);
            // The CRC covers 6 header bytes plus 64 data bytes and fills bytes 70 and 71. The
            // 72-byte frame is then escaped.
            sum = GetCRC(sendBuf, (ulong)MAX_BLOCK_SIZE + 6);

            sendBuf[70] = (byte)(sum & 0xffu);
            sendBuf[71] = (byte)((sum >> 8));
            j = appendEscaped(sendBuf, (uint)MAX_BLOCK_SIZE + 8);
            p.m_Port.SendData(sendBuf, 0, (int)j);
            System.Threading.Thread.Sleep(300);

            if (p.m_Port.ReadData(RecBuf, 0, 5) != 5)
            {
                return false;
            }

            sendBuf[0] = STX;
            p.m_Port.SendData(sendBuf, 0, 1);
            System.Threading.Thread.Sleep(200);
            p.m_Port.ReadData(RecBuf, 0, 1);
            if (RecBuf[0] != STX)
            {
                return false;
            }

            // Program the boot flag to switch from bootloader to application
            sendBuf[0] = BOOTCONTROL;
            sendBuf[1] = 0x29;
            sendBuf[2] = 0x91;
            sendBuf[3] = 0x04;
            p.m_Port.SendData(sendBuf, 0, 4);
            System.Threading.Thread.Sleep(1000);

            return true;
        }

        ////232 erase
        public bool erase232()
        {
            byte[] sendBuf = new byte[20];

            byte[] recBuf = new byte[20];
            byte pgsToErase = 0;
            int sendLen;
            int progress = 123;
            int i = 0;
            // j is the erase address. It starts at 128000 and drops by the erased size each pass
            // until it reaches zero or below.
            int j = 128000;

            sendBuf[0] = STX;

            p.m_Port.ClearReadBuf();
            p.m_Port.SendData(sendBuf, 0, 1);
            System.Threading.Thread.Sleep(50);
            p.m_Port.ReadData(recBuf, 0, 1);
            do
            {
                sendBuf[0] = STX;

                p.m_Port.ClearReadBuf();
                recBuf[0] = 0;
                p.m_Port.SendData(sendBuf, 0, 1);
                System.Threading.Thread.Sleep(50);
                p.m_Port.ReadData(recBuf, 0, 1);
                if (recBuf[0] != STX)
                {
                    return false;
                }

                sendBuf[0] = PAGEERASE;
                sendBuf[1] = (byte)(j & 0xff);
                sendBuf[2] = (byte)((j >> 8) & 0xff);
                sendBuf[3] = (byte)((j >> 16) & 0xff);
                sendBuf[4] = (byte)((j >> 24) & 0xff);
                // Four pages are erased while j is at least 3072. Tracing from 128000 down in
                // steps of 4096 reaches 1024 after 31 passes; there (1024 + 1024) / 4096 is 0, so
                // 2 pages are erased and j ends at -1024.
                if (((j + ERASE_PAGE_SIZE) / ERASE_BLOCK_SIZE) > 0)
                {

                    sendBuf[5] = pgsToErase = (byte)(ERASE_BLOCK_SIZE / ERASE_PAGE_SIZE);
                }
                else
                {
                    sendBuf[5] = pgsToErase = (byte)((j + ERASE_PAGE_SIZE) / 1024);
                }

                // Both bytes come from the same CRC over the six header bytes, low byte first.
                sendBuf[6] = (byte)(GetCRC(sendBuf, 6) & 0xff);
                sendBuf[7] = (byte)(GetCRC(sendBuf, 6) >> 8);


                sendLen = appendEscaped(sendBuf, 8);
                  p.m_Port.ClearReadBuf();
                p.m_Port.SendData(sendBuf, 0, sendLen);
                System.Threading.Thread.Sleep(200);
                // A four-byte reply counts as a successful erase, and its content is not checked.
                if (p.m_Port.ReadData(recBuf, 0, 4) != 4)
                {
                    return false;
                }

                j -= (1024 * pgsToErase);

                // Progress is 123 minus j in whole thousands, capped at 100. The first pass leaves
                // j at 123904, giving 0%, and the final -1024 gives 124, shown as 100%.
                i = progress - ((j) / 1000);
                if (i > 100)
                {
                    i = 100;
                }
                p.SetProgressNum( i.ToString() + "%");
            } while (j > 0);
            return true;
        }

        /// <summary>
        /// 256 entries, one for each byte value, read only by GetCRC.
        /// </summary>
        ulong[] table = new ulong[]
        {
	0x0000,      0x1021,      0x2042,      0x3063,      0x4084,      0x50a5,      0x60c6,      0x70e7,
	0x8108,      0x9129,      0xa14a,      0xb16b,      0xc18c,      0xd1ad,      0xe1ce,      0xf1ef,
	0x1231,      0x0210,      0x3273,      0x2252,      0x52b5,      0x4294,      0x72f7,      0x62d6,
	0x9339,      0x8318,      0xb37b,      0xa35a,      0xd3bd,      0xc39c,      0xf3ff,      0xe3de,
	0x2462,      0x3443,      0x0420,      0x1401,      0x64e6,      0x74c7,      0x44a4,      0x5485,
	0xa56a,      0xb54b,      0x8528,      0x9509,      0xe5ee,      0xf5cf,      0xc5ac,      0xd58d,
	0x3653,      0x2672,      0x1611,      0x0630,      0x76d7,      0x66f6,      0x5695,      0x46b4,
	0xb75b,      0xa77a,      0x9719,      0x8738,      0xf7df,      0xe7fe,      0xd79d,      0xc7bc,
	0x48c4,      0x58e5,      0x6886,      0x78a7,      0x0840,      0x1861,      0x2802,      0x3823,
	0xc9cc,      0xd9ed,      0xe98e,      0xf9af,      0x8948,      0x9969,      0xa90a,      0xb92b,
	0x5af5,      0x4ad4,      0x7ab7,      0x6a96,      0x1a71,      0x0a50,      0x3a33,      0x2a12,
	0xdbfd,      0xcbdc,      0xfbbf,      0xeb9e,      0x9b79,      0x8b58,      0xbb3b,      0xab1a,
	0x6ca6,      0x7c87,      0x4ce4,      0x5cc5,      0x2c22,      0x3c03,      0x0c60,      0x1c41,
	0xedae,      0xfd8f,      0xcdec,      0xddcd,      0xad2a,      0xbd0b,      0x8d68,      0x9d49,
	0x7e97,      0x6eb6,      0x5ed5,      0x4ef4,      0x3e13,      0x2e32,      0x1e51,      0x0e70,
	0xff9f,      0xefbe,      0xdfdd,      0xcffc,      0xbf1b,      0xaf3a,      0x9f59,      0x8f78,
	0x9188,      0x81a9,      0xb1ca,      0xa1eb,      0xd10c,      0xc12d,      0xf14e,      0xe16f,
	0x1080,      0x00a1,      0x30c2,      0x20e3,      0x5004,      0x4025,      0x7046,      0x6067,
	0x83b9,      0x9398,      0xa3fb,      0xb3da,      0xc33d,      0xd31c,      0xe37f,      0xf35e,
	0x02b1,      0x1290,      0x22f3,      0x32d2,      0x4235,      0x5214,      0x6277,      0x7256,
	0xb5ea,      0xa5cb,      0x95a8,      0x8589,      0xf56e,      0xe54f,      0xd52c,      0xc50d,
	0x34e2,      0x24c3,      0x14a0,      0x0481,      0x7466,      0x6447,      0x5424,      0x4405,
	0xa7db,      0xb7fa,      0x8799,      0x97b8,      0xe75f,      0xf77e,      0xc71d,      0xd73c,
	0x26d3,      0x36f2,      0x0691,      0x16b0,      0x6657,      0x7676,      0x4615,      0x5634,
	0xd94c,      0xc96d,      0xf90e,      0xe92f,      0x99c8,      0x89e9,      0xb98a,      0xa9ab,
	0x5844,      0x4865,      0x7806,      0x6827,      0x18c0,      0x08e1,      0x3882,      0x28a3,
	0xcb7d,      0xdb5c,      0xeb3f,      0xfb1e,      0x8bf9,      0x9bd8,      0xabbb,      0xbb9a,
	0x4a75,      0x5a54,      0x6a37,      0x7a16,      0x0af1,      0x1ad0,      0x2ab3,      0x3a92,
	0xfd2e,      0xed0f,      0xdd6c,      0xcd4d,      0xbdaa,      0xad8b,      0x9de8,      0x8dc9,
	0x7c26,      0x6c07,      0x5c64,      0x4c45,      0x3ca2,      0x2c83,      0x1ce0,      0x0cc1,
	0xef1f,      0xff3e,      0xcf5d,      0xdf7c,      0xaf9b,      0xbfba,      0x8fd9,      0x9ff8,
	0x6e17,      0x7e36,      0x4e55,      0x5e74,      0x2e93,      0x3eb2,      0x0ed1,      0x1ef0
        };
    }
}
