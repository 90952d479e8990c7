namespace CineFrameCatcher
{
    partial class AboutDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutDialog));
            this.BtnReturn = new System.Windows.Forms.Button();
            this.LblNote = new System.Windows.Forms.Label();
            this.LlblACCORD = new System.Windows.Forms.LinkLabel();
            this.LblHeader = new System.Windows.Forms.Label();
            this.LblVersion = new System.Windows.Forms.Label();
            this.LlblKUR = new System.Windows.Forms.LinkLabel();
            this.LblCopyright = new System.Windows.Forms.Label();
            this.PBxHardware = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.PBxHardware)).BeginInit();
            this.SuspendLayout();
            // 
            // BtnReturn
            // 
            this.BtnReturn.Location = new System.Drawing.Point(335, 136);
            this.BtnReturn.Name = "BtnReturn";
            this.BtnReturn.Size = new System.Drawing.Size(75, 23);
            this.BtnReturn.TabIndex = 0;
            this.BtnReturn.Text = "return";
            this.BtnReturn.UseVisualStyleBackColor = true;
            this.BtnReturn.Click += new System.EventHandler(this.BtnReturn_Click);
            // 
            // LblNote
            // 
            this.LblNote.AutoSize = true;
            this.LblNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblNote.ForeColor = System.Drawing.Color.Blue;
            this.LblNote.Location = new System.Drawing.Point(7, 114);
            this.LblNote.Name = "LblNote";
            this.LblNote.Size = new System.Drawing.Size(340, 15);
            this.LblNote.TabIndex = 2;
            this.LblNote.Text = "This application was built using ACCORD.NET - see:";
            // 
            // LlblACCORD
            // 
            this.LlblACCORD.AutoSize = true;
            this.LlblACCORD.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LlblACCORD.ForeColor = System.Drawing.Color.Blue;
            this.LlblACCORD.Location = new System.Drawing.Point(11, 139);
            this.LlblACCORD.Name = "LlblACCORD";
            this.LlblACCORD.Size = new System.Drawing.Size(291, 15);
            this.LlblACCORD.TabIndex = 3;
            this.LlblACCORD.TabStop = true;
            this.LlblACCORD.Text = "\"https://sourceforge.net/projects/accord-net/\"";
            this.LlblACCORD.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LlblACCORD_LinkClicked);
            // 
            // LblHeader
            // 
            this.LblHeader.AutoSize = true;
            this.LblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblHeader.ForeColor = System.Drawing.Color.Blue;
            this.LblHeader.Location = new System.Drawing.Point(188, 14);
            this.LblHeader.Name = "LblHeader";
            this.LblHeader.Size = new System.Drawing.Size(159, 20);
            this.LblHeader.TabIndex = 4;
            this.LblHeader.Text = "CineFrameCatcher";
            // 
            // LblVersion
            // 
            this.LblVersion.AutoSize = true;
            this.LblVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblVersion.ForeColor = System.Drawing.Color.Blue;
            this.LblVersion.Location = new System.Drawing.Point(217, 40);
            this.LblVersion.Name = "LblVersion";
            this.LblVersion.Size = new System.Drawing.Size(104, 15);
            this.LblVersion.TabIndex = 5;
            this.LblVersion.Text = "1.0 - 20190225";
            this.LblVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LlblKUR
            // 
            this.LlblKUR.AutoSize = true;
            this.LlblKUR.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LlblKUR.ForeColor = System.Drawing.Color.Blue;
            this.LlblKUR.Location = new System.Drawing.Point(210, 88);
            this.LlblKUR.Name = "LlblKUR";
            this.LlblKUR.Size = new System.Drawing.Size(118, 15);
            this.LlblKUR.TabIndex = 6;
            this.LlblKUR.TabStop = true;
            this.LlblKUR.Text = "https://author.example";
            this.LlblKUR.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LlblKUR_LinkClicked);
            // 
            // LblCopyright
            // 
            this.LblCopyright.AutoSize = true;
            this.LblCopyright.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblCopyright.ForeColor = System.Drawing.Color.Blue;
            this.LblCopyright.Location = new System.Drawing.Point(175, 62);
            this.LblCopyright.Name = "LblCopyright";
            this.LblCopyright.Size = new System.Drawing.Size(198, 16);
            this.LblCopyright.TabIndex = 7;
            this.LblCopyright.Text = "Copyright  ©  J. Sample,  2019 ";
            // 
            // PBxHardware
            // 
            this.PBxHardware.Image = global::CineFrameCatcher.Properties.Resources.Hardware1;
            this.PBxHardware.InitialImage = global::CineFrameCatcher.Properties.Resources.Hardware;
            this.PBxHardware.Location = new System.Drawing.Point(14, 12);
            this.PBxHardware.Name = "PBxHardware";
            this.PBxHardware.Size = new System.Drawing.Size(121, 90);
            this.PBxHardware.TabIndex = 8;
            this.PBxHardware.TabStop = false;
            // 
            // AboutDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 168);
            this.Controls.Add(this.LblCopyright);
            this.Controls.Add(this.LlblKUR);
            this.Controls.Add(this.LblVersion);
            this.Controls.Add(this.LblHeader);
            this.Controls.Add(this.LlblACCORD);
            this.Controls.Add(this.LblNote);
            this.Controls.Add(this.PBxHardware);
            this.Controls.Add(this.BtnReturn);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AboutDialog";
            this.Text = "AboutDialog";
            ((System.ComponentModel.ISupportInitialize)(this.PBxHardware)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button BtnReturn;
        private System.Windows.Forms.PictureBox PBxHardware;
        private System.Windows.Forms.Label LblNote;
        private System.Windows.Forms.LinkLabel LlblACCORD;
        private System.Windows.Forms.Label LblHeader;
        private System.Windows.Forms.Label LblVersion;
        private System.Windows.Forms.LinkLabel LlblKUR;
        private System.Windows.Forms.Label LblCopyright;
    }
}
