/*
 * A serial firmware-update dialog: the user picks a .bin file by button or drag-and-drop, and
 * Start reads it, strips and checks a 13-byte header, then hands the form to a FirmwareFunction_M4
 * object whose Excute runs on a new thread. The form shares state with that object through public
 * fields: the payload in m_pBuf with its length in m_Len, the header in m_HeaderBuf, the port in
 * m_Port, and the m_bStop flag that Abort sets. The four Set* methods let another thread update
 * the progress bar, status text and Start button by posting each change back to the UI thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.IO.Ports;
using ConnectorTool;

namespace FirmwareUpdateLib
{
    public class TI_M4 : Form
    {
        /// <summary>
        /// Each delegate matches the signature of one Set* method below, so that method can post
        /// itself to the UI thread.
        /// </summary>
        public delegate void SetButtonEnable(bool Enable);
        public delegate void SetProgressBarMax(int Max);
        public delegate void SetProgressBarValue(int Value);
        public delegate void SetText(string text);
        public SerialConnector m_Port;
        
        public byte[]  m_pBuf;							  //for  the   data  bufer    
        public byte[]  m_BootRomBuf;
        public byte[]  m_HeaderBuf = new byte[13];        //for the header buffer
        /// <summary>
        /// Length of the valid payload in m_pBuf; Start sets it to the file size minus the 13
        /// header bytes.
        /// </summary>
        public long m_Len;
        /// <summary>
        /// Mirrors CB_Bootloder, which is created hidden, so this stays false until that box is
        /// shown and clicked.
        /// </summary>
        public bool m_bootOn = false;
        public long m_Len_boot;

        public bool m_bTheadIsOn;
       
        /// <summary>
        /// Abort sets this and each Start clears it; the form itself never reads it.
        /// </summary>
        public bool m_bStop = false;

        public int DeviceBuadrate = 0;
        
        private System.Windows.Forms.GroupBox Arm_Group;
        private System.Windows.Forms.Button Abort;
        private System.Windows.Forms.Button Start;
        private System.Windows.Forms.Panel DropFilePanel;
        private System.Windows.Forms.Label FWFileSize_L;
        private System.Windows.Forms.Label FWFileSize;
        private System.Windows.Forms.TextBox FilePath_L;
        private System.Windows.Forms.Button MBLoadfile;
        private System.Windows.Forms.ProgressBar FW_ProgressBar;
        private System.Windows.Forms.Label StatusInfo;
        private System.Windows.Forms.Label Status;
        private System.Windows.Forms.OpenFileDialog OpenFWFile;
        private System.Windows.Forms.CheckBox CB_Bootloder;
        private System.ComponentModel.IContainer components=null;
        protected override void Dispose(bool disposing)
        {           
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        void InitializeComponent()
        {
            this.Arm_Group = new System.Windows.Forms.GroupBox();
            this.DropFilePanel = new System.Windows.Forms.Panel();
            this.CB_Bootloder = new System.Windows.Forms.CheckBox();
            this.Abort = new System.Windows.Forms.Button();
            this.FWFileSize_L = new System.Windows.Forms.Label();
            this.Start = new System.Windows.Forms.Button();
            this.FWFileSize = new System.Windows.Forms.Label();
            this.FilePath_L = new System.Windows.Forms.TextBox();
            this.MBLoadfile = new System.Windows.Forms.Button();
            this.FW_ProgressBar = new System.Windows.Forms.ProgressBar();
            this.StatusInfo = new System.Windows.Forms.Label();
            this.Status = new System.Windows.Forms.Label();
            this.OpenFWFile = new System.Windows.Forms.OpenFileDialog();
            this.Arm_Group.SuspendLayout();
            this.DropFilePanel.SuspendLayout();
            this.SuspendLayout();
            this.Arm_Group.Controls.Add(this.DropFilePanel);
            this.Arm_Group.Location = new System.Drawing.Point(7, 6);
            this.Arm_Group.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Arm_Group.Name = "Arm_Group";
            this.Arm_Group.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Arm_Group.Size = new System.Drawing.Size(506, 139);
            this.Arm_Group.TabIndex = 10;
            this.Arm_Group.TabStop = false;
            this.Arm_Group.Text = "Firmware Update";
            this.DropFilePanel.AllowDrop = true;
            this.DropFilePanel.Controls.Add(this.CB_Bootloder);
            this.DropFilePanel.Controls.Add(this.Abort);
            this.DropFilePanel.Controls.Add(this.FWFileSize_L);
            this.DropFilePanel.Controls.Add(this.Start);
            this.DropFilePanel.Controls.Add(this.FWFileSize);
            this.DropFilePanel.Controls.Add(this.FilePath_L);
            this.DropFilePanel.Controls.Add(this.MBLoadfile);
            this.DropFilePanel.Location = new System.Drawing.Point(2, 15);
            this.DropFilePanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.DropFilePanel.Name = "DropFilePanel";
            this.DropFilePanel.Size = new System.Drawing.Size(504, 121);
            this.DropFilePanel.TabIndex = 18;
            this.DropFilePanel.DragDrop += new System.Windows.Forms.DragEventHandler(this.DropFilePanel_DragDrop);
            this.DropFilePanel.DragEnter += new System.Windows.Forms.DragEventHandler(this.DropFilePanel_DragEnter);
            this.CB_Bootloder.AutoSize = true;
            this.CB_Bootloder.Location = new System.Drawing.Point(21, 83);
            this.CB_Bootloder.Name = "CB_Bootloder";
            this.CB_Bootloder.Size = new System.Drawing.Size(80, 18);
            this.CB_Bootloder.TabIndex = 10;
            this.CB_Bootloder.Text = "Bootloder";
            this.CB_Bootloder.UseVisualStyleBackColor = true;
            this.CB_Bootloder.Visible = false;
            this.CB_Bootloder.Click += new System.EventHandler(this.CB_Bootloder_Click);
            this.Abort.Location = new System.Drawing.Point(421, 78);
            this.Abort.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Abort.Name = "Abort";
            this.Abort.Size = new System.Drawing.Size(75, 27);
            this.Abort.TabIndex = 9;
            this.Abort.Text = "Abort";
            this.Abort.UseVisualStyleBackColor = true;
            this.Abort.Click += new System.EventHandler(this.Abort_Click);
            this.FWFileSize_L.AutoSize = true;
            this.FWFileSize_L.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.FWFileSize_L.ForeColor = System.Drawing.Color.Black;
            this.FWFileSize_L.Location = new System.Drawing.Point(92, 18);
            this.FWFileSize_L.Name = "FWFileSize_L";
            this.FWFileSize_L.Size = new System.Drawing.Size(69, 16);
            this.FWFileSize_L.TabIndex = 6;
            this.FWFileSize_L.Text = "File Size :";
            this.Start.Location = new System.Drawing.Point(336, 78);
            this.Start.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Start.Name = "Start";
            this.Start.Size = new System.Drawing.Size(75, 27);
            this.Start.TabIndex = 8;
            this.Start.Text = "Start";
            this.Start.UseVisualStyleBackColor = true;
            this.Start.Click += new System.EventHandler(this.Start_Click);
            this.FWFileSize.AutoSize = true;
            this.FWFileSize.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.FWFileSize.ForeColor = System.Drawing.Color.Black;
            this.FWFileSize.Location = new System.Drawing.Point(173, 18);
            this.FWFileSize.Name = "FWFileSize";
            this.FWFileSize.Size = new System.Drawing.Size(16, 16);
            this.FWFileSize.TabIndex = 7;
            this.FWFileSize.Text = "0";
            this.FilePath_L.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.FilePath_L.ForeColor = System.Drawing.Color.Black;
            this.FilePath_L.Location = new System.Drawing.Point(8, 48);
            this.FilePath_L.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.FilePath_L.Name = "FilePath_L";
            this.FilePath_L.ReadOnly = true;
            this.FilePath_L.Size = new System.Drawing.Size(489, 22);
            this.FilePath_L.TabIndex = 4;
            this.MBLoadfile.ForeColor = System.Drawing.Color.Black;
            this.MBLoadfile.Location = new System.Drawing.Point(8, 13);
            this.MBLoadfile.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MBLoadfile.Name = "MBLoadfile";
            this.MBLoadfile.Size = new System.Drawing.Size(75, 27);
            this.MBLoadfile.TabIndex = 3;
            this.MBLoadfile.Text = "Load File";
            this.MBLoadfile.UseVisualStyleBackColor = true;
            this.MBLoadfile.Click += new System.EventHandler(this.MBLoadfile_Click);
            this.FW_ProgressBar.Location = new System.Drawing.Point(11, 149);
            this.FW_ProgressBar.Name = "FW_ProgressBar";
            this.FW_ProgressBar.Size = new System.Drawing.Size(500, 23);
            this.FW_ProgressBar.TabIndex = 19;
            this.StatusInfo.AutoSize = true;
            this.StatusInfo.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.StatusInfo.ForeColor = System.Drawing.Color.Black;
            this.StatusInfo.Location = new System.Drawing.Point(75, 186);
            this.StatusInfo.Name = "StatusInfo";
            this.StatusInfo.Size = new System.Drawing.Size(0, 16);
            this.StatusInfo.TabIndex = 18;
            this.Status.AutoSize = true;
            this.Status.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Status.ForeColor = System.Drawing.Color.Black;
            this.Status.Location = new System.Drawing.Point(12, 184);
            this.Status.Name = "Status";
            this.Status.Size = new System.Drawing.Size(53, 16);
            this.Status.TabIndex = 17;
            this.Status.Text = "Status :";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(517, 218);
            this.Controls.Add(this.FW_ProgressBar);
            this.Controls.Add(this.StatusInfo);
            this.Controls.Add(this.Status);
            this.Controls.Add(this.Arm_Group);
            this.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "TI_M4";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = " Firmware Update";
            this.Load += new System.EventHandler(this.TI_M4_Load);
            this.Arm_Group.ResumeLayout(false);
            this.DropFilePanel.ResumeLayout(false);
            this.DropFilePanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The given SerialPort is wrapped in a new SerialConnector. The title is assigned after
        /// InitializeComponent because that call sets its own Text.
        /// </summary>
        public TI_M4(SerialPort port, string title)
        {
            InitializeComponent();
            m_Port = new SerialConnector();
            m_Port.SetSerialItem(port);
            this.Text = title;
        }

        public void SetProgressBarMaxNum(int Max)
        {
            // Called from a worker thread, the method posts itself through BeginInvoke and returns
            // at once without waiting; on the UI thread it sets the value directly. The other
            // three Set* methods work the same way.
            if (this.FW_ProgressBar.InvokeRequired)
            {
                SetProgressBarMax ProgressBarMax = new SetProgressBarMax(SetProgressBarMaxNum);
                this.BeginInvoke(ProgressBarMax, new object[] { Max });
            }
            else
            {
                this.FW_ProgressBar.Maximum  = Max;
            }
        }

        public void SetBarValue(int Value)
        {
            if (this.FW_ProgressBar.InvokeRequired)
            {
                SetProgressBarValue SetValue = new SetProgressBarValue(SetBarValue);
                this.BeginInvoke(SetValue, new object[] { Value });
            }
            else
            {
                this.FW_ProgressBar.Value = Value;
            }
        }

        public void SetStatusInfo(string text)
        {
            if (this.StatusInfo.InvokeRequired)
            {
                SetText x = new SetText(SetStatusInfo);
                this.BeginInvoke(x, new object[] { text });
            }
            else
            {
                this.StatusInfo.Text = text;
            }
        }

        public void SetStartBn(bool Enable)
        {
            if (this.Start.InvokeRequired)
            {
                SetButtonEnable setEnable = new SetButtonEnable(SetStartBn);
                this.BeginInvoke(setEnable, new object[] { Enable });
            }
            else
            {
                this.Start.Enabled = Enable;
            }
        }

        void MBLoadfile_Click(object sender, System.EventArgs e)
        {
            OpenFWFile.Filter = "BIN (*.bin)|*.bin|HEX (*.hex)|*.hex|All Files (*.*)|*.*";
            OpenFWFile.CheckFileExists = true; 
            OpenFWFile.CheckPathExists = false; 
            DialogResult dr = OpenFWFile.ShowDialog();
            if (dr == DialogResult.OK)
            {
                using (FileStream fs = new FileStream(OpenFWFile.FileName, FileMode.Open, FileAccess.Read))
                {
                    FWFileSize.Text = fs.Length.ToString();
                    FilePath_L.Text = OpenFWFile.FileName;
                    // A file of 256 bytes or less only raises a warning; the path is kept, so
                    // Start can still use it.
                    if (fs.Length <= 256)
                    {
                        MessageBox.Show("You may choose the wrong file!");
                    }
                    fs.Close();
                }
            }
        }

        void Start_Click(object sender, System.EventArgs e)
        {
            if (FilePath_L.Text == "")
            {
                MessageBox.Show("Load firmware file first.");
                return;
            }

            // Only one transfer may run at a time. The flag is set once the file is read, and every
            // early return after that must clear it, or Start stays dead.
            if (m_bTheadIsOn)
                return;

            m_bStop = false;
            StatusInfo.Text = "";
            // read bin file
            using (FileStream fs = new FileStream(FilePath_L.Text, FileMode.Open, FileAccess.Read))
            {
                m_Len = fs.Length;
                if (m_pBuf != null)
                {
                    m_pBuf = null;
                }
                BinaryReader bw = new BinaryReader(fs);
                m_pBuf = new byte [m_Len];
                // ReadBytes returns its own array, which replaces the one allocated on the line
                // above.
                m_pBuf = bw.ReadBytes((int)m_Len);
                fs.Close();
            }
            m_bTheadIsOn = true;
			// A file shorter than 13 bytes cannot hold the header, so it is refused before any
			// copying.
			if (m_Len < 13)
			{
			    m_bTheadIsOn = false;
				MessageBox.Show("Firmware file is not correct!");
				return;
			}
			// copy header buffer
			System.Array.Copy(m_pBuf,0,m_HeaderBuf,0,13);
			m_Len -= 13;
			// Shifts the payload to the start of the same array, and Array.Copy handles the
			// overlap. For a 1037-byte file, m_Len becomes 1024 and bytes 13..1036 move to
			// 0..1023. The last 13 slots keep stale bytes that m_Len leaves out.
			System.Array.Copy(m_pBuf,13,m_pBuf,0,m_Len);
			// Only the first seven header bytes are checked, against the ASCII text CPUM4FW; bytes
			// 7 to 12 stay unchecked in m_HeaderBuf.
			if(m_HeaderBuf[0] == 'C' && m_HeaderBuf[1] == 'P' && m_HeaderBuf[2] == 'U' && m_HeaderBuf[3] == 'M'&&
                m_HeaderBuf[4] == '4' && m_HeaderBuf[5] == 'F' && m_HeaderBuf[6] == 'W' )
			{
                // Timeouts are in milliseconds: 5 s for writes and 1 s for reads. Start is
                // disabled before the thread starts, so a second click cannot begin another
                // transfer.
                m_Port.WriteTimeout = 5 * 1000;
                m_Port.ReadTimeout = 1 * 1000;
                Start.Enabled = false;
				// The worker reaches the buffers, port and flags through p, so those fields must
				// be filled in before t.Start.
				FirmwareFunction_M4 fun = new FirmwareFunction_M4();
                fun.p = this;
				Thread t = new Thread(new ThreadStart(fun.Excute));
				t.Start();
			}
			else
			{
			    m_bTheadIsOn = false;
				MessageBox.Show("Firmware file is not correct!");
			}			
					
        }
        // drop file
        void DropFilePanel_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            string[] FileForOpen = (string[])e.Data.GetData(DataFormats.FileDrop);
            foreach (string Filepath in FileForOpen)
            {
                string ExtensionName = Path.GetExtension(Filepath);
                string filepath = Path.GetFileNameWithoutExtension(Filepath);
                // The extension test is case-sensitive and accepts only .bin and .Bin. Because
                // both branches break, only the first dropped file is examined.
                if (ExtensionName == ".bin" || ExtensionName == ".Bin" )
                {
                    // A refused file leaves the path and size of the loaded one.
                    FilePath_L.Text = Filepath;
                    using (FileStream fs = new FileStream(Filepath, FileMode.Open, FileAccess.Read))
                    {
                        FWFileSize.Text = fs.Length.ToString();
                        fs.Close();
                    }
                    break;
                }
                else
                {
                    MessageBox.Show("This file type is not correct!");
                    break;
                }
            }
        }
        void DropFilePanel_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Without this the effect stays None, and DropFilePanel_DragDrop is never raised.
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false) == true)
            {
               e.Effect = DragDropEffects.All; 
            }
        }

        void Abort_Click(object sender, EventArgs e)
        {
            // This only raises the flag; stopping the transfer is left to the code that reads
            // m_bStop.
            m_bStop = true;
        }
        void CB_Bootloder_Click(object sender, EventArgs e)
        {
            m_bootOn = CB_Bootloder.Checked;
        }
        void TI_M4_Load(object sender, EventArgs e)
        {
        }
    }
}
