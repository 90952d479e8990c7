using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace CineFrameCatcher
{
    /// <summary>
    /// Help > CineFrameCatcher help: a plain window showing the help text that ships inside the
    /// program (Help/Help_EN.txt and Help/Help_DE.txt, embedded). The text follows the active
    /// language; anything but "DE" shows the English text. The caller sets height and location.
    /// </summary>
    public class HelpWindow : Form
    {
        private TextBox TBXHelp;

        public HelpWindow()
        {
            string lang = "EN";
            if (CineFrameCatcher.langValues != null && CineFrameCatcher.langValues.GetActiveLanguage() == "DE")
            {
                lang = "DE";
            }

            TBXHelp = new TextBox();
            TBXHelp.Multiline = true;
            TBXHelp.ReadOnly = true;
            TBXHelp.BackColor = Color.White;
            TBXHelp.ScrollBars = ScrollBars.Vertical;
            TBXHelp.WordWrap = true;
            TBXHelp.Dock = DockStyle.Fill;
            TBXHelp.Text = ReadHelpText(lang);
            TBXHelp.Select(0, 0);

            Controls.Add(TBXHelp);
            ClientSize = new Size(560, 600);
            StartPosition = FormStartPosition.Manual;
            Text = (CineFrameCatcher.langValues != null) ? CineFrameCatcher.langValues.GetC(8) : "CineFrameCatcher help";
        }

        /// <summary>
        /// Reads the embedded help text of the language and turns its line ends into CRLF, which
        /// the text box needs to break lines.
        /// </summary>
        public static string ReadHelpText(string aLang)
        {
            string name = "CineFrameCatcher.Help_" + aLang + ".txt";
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(name))
            {
                if (stream == null)
                {
                    return "Help text " + name + " not found.";
                }
                using (StreamReader reader = new StreamReader(stream))
                {
                    string text = reader.ReadToEnd();
                    return text.Replace("\r\n", "\n").Replace("\n", "\r\n");
                }
            }
        }
    }
}
