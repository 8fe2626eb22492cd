/*
 * Flashes a firmware image to a serial device using the object p, which carries the image buffer
 * and length, the port, the UI calls and the stop and running flags. Excute_ValensUpdate first
 * turns Intel HEX input into a flat binary with hexTobin when the buffer starts with ':'. It then
 * sends a switch command and announces the packet count. After that it sends the image in 128-byte
 * packets, each with a byte-sum checksum handshake. Data records at 0xF000 or above under a
 * nonzero base address go to a separate 128-byte block, sent last under the header 0xFF80. GetCRC,
 * appendEscaped and checksum are standalone buffer helpers.
 */
using System;
using ConnectorTool;
using System.Threading;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace FirmwareUpdateLib
{
    class FirmwareFunction_Valens
    {
        /// <summary>
        /// Only appears in the status text shown when the device does not answer the switch
        /// command.
        /// </summary>
        String FW_update_type;
        public FirmwareFunction_Valens(String FirmwareType)
        {
            FW_update_type = FirmwareType;
        }


        /// <summary>
        /// Must be assigned before Excute_ValensUpdate or hexTobin runs, since both read and write
        /// all their state through it.
        /// </summary>
        public Valens p;
        
        /// <summary>
        /// Every failure path hides the loading and progress display where it was shown, sets a
        /// status text, clears p.m_bTheadIsOn and returns without closing the port.
        /// </summary>
        public void Excute_ValensUpdate()
        {
              

            int pai,pbi, iLen;
            int j = 0;
            int nTotalPkt = 0;         
            int nleftPkt = 0;
            int nPktIndex = 0;
            byte checksum = 32;
            String strInfoShow;
            byte[] tBuff = new byte[2];
            byte[] tBuff2 = new byte[5];
            // Filled with 0xFF below; it supplies the tail bytes of a short final packet.
            byte[] padding = new byte[128];

            for(int k=0;k<128;k++)
                padding[k]=0xff;

            // Only this file's HEX records may set the extension block, not an earlier file's.
            p.m_valensExtLen = 0;
            // hexTobin rewrites p.m_pBuf and p.m_Len in place, so iLen below is the binary length,
            // not the HEX text length.
            if (p.m_pBuf[0] == ':')
            {
                //convert from hex to bin
                if (hexTobin() != true){
                    p.m_pBuf = null;
                    p.SetStatusInfo("Fail to convert the input from hex to bin!");
                    p.m_bTheadIsOn = false;
                    return;
                }
            }


            iLen = (int)p.m_Len;           
            // The 128 extra bytes start as zero, so a full 128-byte read from the last offset
            // stays inside the array. With iLen 100 there is one packet, the short-packet branch
            // never runs, and bytes 100 to 127 go out as zero rather than 0xFF.
            byte[] tempBuf = new byte[iLen + 128];
            System.Array.Copy(p.m_pBuf, tempBuf, iLen);
                        
            
            
            
            p.m_Port.OpenPort(p.DeviceBuadrate);
            if (p.m_Port.IsOpen() == false)
            {
                p.SetStatusInfo("Fail to open COM port!");
                p.m_bTheadIsOn = false;
                return;
            }

            // The read buffer is cleared before the switch command, so the 0xAA checked below can
            // only come after that command.
            p.m_Port.ReadTimeout = 3000;
            p.m_Port.ClearReadBuf();
            p.m_Port.SendData(p.SwitchCmd, 0, p.SwitchCmdLength);
            Thread.Sleep(800);
            // Polls up to 10 times, 100 ms apart, and stops as soon as ReadData reports one byte.
            for (pai = 10, pbi = 0; (pbi != 1) && (pai > 0); pai--)
            {
                pbi = p.m_Port.ReadData(tBuff2, 0, 1);
                Thread.Sleep(100);
            }
            // tBuff2 starts zeroed, so if no byte arrives it still holds 0 and this test fails.
            if (tBuff2[0] != 0xAA)
            {
                strInfoShow = "Fail to Connect the " + FW_update_type + " !";
                p.SetStatusInfo(strInfoShow);
                p.m_bTheadIsOn = false;
                return;
            }

            p.SetStatusInfo("Programming......");
            p.ShowLoading(true);
            p.ShowProgressText(true);
            p.SetProgressNum("0%");
           
            p.m_Port.OpenPort(p.DeviceBuadrate);
            // The count rounds up: iLen 300 gives 2 full packets plus one partial, so 3.
            nTotalPkt = iLen / 128;
            if (iLen % 128 != 0)
                nTotalPkt++;
            nleftPkt = nTotalPkt;
            // The count is sent big-endian in two bytes, so only its low 16 bits reach the device.
            tBuff[0] = (byte)(nTotalPkt >> 8);
            tBuff[1] = (byte)(nTotalPkt);
            p.m_Port.SendData(tBuff, 0, 2);
            Thread.Sleep(100);
            p.m_Port.ReadData(tBuff2, 0, 1);
            if (tBuff2[0] != 0xAA)
            {
                p.ShowLoading(false);
                p.ShowProgressText(false);
                p.SetStatusInfo("Failed1");
                p.m_bTheadIsOn = false;
                return;
            }


            // Each packet runs the same exchange. Send a 2-byte offset and wait for 0xAA. Send 128
            // bytes and expect 0xDD. Read the device's checksum and compare it with the local one.
            // Reply 0xAA to accept or 0xA4 to reject, then wait for a final 0xAA.
            while (nleftPkt != 0)
            {
                // The header is the byte offset, not the packet number: the third packet sends
                // 0x01 0x00 for offset 256. Offsets of 64 KiB or more keep only their low 16 bits.
                tBuff[0] = (byte)(nPktIndex >> 8);
                tBuff[1] = (byte)(nPktIndex);
                p.m_Port.SendData(tBuff, 0, 2);
              
                p.m_Port.ReadData(tBuff2, 0, 1);
                if (tBuff2[0] != 0xaa)
                {
                    p.ShowLoading(false);
                    p.ShowProgressText(false);
                    p.SetStatusInfo("Failed2");
                    p.m_bTheadIsOn = false;
                    return;
                }

                // checksum is a byte, so the sum wraps modulo 256: 0xFF plus 0x02 gives 0x01.
                checksum = 0;
                for (j = 0; j < 128; j++)
                {
                    checksum += tempBuf[nPktIndex + j];
                }

               
              
                p.m_Port.SendData(tempBuf, nPktIndex, 128);
                nPktIndex = nPktIndex + 128;

                p.m_Port.ReadData(tBuff2, 0, 1);
                if (tBuff2[0] != 0xDD)
                {
                    p.ShowLoading(false);
                    p.ShowProgressText(false);
                    p.SetStatusInfo("Failed3");
                    p.m_bTheadIsOn = false;
                    return;
                }

                // Clears the 0xDD just read so the comparison below reflects the new read.
                tBuff2[0] = 0x00;
                p.m_Port.ReadData(tBuff2, 0, 1);
                if (tBuff2[0] != checksum)
                {
                    tBuff[0] = 0xA4;
                    p.m_Port.SendData(tBuff, 0, 1);
                    p.ShowLoading(false);
                    p.ShowProgressText(false);
                    p.SetStatusInfo("Failed4");
                    p.m_bTheadIsOn = false;
                    return;
                }
                tBuff[0] = 0xAA;
                p.m_Port.SendData(tBuff, 0, 1);
                tBuff[0] = 0x00;

                Thread.Sleep(100);
                p.m_Port.ReadData(tBuff2, 0, 1);
                if (tBuff2[0] != 0xAA)
                {
                    p.ShowLoading(false);
                    p.ShowProgressText(false);
                    p.SetStatusInfo("Failed5");
                    p.m_bTheadIsOn = false;
                    return;
                }
                nleftPkt--;

                // Runs when the decrement has left only the short final packet, which is then sent
                // in the same pass. With iLen 300, pass 1 sends offset 0 and leaves 2. Pass 2
                // sends offset 128 and leaves 1, so this branch sends offset 256 and the loop ends
                // at 0.
                if ((iLen % 128 != 0) && (nleftPkt == 1))
                {
                    tBuff[0] = (byte)(nPktIndex >> 8);
                    tBuff[1] = (byte)(nPktIndex);
                    p.m_Port.SendData(tBuff, 0, 2);
                    p.m_Port.ReadData(tBuff2, 0, 1);
                    if (tBuff2[0] != 0xaa)
                    {
                        p.ShowLoading(false);
                        p.ShowProgressText(false);
                        p.SetStatusInfo("Failed6");
                        p.m_bTheadIsOn = false;
                        return;
                    }

                    checksum = 0;
                    // The sum covers the real tail bytes plus one 0xFF for each padding byte,
                    // matching what goes on the wire. With iLen 300 that is 44 real bytes and 84
                    // times 0xFF.
                    for (j = 0; j < (iLen - nPktIndex); j++)
                    {
                        checksum += tempBuf[nPktIndex + j];
                    }
                    for (; j < 128; j++)
                    {
                        checksum += 0xff;
                    } 
                    
                    p.m_Port.SendData(tempBuf, nPktIndex, iLen - nPktIndex);
                    nPktIndex = nPktIndex + 128;

                    // nPktIndex is now 384, so 384 - 300 = 84 padding bytes complete the 128-byte
                    // packet.
                    p.m_Port.SendData(padding, 0, nPktIndex - iLen);


                    tBuff2[0] = 0x00;
                    p.m_Port.ReadData(tBuff2, 0, 1);
                    if (tBuff2[0] != 0xDD)
                    {
                        p.ShowLoading(false);
                        p.ShowProgressText(false);
                        p.SetStatusInfo("Failed7");
                        p.m_bTheadIsOn = false;
                        return;
                    }
                    p.m_Port.ReadData(tBuff2, 0, 1);
                    if (tBuff2[0] != checksum)
                    {
                        tBuff[0] = 0xA4;
                        p.m_Port.SendData(tBuff, 0, 1);
                        p.ShowLoading(false);
                        p.ShowProgressText(false);
                        p.m_bTheadIsOn = false;
                        return;
                    }
                    tBuff[0] = 0xAA;
                    p.m_Port.SendData(tBuff, 0, 1);
                    tBuff[0] = 0x00;

                    p.m_Port.ReadData(tBuff2, 0, 1);
                    if (tBuff2[0] != 0xAA)
                    {
                        p.ShowLoading(false);
                        p.ShowProgressText(false);
                        p.SetStatusInfo("Failed8");
                        p.m_bTheadIsOn = false;
                        return;
                    }

                    nleftPkt--;


                }

                // The percentage uses integer division: 2 of 3 packets shows 66%.
                p.SetStatusInfo((nTotalPkt - nleftPkt).ToString());
                p.SetProgressNum(((nTotalPkt - nleftPkt) * 100 / nTotalPkt).ToString() + "%");
                // The stop flag is only checked between packets, so a stop request takes effect
                // after the current packet's handshake ends.
                if (p.m_bStop == true)
                {
                    p.ShowLoading(false);
                    p.ShowProgressText(false);
                    p.SetStatusInfo("Failed9");
                    p.m_bTheadIsOn = false;
                    return;
                }

            }

            // hexTobin sets p.m_valensExtLen, which the reset above clears, so this block is sent
            // only if this image had records for it.
            if (p.m_valensExtLen != 0)
            {
                // The header 0xFF80 is the same base address hexTobin subtracts when filling
                // p.m_valensExtBuf.
                tBuff[0] = 0xff;
                tBuff[1] = 0x80;
                p.m_Port.SendData(tBuff, 0, 2);
                p.m_Port.ReadData(tBuff2, 0, 1);
                if (tBuff2[0] != 0xaa)
                {
                    p.ShowLoading(false);
                    p.ShowProgressText(false);
                    p.SetStatusInfo("Failed Ex");
                    p.m_bTheadIsOn = false;
                    return;
                }

                // All 0x80 bytes are summed, including the 0xFF fill that hexTobin writes where no
                // record supplied data.
                checksum = 0;
                for (j = 0; j < 0x80; j++)
                {
                    checksum += p.m_valensExtBuf[j];
                }


                
                p.m_Port.SendData(p.m_valensExtBuf, 0, 0x80);

                p.m_Port.ReadData(tBuff2, 0, 1);
                if (tBuff2[0] != 0xDD)
                {
                    p.ShowLoading(false);
                    p.ShowProgressText(false);
                    p.SetStatusInfo("Failed Ex");
                    p.m_bTheadIsOn = false;
                    return;
                }
                tBuff2[0] = 0x00;
                p.m_Port.ReadData(tBuff2, 0, 1);
                if (tBuff2[0] != checksum)
                {
                    tBuff[0] = 0xA4;
                    p.m_Port.SendData(tBuff, 0, 1);
                    p.ShowLoading(false);
                    p.ShowProgressText(false);
                    p.SetStatusInfo("Failed Ex");
                    p.m_bTheadIsOn = false;
                    return;
                }
                tBuff[0] = 0xAA;
                p.m_Port.SendData(tBuff, 0, 1);
                tBuff[0] = 0x00;

                Thread.Sleep(100);
                p.m_Port.ReadData(tBuff2, 0, 1);
                if (tBuff2[0] != 0xAA)
                {
                    p.ShowLoading(false);
                    p.ShowProgressText(false);
                    p.SetStatusInfo("Failed Ex");
                    p.m_bTheadIsOn = false;
                    return;
                }


            }

            // Reached only after every packet, and the extension block when present, has been
            // acknowledged.
            p.SetStatusInfo("Complete !");
            p.m_bTheadIsOn = false;
            p.ShowLoading(false);
            p.ShowProgressText(false);

        }

        /// <summary>
        /// Splits the text at each ':' into one record and decodes the record by its type digit.
        /// Data goes to p.m_pBuf at base plus address, or to p.m_valensExtBuf. Returns true at an
        /// end-of-file record. Returns false if the text runs out first, or if an extension record
        /// lies below 0xFF80.
        /// </summary>
        public bool hexTobin()
        {
            Boolean bFlag = true;
            int Bytes = 0;
            int i = 0;
            int j = 0;
            // Holds one record, colon included. A record longer than 254 characters after the
            // colon would run past it.
            char[] temp = new char[255];
            String str;
            // Starts at 1 because the first ':' is skipped; temp[0] is set to ':' for each record
            // instead.
            int indice = 1;
            int cnt;
            char[] hextemp;
            int dataAddr = 0;
            int baseAddr = 0;


            // The text is copied out because p.m_pBuf is cleared and reused as the binary output.
            hextemp = new char[p.m_Len + 1];
            long tempLen = p.m_Len;

            // The fill value 0xFF stays in every extension byte that no record writes.
            for (i = 0; i < 128; i++)  // initialize the valens extended data
                p.m_valensExtBuf[i] = 0xff;

            System.Array.Copy(p.m_pBuf, hextemp, p.m_Len);
            // Zeroes the old text, so any address range no record covers reads as 0 in the binary.
            System.Array.Clear(p.m_pBuf, 0, (int)p.m_Len);
            // The extra slot lets the scan below read hextemp[indice] at indice == tempLen before
            // its bounds test fails.
            hextemp[p.m_Len] = '\0';
            // From here p.m_Len tracks the end of the highest data written, not the text length.
            p.m_Len = 0;
            while (bFlag && indice < tempLen)
            {
                //Start 
                temp[0] = ':';
                cnt = 1;
                str = "";
                // Takes every character up to the next ':', line ending included. temp[1..2] is
                // the byte count, temp[3..6] the address, temp[7..8] the type, and data starts at
                // temp[9].
                while (hextemp[indice] != ':' && indice < tempLen)
                    temp[cnt++] = hextemp[indice++];
                indice++;

                // Only the second type digit is tested, so types 00, 01, 02 and 04 are told apart
                // by one character.
                if (temp[8] == '0')
                {
                    // Data Record, get the Address
                    str += temp[3];
                    str += temp[4];
                    str += temp[5];
                    str += temp[6];
                    dataAddr = Convert.ToInt32(str, 16);

                    // Data Byte
                    str = "";
                    // With a zero base, even addresses at 0xF000 or above go into p.m_pBuf. Only a
                    // nonzero base set by a type 2 or 4 record routes them to the extension block.
                    if (dataAddr >= 0xF000 && baseAddr != 0)
                    {
                        p.m_valensExtLen = 128;
                        // Example: address 0xFF90 becomes index 0x10 in m_valensExtBuf. The buffer
                        // starts at 0xFF80, so a record below that fails the conversion.
                        dataAddr -= 0xff80;
                        if (dataAddr < 0)
                            return false;
                        // For a one-byte record with CR LF, cnt is 15 and temp[13] is CR. The cut
                        // lands at 11, the first checksum digit. Decoding below uses the byte
                        // count, not this terminator.
                        temp[cnt - (temp[cnt - 2] == '\r' ? 4 : 3)] = '\0';
                        str += temp[1];
                        str += temp[2];
                        Bytes = Convert.ToInt32(str, 16);
                        i = 0;
                        for (j = 0; j < Bytes; j++)
                        {
                            str = "";
                            str += temp[9 + i++];
                            str += temp[9 + i++];
                            // The index is dataAddr + j, so a record reaching past offset 0x7F
                            // would index beyond the 128-byte buffer.
                            p.m_valensExtBuf[dataAddr + j] = (byte)Convert.ToInt32(str, 16);
                        }
                    }
                    else
                    {
                        // Cuts the checksum and the line ending, CR LF or LF alone.
                        temp[cnt - (temp[cnt - 2] == '\r' ? 4 : 3)] = '\0';
                        str = "";
                        str += temp[1];
                        str += temp[2];
                        Bytes = Convert.ToInt32(str, 16);
                        i = 0;
                        for (j = 0; j < Bytes; j++)
                        {
                            str = "";
                            str += temp[9 + i++];
                            str += temp[9 + i++];
                            // The base is added here, so a record at 0x0100 under base 0x10000
                            // writes from offset 0x10100.
                            p.m_pBuf[dataAddr + baseAddr + j] = (byte)Convert.ToInt32(str, 16);
                        }

                        // With that record holding 16 bytes, p.m_Len becomes 0x10110 unless an
                        // earlier record already ended higher.
                        if (dataAddr + baseAddr + j > p.m_Len)
                        {
                            p.m_Len = dataAddr + baseAddr + j;
                        }
                    }


                }
                else if (temp[8] == '4')
                {
                    // Extended Linear Address
                    str = "";
                    str += temp[9];
                    str += temp[10];
                    str += temp[11];
                    str += temp[12];
                    // The four digits are the upper 16 address bits: 0x0001 gives base 0x10000.
                    baseAddr = Convert.ToInt32(str, 16) << 16;
                }
                else if (temp[8] == '2')
                {
                    // Extended Segment Address
                    str = "";
                    str += temp[9];
                    str += temp[10];
                    str += temp[11];
                    str += temp[12];
                    // The four digits are a segment, multiplied by 16: 0x1000 gives base 0x10000.
                    baseAddr = Convert.ToInt32(str, 16) << 4;
                }
                else if (temp[8] == '1')
                {
                    //End of Record
                    return true;
                }


            }

            // The text ended without an end-of-file record.
            return false;
        }



        /// <summary>
        /// 256 entries, one for each value the masked index in GetCRC can take.
        /// </summary>
        ulong[] table = new ulong[]{0x0000,0x1021,0x2042,0x3063,0x4084,0x50a5,0x60c6,0x70e7,
        0x8108,0x9129,0xa14a,0xb16b,0xc18c,0xd1ad,0xe1ce,0xf1ef,
        0x1231,0x0210,0x3273,0x2252,0x52b5,0x4294,0x72f7,0x62d6,
        0x9339,0x8318,0xb37b,0xa35a,0xd3bd,0xc39c,0xf3ff,0xe3de,
        0x2462,0x3443,0x0420,0x1401,0x64e6,0x74c7,0x44a4,0x5485,
        0xa56a,0xb54b,0x8528,0x9509,0xe5ee,0xf5cf,0xc5ac,0xd58d,
        0x3653,0x2672,0x1611,0x0630,0x76d7,0x66f6,0x5695,0x46b4,
        0xb75b,0xa77a,0x9719,0x8738,0xf7df,0xe7fe,0xd79d,0xc7bc,
        0x48c4,0x58e5,0x6886,0x78a7,0x0840,0x1861,0x2802,0x3823,
        0xc9cc,0xd9ed,0xe98e,0xf9af,0x8948,0x9969,0xa90a,0xb92b,
        0x5af5,0x4ad4,0x7ab7,0x6a96,0x1a71,0x0a50,0x3a33,0x2a12,
        0xdbfd,0xcbdc,0xfbbf,0xeb9e,0x9b79,0x8b58,0xbb3b,0xab1a,
        0x6ca6,0x7c87,0x4ce4,0x5cc5,0x2c22,0x3c03,0x0c60,0x1c41,
        0xedae,0xfd8f,0xcdec,0xddcd,0xad2a,0xbd0b,0x8d68,0x9d49,
        0x7e97,0x6eb6,0x5ed5,0x4ef4,0x3e13,0x2e32,0x1e51,0x0e70,
        0xff9f,0xefbe,0xdfdd,0xcffc,0xbf1b,0xaf3a,0x9f59,0x8f78,
        0x9188,0x81a9,0xb1ca,0xa1eb,0xd10c,0xc12d,0xf14e,0xe16f,
        0x1080,0x00a1,0x30c2,0x20e3,0x5004,0x4025,0x7046,0x6067,
        0x83b9,0x9398,0xa3fb,0xb3da,0xc33d,0xd31c,0xe37f,0xf35e,
        0x02b1,0x1290,0x22f3,0x32d2,0x4235,0x5214,0x6277,0x7256,
        0xb5ea,0xa5cb,0x95a8,0x8589,0xf56e,0xe54f,0xd52c,0xc50d,
        0x34e2,0x24c3,0x14a0,0x0481,0x7466,0x6447,0x5424,0x4405,
        0xa7db,0xb7fa,0x8799,0x97b8,0xe75f,0xf77e,0xc71d,0xd73c,
        0x26d3,0x36f2,0x0691,0x16b0,0x6657,0x7676,0x4615,0x5634,
        0xd94c,0xc96d,0xf90e,0xe92f,0x99c8,0x89e9,0xb98a,0xa9ab,
        0x5844,0x4865,0x7806,0x6827,0x18c0,0x08e1,0x3882,0x28a3,
        0xcb7d,0xdb5c,0xeb3f,0xfb1e,0x8bf9,0x9bd8,0xabbb,0xbb9a,
        0x4a75,0x5a54,0x6a37,0x7a16,0x0af1,0x1ad0,0x2ab3,0x3a92,
        0xfd2e,0xed0f,0xdd6c,0xcd4d,0xbdaa,0xad8b,0x9de8,0x8dc9,
        0x7c26,0x6c07,0x5c64,0x4c45,0x3ca2,0x2c83,0x1ce0,0x0cc1,
        0xef1f,0xff3e,0xcf5d,0xdf7c,0xaf9b,0xbfba,0x8fd9,0x9ff8,
        0x6e17,0x7e36,0x4e55,0x5e74,0x2e93,0x3eb2,0x0ed1,0x1ef0};
        /*********************************************************************/
        /*  <Function name>                                                  */
        /*      CRC_16                                                       */
        /*                                                                   */
        /*  <Function avstract>                                              */
        /*      Calc CRC16                                                   */
        /*  <Parameters>                                                     */
        /*  type       name        description                               */
        /*  --------------------------------------------------------------   */
        /*  BYTE         *Byte     : Input buffer                            */
        /*  long        len        : Input length                            */
        /*********************************************************************/
        public ulong  GetCRC(byte[] Byte, ulong len)
        {  
	        uint i;
            ulong data; 

	// The running value starts at zero.
	data = 0;
	
	for ( i = 0; i < len; i ++) 
        {
            // Each step indexes the table with bits 8..15 of the running value XORed with the next
            // byte, then XORs the entry into the value shifted left by 8. Nothing masks the value
            // to 16 bits, so bits above 16 from the shifts remain in the ulong returned. len must
            // not exceed Byte.Length.
            data = table [ ((data>>8) ^ Byte[i]) & 0xff] ^ (data<<8);
        } 
        return (data); 
        }

        /*********************************************************************/
        /*  <Function name>                                                  */
        /*      append_escape_character                                      */
        /*                                                                   */
        /*  <Function avstract>                                              */
        /*      Append escaped character                                     */
        /*  <Parameters>                                                     */
        /*  type       name        description                               */
        /*  --------------------------------------------------------------   */
        /*  BYTE         *In       : Input buffer                            */
        /*  uint        len        : Input length                            */
        /*********************************************************************/
        public int appendEscaped(byte[] In, uint len)
        {
            int i;
            int j=0;
            // Sized for the worst case, where every byte needs an escape, plus the terminator.
            byte[] out0 = new byte[len*2+1]; // Input length * 2 + 1
            for ( i = 0 ; i < len ; i ++)
            {
                // 0x0F, 0x04 and 0x05 are each preceded by 0x05, so a bare 0x04 in the output can
                // only be the terminator.
                if((In[i] == 0x0F) || (In[i] == 0x04) || (In[i] == 0x05))
                {
                    out0[j++] = 0x05;
                }
                out0[j++] = In[i];
            }
            out0[j++] = 0x04;
            // Writes the result back into In, so In must have room for j bytes. For In {0x01,
            // 0x04} and len 2, In becomes {0x01, 0x05, 0x04, 0x04} and 4 is returned.
            System.Array.Copy(out0,In,j);
            return j;
        }

       

        /// <summary>
        /// Reads exactly 128 bytes of In, two at a time, and writes three bytes to Out, which needs
        /// at least three elements.
        /// </summary>
        public void checksum(byte[] In, byte[] Out)
        {
            long tmp0, tmp1, tmp2, tmp3;
            int i;

            tmp0 = tmp1 = tmp2 = tmp3 = 0;

            // For each pair, tmp0 adds the even byte's low nibble and the odd byte's high nibble,
            // and tmp1 adds the other two nibbles. tmp2 adds four times the tmp0 nibbles, plus the
            // tmp1 nibbles times 64 split into low and high byte. Pair 0x12, 0x34 adds 5 to tmp0,
            // 5 to tmp1 and 85 to tmp2.
            for (i = 0; i < 128; i = i + 2)
            {
                tmp3 = In[i];
                tmp3 = tmp3>>4;
                tmp0 = tmp0 + (In[i] & 0x0f);
                tmp1 = tmp1 + (tmp3);
                tmp2 = tmp2 + ((In[i] & 0x0f) * 4) % 0x100;
                tmp3 = tmp3 * 64;
                tmp2 = tmp2 + (tmp3 & 0xff) + (tmp3 >>8);

                tmp3 = In[i+1] & 0x0f;

                tmp0 = tmp0 + (In[i + 1] >> 4);
                tmp1 = tmp1 + tmp3;
                tmp2 = tmp2 + ((In[i + 1] >> 4) * 4) % 0x100;
                tmp3 = tmp3 * 64;


                tmp2 = tmp2 + (tmp3 & 0xff) + (tmp3 >>8);

            }

            // Each sum is cut to its low byte, so the running totals work modulo 256 in the
            // output.
            Out[0] = (byte)tmp0;
            Out[1] = (byte)tmp1;
            Out[2] = (byte)tmp2;


           
        }
        
        
       
    }
}
