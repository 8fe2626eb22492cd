namespace FirmwareUpdateLib
{
    partial class W78E365
    {
        /// <summary>
        /// 設計工具所需的變數。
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
        /// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.StatusInfo = new System.Windows.Forms.Label();
            this.Status = new System.Windows.Forms.Label();
            this.W78E365_Group = new System.Windows.Forms.GroupBox();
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
            this.W78E365_Group.SuspendLayout();
            this.DropFilePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Loading)).BeginInit();
            this.SuspendLayout();
            // 
            // StatusInfo
            // 
            this.StatusInfo.AutoSize = true;
            this.StatusInfo.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.StatusInfo.ForeColor = System.Drawing.Color.Black;
            this.StatusInfo.Location = new System.Drawing.Point(78, 223);
            this.StatusInfo.Name = "StatusInfo";
            this.StatusInfo.Size = new System.Drawing.Size(0, 16);
            this.StatusInfo.TabIndex = 16;
            // 
            // Status
            // 
            this.Status.AutoSize = true;
            this.Status.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Status.ForeColor = System.Drawing.Color.Black;
            this.Status.Location = new System.Drawing.Point(18, 221);
            this.Status.Name = "Status";
            this.Status.Size = new System.Drawing.Size(53, 16);
            this.Status.TabIndex = 15;
            this.Status.Text = "Status :";
            // 
            // W78E365_Group
            // 
            this.W78E365_Group.Controls.Add(this.DropFilePanel);
            this.W78E365_Group.Location = new System.Drawing.Point(12, 12);
            this.W78E365_Group.Name = "W78E365_Group";
            this.W78E365_Group.Size = new System.Drawing.Size(374, 197);
            this.W78E365_Group.TabIndex = 14;
            this.W78E365_Group.TabStop = false;
            this.W78E365_Group.Text = "Firmware Update";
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
            this.DropFilePanel.Location = new System.Drawing.Point(2, 20);
            this.DropFilePanel.Name = "DropFilePanel";
            this.DropFilePanel.Size = new System.Drawing.Size(367, 171);
            this.DropFilePanel.TabIndex = 17;
            this.DropFilePanel.DragDrop += new System.Windows.Forms.DragEventHandler(this.DropFilePanel_DragDrop);
            this.DropFilePanel.DragEnter += new System.Windows.Forms.DragEventHandler(this.DropFilePanel_DragEnter);
            // 
            // Loading
            // 
            this.Loading.Image = global::FirmwareUpdateLib.Properties.Resources.load;
            this.Loading.Location = new System.Drawing.Point(155, 95);
            this.Loading.Name = "Loading";
            this.Loading.Size = new System.Drawing.Size(32, 32);
            this.Loading.TabIndex = 17;
            this.Loading.TabStop = false;
            this.Loading.Visible = false;
            // 
            // MBLoadfile
            // 
            this.MBLoadfile.ForeColor = System.Drawing.Color.Black;
            this.MBLoadfile.Location = new System.Drawing.Point(8, 29);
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
            this.ProgressNum.Location = new System.Drawing.Point(164, 136);
            this.ProgressNum.Name = "ProgressNum";
            this.ProgressNum.Size = new System.Drawing.Size(0, 12);
            this.ProgressNum.TabIndex = 16;
            // 
            // FWFileSize
            // 
            this.FWFileSize.AutoSize = true;
            this.FWFileSize.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.FWFileSize.ForeColor = System.Drawing.Color.Black;
            this.FWFileSize.Location = new System.Drawing.Point(171, 33);
            this.FWFileSize.Name = "FWFileSize";
            this.FWFileSize.Size = new System.Drawing.Size(16, 16);
            this.FWFileSize.TabIndex = 7;
            this.FWFileSize.Text = "0";
            // 
            // Abort
            // 
            this.Abort.Location = new System.Drawing.Point(285, 86);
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
            this.FWFileSize_L.Location = new System.Drawing.Point(90, 33);
            this.FWFileSize_L.Name = "FWFileSize_L";
            this.FWFileSize_L.Size = new System.Drawing.Size(69, 16);
            this.FWFileSize_L.TabIndex = 6;
            this.FWFileSize_L.Text = "File Size :";
            // 
            // Start
            // 
            this.Start.Location = new System.Drawing.Point(8, 86);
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
            this.FilePath_L.Location = new System.Drawing.Point(8, 58);
            this.FilePath_L.Name = "FilePath_L";
            this.FilePath_L.ReadOnly = true;
            this.FilePath_L.Size = new System.Drawing.Size(352, 22);
            this.FilePath_L.TabIndex = 4;
            // 
            // W78E365
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 257);
            this.Controls.Add(this.StatusInfo);
            this.Controls.Add(this.Status);
            this.Controls.Add(this.W78E365_Group);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "W78E365";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Firmware Update";
            this.Load += new System.EventHandler(this.W78E365_Load);
            this.W78E365_Group.ResumeLayout(false);
            this.DropFilePanel.ResumeLayout(false);
            this.DropFilePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Loading)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label StatusInfo;
        private System.Windows.Forms.Label Status;
        private System.Windows.Forms.GroupBox W78E365_Group;
        private System.Windows.Forms.PictureBox Loading;
        private System.Windows.Forms.Label ProgressNum;
        private System.Windows.Forms.Button Abort;
        private System.Windows.Forms.Button Start;
        private System.Windows.Forms.Button MBLoadfile;
        private System.Windows.Forms.TextBox FilePath_L;
        private System.Windows.Forms.Label FWFileSize_L;
        private System.Windows.Forms.Label FWFileSize;
        private System.Windows.Forms.OpenFileDialog OpenFWFile;
        private System.Windows.Forms.Panel DropFilePanel;
    }
}
