using System;
using System.Windows.Forms;

namespace CineFrameCatcher
{
  public partial class AboutDialog : Form
  {
    /// <summary>
    /// Static, so it keeps the language object of the last dialog constructed.
    /// </summary>
    public static Language theLangValues = null;
    public static AboutDialog actInstance = null;

    public AboutDialog(Language langValues)
    {
      actInstance = this;
      // Must be assigned before SetLables, which reads it, and InitializeComponent must run first
      // because it creates the labels.
      theLangValues = langValues;
      InitializeComponent();
      SetLables();

      LlblKUR.Links.Add(0, 16, @"httpS://wellevan.com");
      LBLACCORD.Links.Add(0, 40, "https://sourceforge.net/projects/accord-net/");
      LBLKaliko2.Links.Add(0, 40, "https://kaliko.com/");
    }

    public void SetLables()
    {
      LblHeader.Text = "CineFrame Catcher";
      LblVersion.Text = CineFrameCatcher.theVersion;
      string CPR = @"Copyright © W.Zaldato, " + "2020";
      LblCopyright.Text = (CPR).Trim();
      LblNote.Text = theLangValues.GetC(100).Trim();
      LBLKaliko1.Text = theLangValues.GetC(236).Trim();
      BtnReturn.Text = theLangValues.GetC(218);
    }

    // ################ Terminate this dialog ################

    public void TerminateDialog()
    {
      // ************
      // *** Exit ***
      // ************
      CineFrameCatcher.theAboutDialog = null;
      this.Dispose();                          // Terminate now
    } // endof TerminateDialog

    // #############################################################################################
    // #                        The follow  Events  (...CLICK, ...CHANGED,...)                     #
    // #############################################################################################

    private void BtnReturn_Click(object sender, EventArgs e)
    {
      // Closing goes through TerminateDialog so the shared reference in CineFrameCatcher is
      // cleared too.
      TerminateDialog();
    }

    private void LlblKUR_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      // Opens the LinkData set in the constructor, not the label's visible text.
      System.Diagnostics.Process.Start(e.Link.LinkData.ToString());
    }

    private void LlblACCORD_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      System.Diagnostics.Process.Start(e.Link.LinkData.ToString());
    }

    private void LBLKaliko2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      System.Diagnostics.Process.Start(e.Link.LinkData.ToString());
    }
  }
}
