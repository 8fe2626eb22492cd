/*
 * Lets the user pick a firmware file, either through the open dialog or by dropping it on the
 * panel, and shows its path and size. Start then reads the whole file into m_pBuf and m_Len and
 * starts FirmwareFunction_365.Excute_365_DB on a new thread, giving it this form through p. The
 * worker and the form share the public fields: the buffer, the stop flag, the serial connector and
 * the switch command. The SetStatusInfo, ShowProgressText, ShowLoading and SetProgressNum helpers
 * let that thread update labels by posting the change back to the UI thread.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;

using System.IO.Ports;
using System.Threading; 

using ConnectorTool;

namespace FirmwareUpdateLib
{
    public partial class W78E365 : Form
    {
        /// <summary>
        /// Firmware title from the constructor. It prefixes the caption, so "X" gives "X Firmware
        /// Update", and it appears in the Start prompt and is passed to FirmwareFunction_365.
        /// </summary>
        string FW_update_type;

        public W78E365(System.IO.Ports.SerialPort port, int Buadrate, byte[] switchCommand, string FirmwareTitle, bool Needswitch)
        {
            InitializeComponent();

            m_Port = new ConnectorTool.SerialConnector();
            m_Port.SetSerialItem(port);
            DeviceBuadrate = Buadrate;

            NeedSwitchRS232 = Needswitch;
            // SwitchCmd is filled only when a switch is needed. Otherwise it stays null,
            // SwitchCmdLength stays 0, and switchCommand is never touched.
            if ( Needswitch )
            {
                SwitchCmdLength = switchCommand.Length;
                SwitchCmd = new byte[SwitchCmdLength];
                // Copies the command, so later changes to the caller's array do not reach
                // SwitchCmd.
                Array.Copy(switchCommand, 0, SwitchCmd, 0, SwitchCmdLength);
            }
            FW_update_type = FirmwareTitle;

            this.Text =  FW_update_type + " " + this.Text;
        }

        private void MBLoadfile_Click(object sender, EventArgs e)
        {
            OpenFWFile.Filter = "BIN (*.bin)|*.bin|HEX (*.hex)|*.hex|All Files (*.*)|*.*";
            OpenFWFile.CheckFileExists = true;
            OpenFWFile.CheckPathExists = false;

            DialogResult R = OpenFWFile.ShowDialog();

            if (R == DialogResult.OK)
            {
                // The file is opened here only to read its length for the size label. Its bytes
                // are read later by Start.
                using (FileStream fs = new FileStream(OpenFWFile.FileName, FileMode.Open, FileAccess.Read))
                {
                    FWFileSize.Text = fs.Length.ToString();
                    FilePath_L.Text = OpenFWFile.FileName;
                    // A file of 256 bytes or fewer only triggers a warning. Its path and size stay
                    // selected and Start will still use it.
                    if (fs.Length <= 0x100)
                    {
                        MessageBox.Show("You may choose the wrong file!");
                    }
                    fs.Close();
                }
            }
        }

        #region Message to main UI

        public delegate void SetText(string text);
        public delegate void EnableLoad(bool en);   //Loading

        public void SetStatusInfo(string text)
        {
            if (this.StatusInfo.InvokeRequired)
            {
                SetText d = new SetText(SetStatusInfo); 
                // BeginInvoke queues the call and returns without waiting. The method then runs
                // again on the UI thread, where InvokeRequired is false, and sets the text.
                this.BeginInvoke(d, new object[] { text });//this.Invoke 的時候，一定要通過一個托管的Delegate
            }
            else
            {
                StatusInfo.Text = text;
            }
        }

        public void ShowProgressText(bool en)
        {
            if (this.ProgressNum.InvokeRequired)
            {
                EnableLoad d = new EnableLoad(ShowProgressText);
                this.BeginInvoke(d, new object[] { en });//this.Invoke 的時候，一定要通過一個托管的Delegate
            }
            else
            {
                ProgressNum.Visible = en;
            }
        }
        public void ShowLoading(bool en)
        {
            // The form decides: Loading is hidden and has no handle until shown, and a control
            // without a handle never asks to be invoked under Mono, so a worker would create it.
            if (this.InvokeRequired)
            {
                EnableLoad d = new EnableLoad(ShowLoading);
                this.BeginInvoke(d, new object[] { en });//this.Invoke 的時候，一定要通過一個托管的Delegate
            }
            else
            {
                Loading.Visible = en;
            }
        }

        public void SetProgressNum(string text)
        {
            if (this.ProgressNum.InvokeRequired)
            {
                SetText d = new SetText(SetProgressNum);
                this.BeginInvoke(d, new object[] { text });//this.Invoke 的時候，一定要通過一個托管的Delegate
            }
            else
            {
                ProgressNum.Text = text;
            }
        }

        #endregion 

        /// <summary>
        /// These fields are public so the worker can reach them through the form reference it is
        /// given.
        /// </summary>
        public bool m_bStop = false;
        public byte[] m_pBuf;
        public long m_Len;
        public bool m_bTheadIsOn = false;
        public bool NeedSwitchRS232;
        public int DeviceBuadrate;
        public byte[] SwitchCmd;
        public int SwitchCmdLength;
        public ConnectorTool.SerialConnector m_Port;
        
        private void Abort_Click(object sender, EventArgs e)
        {
            // This only raises the flag. The form does not stop the thread itself.
            m_bStop = true;
        }

        private void Start_Click(object sender, EventArgs e)
        {
            string messge = "Load " + FW_update_type + " Firmware File First.";
            
            // FilePath_L is read-only, so it is empty until a file has been chosen through the
            // dialog or by dropping it.
            if ( FilePath_L.Text == "" ){
                MessageBox.Show(messge);
                return;
            }

            //此線程只作一次
            // While a job runs, Start returns here and leaves its buffer alone.
            if (m_bTheadIsOn) return;

            // The file is reopened by path at Start. Its current contents are read, but the size
            // label is not refreshed.
            using (FileStream fs = new FileStream(FilePath_L.Text, FileMode.Open, FileAccess.Read))
            {
                #region Load And close file
                m_Len = fs.Length;

                if (m_pBuf != null)
                {
                    //此次重複load 檔的時候，需要把前一個buffer押的記憶體轉放掉。
                    m_pBuf = null;
                }

                BinaryReader reader = new BinaryReader(fs);
                m_pBuf = new byte[m_Len];
                // ReadBytes returns its own array, which replaces the one allocated on the line
                // above.
                m_pBuf = reader.ReadBytes((int)m_Len);
                fs.Close();
                #endregion
            }

            #region 開啟執行緒
            // Only one job runs per dialog: m_bTheadIsOn is set before its thread starts.
            m_bTheadIsOn = true;
            m_bStop = false;
            StatusInfo.Text = "";

            // The 500 ms write timeout is set on the connector before the worker starts using it.
            m_Port.WriteTimeout = 500;
            FirmwareFunction_365 Fuction_365 = new FirmwareFunction_365(FW_update_type);
            Fuction_365.p = this;   //關鍵，不傳入的話，執行緒的副程式無法控制
            // The thread object is not kept. Start returns at once, and the form stays responsive
            // while the worker runs.
            Thread thread = new Thread(new ThreadStart(Fuction_365.Excute_365_DB));
            thread.Start();
            #endregion 
        }

        private void W78E365_Load(object sender, EventArgs e)
        {

        }

        #region utilitis
        private void HexNumKeyPress(object sender, KeyPressEventArgs e)
        {
            //48 ~ 57 0~9 Number
            //65 ~ 70 A~F
            //97 ~ 102 a~f
            //8 Backspace 回退鍵
            int key = e.KeyChar;
            // Accepts 0-9, A-F, a-f and backspace (8). Setting Handled to true swallows any other
            // key.
            if ((key >= '0' && key <= '9') || (key >= 'A' && key <= 'F') || (key >= 'a' && key <= 'f') || key == 8)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
        #endregion 

        #region Drag and drop
        private void DropFilePanel_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops get an effect. Any other data leaves the effect as None, so DragDrop
            // is not raised for it.
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false) == true)
            {
                e.Effect = DragDropEffects.All;//可接受 
            }
        }
        private void DropFilePanel_DragDrop(object sender, DragEventArgs e)
        {
            string[] FD;
            string name, Extension;

            FD = (string[])e.Data.GetData(DataFormats.FileDrop);
            // Files are checked in drop order. The first firmware file is taken and the loop
            // breaks; a non-firmware file reached before one shows a message and stops. For
            // example, dropping a.txt then b.bin rejects a.txt and keeps the earlier selection.
            foreach (String s in FD)
            {
                //每個檔案都去抓出來確認
                Extension = Path.GetExtension(s);
                name = Path.GetFileNameWithoutExtension(s);

                // The match is exact, so only these four spellings pass. For example, ".HEX" is
                // refused.
                if (Extension == ".bin" || Extension == ".hex" || Extension == ".Hex" || Extension == ".Bin")
                {
                    // A refused file leaves the path and size of the loaded one.
                    FilePath_L.Text = s;
                    //Open F/W file size
                    using (FileStream fs = new FileStream(s, FileMode.Open, FileAccess.Read))
                    {
                        FWFileSize.Text = fs.Length.ToString();
                        fs.Close();
                    }
                    break;
                }
                else
                {
                    MessageBox.Show(name + " is not firmware file!");
                    return;
                }
            }
        }
        #endregion 
    }
}
