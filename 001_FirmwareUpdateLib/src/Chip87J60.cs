/*
 * Loads a firmware file, optionally builds a serial switch command from hex boxes, and hands both
 * to a background worker. A file is chosen by dialog or by drag and drop, and either way only its
 * path and size are recorded. Start then reads the whole file into m_pBuf, clears m_bStop, sets
 * m_bTheadIsOn and runs FirmwareFunction_87j60.Excute on a new thread, passing this form as p. The
 * public fields are the state that object receives through p. The Set and Show methods marshal
 * label updates onto the UI thread, so any thread can call them.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using FirmwareUpdateLib.Properties;
using ConnectorTool;
using FirmwareUpdateLib;
namespace FirmwareUpdateLib
{
    public partial class Chip87J60 : Form
    {
        /// <summary>
        /// These signatures let ShowProgressText, ShowLoading, SetStatusInfo and SetProgressNum
        /// re-post themselves to the UI thread through BeginInvoke.
        /// </summary>
        public delegate void EnableLoad(bool en);
        public delegate void SetText(string text);

        /// <summary>
        /// Start clears this flag before each run and Abort sets it; the form takes no other step
        /// to halt the worker.
        /// </summary>
        public bool m_bStop = false;
        /// <summary>
        /// The image is read from disk when Start is clicked, not when the file is chosen, so the
        /// buffer holds the file's contents at that moment.
        /// </summary>
        public byte[] m_pBuf;
        public long m_Len = 0;
        public bool m_bTheadIsOn;
        public bool NeedSwitchRS232;
        public int DeviceBuadrate;
        // The command boxes write up to 20 bytes, with or without a switch command given.
        public byte[] SwitchCmd = new byte[20];
        /// <summary>
        /// This count covers the length byte, the data bytes and the checksum byte. It comes from
        /// the constructor's switchCommand or from TXT_KeyUp.
        /// </summary>
        public int SwitchCmdLength;


        public SerialConnector m_Port;

        /// <summary>
        /// When Needswitch is true, the caller's command is copied into a buffer of at least 20
        /// bytes, so TXT_KeyUp can still write index 19. For example, a 6-byte command gives a
        /// 20-byte SwitchCmd with SwitchCmdLength 6.
        /// </summary>
        public Chip87J60(SerialPort port, int Buadrate, byte[] switchCommand,string FirmwareTitle,bool Needswitch)
        {
            InitializeComponent();
            m_Port = new SerialConnector();
            m_Port.SetSerialItem(port);
            DeviceBuadrate = Buadrate;
            NeedSwitchRS232 = Needswitch;
            if (Needswitch == true)
            {
                SwitchCmdLength = switchCommand.Length;
                SwitchCmd = new byte[Math.Max(SwitchCmdLength, 20)];
                Array.Copy(switchCommand, 0, SwitchCmd, 0, SwitchCmdLength);
            }
            
            FW_update_type = FirmwareTitle;
            this.Text = FW_update_type + " " + this.Text;
        }

        public void SetStatusInfo(string text)
        {
            // BeginInvoke queues the call and returns at once, so the caller never waits on the
            // UI. The re-posted call runs on the UI thread, where InvokeRequired is false and the
            // else branch sets the text.
            if (this.StatusInfo.InvokeRequired)
            {
                SetText SetCallback = new SetText(SetStatusInfo);
                this.BeginInvoke(SetCallback, new object[] { text });
            }
            else
            {
                this.StatusInfo.Text = text;
            }
        }

        
        public void ShowProgressText(bool en)
        {
            if (this.ProgressNum.InvokeRequired)
            {
                EnableLoad RunCallback = new EnableLoad(ShowProgressText);
                this.BeginInvoke(RunCallback, new object[] { en });

            }
            else
            {
                this.ProgressNum.Visible = en;
            }
        }

        public void ShowLoading(bool en)
        {
            // The form decides: Loading is hidden and has no handle until shown, and a control
            // without a handle never asks to be invoked under Mono, so a worker would create it.
            if (this.InvokeRequired)
            {
                EnableLoad LoadingCallback = new EnableLoad(ShowLoading);
                this.BeginInvoke(LoadingCallback, new object[] { en });
            }
            else
            {
                this.Loading.Visible = en;
            }
        }

        /// <summary>
        /// This follows the same self-re-posting pattern as SetStatusInfo, keyed on ProgressNum's
        /// handle.
        /// </summary>
        public void SetProgressNum(string text)
        {
            if (this.ProgressNum.InvokeRequired)
            {
                SetText ShowProgressNum = new SetText(SetProgressNum);
                this.BeginInvoke(ShowProgressNum, new object[] { text });
            }
            else
            {
                this.ProgressNum.Text = text;
            }
        }

        private void MBLoadfile_Click(object sender, EventArgs e)
        {
            OpenFWFile.Filter = "HEX (*.hex)|*.hex|BIN (*.bin)|*.bin|All Files (*.*)|*.*";
            OpenFWFile.CheckFileExists = true;
            OpenFWFile.CheckPathExists = false;
            DialogResult DR = OpenFWFile.ShowDialog();

            if (DR == System.Windows.Forms.DialogResult.OK)
            {
                // The file is opened only to read its length. A file of 256 bytes or less is
                // warned about but still stays as the loaded path.
                using (FileStream FS = new FileStream(OpenFWFile.FileName, FileMode.Open, FileAccess.Read))
                {
                    FWFileSize.Text = FS.Length.ToString();
                    FilePath_L.Text = OpenFWFile.FileName;

                    if (FS.Length <= 256)
                    {
                        MessageBox.Show("You may choose the wrong file!");
                    }
                    FS.Close();
                }
            }
        }

        private void Start_Click(object sender, EventArgs e)
        {
            if (FilePath_L.Text == "")
            {
                MessageBox.Show("Load firmware file first.");
                return;
            }

            // Only one worker is started while m_bTheadIsOn stays true. It is set before the
            // thread starts, so a second click returns here, before the worker's buffer is read
            // again.
            if (m_bTheadIsOn)
            {
                return;
            }

            using (FileStream FS = new FileStream(FilePath_L.Text, FileMode.Open, FileAccess.Read))
            {
                m_Len = FS.Length;
                if (m_pBuf != null)
                {
                    m_pBuf = null;
                }
                BinaryReader BR = new BinaryReader(FS);
                m_pBuf = new byte[m_Len];
                // ReadBytes returns a new array, so the one allocated just above is replaced.
                m_pBuf = BR.ReadBytes((int)m_Len);
                FS.Close();
            }

            m_bTheadIsOn = true;
            m_bStop = false;
            // This runs on the UI thread, so the label is set directly, and it is done before the
            // worker can post its own status.
            StatusInfo.Text = "";
            m_Port.WriteTimeout = 5000;
            FirmwareFunction_87j60 Excute = new FirmwareFunction_87j60();
            // The worker receives the whole form, including the buffer, the port, the stop flag
            // and the switch command.
            Excute.p = this;
            {
                Thread th = new Thread(new ThreadStart(Excute.Excute));
                th.Start();
            }
        }

        private void Abort_Click(object sender, EventArgs e)
        {
            m_bStop = true;
        }

        /// <summary>
        /// The match uses the control's ToString text, which for a TextBox starts with the
        /// namespace and then the type name, so IndexOf is above 0; Labels do not match. This also
        /// empties TXT_Lenght and TXT_checksum, while SwitchCmd and SwitchCmdLength keep their last
        /// values.
        /// </summary>
        public void ClearTextSetValue(Panel ControlGroup)
        {
            foreach (Control control in ControlGroup.Controls)
            {
                if (control.ToString().IndexOf("TextBox") > 0)
                {
                    control.Text = "";
                }
            }
        }

        private void HexNumKeyPress(object sender, KeyPressEventArgs e)
        {
            int AcceptChar = e.KeyChar;
            // These ranges accept the ASCII codes for 0-9, A-F and a-f, plus backspace (8).
            // Together with MaxLength 2, typed input stays within one byte from 00 to FF.
            if ((AcceptChar > 47 && AcceptChar < 58)
                || (AcceptChar > 64 && AcceptChar < 71)
                || (AcceptChar > 96 && AcceptChar < 103)
                || AcceptChar == 8)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// This rebuilds SwitchCmd after each key: index 0 holds the length, then the data bytes,
        /// then a checksum. Cmdlength starts at 2 to count the length and checksum bytes.
        /// </summary>
        private void TXT_KeyUp(object sender, KeyEventArgs e)//计算发送指令的长度及检查码
        {
            int Cmdlength = 2;//有效资料长度
            byte checksum = 0x00;
            bool breakIt = true;
            // The loop body runs once, and each break stops at the first empty box, so later boxes
            // are ignored. For example, if TXT1 and TXT3 are filled but TXT2 is empty, only one
            // data byte is taken.
            while (breakIt)
            {
                if (string.IsNullOrEmpty(TXT1.Text)) break;
                Cmdlength++;
                SwitchCmd[1] = Convert.ToByte(TXT1.Text, 16);

                if (string.IsNullOrEmpty(TXT2.Text)) break;
                Cmdlength++;
                SwitchCmd[2] = Convert.ToByte(TXT2.Text, 16);

                if (string.IsNullOrEmpty(TXT3.Text)) break;
                Cmdlength++;
                SwitchCmd[3] = Convert.ToByte(TXT3.Text, 16);

                if (string.IsNullOrEmpty(TXT4.Text)) break;
                Cmdlength++;
                SwitchCmd[4] = Convert.ToByte(TXT4.Text, 16);

                if (string.IsNullOrEmpty(TXT5.Text)) break;
                Cmdlength++;
                SwitchCmd[5] = Convert.ToByte(TXT5.Text, 16);

                if (string.IsNullOrEmpty(TXT6.Text)) break;
                Cmdlength++;
                SwitchCmd[6] = Convert.ToByte(TXT6.Text, 16);

                if (string.IsNullOrEmpty(TXT7.Text)) break;
                Cmdlength++;
                SwitchCmd[7] = Convert.ToByte(TXT7.Text, 16);
                if (string.IsNullOrEmpty(TXT8.Text)) break;
                Cmdlength++;
                SwitchCmd[8] = Convert.ToByte(TXT8.Text, 16);

                if (string.IsNullOrEmpty(TXT9.Text)) break;
                Cmdlength++;
                SwitchCmd[9] = Convert.ToByte(TXT9.Text, 16);

                if (string.IsNullOrEmpty(TXT10.Text)) break;
                Cmdlength++;
                SwitchCmd[10] = Convert.ToByte(TXT10.Text, 16);

                if (string.IsNullOrEmpty(TXT11.Text)) break;
                Cmdlength++;
                SwitchCmd[11] = Convert.ToByte(TXT11.Text, 16);

                if (string.IsNullOrEmpty(TXT12.Text)) break;
                Cmdlength++;
                SwitchCmd[12] = Convert.ToByte(TXT12.Text, 16);

                if (string.IsNullOrEmpty(TXT13.Text)) break;
                Cmdlength++;
                SwitchCmd[13] = Convert.ToByte(TXT13.Text, 16);

                if (string.IsNullOrEmpty(TXT14.Text)) break;
                Cmdlength++;
                SwitchCmd[14] = Convert.ToByte(TXT14.Text, 16);

                if (string.IsNullOrEmpty(TXT15.Text)) break;
                Cmdlength++;
                SwitchCmd[15] = Convert.ToByte(TXT15.Text, 16);

                if (string.IsNullOrEmpty(TXT16.Text)) break;
                Cmdlength++;
                SwitchCmd[16] = Convert.ToByte(TXT16.Text, 16);

                if (string.IsNullOrEmpty(TXT17.Text)) break;
                Cmdlength++;
                SwitchCmd[17] = Convert.ToByte(TXT17.Text, 16);

                if (string.IsNullOrEmpty(TXT18.Text)) break;
                Cmdlength++;
                SwitchCmd[18] = Convert.ToByte(TXT18.Text, 16);
                break;
            }//SWITCHCMD LENGTH
            // The length is shown as two hex digits. Its largest value is 14 (20 decimal), when
            // all 18 boxes are filled and the checksum lands at index 19.
            string temp = string.Format("{0:X}", Cmdlength);
            temp = temp.PadLeft(2, '0');
            TXT_Lenght.Text = temp;
            SwitchCmd[0] = (byte)Cmdlength;
            SwitchCmdLength = Cmdlength;

            // The checksum is the byte sum of the length byte and the data bytes, wrapping modulo
            // 256, stored just after the last data byte. For example, TXT1 A5 and TXT2 01 give
            // bytes 04 A5 01, so the sum AA goes at index 3. With no boxes filled, the length is
            // 02 and the checksum 02 goes at index 1.
            Cmdlength--;
            for (int i = 0; i < Cmdlength; i++)
            {
                checksum += SwitchCmd[i];
            }
            SwitchCmd[Cmdlength] = checksum;
            temp = string.Format("{0:X}", checksum);
            temp = temp.PadLeft(2, '0');
            TXT_checksum.Text = temp;
        }

        private void SwitchMode_CheckedChanged(object sender, EventArgs e)//是否发送切换指令
        {
            // The form toggles between heights 415 and 230. Unchecking also empties every text box
            // in panel1 through ClearTextSetValue.
            NeedSwitchRS232 = SwitchMode.Checked;
            if (NeedSwitchRS232 == true)
            {
                this.Height = 415;
            }
            else
            {
                this.Height = 230;
                ClearTextSetValue(panel1);
            }
        }

        private void DropFilePanel_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                e.Effect = DragDropEffects.All;
            }
        }

        private void DropFilePanel_DragDrop(object sender, DragEventArgs e)
        {
            // Only the first dropped path is ever judged: an accepted one breaks out of the loop,
            // and a refused one returns after the message.
            string[] messageArray = (string[])e.Data.GetData(DataFormats.FileDrop);
            foreach (string path in messageArray)
            {
                string Extname;
                string temp0;
                Extname = Path.GetExtension(path);
                temp0 = Path.GetFileNameWithoutExtension(path);
                // The extension test is exact-case against four spellings, so a name ending in
                // .HEX or .BIN is refused.
                if ((Extname == ".bin") || (Extname == ".hex") || (Extname == ".Hex") || (Extname == ".Bin"))
                {
                    // A refused file leaves the path and size of the loaded one.
                    FilePath_L.Text = path;
                    using (FileStream FS = new FileStream(path, FileMode.Open, FileAccess.Read))
                    {
                        FWFileSize.Text = FS.Length.ToString();
                        FS.Close();
                    }
                    break;

                }
                else
                {
                    MessageBox.Show(temp0 + " is not firmware file!");
                    return;
                }

            }
            
        }
        
        /// <summary>
        /// This fills the read-only box with the three user steps and the note on Abort.
        /// </summary>
        private void Chip87J60_Load(object sender, EventArgs e)
        {
            string tem;
            tem = "Step 1:\r\nLoad firmware file.\r\n";
            tem+= "Step 2:\r\nClick \"Start\" to perform firmware update processing.\r\n";
            tem+= "Step 3:\r\nClick confirm after power cycle device.\r\n";
            tem+= "If you want to stop the firmware update, press \"Abort\",please.\r\n";
            richTextBox1.Text = tem;
        }


    }

}
