namespace CineFrameCatcher
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    /// <summary>
    /// INI Project parms for configurations and settings
    /// </summary>
    public class INIProjParms
    {
        #region ** fields

        private string projParmPath = CineFrameCatcher.iniFileProj;

        private string theParmString = "";

        #endregion ** fields

        /// <summary>
        /// for reading in the project config file typically at start-up. Assumes we know where it is
        /// </summary>
        public void ReadProjParms()
        {
            // With no project file, the current in-memory line is kept as it is. That is empty
            // unless SetProjParmString was called first.
            if (!System.IO.File.Exists(this.projParmPath))
            {
                return;
            }

            System.IO.StreamReader myfile = new System.IO.StreamReader(this.projParmPath);
            this.theParmString = myfile.ReadToEnd();
            myfile.Close();
        }

        /// <summary>
        /// save the project config file. Assumes we know where it is
        /// </summary>
        public void SaveProjParms()
        {
            // Any write failure is dropped quietly, so the caller cannot tell whether the settings
            // reached the disk.
            try
            {
                System.IO.StreamWriter thefile = new System.IO.StreamWriter(this.projParmPath);
                thefile.Write(this.theParmString.Trim());
                thefile.Flush();
                thefile.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Get the params in a string, probably for test.
        /// </summary>
        /// <returns>The projparmstring which is all the INI params in one line</returns>
        public string GetProjParmString()
        {
            return this.theParmString;
        }

        /// <summary>
        /// Replaces every project setting at once. Nothing checks the text, so later reads depend
        /// on it keeping the key=value; form.
        /// </summary>
        public void SetProjParmString(string aProjParmString)
        {
            this.theParmString = aProjParmString;
        }

        public int GetProjParmI(string key)
        {
            int returnValue = 0;
            string theValue = "0";

            // An absent or blank key gives 0. Text that is not a whole number makes
            // Convert.ToInt32 throw.
            theValue = this.GetProjParmS(key.Trim());
            if (theValue.Length < 1)
            {
                theValue = "0";
                returnValue = 0;
            }
            else
            {
                returnValue = Convert.ToInt32(theValue);
            }

            return returnValue;
        }

        /// <summary>
        /// Get a Decimal parm via the key
        /// </summary>
        /// <param name="key">the key of the setting</param>
        /// <returns>The decimal value</returns>
        public decimal GetProjParmD(string key)
        {
            decimal returnValue;
            returnValue = default(decimal);
            // An absent key gives an empty string, which Convert.ToDecimal rejects by throwing.
            // Callers need the key to be present.
            returnValue = Convert.ToDecimal(this.GetProjParmS(key).Trim(), CineFrameCatcher.invC);
            return returnValue;
        }
        /// <summary>
        /// Get the boolean parm by key
        /// </summary>
        /// <param name="key">the key of the setting</param>
        /// <returns>The boolean value</returns>
        public bool GetProjParmB(string key)
        {
            bool returnValue = false;
            string text = this.GetProjParmS(key).ToLower();
            // An absent or blank key reads as false, the opposite of INIParms.GetINIParmB.
            if (text.Length < 1)
            {
                returnValue = false;
            }
            else
            {
                // Any value containing "true" counts as true, so "untrue" would read as true as
                // well.
                if (text.Contains("true"))
                {
                    returnValue = true;
                }
                else
                {
                    returnValue = false;
                }
            }

            return returnValue;
        }

        public Rectangle GetProjParmR(string key)
        {
            Rectangle returnValue;
            int x = 0;
            int y = 0;
            int w = 0;
            int h = 0;
            int posP = 0;
            int posN = 0;
            int span = 0;

            string text = this.GetProjParmS(key).ToLower();
            // Any value containing "0,0,0,0" is read as empty, including longer values that merely
            // contain it.
            if (text.Length == 0 || text.Contains("0,0,0,0"))
            {
                returnValue = new Rectangle(0, 0, 0, 0);
            }
            else
            {
                // Expects "x,y,w,h". A value with fewer than three commas throws inside, and the
                // catch returns an empty rectangle.
                try
                {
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

        public Point GetProjParmP(string key)
        {
            Point returnValue;
            int x = 0;
            int y = 0;
            int span = 0;
            int posP = 0;
            string text = this.GetProjParmS(key).ToLower();

            // Only "0-0" itself is taken as (0,0) at once; "10-0" is read as (10,0).
            if (text.Length == 0 || text == "0-0")
            {
                returnValue = new Point(0, 0);
            }
            else
            {
                // Splits at the first '-' after the first character, so a negative X such as
                // "-5-3" gives (-5,3). Nothing catches a bad text.
                posP = text.IndexOf("-", 1);
                span = posP;
                x = Convert.ToInt32(text.Substring(0, span).Trim());
                y = Convert.ToInt32(text.Substring(span + 1).Trim());
                returnValue = new Point(x, y);
            }

            return returnValue;
        }

        /// <summary>
        /// Gets the input string value for a given key
        /// </summary>
        /// <param name="key">the requested key</param>
        /// <returns>the String found through the key</returns>
        public string GetProjParmS(string key)
        {
            string returnValue = "";
            int posN = 0;
            int posT = 0;
            int span = 0;

            // The key counts only as a whole name, at the start or after a ';' and followed by
            // '=', so a key inside an earlier key or value is not taken. If there is no ';' after
            // the '=', Substring throws.
            Match found = Regex.Match(";" + this.theParmString, ";\\s*" + Regex.Escape(key) + "\\s*=");
            posN = found.Success ? found.Index : -1;
            if (posN < 0)
            {
                returnValue = "";
            }
            else
            {
                posT = this.theParmString.IndexOf("=", posN) + 1;
                posN = this.theParmString.IndexOf(";", posT);
                span = posN - posT;
                returnValue = this.theParmString.Substring(posT, span).Trim();
            }

            return returnValue;
        }

        public void SetProjParmI(string key, int aValue)
        {
            string newS = "";

            newS = Convert.ToString(aValue).Trim();
            this.SetProjParmS(key, newS);
            return;
        }

        public void SetProjParmB(string key, bool aValue)
        {
            string newS = "";

            // bool.ToString gives "True"/"False". Lowercasing stores "true"/"false", which the
            // reader matches by substring.
            newS = aValue.ToString().ToLower();
            this.SetProjParmS(key, newS);
            return;
        }

        public void SetProjParmP(string key, Point aPoint)
        {
            int x = 0;
            int y = 0;
            string newS = "";

            x = aPoint.X;
            y = aPoint.Y;
            // A negative coordinate adds a second '-'; GetProjParmP reads (-5,3), stored as
            // "-5-3", back by splitting after the first character.
            newS = x.ToString().Trim() + "-" + y.ToString().Trim();
            this.SetProjParmS(key, newS);
        }

        public void SetProjParmR(string key, Rectangle aRectangle)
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
            newS = x.ToString().Trim() + "," + y.ToString().Trim()
                   + "," + w.ToString().Trim() + "," + h.ToString().Trim();
            this.SetProjParmS(key, newS);
        }

        public void SetProjParmS(string key, string aValue)
        {
            string left; string right;
            string newS = "";
            int posN, posT;
            // The position is taken before the value is normalised. Only the key's whole name
            // matches, as in GetProjParmS.
            Match found = Regex.Match(";" + this.theParmString, ";\\s*" + Regex.Escape(key) + "\\s*=");
            int newPos = found.Success ? found.Index : -1;

            try
            {
                // Null or empty values become a space, and the space is trimmed away when written,
                // so the key is stored as "key=;".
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
                // Only the text between the key's '=' and the following ';' is replaced. The key
                // and all other pairs stay where they were.
                posT = this.theParmString.IndexOf("=", newPos);
                posN = this.theParmString.IndexOf(";", posT);
                newS = aValue.Trim();
                left = this.theParmString.Substring(0, posT + 1);
                right = this.theParmString.Substring(posN);
                this.theParmString = left + newS + right;
            }

            this.theParmString = this.theParmString.Trim();
        }
    }
}
