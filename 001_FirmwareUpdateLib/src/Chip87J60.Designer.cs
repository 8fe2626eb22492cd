namespace FirmwareUpdateLib
{
    partial class Chip87J60
    {
        /// <summary>
        /// 必要的設計工具變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.OpenFWFile = new System.Windows.Forms.OpenFileDialog();
            this.FilePath_L = new System.Windows.Forms.TextBox();
            this.MBLoadfile = new System.Windows.Forms.Button();
            this.FWFileSize_L = new System.Windows.Forms.Label();
            this.FWFileSize = new System.Windows.Forms.Label();
            this.MicroChip_Group = new System.Windows.Forms.GroupBox();
            this.DropFilePanel = new System.Windows.Forms.Panel();
            this.Loading = new System.Windows.Forms.PictureBox();
            this.SwitchMode = new System.Windows.Forms.CheckBox();
            this.ProgressNum = new System.Windows.Forms.Label();
            this.Abort = new System.Windows.Forms.Button();
            this.Start = new System.Windows.Forms.Button();
            this.StatusInfo = new System.Windows.Forms.Label();
            this.Status = new System.Windows.Forms.Label();
            this.TXT_Lenght = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.TXT1 = new System.Windows.Forms.TextBox();
            this.TXT2 = new System.Windows.Forms.TextBox();
            this.TXT3 = new System.Windows.Forms.TextBox();
            this.TXT4 = new System.Windows.Forms.TextBox();
            this.TXT5 = new System.Windows.Forms.TextBox();
            this.TXT6 = new System.Windows.Forms.TextBox();
            this.TXT7 = new System.Windows.Forms.TextBox();
            this.TXT8 = new System.Windows.Forms.TextBox();
            this.TXT9 = new System.Windows.Forms.TextBox();
            this.TXT10 = new System.Windows.Forms.TextBox();
            this.TXT11 = new System.Windows.Forms.TextBox();
            this.TXT12 = new System.Windows.Forms.TextBox();
            this.TXT13 = new System.Windows.Forms.TextBox();
            this.TXT14 = new System.Windows.Forms.TextBox();
            this.TXT15 = new System.Windows.Forms.TextBox();
            this.TXT16 = new System.Windows.Forms.TextBox();
            this.TXT17 = new System.Windows.Forms.TextBox();
            this.TXT18 = new System.Windows.Forms.TextBox();
            this.TXT_checksum = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.DeviceBuadrateSel = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.MicroChip_Group.SuspendLayout();
            this.DropFilePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Loading)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // FilePath_L
            // 
            this.FilePath_L.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.FilePath_L.ForeColor = System.Drawing.Color.Black;
            this.FilePath_L.Location = new System.Drawing.Point(8, 44);
            this.FilePath_L.Name = "FilePath_L";
            this.FilePath_L.ReadOnly = true;
            this.FilePath_L.Size = new System.Drawing.Size(352, 22);
            this.FilePath_L.TabIndex = 4;
            // 
            // MBLoadfile
            // 
            this.MBLoadfile.ForeColor = System.Drawing.Color.Black;
            this.MBLoadfile.Location = new System.Drawing.Point(8, 15);
            this.MBLoadfile.Name = "MBLoadfile";
            this.MBLoadfile.Size = new System.Drawing.Size(75, 23);
            this.MBLoadfile.TabIndex = 3;
            this.MBLoadfile.Text = "Load File";
            this.MBLoadfile.UseVisualStyleBackColor = true;
            this.MBLoadfile.Click += new System.EventHandler(this.MBLoadfile_Click);
            // 
            // FWFileSize_L
            // 
            this.FWFileSize_L.AutoSize = true;
            this.FWFileSize_L.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FWFileSize_L.ForeColor = System.Drawing.Color.Black;
            this.FWFileSize_L.Location = new System.Drawing.Point(108, 15);
            this.FWFileSize_L.Name = "FWFileSize_L";
            this.FWFileSize_L.Size = new System.Drawing.Size(69, 19);
            this.FWFileSize_L.TabIndex = 6;
            this.FWFileSize_L.Text = "File Size :";
            // 
            // FWFileSize
            // 
            this.FWFileSize.AutoSize = true;
            this.FWFileSize.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FWFileSize.ForeColor = System.Drawing.Color.Black;
            this.FWFileSize.Location = new System.Drawing.Point(189, 15);
            this.FWFileSize.Name = "FWFileSize";
            this.FWFileSize.Size = new System.Drawing.Size(17, 19);
            this.FWFileSize.TabIndex = 7;
            this.FWFileSize.Text = "0";
            // 
            // MicroChip_Group
            // 
            this.MicroChip_Group.Controls.Add(this.DropFilePanel);
            this.MicroChip_Group.Location = new System.Drawing.Point(15, 7);
            this.MicroChip_Group.Name = "MicroChip_Group";
            this.MicroChip_Group.Size = new System.Drawing.Size(371, 172);
            this.MicroChip_Group.TabIndex = 8;
            this.MicroChip_Group.TabStop = false;
            this.MicroChip_Group.Text = "Firmware Update";
            // 
            // DropFilePanel
            // 
            this.DropFilePanel.AllowDrop = true;
            this.DropFilePanel.Controls.Add(this.Loading);
            this.DropFilePanel.Controls.Add(this.FWFileSize_L);
            this.DropFilePanel.Controls.Add(this.SwitchMode);
            this.DropFilePanel.Controls.Add(this.FWFileSize);
            this.DropFilePanel.Controls.Add(this.ProgressNum);
            this.DropFilePanel.Controls.Add(this.FilePath_L);
            this.DropFilePanel.Controls.Add(this.Abort);
            this.DropFilePanel.Controls.Add(this.MBLoadfile);
            this.DropFilePanel.Controls.Add(this.Start);
            this.DropFilePanel.Location = new System.Drawing.Point(2, 16);
            this.DropFilePanel.Name = "DropFilePanel";
            this.DropFilePanel.Size = new System.Drawing.Size(367, 153);
            this.DropFilePanel.TabIndex = 18;
            this.DropFilePanel.DragDrop += new System.Windows.Forms.DragEventHandler(this.DropFilePanel_DragDrop);
            this.DropFilePanel.DragEnter += new System.Windows.Forms.DragEventHandler(this.DropFilePanel_DragEnter);
            // 
            // Loading
            // 
            this.Loading.Image = global::FirmwareUpdateLib.Properties.Resources.load;
            this.Loading.Location = new System.Drawing.Point(155, 81);
            this.Loading.Name = "Loading";
            this.Loading.Size = new System.Drawing.Size(32, 32);
            this.Loading.TabIndex = 17;
            this.Loading.TabStop = false;
            this.Loading.Visible = false;
            // 
            // SwitchMode
            // 
            this.SwitchMode.AutoSize = true;
            this.SwitchMode.Location = new System.Drawing.Point(11, 128);
            this.SwitchMode.Name = "SwitchMode";
            this.SwitchMode.Size = new System.Drawing.Size(82, 16);
            this.SwitchMode.TabIndex = 14;
            this.SwitchMode.Text = "SwitchMode";
            this.SwitchMode.UseVisualStyleBackColor = true;
            this.SwitchMode.Visible = false;
            this.SwitchMode.CheckedChanged += new System.EventHandler(this.SwitchMode_CheckedChanged);
            // 
            // ProgressNum
            // 
            this.ProgressNum.AutoSize = true;
            this.ProgressNum.ForeColor = System.Drawing.Color.Red;
            this.ProgressNum.Location = new System.Drawing.Point(164, 117);
            this.ProgressNum.Name = "ProgressNum";
            this.ProgressNum.Size = new System.Drawing.Size(0, 12);
            this.ProgressNum.TabIndex = 16;
            // 
            // Abort
            // 
            this.Abort.Location = new System.Drawing.Point(285, 72);
            this.Abort.Name = "Abort";
            this.Abort.Size = new System.Drawing.Size(75, 23);
            this.Abort.TabIndex = 9;
            this.Abort.Text = "Abort";
            this.Abort.UseVisualStyleBackColor = true;
            this.Abort.Click += new System.EventHandler(this.Abort_Click);
            // 
            // Start
            // 
            this.Start.Location = new System.Drawing.Point(8, 72);
            this.Start.Name = "Start";
            this.Start.Size = new System.Drawing.Size(75, 23);
            this.Start.TabIndex = 8;
            this.Start.Text = "Start";
            this.Start.UseVisualStyleBackColor = true;
            this.Start.Click += new System.EventHandler(this.Start_Click);
            // 
            // StatusInfo
            // 
            this.StatusInfo.AutoSize = true;
            this.StatusInfo.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.StatusInfo.ForeColor = System.Drawing.Color.Black;
            this.StatusInfo.Location = new System.Drawing.Point(85, 186);
            this.StatusInfo.Name = "StatusInfo";
            this.StatusInfo.Size = new System.Drawing.Size(0, 16);
            this.StatusInfo.TabIndex = 13;
            // 
            // Status
            // 
            this.Status.AutoSize = true;
            this.Status.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Status.ForeColor = System.Drawing.Color.Black;
            this.Status.Location = new System.Drawing.Point(22, 184);
            this.Status.Name = "Status";
            this.Status.Size = new System.Drawing.Size(53, 16);
            this.Status.TabIndex = 12;
            this.Status.Text = "Status :";
            // 
            // TXT_Lenght
            // 
            this.TXT_Lenght.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TXT_Lenght.Location = new System.Drawing.Point(70, 13);
            this.TXT_Lenght.Name = "TXT_Lenght";
            this.TXT_Lenght.ReadOnly = true;
            this.TXT_Lenght.Size = new System.Drawing.Size(38, 27);
            this.TXT_Lenght.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(12, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 19);
            this.label1.TabIndex = 1;
            this.label1.Text = "Length:";
            // 
            // TXT1
            // 
            this.TXT1.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TXT1.Location = new System.Drawing.Point(70, 50);
            this.TXT1.MaxLength = 2;
            this.TXT1.Name = "TXT1";
            this.TXT1.Size = new System.Drawing.Size(38, 27);
            this.TXT1.TabIndex = 2;
            this.TXT1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TXT_KeyUp);
            this.TXT1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HexNumKeyPress);
            // 
            // TXT2
            // 
            this.TXT2.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TXT2.Location = new System.Drawing.Point(114, 50);
            this.TXT2.MaxLength = 2;
            this.TXT2.Name = "TXT2";
            this.TXT2.Size = new System.Drawing.Size(38, 27);
            this.TXT2.TabIndex = 3;
            this.TXT2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TXT_KeyUp);
            this.TXT2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HexNumKeyPress);
            // 
            // TXT3
            // 
            this.TXT3.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TXT3.Location = new System.Drawing.Point(158, 50);
            this.TXT3.MaxLength = 2;
            this.TXT3.Name = "TXT3";
            this.TXT3.Size = new System.Drawing.Size(38, 27);
            this.TXT3.TabIndex = 4;
            this.TXT3.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TXT_KeyUp);
            this.TXT3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HexNumKeyPress);
            // 
            // TXT4
            // 
            this.TXT4.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TXT4.Location = new System.Drawing.Point(202, 50);
            this.TXT4.MaxLength = 2;
            this.TXT4.Name = "TXT4";
            this.TXT4.Size = new System.Drawing.Size(38, 27);
            this.TXT4.TabIndex = 5;
            this.TXT4.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TXT_KeyUp);
            this.TXT4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HexNumKeyPress);
            // 
            // TXT5
            // 
            this.TXT5.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TXT5.Location = new System.Drawing.Point(246, 50);
            this.TXT5.MaxLength = 2;
            this.TXT5.Name = "TXT5";
            this.TXT5.Size = new System.Drawing.Size(38, 27);
            this.TXT5.TabIndex = 6;
            this.TXT5.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TXT_KeyUp);
            this.TXT5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HexNumKeyPress);
            // 
            // TXT6
            // 
            this.TXT6.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TXT6.Location = new System.Drawing.Point(290, 50);
            this.TXT6.MaxLength = 2;
            this.TXT6.Name = "TXT6";
            this.TXT6.Size = new System.Drawing.Size(38, 27);
            this.TXT6.TabIndex = 7;
            this.TXT6.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TXT_KeyUp);
            this.TXT6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HexNumKeyPress);
            // 
            // TXT7
            // 
            this.TXT7.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TXT7.Location = new System.Drawing.Point(70, 78);
            this.TXT7.MaxLength = 2;
            this.TXT7.Name = "TXT7";
            this.TXT7.Size = new System.Drawing.Size(38, 27);
            this.TXT7.TabIndex = 8;
            this.TXT7.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TXT_KeyUp);
            this.TXT7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HexNumKeyPress);
            // 
            // TXT8
            // 
            this.TXT8.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TXT8.Location = new System.Drawing.Point(114, 78);
            this.TXT8.MaxLength = 2;
            this.TXT8.Name = "TXT8";
            this.TXT8.Size = new System.Drawing.Size(38, 27);
            this.TXT8.TabIndex = 9;
            this.TXT8.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TXT_KeyUp);
            this.TXT8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HexNumKeyPress);
            // 
            // TXT9
            // 
            this.TXT9.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TXT9.Location = new System.Drawing.Point(158, 78);
            this.TXT9.MaxLength = 2;
            this.TXT9.Name = "TXT9";
            this.TXT9.Size = new System.Drawing.Size(38, 27);
            this.TXT9.TabIndex = 10;
            this.TXT9.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TXT_KeyUp);
            this.TXT9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HexNumKeyPress);
            // 
            // TXT10
            // 
            this.TXT10.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TXT10.Location = new System.Drawing.Point(202, 78);
            this.TXT10.MaxLength = 2;
            this.TXT10.Name = "TXT10";
            this.TXT10.Size = new System.Drawing.Size(38, 27);
            this.TXT10.TabIndex = 11;
            this.TXT10.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TXT_KeyUp);
            this.TXT10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HexNumKeyPress);
            // 
            // TXT11
            // 
            this.TXT11.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TXT11.Location = new System.Drawing.Point(246, 78);
            this.TXT11.MaxLength = 2;
            this.TXT11.Name = "TXT11";
            this.TXT11.Size = new System.Drawing.Size(38, 27);
            this.TXT11.TabIndex = 12;
            this.TXT11.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TXT_KeyUp);
            this.TXT11.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HexNumKeyPress);
            // 
            // TXT12
            // 
            this.TXT12.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TXT12.Location = new System.Drawing.Point(290, 78);
            this.TXT12.MaxLength = 2;
            this.TXT12.Name = "TXT12";
            this.TXT12.Size = new System.Drawing.Size(38, 27);
            this.TXT12.TabIndex = 13;
            this.TXT12.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TXT_KeyUp);
            this.TXT12.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HexNumKeyPress);
            // 
            // TXT13
            // 
            this.TXT13.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TXT13.Location = new System.Drawing.Point(70, 106);
            this.TXT13.MaxLength = 2;
            this.TXT13.Name = "TXT13";
            this.TXT13.Size = new System.Drawing.Size(38, 27);
            this.TXT13.TabIndex = 14;
            this.TXT13.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TXT_KeyUp);
            this.TXT13.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HexNumKeyPress);
            // 
            // TXT14
            // 
            this.TXT14.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TXT14.Location = new System.Drawing.Point(114, 106);
            this.TXT14.MaxLength = 2;
            this.TXT14.Name = "TXT14";
            this.TXT14.Size = new System.Drawing.Size(38, 27);
            this.TXT14.TabIndex = 15;
            this.TXT14.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TXT_KeyUp);
            this.TXT14.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HexNumKeyPress);
            // 
            // TXT15
            // 
            this.TXT15.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TXT15.Location = new System.Drawing.Point(158, 106);
            this.TXT15.MaxLength = 2;
            this.TXT15.Name = "TXT15";
            this.TXT15.Size = new System.Drawing.Size(38, 27);
            this.TXT15.TabIndex = 16;
            this.TXT15.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TXT_KeyUp);
            this.TXT15.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HexNumKeyPress);
            // 
            // TXT16
            // 
            this.TXT16.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TXT16.Location = new System.Drawing.Point(202, 106);
            this.TXT16.MaxLength = 2;
            this.TXT16.Name = "TXT16";
            this.TXT16.Size = new System.Drawing.Size(38, 27);
            this.TXT16.TabIndex = 17;
            this.TXT16.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TXT_KeyUp);
            this.TXT16.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HexNumKeyPress);
            // 
            // TXT17
            // 
            this.TXT17.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TXT17.Location = new System.Drawing.Point(246, 106);
            this.TXT17.MaxLength = 2;
            this.TXT17.Name = "TXT17";
            this.TXT17.Size = new System.Drawing.Size(38, 27);
            this.TXT17.TabIndex = 18;
            this.TXT17.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TXT_KeyUp);
            this.TXT17.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HexNumKeyPress);
            // 
            // TXT18
            // 
            this.TXT18.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TXT18.Location = new System.Drawing.Point(290, 106);
            this.TXT18.MaxLength = 2;
            this.TXT18.Name = "TXT18";
            this.TXT18.Size = new System.Drawing.Size(38, 27);
            this.TXT18.TabIndex = 19;
            this.TXT18.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TXT_KeyUp);
            this.TXT18.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HexNumKeyPress);
            // 
            // TXT_checksum
            // 
            this.TXT_checksum.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TXT_checksum.Location = new System.Drawing.Point(252, 12);
            this.TXT_checksum.Name = "TXT_checksum";
            this.TXT_checksum.ReadOnly = true;
            this.TXT_checksum.Size = new System.Drawing.Size(38, 27);
            this.TXT_checksum.TabIndex = 20;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(169, 13);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(79, 19);
            this.label2.TabIndex = 21;
            this.label2.Text = "CheckSum:";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.DimGray;
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.TXT_checksum);
            this.panel1.Controls.Add(this.TXT18);
            this.panel1.Controls.Add(this.TXT17);
            this.panel1.Controls.Add(this.TXT16);
            this.panel1.Controls.Add(this.TXT15);
            this.panel1.Controls.Add(this.TXT14);
            this.panel1.Controls.Add(this.TXT13);
            this.panel1.Controls.Add(this.TXT12);
            this.panel1.Controls.Add(this.TXT11);
            this.panel1.Controls.Add(this.TXT10);
            this.panel1.Controls.Add(this.TXT9);
            this.panel1.Controls.Add(this.TXT8);
            this.panel1.Controls.Add(this.TXT7);
            this.panel1.Controls.Add(this.TXT6);
            this.panel1.Controls.Add(this.TXT5);
            this.panel1.Controls.Add(this.TXT4);
            this.panel1.Controls.Add(this.TXT3);
            this.panel1.Controls.Add(this.TXT2);
            this.panel1.Controls.Add(this.TXT1);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.TXT_Lenght);
            this.panel1.Location = new System.Drawing.Point(441, 67);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(375, 147);
            this.panel1.TabIndex = 15;
            // 
            // DeviceBuadrateSel
            // 
            this.DeviceBuadrateSel.FormattingEnabled = true;
            this.DeviceBuadrateSel.Items.AddRange(new object[] {
            "9600",
            "19200",
            "38400",
            "115200"});
            this.DeviceBuadrateSel.Location = new System.Drawing.Point(617, 41);
            this.DeviceBuadrateSel.Name = "DeviceBuadrateSel";
            this.DeviceBuadrateSel.Size = new System.Drawing.Size(165, 20);
            this.DeviceBuadrateSel.TabIndex = 17;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(492, 43);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(120, 16);
            this.label3.TabIndex = 16;
            this.label3.Text = "Decive Buadrate :";
            // 
            // richTextBox1
            // 
            this.richTextBox1.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richTextBox1.Location = new System.Drawing.Point(17, 214);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(369, 184);
            this.richTextBox1.TabIndex = 18;
            this.richTextBox1.Text = "";
            // 
            // Chip87J60
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(407, 212);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.DeviceBuadrateSel);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.StatusInfo);
            this.Controls.Add(this.Status);
            this.Controls.Add(this.MicroChip_Group);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Chip87J60";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Chip87J60";
            this.Load += new System.EventHandler(this.Chip87J60_Load);
            this.MicroChip_Group.ResumeLayout(false);
            this.DropFilePanel.ResumeLayout(false);
            this.DropFilePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Loading)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.OpenFileDialog OpenFWFile;
        private System.Windows.Forms.TextBox FilePath_L;
        private System.Windows.Forms.Button MBLoadfile;
        private System.Windows.Forms.Label FWFileSize_L;
        private System.Windows.Forms.Label FWFileSize;
        private System.Windows.Forms.GroupBox MicroChip_Group;

        private System.Windows.Forms.Button Abort;
        private System.Windows.Forms.Button Start;

        private System.Windows.Forms.Label StatusInfo;
        private System.Windows.Forms.Label Status;

        private System.Windows.Forms.PictureBox Loading;

        private System.Windows.Forms.Label ProgressNum;

        private System.Windows.Forms.CheckBox SwitchMode;

        private System.Windows.Forms.Panel DropFilePanel;
        private System.Windows.Forms.TextBox TXT_Lenght;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox TXT1;
        private System.Windows.Forms.TextBox TXT2;
        private System.Windows.Forms.TextBox TXT3;
        private System.Windows.Forms.TextBox TXT4;
        private System.Windows.Forms.TextBox TXT5;
        private System.Windows.Forms.TextBox TXT6;
        private System.Windows.Forms.TextBox TXT7;
        private System.Windows.Forms.TextBox TXT8;
        private System.Windows.Forms.TextBox TXT9;
        private System.Windows.Forms.TextBox TXT10;
        private System.Windows.Forms.TextBox TXT11;
        private System.Windows.Forms.TextBox TXT12;
        private System.Windows.Forms.TextBox TXT13;
        private System.Windows.Forms.TextBox TXT14;
        private System.Windows.Forms.TextBox TXT15;
        private System.Windows.Forms.TextBox TXT16;
        private System.Windows.Forms.TextBox TXT17;
        private System.Windows.Forms.TextBox TXT18;
        private System.Windows.Forms.TextBox TXT_checksum;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox DeviceBuadrateSel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RichTextBox richTextBox1;

        
        string FW_update_type;
    }
}
