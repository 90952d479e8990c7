/*
 * Shows a given text, such as log content, in a scrollable multiline text box, with one button
 * that closes the window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace CineFrameCatcher
{
    public class LogfileWindow : Form
    {

        private System.Windows.Forms.TextBox TbxLogfileContent;
        private System.Windows.Forms.Button BtnReturn;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public LogfileWindow(string content)
        {
            InitializeComponent();

            BtnReturn.Text = CineFrameCatcher.langValues.GetC(218); 

            // Set after InitializeComponent so it replaces the placeholder text set there.
            TbxLogfileContent.Text = content;
            // Focus goes to the button rather than the text box, so Enter or Space closes the
            // window at once.
            BtnReturn.Select();
        }


        private void BtnReturn_Click(object sender, System.EventArgs e)
        {
            // Dispose closes and frees the form; no DialogResult is set.
            this.Dispose();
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogfileWindow));
            this.TbxLogfileContent = new System.Windows.Forms.TextBox();
            this.BtnReturn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // TbxLogfileContent
            // 
            this.TbxLogfileContent.Location = new System.Drawing.Point(5, 5);
            this.TbxLogfileContent.Multiline = true;
            this.TbxLogfileContent.Name = "TbxLogfileContent";
            this.TbxLogfileContent.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.TbxLogfileContent.Size = new System.Drawing.Size(791, 417);
            this.TbxLogfileContent.TabIndex = 0;
            this.TbxLogfileContent.Text = "no text so far / noch kein Text";
            // 
            // BtnReturn
            // 
            this.BtnReturn.Location = new System.Drawing.Point(707, 428);
            this.BtnReturn.Name = "BtnReturn";
            this.BtnReturn.Size = new System.Drawing.Size(89, 23);
            this.BtnReturn.TabIndex = 1;
            this.BtnReturn.Text = "return";
            this.BtnReturn.UseVisualStyleBackColor = true;
            this.BtnReturn.Click += new System.EventHandler(this.BtnReturn_Click);
            // 
            // LogfileWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 456);
            this.Controls.Add(this.BtnReturn);
            this.Controls.Add(this.TbxLogfileContent);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "LogfileWindow";
            this.Text = "LogfileWindow";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
