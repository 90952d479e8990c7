using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CineFrameCatcher
{
  partial class AboutDialog: Form
  {
    // #### Global declarations

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutDialog));
      this.BtnReturn = new System.Windows.Forms.Button();
      this.LblNote = new System.Windows.Forms.Label();
      this.LBLACCORD = new System.Windows.Forms.LinkLabel();
      this.LblHeader = new System.Windows.Forms.Label();
      this.LblVersion = new System.Windows.Forms.Label();
      this.LlblKUR = new System.Windows.Forms.LinkLabel();
      this.LblCopyright = new System.Windows.Forms.Label();
      this.PBxHardware = new System.Windows.Forms.PictureBox();
      this.LBLKaliko1 = new System.Windows.Forms.Label();
      this.LBLKaliko2 = new System.Windows.Forms.LinkLabel();
      ((System.ComponentModel.ISupportInitialize)(this.PBxHardware)).BeginInit();
      this.SuspendLayout();
      // 
      // BtnReturn
      // 
      this.BtnReturn.Location = new System.Drawing.Point(159, 168);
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
      // LBLACCORD
      // 
      this.LBLACCORD.AutoSize = true;
      this.LBLACCORD.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.LBLACCORD.ForeColor = System.Drawing.Color.Blue;
      this.LBLACCORD.Location = new System.Drawing.Point(11, 129);
      this.LBLACCORD.Name = "LBLACCORD";
      this.LBLACCORD.Size = new System.Drawing.Size(291, 15);
      this.LBLACCORD.TabIndex = 3;
      this.LBLACCORD.TabStop = true;
      this.LBLACCORD.Text = "\"https://sourceforge.net/projects/accord-net/\"";
      this.LBLACCORD.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LlblACCORD_LinkClicked);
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
      this.LblVersion.Text = "2.0 - 20200910";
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
      this.LlblKUR.Text = "https://wellevan.com";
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
      this.LblCopyright.Text = "Copyright  ©  W. Zaldato,  2019 ";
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
      // LBLKaliko1
      // 
      this.LBLKaliko1.AutoSize = true;
      this.LBLKaliko1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.LBLKaliko1.ForeColor = System.Drawing.Color.Blue;
      this.LBLKaliko1.Location = new System.Drawing.Point(9, 145);
      this.LBLKaliko1.Name = "LBLKaliko1";
      this.LBLKaliko1.Size = new System.Drawing.Size(223, 15);
      this.LBLKaliko1.TabIndex = 9;
      this.LBLKaliko1.Text = "and with Kaliko.NET V 3.8x  - see:";
      // 
      // LBLKaliko2
      // 
      this.LBLKaliko2.AutoSize = true;
      this.LBLKaliko2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.LBLKaliko2.ForeColor = System.Drawing.Color.Blue;
      this.LBLKaliko2.Location = new System.Drawing.Point(270, 145);
      this.LBLKaliko2.Name = "LBLKaliko2";
      this.LBLKaliko2.Size = new System.Drawing.Size(133, 15);
      this.LBLKaliko2.TabIndex = 10;
      this.LBLKaliko2.TabStop = true;
      this.LBLKaliko2.Text = "\"https://kaliko.com/\"";
      this.LBLKaliko2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LBLKaliko2_LinkClicked);
      // 
      // AboutDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(402, 202);
      this.Controls.Add(this.LBLKaliko2);
      this.Controls.Add(this.LBLKaliko1);
      this.Controls.Add(this.LblCopyright);
      this.Controls.Add(this.LlblKUR);
      this.Controls.Add(this.LblVersion);
      this.Controls.Add(this.LblHeader);
      this.Controls.Add(this.LBLACCORD);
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
    private System.Windows.Forms.LinkLabel LBLACCORD;
    private System.Windows.Forms.Label LblHeader;
    private System.Windows.Forms.Label LblVersion;
    private System.Windows.Forms.LinkLabel LlblKUR;
    private System.Windows.Forms.Label LblCopyright;
    private System.Windows.Forms.Label LBLKaliko1;
    private System.Windows.Forms.LinkLabel LBLKaliko2;
  }
}
