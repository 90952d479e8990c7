/*
 * Keeps settings as one text of key=value entries ended by ';', loaded from and written to the
 * path in CineFrameCatcher.iniFilePath. ReadINIParms fills the text from the file, or seeds it
 * with a version entry and writes the file when none exists. Typed getters all read through
 * GetINIParmS and parse the result, and typed setters format their value and hand it to
 * SetINIParmS, which edits an entry in place or appends one. Changes stay in memory until
 * SaveINIParms writes them. Points are stored as "x-y" and rectangles as "x,y,w,h".
 */
namespace CineFrameCatcher
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    public class INIParms
    {
        #region ** fields

        /// <summary>
        /// Read once when the object is built, so a later change to CineFrameCatcher.iniFilePath
        /// does not move an existing instance.
        /// </summary>
        private string iniParmPath = CineFrameCatcher.iniFilePath;
        /// <summary>
        /// The whole settings text that every getter and setter works on; it is empty until
        /// ReadINIParms or a setter fills it.
        /// </summary>
        private string theParmString = "";

        #endregion ** fields

        #region ** constructors
        #endregion ** constructors

        #region ** delegates and events
        #endregion ** delegates and events

        #region ** methods

        public void ReadINIParms()
        {
            if (!System.IO.File.Exists(this.iniParmPath))
            {
                // Replaces whatever is in memory with the version entry alone and writes it at
                // once, so the next start finds a file.
                this.theParmString = "version=" + CineFrameCatcher.theVersion + ";";
                this.SaveINIParms();
                return;
            }

            System.IO.StreamReader myFile = new System.IO.StreamReader(this.iniParmPath);
            // Replaces the in-memory text outright, so values set before this call and not saved
            // are gone.
            this.theParmString = myFile.ReadToEnd();
            myFile.Close();
        }

        public void SaveINIParms()
        {
            System.IO.StreamWriter theFile = new System.IO.StreamWriter(this.iniParmPath);
            // The StreamWriter overwrites the file, so the saved text is exactly the current
            // in-memory text.
            theFile.Write(this.theParmString.Trim());
            theFile.Flush();
            theFile.Close();
        }

        public string GetINIParmString()
        {
            return this.theParmString;
        }

        public int GetINIParmI(string key)
        {
            int returnValue = 0;
            string text = "0";

            text = this.GetINIParmS(key.Trim());
            // A missing key or a blank value gives 0; any other text goes straight to
            // Convert.ToInt32.
            if (text.Length < 1)
            {
                text = "0";
                returnValue = 0;
            }
            else
            {
                returnValue = Convert.ToInt32(text);
            }

            return returnValue;
        }

        public decimal GetINIParmD(string key)
        {
            decimal returnValue;
            returnValue = default(decimal);
            // The invariant culture makes "1.5" read the same whatever the machine's locale is.
            returnValue = Convert.ToDecimal(this.GetINIParmS(key).Trim(), CineFrameCatcher.invC);
            return returnValue;
        }

        public bool GetINIParmB(string key)
        {
            bool returnValue = false;
            string text = this.GetINIParmS(key).ToLower();

            // A missing or blank value counts as true, and so does any value containing "true",
            // such as "untrue".
            if (text.Contains("true") || text.Length < 1)
            {
                returnValue = true;
            }
            else
            {
                returnValue = false;
            }

            return returnValue;
        }

        public Rectangle GetINIParmR(string key)
        {
            Rectangle returnValue;
            int x = 0;
            int y = 0;
            int w = 0;
            int h = 0;
            int posP = 0;
            int posN = 0;
            int span = 0;

            string text = this.GetINIParmS(key).ToLower();
            // The containment test also catches "10,0,0,0", which yields an empty rectangle rather
            // than X = 10.
            if (text.Length == 0 || text.Contains("0,0,0,0"))
            {
                returnValue = new Rectangle(0, 0, 0, 0);
            }
            else
            {
                try
                {
                    // Example "5,10,200,100": X is the text before the first comma, Y and W lie
                    // between the commas, and H is the rest. A missing comma gives IndexOf -1 and
                    // a negative span, so Substring throws and the catch returns an empty
                    // rectangle.
                    posP = text.IndexOf(",");
                    span = posP;
                    x = Convert.ToInt32(text.Substring(0, span).Trim());
                    posN = posP + 1;
                    posP = text.IndexOf(",", posN);
                    span = posP - posN;
                    y = Convert.ToInt32(text.Substring(posN, span).Trim());
                    posN = posP + 1;
                    posP = text.IndexOf(",", posN);
                    span = posP - posN;
                    w = Convert.ToInt32(text.Substring(posN, span).Trim());
                    posN = posP + 1;
                    // H takes everything after the third comma, so "1,2,3,4,5" fails on "4,5" and
                    // falls to the empty rectangle.
                    h = Convert.ToInt32(text.Substring(posN).Trim());
                    returnValue = new Rectangle(x, y, w, h);
                }
                catch (System.Exception)
                {
                    returnValue = new Rectangle(0, 0, 0, 0);
                }
            }

            return returnValue;
        }

        public Point GetINIParmP(string key)
        {
            Point returnValue;
            int x = 0;
            int y = 0;
            int span = 0;
            int posP = 0;
            string text = this.GetINIParmS(key).ToLower();

            // Only "0-0" itself is taken as (0,0) at once; "10-0" is read as (10,0).
            if (text.Length == 0 || text == "0-0")
            {
                returnValue = new Point(0, 0);
            }
            else
            {
                // Splits at the first '-' after the first character, so a negative X such as
                // "-5-3" gives (-5,3). Unlike the rectangle reader, nothing catches a bad text.
                posP = text.IndexOf("-", 1);
                span = posP;
                x = Convert.ToInt32(text.Substring(0, span).Trim());
                y = Convert.ToInt32(text.Substring(span + 1).Trim());
                returnValue = new Point(x, y);
            }

            return returnValue;
        }

        public string GetINIParmS(string key)
        {
            string returnValue = "";
            int posN = 0;
            int posT = 0;
            int span = 0;

            // The key counts only as a whole name, at the start or after a ';' and followed by
            // '=', so "Width" does not match inside "MaxWidth=...". The value runs from the next
            // '=' to the next ';'. With no ';' after it, Substring throws.
            Match found = Regex.Match(";" + this.theParmString, ";\\s*" + Regex.Escape(key) + "\\s*=");
            // Index points at the ';' in the prefixed text, and that ';' is one character longer,
            // so the same number in theParmString is the first character after it. Example:
            // "a=1;b=2;" with key "b" matches at 4, the '=' is at 5, posT is 6, the ';' is at 7,
            // and the value is "2".
            posN = found.Success ? found.Index : -1;
            if (posN < 0)
            {
                returnValue = "";
            }
            else
            {
                // Searching from the key's own start means the first '=' found belongs to this
                // key.
                posT = this.theParmString.IndexOf("=", posN) + 1;
                posN = this.theParmString.IndexOf(";", posT);
                span = posN - posT;
                returnValue = this.theParmString.Substring(posT, span).Trim();
            }

            return returnValue;
        }

        public void SetINIParmI(string key, int aValue)
        {
            string newS = "";

            // Written with no culture argument, so the text is the plain digits that GetINIParmI
            // reads back.
            newS = Convert.ToString(aValue).Trim();
            this.SetINIParmS(key, newS);
            return;
        }

        public void SetINIParmB(string key, bool aValue)
        {
            string newS = "";

            // Lower case "true" or "false", which GetINIParmB tests with Contains("true").
            newS = aValue.ToString().ToLower();
            this.SetINIParmS(key, newS);
            return;
        }

        public void SetINIParmP(string key, Point aPoint)
        {
            int x = 0;
            int y = 0;
            string newS = "";

            x = aPoint.X;
            y = aPoint.Y;
            // Example (3,-4) is stored as "3--4"; GetINIParmP splits at the first '-' after the
            // first character and gets "3" and "-4" back.
            newS = x.ToString().Trim() + "-" + y.ToString().Trim();
            this.SetINIParmS(key, newS);
        }

        public void SetINIParmR(string key, Rectangle aRectangle)
        {
            int x = 0;
            int y = 0;
            int w = 0;
            int h = 0;
            string newS = "";

            x = aRectangle.X;
            y = aRectangle.Y;
            w = aRectangle.Width;
            h = aRectangle.Height;
            // Commas keep negative values apart, since a '-' inside a field does not affect the
            // split.
            newS = x.ToString().Trim() + "," + y.ToString().Trim()
                   + "," + w.ToString().Trim() + "," + h.ToString().Trim();
            this.SetINIParmS(key, newS);
        }

        public void SetINIParmS(string key, string aValue)
        {
            string left; string right;
            string newS = "";
            int posN, posT;
            // The key's position is found before the value is normalised. The same whole-name
            // matching as GetINIParmS applies here too.
            Match found = Regex.Match(";" + this.theParmString, ";\\s*" + Regex.Escape(key) + "\\s*=");
            int newPos = found.Success ? found.Index : -1;

            try
            {
                // A null or empty value becomes one space, which the Trim calls below turn into an
                // empty value, so the key is stored as "key=;". Reading it back gives 0 for an
                // int, true for a bool and an empty rectangle.
                if (aValue == null)
                {
                    aValue = " ";
                }

                if (aValue.Length < 1)
                {
                    aValue = " ";
                }
            }
            catch (System.Exception)
            {
                aValue = " ";
            }

            if (newPos < 0)
            {
                if (aValue != null)
                {
                    // The closing ';' is what GetINIParmS looks for to end the value, so every
                    // appended entry carries one.
                    newS = key + "=" + aValue.Trim() + ";";
                    this.theParmString = this.theParmString + newS;
                }
                else
                {
                    this.theParmString = this.theParmString + " ";
                }
            }
            else
            {
                // Only the text between the key's '=' and its ';' is replaced; both delimiters
                // stay. Example: setting "b" to "7" in "a=1;b=2;" gives left "a=1;b=" and right
                // ";", so the result is "a=1;b=7;".
                posT = this.theParmString.IndexOf("=", newPos);
                posN = this.theParmString.IndexOf(";", posT);
                newS = aValue.Trim();
                left = this.theParmString.Substring(0, posT + 1);
                right = this.theParmString.Substring(posN);
                this.theParmString = left + newS + right;
            }

            // Trimming after every change keeps stray edge spaces from building up in the text
            // that SaveINIParms writes.
            this.theParmString = this.theParmString.Trim();
        }

        #endregion ** methods
    }
}
