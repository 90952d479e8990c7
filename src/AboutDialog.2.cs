/*
 * Shows the program's about dialog: the constructor records the active module, publishes itself
 * and its language object in static fields, builds the controls, then fills label texts and
 * attaches link targets. The return button clears the shared reference in CineFrameCatcher and
 * disposes the dialog.
 */
using CineFrameCatcher.Properties;
using System;
using System.Windows.Forms;

namespace CineFrameCatcher
{
    public partial class AboutDialog : Form
    {
        /// <summary>
        /// Every constructor call overwrites both fields, so they hold the most recently created
        /// dialog and its language object.
        /// </summary>
        public static Language theLangValues;
        public static AboutDialog actInstance;

        public AboutDialog(Language langValues)
        {
            Program.actModule = "AboutDialog";

            actInstance = this;

            theLangValues = langValues;

            // Must run before SetLables, which writes to controls that InitializeComponent
            // creates.
            InitializeComponent();

            SetLables();

            // Each link covers the given number of characters from position 0; its data string is
            // what the click handlers pass to Process.Start.
            LlblKUR.Links.Add(0, 16, "httpS://author.example");
            LlblACCORD.Links.Add(0, 40, "https://sourceforge.net/projects/accord-net/");
        }

        public void SetLables()
        {
            LblHeader.Text = "CineFrame Catcher";
            LblVersion.Text = CineFrameCatcher.theVersion;
            string sCopyright = "Copyright © J.Sample, 2019";
            LblCopyright.Text = sCopyright.Trim();
            LblNote.Text = theLangValues.GetC(100).Trim();

            BtnReturn.Text = theLangValues.GetC(218);
        }

        public void TerminateDialog()
        {
            // Cleared before disposal so the shared reference no longer points at a disposed form.
            CineFrameCatcher.theAboutDialog = null;
            this.Dispose();
        }

        #region(Handler)
        private void BtnReturn_Click(object sender, EventArgs e)
        {
            TerminateDialog();
        }
        #endregion handler
        private void LlblKUR_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(e.Link.LinkData.ToString());
        }
        private void LlblACCORD_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(e.Link.LinkData.ToString());
        }
    }
}
