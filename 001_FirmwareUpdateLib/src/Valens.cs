/*
 * Shows a fixed-size dialog for choosing a firmware file, either through the Open dialog or by
 * dropping it on the panel. Start reads the file whole into m_pBuf and hands the run to a
 * FirmwareFunction_Valens object on its own thread. The constructor wraps the given serial port in
 * a SerialConnector and keeps a copy of the switch command and the baud rate. The worker object
 * gets the form through p, and the four callback methods marshal work onto the UI thread with
 * BeginInvoke. While m_bTheadIsOn is set, a second Start is blocked, and m_bStop is the flag that
 * Abort raises.
 */
#region Using Directives

using System;
using System.IO.Ports;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using ConnectorTool;

#endregion

namespace FirmwareUpdateLib
{
    public class Valens : Form
    {
        #region Form Entry Point
        /// <summary>
        /// Abort sets this and each Start clears it, so an abort from one run doesn't carry into
        /// the next.
        /// </summary>
        public bool m_bStop;
        public byte[] m_pBuf;
        public byte[] m_valensExtBuf = new byte[128];
        public long m_Len;                          // Updated FW size
        public long m_valensExtLen;
        public bool m_bTheadIsOn;
        public int DeviceBuadrate;
        public byte[] SwitchCmd;
        public int SwitchCmdLength;
        public SerialConnector m_Port;
        string FW_update_type;

        public delegate void SetText(string text);
        public delegate void EnableLoad(bool en);

        

        /// <summary>
        /// switchCommand must not be null because its Length is read at once; it is copied, so
        /// later changes to the caller's array don't reach this form.
        /// </summary>
        public Valens(SerialPort port, int Buadrate, byte[] switchCommand, string FirmwareTitle)
        {
            InitializeComponent();
            
            m_Port = new SerialConnector();
            m_Port.SetSerialItem(port);
            DeviceBuadrate = Buadrate;
            SwitchCmdLength = switchCommand.Length;

            SwitchCmd = new byte[SwitchCmdLength];
            Array.Copy(switchCommand, 0, SwitchCmd, 0, SwitchCmdLength);
            FW_update_type = FirmwareTitle;
            // Runs after InitializeComponent has set Text to "Firmware Update"; a title of "Main"
            // gives "Main Firmware Update".
            this.Text = FW_update_type + " " + this.Text;

        }

        #endregion

        private void MBLoadfile_Click(object sender, EventArgs e)
        {
            OpenFWFile.Filter = "HEX (*.hex)|*.hex|BIN (*.bin)|*.bin|All Files (*.*)|*.*";
            OpenFWFile.CheckFileExists = true;
            OpenFWFile.CheckPathExists = false;

            #region Drop file
            DialogResult path = OpenFWFile.ShowDialog();
            if (path == DialogResult.OK)
            {
                using (FileStream fs = new FileStream(OpenFWFile.FileName, FileMode.Open, FileAccess.Read))
                {
                    FWFileSize.Text = fs.Length.ToString();
                    FilePath_L.Text = OpenFWFile.FileName;

                    // The warning doesn't refuse the file: its path and size stay set, so Start
                    // will still read it. A 256-byte file warns and a 257-byte one does not.
                    if (fs.Length <= 256)
                    {
                        MessageBox.Show("You may choose the wrong file!");
                    }

                    fs.Close();
                }
            }
            #endregion
        }

        private void Start_Click(object sender, EventArgs e)
        {
            // While an update runs, Start returns here and leaves its buffer alone.
            if (m_bTheadIsOn)
            {
                return;
            }
          
            #region Drop file
            String LoadFileWarn;
            LoadFileWarn = "Load " + FW_update_type +" Firmware File First.";

            // An empty path means neither the dialog nor a drop has chosen a file yet.
            if (FilePath_L.Text == "")
            {
                MessageBox.Show(LoadFileWarn);
                return;
            }
            #endregion
            else
            {
                // 讀入檔案
                #region WriteFlash
                using (FileStream fs1 = new FileStream(FilePath_L.Text, FileMode.Open, FileAccess.Read))
                {
                    // The file is read again at this click rather than when it was chosen, so
                    // m_pBuf holds its contents as they are now.
                    m_Len = fs1.Length;
                    if (m_pBuf != null)
                    {
                        m_pBuf = null;
                        
                    }


                    BinaryReader br = new BinaryReader(fs1);
                    m_pBuf = new byte[m_Len];
                    // m_pBuf ends up as the array ReadBytes returns, and its length is the number
                    // of bytes actually read.
                    m_pBuf = br.ReadBytes((int)m_Len);
                    fs1.Close();
                }
                #endregion
            }

            // The flags are set before the thread starts, so the worker begins with m_bStop false
            // and a second Start click is already blocked.
            m_bTheadIsOn = true;
            m_bStop = false;
            StatusInfo.Text = "";
            m_Port.WriteTimeout = 500;
            FirmwareFunction_Valens WriteFlash
                = new FirmwareFunction_Valens(FW_update_type);
            // p must be set before the thread starts so the worker has the form from its first
            // step.
            WriteFlash.p = this;
            // A new Thread is a foreground thread by default, so it can keep the process alive
            // after the form closes.
            Thread threadWorker = new Thread(WriteFlash.Excute_ValensUpdate);
            threadWorker.Start();
        }

        #region Call Back Function
        public void SetStatusInfo(string text)
        {
            // BeginInvoke posts the call and returns at once; the posted call runs on the UI
            // thread, where InvokeRequired is false and the label gets set.
            if (StatusInfo.InvokeRequired)
            {
                SetText s = new SetText(SetStatusInfo);
                this.BeginInvoke(s, new Object[] { text });
            }
            else
            {
                StatusInfo.Text = text;
            }
        }
        public void ShowProgressText(bool en)
        {
            if (ProgressNum.InvokeRequired)
            {
                EnableLoad s = new EnableLoad(ShowProgressText);
                this.BeginInvoke(s, new Object[] { en });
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
            if (InvokeRequired)
            {
                EnableLoad s = new EnableLoad(ShowLoading);
                this.BeginInvoke(s, new Object[] { en });
            }
            else
            {
                Loading.Visible = en;
            }
        }
        public void SetProgressNum(string text)
        {
            if (ProgressNum.InvokeRequired)
            {
                SetText s = new SetText(SetProgressNum);
                this.BeginInvoke(s, new Object[] { text });
            }
            else
            {
                ProgressNum.Text = text;
            }
        }
        #endregion

        private void Abort_Click(object sender, EventArgs e)
        {
            // This only raises the flag; nothing here stops the thread or clears m_bTheadIsOn.
            m_bStop = true;
        }

        private void DropFilePanel_DragEnter(object sender, DragEventArgs e)
        {
            // While the effect stays None the drop is refused and DragDrop never fires; non-file
            // data leaves it at None.
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false) == true)
            {
                e.Effect = DragDropEffects.All;
            }
        }

        private void DropFilePanel_DragDrop(object sender, DragEventArgs e)
        {
            string[] s = (string[])e.Data.GetData(DataFormats.FileDrop);

            // Only the first dropped file decides: a firmware file is taken and the loop breaks,
            // and any other file shows a message and returns. Dropping a.txt together with b.bin
            // takes neither.
            foreach (string path in s)                          // 從路徑中分離出需要的資訊
            {
                string fileExternsion = Path.GetExtension(path);
                string fileName = Path.GetFileNameWithoutExtension(path);
                // The match is case-sensitive against these four spellings, so .BIN or .HEX is
                // refused.
                if (fileExternsion == ".bin" || fileExternsion == ".hex" || fileExternsion == ".Hex" || fileExternsion == ".Bin")
                {
                    #region
                    // A refused file leaves the path and size of the loaded one.
                    FilePath_L.Text = path;
                    using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                    {
                        FWFileSize.Text = fs.Length.ToString();
                        fs.Close();
                    }
                    #endregion
                    break;
                }
                else
                {
                    MessageBox.Show(fileName + " is not firmware file!");
                    return;
                }
            }
        }                   // 接file path

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so only the base disposal runs here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls while layout is suspended. DropFilePanel's AllowDrop is what lets
        /// the drag handlers fire, and FilePath_L is read-only, so only the dialog or a drop sets
        /// the path.
        /// </summary>
        private void InitializeComponent()
        {
            this.StatusInfo = new System.Windows.Forms.Label();
            this.Status = new System.Windows.Forms.Label();
            this.Valens_Group = new System.Windows.Forms.GroupBox();
            this.DropFilePanel = new System.Windows.Forms.Panel();
            this.Loading = new System.Windows.Forms.PictureBox();
            this.MBLoadfile = new System.Windows.Forms.Button();
            this.ProgressNum = new System.Windows.Forms.Label();
            this.FWFileSize = new System.Windows.Forms.Label();
            this.Abort = new System.Windows.Forms.Button();
            this.FWFileSize_L = new System.Windows.Forms.Label();
            this.Start = new System.Windows.Forms.Button();
            this.FilePath_L = new System.Windows.Forms.TextBox();
            this.OpenFWFile = new System.Windows.Forms.OpenFileDialog();
            this.Valens_Group.SuspendLayout();
            this.DropFilePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Loading)).BeginInit();
            this.SuspendLayout();
            // 
            // StatusInfo
            // 
            this.StatusInfo.AutoSize = true;
            this.StatusInfo.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.StatusInfo.ForeColor = System.Drawing.Color.Black;
            this.StatusInfo.Location = new System.Drawing.Point(80, 209);
            this.StatusInfo.Name = "StatusInfo";
            this.StatusInfo.Size = new System.Drawing.Size(0, 16);
            this.StatusInfo.TabIndex = 19;
            // 
            // Status
            // 
            this.Status.AutoSize = true;
            this.Status.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Status.ForeColor = System.Drawing.Color.Black;
            this.Status.Location = new System.Drawing.Point(18, 208);
            this.Status.Name = "Status";
            this.Status.Size = new System.Drawing.Size(53, 16);
            this.Status.TabIndex = 18;
            this.Status.Text = "Status :";
            // 
            // Valens_Group
            // 
            this.Valens_Group.Controls.Add(this.DropFilePanel);
            this.Valens_Group.Location = new System.Drawing.Point(12, 12);
            this.Valens_Group.Name = "Valens_Group";
            this.Valens_Group.Size = new System.Drawing.Size(375, 193);
            this.Valens_Group.TabIndex = 17;
            this.Valens_Group.TabStop = false;
            this.Valens_Group.Text = "Firmware Update";
            // 
            // DropFilePanel
            // 
            this.DropFilePanel.AllowDrop = true;
            this.DropFilePanel.Controls.Add(this.Loading);
            this.DropFilePanel.Controls.Add(this.MBLoadfile);
            this.DropFilePanel.Controls.Add(this.ProgressNum);
            this.DropFilePanel.Controls.Add(this.FWFileSize);
            this.DropFilePanel.Controls.Add(this.Abort);
            this.DropFilePanel.Controls.Add(this.FWFileSize_L);
            this.DropFilePanel.Controls.Add(this.Start);
            this.DropFilePanel.Controls.Add(this.FilePath_L);
            this.DropFilePanel.Location = new System.Drawing.Point(5, 18);
            this.DropFilePanel.Name = "DropFilePanel";
            this.DropFilePanel.Size = new System.Drawing.Size(367, 169);
            this.DropFilePanel.TabIndex = 20;
            this.DropFilePanel.DragDrop += new System.Windows.Forms.DragEventHandler(this.DropFilePanel_DragDrop);
            this.DropFilePanel.DragEnter += new System.Windows.Forms.DragEventHandler(this.DropFilePanel_DragEnter);
            // 
            // Loading
            // 
            this.Loading.Image = global::FirmwareUpdateLib.Properties.Resources.load;
            this.Loading.Location = new System.Drawing.Point(154, 97);
            this.Loading.Name = "Loading";
            this.Loading.Size = new System.Drawing.Size(32, 32);
            this.Loading.TabIndex = 17;
            this.Loading.TabStop = false;
            this.Loading.Visible = false;
            // 
            // MBLoadfile
            // 
            this.MBLoadfile.ForeColor = System.Drawing.Color.Black;
            this.MBLoadfile.Location = new System.Drawing.Point(7, 31);
            this.MBLoadfile.Name = "MBLoadfile";
            this.MBLoadfile.Size = new System.Drawing.Size(75, 23);
            this.MBLoadfile.TabIndex = 3;
            this.MBLoadfile.Text = "Load File";
            this.MBLoadfile.UseVisualStyleBackColor = true;
            this.MBLoadfile.Click += new System.EventHandler(this.MBLoadfile_Click);
            // 
            // ProgressNum
            // 
            this.ProgressNum.AutoSize = true;
            this.ProgressNum.ForeColor = System.Drawing.Color.Red;
            this.ProgressNum.Location = new System.Drawing.Point(162, 138);
            this.ProgressNum.Name = "ProgressNum";
            this.ProgressNum.Size = new System.Drawing.Size(0, 12);
            this.ProgressNum.TabIndex = 16;
            // 
            // FWFileSize
            // 
            this.FWFileSize.AutoSize = true;
            this.FWFileSize.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.FWFileSize.ForeColor = System.Drawing.Color.Black;
            this.FWFileSize.Location = new System.Drawing.Point(170, 35);
            this.FWFileSize.Name = "FWFileSize";
            this.FWFileSize.Size = new System.Drawing.Size(16, 16);
            this.FWFileSize.TabIndex = 7;
            this.FWFileSize.Text = "0";
            // 
            // Abort
            // 
            this.Abort.Location = new System.Drawing.Point(284, 88);
            this.Abort.Name = "Abort";
            this.Abort.Size = new System.Drawing.Size(75, 23);
            this.Abort.TabIndex = 9;
            this.Abort.Text = "Abort";
            this.Abort.UseVisualStyleBackColor = true;
            this.Abort.Click += new System.EventHandler(this.Abort_Click);
            // 
            // FWFileSize_L
            // 
            this.FWFileSize_L.AutoSize = true;
            this.FWFileSize_L.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.FWFileSize_L.ForeColor = System.Drawing.Color.Black;
            this.FWFileSize_L.Location = new System.Drawing.Point(89, 35);
            this.FWFileSize_L.Name = "FWFileSize_L";
            this.FWFileSize_L.Size = new System.Drawing.Size(69, 16);
            this.FWFileSize_L.TabIndex = 6;
            this.FWFileSize_L.Text = "File Size :";
            // 
            // Start
            // 
            this.Start.Location = new System.Drawing.Point(7, 88);
            this.Start.Name = "Start";
            this.Start.Size = new System.Drawing.Size(75, 23);
            this.Start.TabIndex = 8;
            this.Start.Text = "Start";
            this.Start.UseVisualStyleBackColor = true;
            this.Start.Click += new System.EventHandler(this.Start_Click);
            // 
            // FilePath_L
            // 
            this.FilePath_L.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.FilePath_L.ForeColor = System.Drawing.Color.Black;
            this.FilePath_L.Location = new System.Drawing.Point(7, 60);
            this.FilePath_L.Name = "FilePath_L";
            this.FilePath_L.ReadOnly = true;
            this.FilePath_L.Size = new System.Drawing.Size(352, 22);
            this.FilePath_L.TabIndex = 4;
            // 
            // Valens
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(397, 249);
            this.Controls.Add(this.StatusInfo);
            this.Controls.Add(this.Status);
            this.Controls.Add(this.Valens_Group);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Valens";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Firmware Update";
            this.Valens_Group.ResumeLayout(false);
            this.DropFilePanel.ResumeLayout(false);
            this.DropFilePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Loading)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label StatusInfo;
        private System.Windows.Forms.Label Status;
        private System.Windows.Forms.GroupBox Valens_Group;
        private System.Windows.Forms.PictureBox Loading;
        private System.Windows.Forms.Label ProgressNum;
        private System.Windows.Forms.Button Abort;
        private System.Windows.Forms.Button Start;
        private System.Windows.Forms.Button MBLoadfile;
        private System.Windows.Forms.TextBox FilePath_L;
        private System.Windows.Forms.Label FWFileSize_L;
        private System.Windows.Forms.Label FWFileSize;
        /// <summary>
        /// Its filter and checks are set on each Load File click, not here.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog OpenFWFile;
        private System.Windows.Forms.Panel DropFilePanel;

        #endregion
    }
}
