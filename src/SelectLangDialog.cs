/*
 * Lets the user switch the interface language between English and German; the other language boxes
 * are shown disabled. The constructor labels every control from langValues and ticks the box for
 * the current selLang. Each box's Click handler switches langValues at once and unticks the other
 * box. The return button then copies the choice into selLang and actLang, rebuilds the main
 * instance's constants, relabels each open window that exists and disposes the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace CineFrameCatcher
{
    public class SelectLangDialog : Form
    {
        private System.Windows.Forms.Label lblSelectLangauge;
        private System.Windows.Forms.GroupBox gBxImplemented;
        private System.Windows.Forms.CheckBox cBxEnglish;
        private System.Windows.Forms.CheckBox cBxGerman;
        private System.Windows.Forms.GroupBox gBxNOtImplemented;
        private System.Windows.Forms.Button btnReturn;
        private System.Windows.Forms.CheckBox cBxPolish;
        private System.Windows.Forms.CheckBox cBxDutch;
        private System.Windows.Forms.CheckBox cBxPortuguese;
        private System.Windows.Forms.CheckBox cBxSpanish;
        private System.Windows.Forms.CheckBox cBxItalian;
        private System.Windows.Forms.CheckBox cBxFrench;
        /// <summary>
        /// Starts as the current selLang and is set by the checkbox Click handlers, so pressing
        /// return without a click keeps the current language.
        /// </summary>
        public string selectedLanguage = CineFrameCatcher.selLang;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public SelectLangDialog()
        {
            InitializeComponent();

            // Runs after InitializeComponent so the language texts replace the designer's fixed
            // ones.
            SetFormConstants();
            // The designer ticks German; these checks move the tick to the current language. For
            // any other selLang value the designer's state stays.
            if (CineFrameCatcher.selLang == "DE")
            {
                cBxGerman.Checked = true;
                cBxEnglish.Checked = false;
            }

            if (CineFrameCatcher.selLang == "EN")
            {
                cBxGerman.Checked = false;
                cBxEnglish.Checked = true;
            }
        }

        /// <summary>
        /// Index 2 serves as both the window title and the heading label. Index 218 is the same
        /// return text that LogfileWindow uses.
        /// </summary>
        public void SetFormConstants()
        {
            this.Text = CineFrameCatcher.langValues.GetC(2); //"Select Language";
            lblSelectLangauge.Text = CineFrameCatcher.langValues.GetC(2);// "Select Language";
            cBxGerman.Text = CineFrameCatcher.langValues.GetC(10); //"German";
            cBxEnglish.Text = CineFrameCatcher.langValues.GetC(11); // "English";
            cBxFrench.Text = CineFrameCatcher.langValues.GetC(12);  // "French";
            cBxItalian.Text = CineFrameCatcher.langValues.GetC(13); // "Italian";
            cBxSpanish.Text = CineFrameCatcher.langValues.GetC(14); //"Spanish";
            cBxDutch.Text = CineFrameCatcher.langValues.GetC(15); // "Dutch";
            cBxPolish.Text = CineFrameCatcher.langValues.GetC(16); //"Polish";
            btnReturn.Text = CineFrameCatcher.langValues.GetC(218); //"return";
            gBxImplemented.Text = CineFrameCatcher.langValues.GetC(19); //"implemented";
            gBxNOtImplemented.Text = CineFrameCatcher.langValues.GetC(178); //"not implemented";
        }

        /// <summary>
        /// Calls SetLables on each of the three windows that is not null, so they show the new
        /// language. It then clears the static reference to this dialog before disposing it.
        /// </summary>
        public void TerminateDialog()
        {
            if (CineFrameCatcher.theFrameCatcher != null)
            {
                CineFrameCatcher.theFrameCatcher.SetLables();
            }

            if (CineFrameCatcher.theFrameDefiner != null)
            {
                CineFrameCatcher.theFrameDefiner.SetLables();
            }
           
            if (CineFrameCatcher.theAboutDialog != null)
            {
                CineFrameCatcher.theAboutDialog.SetLables();
            }

            CineFrameCatcher.theSelLangDialog = null;
            this.Dispose();
        }

        private void BtnReturn_Click(object sender, System.EventArgs e)
        {
            // The checkbox handler has already switched langValues. Here the choice is copied into
            // selLang and actLang, and the main instance's constants are rebuilt before the
            // windows are relabelled.
            CineFrameCatcher.selLang = selectedLanguage;
            CineFrameCatcher.actLang = selectedLanguage;
            CineFrameCatcher.actInstance.InitializeConstants();
            TerminateDialog();
        }

        /// <summary>
        /// Click is raised after the box has toggled, so Checked holds the new state. Unticking
        /// English does nothing, so both boxes can end up unticked while selectedLanguage keeps the
        /// last value chosen.
        /// </summary>
        private void CbxEnglish_Click(object sender, System.EventArgs e)
        {
           if (cBxEnglish.Checked)
           {
                selectedLanguage = "EN";
                CineFrameCatcher.langValues.SetLanguage(selectedLanguage);
                cBxGerman.Checked = false;
           }
        }

        /// <summary>
        /// Works like the English handler, with 'DE'.
        /// </summary>
        private void CbxGerman_Click(object sender, System.EventArgs e)
        {
            if (cBxGerman.Checked)
            {
                selectedLanguage = "DE";
                CineFrameCatcher.langValues.SetLanguage(selectedLanguage);
                cBxEnglish.Checked = false;
            }
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectLangDialog));
            this.lblSelectLangauge = new System.Windows.Forms.Label();
            this.gBxImplemented = new System.Windows.Forms.GroupBox();
            this.cBxGerman = new System.Windows.Forms.CheckBox();
            this.cBxEnglish = new System.Windows.Forms.CheckBox();
            this.gBxNOtImplemented = new System.Windows.Forms.GroupBox();
            this.btnReturn = new System.Windows.Forms.Button();
            this.cBxFrench = new System.Windows.Forms.CheckBox();
            this.cBxItalian = new System.Windows.Forms.CheckBox();
            this.cBxSpanish = new System.Windows.Forms.CheckBox();
            this.cBxPortuguese = new System.Windows.Forms.CheckBox();
            this.cBxDutch = new System.Windows.Forms.CheckBox();
            this.cBxPolish = new System.Windows.Forms.CheckBox();
            this.gBxImplemented.SuspendLayout();
            this.gBxNOtImplemented.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSelectLangauge
            // 
            this.lblSelectLangauge.AutoSize = true;
            this.lblSelectLangauge.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectLangauge.ForeColor = System.Drawing.Color.Blue;
            this.lblSelectLangauge.Location = new System.Drawing.Point(15, 18);
            this.lblSelectLangauge.Name = "lblSelectLangauge";
            this.lblSelectLangauge.Size = new System.Drawing.Size(127, 18);
            this.lblSelectLangauge.TabIndex = 0;
            this.lblSelectLangauge.Text = "Select language";
            // 
            // gBxImplemented
            // 
            this.gBxImplemented.Controls.Add(this.cBxEnglish);
            this.gBxImplemented.Controls.Add(this.cBxGerman);
            this.gBxImplemented.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gBxImplemented.ForeColor = System.Drawing.Color.Blue;
            this.gBxImplemented.Location = new System.Drawing.Point(13, 49);
            this.gBxImplemented.Name = "gBxImplemented";
            this.gBxImplemented.Size = new System.Drawing.Size(232, 47);
            this.gBxImplemented.TabIndex = 1;
            this.gBxImplemented.TabStop = false;
            this.gBxImplemented.Text = "implemented";
            // 
            // cBxGerman
            // 
            this.cBxGerman.AutoSize = true;
            this.cBxGerman.Checked = true;
            this.cBxGerman.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cBxGerman.Location = new System.Drawing.Point(15, 23);
            this.cBxGerman.Name = "cBxGerman";
            this.cBxGerman.Size = new System.Drawing.Size(75, 20);
            this.cBxGerman.TabIndex = 0;
            this.cBxGerman.Text = "German";
            this.cBxGerman.UseVisualStyleBackColor = true;
            this.cBxGerman.Click += new System.EventHandler(this.CbxGerman_Click);
            // 
            // cBxEnglish
            // 
            this.cBxEnglish.AutoSize = true;
            this.cBxEnglish.Location = new System.Drawing.Point(126, 23);
            this.cBxEnglish.Name = "cBxEnglish";
            this.cBxEnglish.Size = new System.Drawing.Size(71, 20);
            this.cBxEnglish.TabIndex = 1;
            this.cBxEnglish.Text = "English";
            this.cBxEnglish.UseVisualStyleBackColor = true;
            this.cBxEnglish.Click += new System.EventHandler(this.CbxEnglish_Click);
            // 
            // gBxNOtImplemented
            // 
            this.gBxNOtImplemented.Controls.Add(this.cBxPolish);
            this.gBxNOtImplemented.Controls.Add(this.cBxDutch);
            this.gBxNOtImplemented.Controls.Add(this.cBxPortuguese);
            this.gBxNOtImplemented.Controls.Add(this.cBxSpanish);
            this.gBxNOtImplemented.Controls.Add(this.cBxItalian);
            this.gBxNOtImplemented.Controls.Add(this.cBxFrench);
            this.gBxNOtImplemented.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gBxNOtImplemented.ForeColor = System.Drawing.Color.Blue;
            this.gBxNOtImplemented.Location = new System.Drawing.Point(12, 108);
            this.gBxNOtImplemented.Name = "gBxNOtImplemented";
            this.gBxNOtImplemented.Size = new System.Drawing.Size(233, 102);
            this.gBxNOtImplemented.TabIndex = 2;
            this.gBxNOtImplemented.TabStop = false;
            this.gBxNOtImplemented.Text = "not yet implemented";
            // 
            // btnReturn
            // 
            this.btnReturn.Location = new System.Drawing.Point(169, 216);
            this.btnReturn.Name = "btnReturn";
            this.btnReturn.Size = new System.Drawing.Size(75, 23);
            this.btnReturn.TabIndex = 3;
            this.btnReturn.Text = "r e t u r n";
            this.btnReturn.UseVisualStyleBackColor = true;
            this.btnReturn.Click += new System.EventHandler(this.BtnReturn_Click);
            // 
            // cBxFrench
            // 
            this.cBxFrench.AutoSize = true;
            this.cBxFrench.Enabled = false;
            this.cBxFrench.Location = new System.Drawing.Point(16, 21);
            this.cBxFrench.Name = "cBxFrench";
            this.cBxFrench.Size = new System.Drawing.Size(68, 20);
            this.cBxFrench.TabIndex = 1;
            this.cBxFrench.Text = "French";
            this.cBxFrench.UseVisualStyleBackColor = true;
            // 
            // cBxItalian
            // 
            this.cBxItalian.AutoSize = true;
            this.cBxItalian.Enabled = false;
            this.cBxItalian.Location = new System.Drawing.Point(127, 21);
            this.cBxItalian.Name = "cBxItalian";
            this.cBxItalian.Size = new System.Drawing.Size(62, 20);
            this.cBxItalian.TabIndex = 2;
            this.cBxItalian.Text = "Italian";
            this.cBxItalian.UseVisualStyleBackColor = true;
            // 
            // cBxSpanish
            // 
            this.cBxSpanish.AutoSize = true;
            this.cBxSpanish.Enabled = false;
            this.cBxSpanish.Location = new System.Drawing.Point(16, 47);
            this.cBxSpanish.Name = "cBxSpanish";
            this.cBxSpanish.Size = new System.Drawing.Size(76, 20);
            this.cBxSpanish.TabIndex = 3;
            this.cBxSpanish.Text = "Spanish";
            this.cBxSpanish.UseVisualStyleBackColor = true;
            // 
            // cBxPortuguese
            // 
            this.cBxPortuguese.AutoSize = true;
            this.cBxPortuguese.Enabled = false;
            this.cBxPortuguese.Location = new System.Drawing.Point(127, 47);
            this.cBxPortuguese.Name = "cBxPortuguese";
            this.cBxPortuguese.Size = new System.Drawing.Size(96, 20);
            this.cBxPortuguese.TabIndex = 4;
            this.cBxPortuguese.Text = "Portuguese";
            this.cBxPortuguese.UseVisualStyleBackColor = true;
            // 
            // cBxDutch
            // 
            this.cBxDutch.AutoSize = true;
            this.cBxDutch.Enabled = false;
            this.cBxDutch.Location = new System.Drawing.Point(16, 76);
            this.cBxDutch.Name = "cBxDutch";
            this.cBxDutch.Size = new System.Drawing.Size(61, 20);
            this.cBxDutch.TabIndex = 5;
            this.cBxDutch.Text = "Dutch";
            this.cBxDutch.UseVisualStyleBackColor = true;
            // 
            // cBxPolish
            // 
            this.cBxPolish.AutoSize = true;
            this.cBxPolish.Enabled = false;
            this.cBxPolish.Location = new System.Drawing.Point(127, 76);
            this.cBxPolish.Name = "cBxPolish";
            this.cBxPolish.Size = new System.Drawing.Size(64, 20);
            this.cBxPolish.TabIndex = 6;
            this.cBxPolish.Text = "Polish";
            this.cBxPolish.UseVisualStyleBackColor = true;
            // 
            // SelectLangDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(256, 246);
            this.Controls.Add(this.btnReturn);
            this.Controls.Add(this.gBxNOtImplemented);
            this.Controls.Add(this.gBxImplemented);
            this.Controls.Add(this.lblSelectLangauge);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SelectLanguage";
            this.Text = "SelectLanguage";
            this.gBxImplemented.ResumeLayout(false);
            this.gBxImplemented.PerformLayout();
            this.gBxNOtImplemented.ResumeLayout(false);
            this.gBxNOtImplemented.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
#endregion

    }
}
