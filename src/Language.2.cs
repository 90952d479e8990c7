/*
 * Keeps three static tables of German or English text (interface labels, log-line prefixes and
 * messages) and hands out entries by integer index. SetLanguage records a language code and at
 * once refills the tables through LoadLang. The Get methods then read whatever the last successful
 * load left there. Because the code and the tables are static, every Language instance shares
 * them, so a call on one instance changes the text seen through all others. SetLanguage must be
 * called with "DE" or "EN" before any text is read; until then every slot holds null.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Runtime;
using System.Security.Cryptography;
using System.Windows.Forms;
using Solid.Arduino;
using Solid.Arduino.Firmata;
using Accord;
using Accord.Video;
using Accord.Video.DirectShow;
using Accord.Imaging.Filters;

namespace CineFrameCatcher
{
    /// <summary>
    /// Lookup class for localized text. All of its fields are static, so an instance carries no
    /// data of its own, and several instances are just several handles onto one shared set of
    /// tables.
    /// </summary>
    public class Language

    {

        // Language selection

        private static String theLang;

        /// <summary>
        /// Stores the code and reloads the tables in one step, so text read through any Get method
        /// afterwards matches the new code. Only the exact, case-sensitive values "DE" and "EN"
        /// change the tables. SetLanguage("en") records "en" but leaves every slot as it was.
        /// SetLanguage(null) records null without throwing, because string equality with == accepts
        /// null on either side.
        /// </summary>
        public void SetLanguage(String aLang)
        {
            // Assigned before LoadLang runs because LoadLang reads this static field instead of
            // taking a parameter. With these two lines swapped, LoadLang would load the previously
            // selected language.
            theLang = aLang;
            // Calling this again with the same code rebuilds every string. Besides switching
            // language, that is how new values of CRLF or dQ reach the stored text, since they are
            // read only while LoadLang runs.
            LoadLang();
        }

        /// <summary>
        /// Returns the code exactly as last passed to SetLanguage, including one LoadLang did not
        /// recognise, and null before the first call. So this value can differ from the language
        /// the tables actually hold, for example "fr" while the text is still English.
        /// </summary>
        public String GetActiveLanguage()
        {
            return theLang;
        }

        /// <summary>
        /// Indexes the label table directly, with no bounds check of its own. An index outside 0 to
        /// 239 throws IndexOutOfRangeException. An index in range but never assigned (231 to 239)
        /// returns null. Example after SetLanguage("EN"): GetC(5) returns "exit", GetC(235) returns
        /// null and GetC(240) throws.
        /// </summary>
        public String GetC( Int32 aIndex) // language setup -code
        {
           
            return C[aIndex];
        }

        /// <summary>
        /// Same direct lookup over the 100-slot log table. Only 0 to 59 are filled, so GetL(60)
        /// through GetL(99) return null and GetL(100) throws. Many entries end in " = ", so
        /// appending a value to GetL(26) in English gives "Step type = " followed by that value.
        /// </summary>
        public String GetL(Int32 aIndex) // language setup - logfile
        {

            return L[aIndex];
        }

        /// <summary>
        /// Message lookup over 150 slots. The filled ranges are 0 to 113 and 134 to 136, so
        /// GetM(120) and GetM(140) return null and GetM(150) throws. Entries 56, 62 and 64 contain
        /// the literal token &amp;1, which nothing in this class replaces.
        /// </summary>
        public String GetM(Int32 aIndex) // language setup - messages
        {

            return M[aIndex];
        }
        /// <summary>
        /// Writes into the existing arrays in place; the arrays themselves are never replaced, only
        /// their slots. Both language blocks assign exactly the same index sets, so switching
        /// between DE and EN overwrites every filled slot and leaves none of the old language
        /// behind. An unrecognised code runs neither block. The tables then keep the last language
        /// loaded, or stay all null if none has been loaded.
        /// </summary>
        private static void LoadLang()
        {
            // An ordinal, case-sensitive comparison. The two languages are tested by separate if
            // statements rather than else-if, but theLang cannot equal both values, so at most one
            // block runs per call.
            if (theLang == "DE")
            {
                // Label indices correspond across the two blocks. For example, C[10] is "Deutsch"
                // here and "German" in the English block, so a caller reads the same index
                // whichever language is loaded.
                C[0] = "Schmalfilm Bilderfassung ";
                C[1] = "Datei";
                C[2] = "Sprache auswaehlen";
                C[3] = "Bilderfassung vorbereiten";
                C[4] = "Neues Projekt";
                C[5] = "Beenden";
                C[6] = "Hilfe";
                C[7] = "ueber Filmbild Erfassung";
                C[8] = "Filmbild Erfassung Hilfe";
                C[9] = "Aktuelle Parameter anzeigen";
                // C[10] to C[16] name seven languages in the loaded language. LoadLang itself has
                // text only for the codes DE and EN.
                C[10] = "Deutsch";
                C[11] = "Englisch";
                C[12] = "Franzoesich";
                C[13] = "Italienisch";
                C[14] = "Spanisch";
                C[15] = "Hollaendisch";
                C[16] = "Polnisch";
                // CRLF breaks this label in two: " zum" with its leading space on the first line,
                // and "Hauptfenster" on the next.
                C[17] = " zum " + CRLF + "Hauptfenster";
                C[18] = "AVS Datei fuer VirtualDub erzeugen";
                C[19] = "implementiert";
                C[20] = "Sprachwahl";
                C[21] = " Projekt Parameter ";
                C[22] = "Basis Ordner";
                C[23] = "suche Basis Ordner";
                C[24] = "Proj.Name";
                C[25] = "1 Zchn";
                C[26] = "Unterbibl.";
                C[27] = "zul. Dateitypen";
                // The file-type labels C[28] and C[29] are lower case here and upper case in the
                // English block, so the text returned for these indices differs by case between
                // languages.
                C[28] = "jpg";
                C[29] = "png";
                C[30] = "  JPG Qualitaet:";
                C[31] = "Bildschaerfung";
                C[32] = "zulaessiger Bereich";
                C[33] = "Gaussche Schaerfung:";
                C[34] = "an/aus";
                C[35] = "Radius";
                // The digits in C[37], C[40] and C[43] ("3", "10", "4") match the defaults named
                // in messages M[15] to M[17]. All of them are plain strings; nothing in this class
                // parses or checks them.
                C[36] = "1-10.0";
                C[37] = "3";
                C[38] = " Kontrast";
                C[39] = "1-5.0";
                C[40] = "10";
                C[41] = "Schwelle";
                C[42] = "1 - 5 ";
                C[43] = "4";
                C[44] = "Rahmen anpasssen";
                C[45] = "neu";
                C[46] = " Transport Parameter ";
                C[47] = "COM Port waehlen";
                C[48] = " Anzahl Zaehne";
                // The sprocket counts here are text only. This class holds the wording and
                // enforces none of the values it lists.
                C[49] = "moeglich: 1, 8, 10, 16, 20, 25";
                C[50] = "1";
                // C[51] to C[53] are a heading followed by two controller names. The names are
                // spelled the same in both language blocks; only the heading is translated.
                C[51] = "Platine";// Stepper Motor Controller
                C[52] = "Arduino";// Stepper Motor Controller
                C[53] = "StepRocker"; // Stepper Motor Controller
                C[54] = "Geschwindigkeit rpm";
                C[55] = "Millisekunden";
                C[56] = "12";
                C[57] = "Vollschritte/Umdr.";
                C[58] = "200";
                C[59] = "Transportrichtung";
                C[60] = "vorwaerts";
                // C[60] to C[62] are the three transport direction choices. C[62] is "block" in
                // both languages.
                C[61] = "rueckwaerts";
                C[62] = "block";
                C[63] = "Schrittart";
                C[64] = "Vollschritt";
                C[65] = "Mikroschritt";
                C[66] = "Aktuelles Startbild";
                C[67] = "0";
                C[68] = "4 Zchn";
                C[69] = "Bildanzahl";
                C[70] = "0";
                C[71] = "Test Transportparameter";
                C[72] = " Videogeraete Parameter ";
                C[73] = "Ausgewaehltes";
                C[74] = "1 Zchn";
                C[75] = "Suche Geraete";
                C[76] = "Erfassungsgerät";
                C[77] = "Bildaktion";
                C[78] = "spiegeln";
                C[79] = "Transportpause zwischen den Aufnahmen";
                // C[80] holds "130" here but "300" in the English block, so this index returns a
                // different number, not just different wording, depending on the loaded language.
                C[80] = "130";
                C[81] = "Kameraaufloesung";
                C[82] = "Zielaufloesung";
                C[83] = "besteht";
                C[84] = "Test Videoparameter";
                C[85] = "starten";
                C[86] = "Beenden";
                C[87] = "Projektname fehlt";
                C[88] = "nicht 4 Zeichen!";
                C[89] = "erstellt";
                C[90] = "Aktuelle Werte";
                C[91] = "INI Werte";
                C[92] = "Test Videoparameter";
                C[93] = "StepRocker Parameter";
                // C[94] states the range 1 to 2047, the same range given in L[50] for both
                // languages.
                C[94] = "zul. Werte: 1 bis 2047";
                C[95] = "Geschwindig.";
                C[96] = "Beschleunig.";
                C[97] = "suche Videogeraet";
                C[98] = "suche";
                C[99] = "Auf Updates pruefen";
                C[100] = "Erstellt mit Hilfe von Accord.NET. Siehe: ";
                C[101] = "stoppen";
                C[102] = "beenden";
                C[103] = "Schnappschussaufl.";
                C[104] = " (nur die halbe Fenstergroeße angezeigt !) ";
                C[105] = "Definition des Bildausschnitts. Kamerabildgroeße (w / h ) = ";
                C[106] = "Erfassung starten";
                C[107] = "Grundstellung";
                C[108] = "uebernehmen";
                C[109] = "Farbe zurueck";
                C[110] = "Helligkeitsschwelle";
                // C[111] and C[113] state a two-way rule as text: below the threshold means dark
                // (0), at or above means bright (1). This class does not apply that rule anywhere.
                C[111] = "Schwelle < Wert: dunkel (0), Schwelle >= Wert: hell (1)";
                C[112] = "Helligkeit Reihe";
                C[113] = "Helligkeit < Wert: dunkel(0) , Hellkigkeit >= Wert:  hell(1)";
                C[114] = "Bildbreitenanpassung";
                C[115] = "Bildhoehenanpassung";
                C[116] = "Horizontale Verschiebung";
                C[117] = "Vertikale Verschiebung";
                C[118] = "Hinweis: Faktor = Vielfaches der Transportlochhoehe";
                C[119] = "( > 0, < 255)";
                C[120] = "( ~ ";
                C[121] = "Bilddrehung";
                C[122] = "Alternativ Extraktionswertanpassung";
                C[123] = "( +/- 0 - 100)";
                C[124] = "Bildausschnitt und Bildfarbe definieren. Groeße des erfassten Bildes = ";
                C[125] = "Schnapsch. nutzen";
                C[126] = "Bilddefinition";
                C[127] = "Bilderfassung starten";
                C[128] = "Erfassung stoppen";
                C[129] = "Erfassung pausieren";
                C[130] = "Einzelbild ausloesen";
                // The leading space is part of the stored value, as in C[17], C[137] and C[138].
                // Text joined in front of these entries therefore needs no separator of its own.
                C[131] = " ist ungueltiger Wert ! Ev kein Zahlenwert oder nicht im Wertebereich !";
                C[132] = "Bild anpassen";
                C[133] = "Neuer Wert: ";
                C[134] = "Erfassungsgroeße";
                C[135] = "Kamera starten";
                C[136] = "Kamera stoppen";
                C[137] = " Wartet auf Kamera !";
                C[138] = " nicht verfuegbar ";
                C[139] = "Kamera Monitor An/Aus";
                C[140] = "Frequenz Garbage Collection";
                C[141] = "Formular schließen";
                C[142] = "Bilderfassungsueberwachung";
                C[143] = "Zielbibliothek:";
                C[144] = "Akt.-Bildnummer:";
                C[145] = "X Bilder vorwaerts";
                C[146] = "X Bilder zurueck";
                // Two-line label. CRLF splits it after "Transport", and the second line begins
                // with "oder".
                C[147] = "Pause fuer Transport" + CRLF + "oder Bildanpassung";
                C[148] = "Fortsetzen";
                C[149] = "Start";
                C[150] = "Wartet";
                C[151] = "Aktiv";
                C[152] = "Beendet";
                C[153] = "Laeuft !";
                C[154] = "beschneiden";
                C[155] = "vorstabilisieren aktiviert";
                C[156] = "SSD Laufwerk";
                C[157] = "End-Bildnummer:";
                C[158] = "Bild erneuern";
                C[159] = "stabilisieren:";
                C[160] = "Transport";
                C[161] = "Transport N Bilder";
                C[162] = "Stop";
                C[163] = " erzeugt!";
                C[164] = "Fehler!";
                C[165] = "Bildhoehe setzen";
                C[166] = "Bildbreite setzen";
                C[167] = "Pixel";
                C[168] = "PID neu";
                C[169] = "Schnappschuesse";
                C[170] = "unterstuetzt";
                C[171] = " nicht unterstuetzt";
                C[172] = "Lageanpassung starten";
                C[173] = "Farbanp. fordern";
                C[174] = "Optionen";
                C[175] = " ?  x  ? ";
                C[176] = "Farben anpassen";
                C[177] = "Neue PID";
                C[178] = "Funktion noch nicht implementiert";
                C[179] = "Alle Bilder der Bilder-Unterbibliothek loeschen";
                C[180] = "Aktion erforderlich";
                C[181] = "Inhalt der Log-Datei anzeigen.";
                C[182] = "Bildfarben anpassen";
                C[183] = " Um fortzufahren klicke Start im Kontrollfenster!";
                C[184] = "Raeumt auf"; // garbage collection
                C[185] = "Grundstellung";
                C[186] = "Daran denken: Feldeingaben mit der Eingabetaste bestaetigen!";
                C[187] = "Inhalt der Log Datei - nur die ersten Zeilen zur ueberpruefung der Initialisierungsparameter !";
                C[188] = "Bildpos. und Groeße";
                C[189] = "Bildgroeße";
                C[190] = "X +-";
                C[191] = "Kamera Monitor       ";
                C[192] = "Manuell definieren";
                C[193] = "Helligkeitsschwelle";
                C[194] = "Y +-";
                C[195] = "rot";
                C[196] = "gruen";
                C[197] = "blau";
                C[198] = "Saettigung";
                C[199] = "Helligkeit";
                C[200] = "Kontrast";
                C[201] = "Erscheinung anpassen";
                C[202] = "neue Definition";
                C[203] = "Obere Ecke";
                C[204] = "anpassen";
                C[205] = "Inhalt der Logdatei loeschen";
                C[206] = "Logging einschalten";
                C[207] = "Logging ausschalten";
                C[208] = "Hoehe anpassen";
                C[209] = "Breite anpassen";
                C[210] = "Lageanpassung beenden";
                C[211] = "Starte Transport";
                C[212] = "Arduino/Adafruit Cmd";
                C[213] = "Starten";
                C[214] = "Abbrechen";
                C[215] = "-> Hauptfenster";
                C[216] = "Stoppe Transport";
                C[217] = "Lageanpassung";
                C[218] = "zurueck";
                C[219] = "Motorwinkel positionieren";
                C[220] = "Linke Maustaste klicken obere linke Bildecke zu definieren.";
                C[221] = "linke Maustaste klicken untere rechte Bildecke zu definieren.";
                C[222] = "Halbschritt";
                C[223] = "Farbanpassung";
                C[224] = "-> Definitionsfenster";
                // The surrounding spaces belong to the value, both here and in the English C[225].
                C[225] = " Shutdown ";
                C[226] = " Actuelle Zielgroeße ist: ";
                C[227] = "Seitenverhaeltnis 4.3 setzen";
                C[228] = "Angeschlossene XEMEA Camera nicht unterstützt";
                C[229] = "nach oben Anz Steps";
                C[230] = "Stepper positionieren";


                // define language specific log items
                L[0] = "CineFrameCatcher Logfile  gestarted am: ";
                // Log prefixes from here on mostly end in " = ". L[8] ends in "=" with no trailing
                // space, so a value appended to it runs straight on, as in "Bilddrehung =5".
                L[1] = "Aktuelle Sprache = ";
                L[2] = "Helligkeitsschwelle = ";
                L[3] = "Helligkeit Reihe = ";
                L[4] = "Horizontale Verschiebung = ";
                L[5] = "Vertikale Verschiebnung = ";
                L[6] = "Bildbreitenanpassung = ";
                L[7] = "Bildhoehenanpassung = ";
                L[8] = "Bilddrehung =";
                L[9] = "Basisbibliothek fuer die Bildspeicherung = ";
                L[10] = "Unterbibliothek fuer die Bildspeicherung = ";
                L[11] = "Bild Typ = ";
                L[12] = "JPG Bildkompressionsqualitaet = ";
                L[13] = "Bildschaerfung = ";
                L[14] = "Bildschaerfungsradius = ";
                L[15] = "Bildschaerfungskontrast = ";
                L[16] = "Bildschaerfungs-Schwellenwert = ";
                L[17] = "Ausgewaehlter COM Port = ";
                L[18] = "Zahnanzahl im Transportzahnrad = ";
                L[19] = "Transporttyp = ";
                L[20] = "Transportgeschwindigkeit = ";
                L[21] = "Transportbeschleunigung = ";
                L[22] = "Vollschritte pro Umdrehung = ";
                L[23] = "Schrittverzoegerung = ";
                L[24] = "Transportverzoegerung = ";
                L[25] = "Transportrichtung = ";
                L[26] = "Schrittart = ";
                L[27] = "Nummer des Startbildes = ";
                L[28] = "Anzahl zu erfassender Bilder = ";
                L[29] = "Ausgewaehlte Video Aufloesung = ";
                L[30] = "Bild spiegeln = ";
                L[31] = "Bild stabilisieren = ";
                L[32] = "Anz. MS per FS";
                L[33] = "Ausgewaehltes Erfassungsgeraet = ";
                // L[34] and L[35] are the two log texts about logging being off or on. Each states
                // the parm[0] value that switches logging the other way.
                L[34] = "Logging ist ueber den ersten Aufrufparemeter (parm[0] = 0 ) ausgeschaltet. parm[0] = 1 schaltet logging wieder ein.";
                L[35] = "Logging ist ueber den ersten Aufrufparemeter (parm[0] = 1 ) eingeschaltet. parm[0] = 0 schaltet logging aus.";
                // The &1 token is stored literally. Any substitution of a number for it has to
                // happen in the caller, after GetL returns.
                L[36] = "Erfassung von &1 Bildern gestartet";
                L[37] = "Die Log Datei konnte nicht gelesen werden. Moeglicherweise durch einen anderen Prozess gesperrt.";
                L[38] = "Garbage Collection nach Anzahl Bilder: ";
                L[39] = "Bild verarbeitet und gespeichert. Bildnummer = ";
                // L[40] to L[42] begin with the characters "//" as part of the string value.
                // Inside a string literal, C# does not treat them as a comment.
                L[40] = "// Stabilisierungsparameter";
                L[41] = "// Allgemeine Verarbeitungsparameter";
                L[42] = "// Verarbeitungsprotokoll";
                L[43] = "Filmtyp ";
                // L[44] to L[47] are film-type labels, and they are identical in both language
                // blocks.
                L[44] = "S8";
                L[45] = "N8";
                L[46] = "9.5 mm";
                L[47] = "16 mm";
                // Five instruction lines joined by four CRLF breaks. The text is a single table
                // entry, returned whole by GetL(48).
                L[48] = "Markierung des Transportloches:" + CRLF + "Mauszeiger auf linke obere Ecke des Transportloches." + CRLF + "Linke Maustaste druecken und festhalten." + CRLF + "Mauszeiger zur unteren rechten Ecke des Transporloches ziehen" + CRLF + "Linke Maustaste loslassen.";
                L[49] = "verstecken";
                L[50] = "(Bereich 1-2047)";
                L[51] = "Nur Video, kein Schnappschuß!";
                L[52] = "Videobild drehen ";
                L[53] = " von -50 (r >) bis + 50 (< l)";
                L[54] = "Video Erfassungsgeraet waehlen";
                L[55] = "Eine hohe Aufloesung";
                L[56] = "ergibt bessere Bildqualitaet";
                L[57] = " Einstellungen für das Video Erfassungsgeraet";
                L[58] = "Video Erfassungsgeraet";
                L[59] = "Video Aufloesung";

                // Message section
                M[0] = "Geladene Sprache ist ";
                M[1] = "Noch keine Nachrichten";
                M[2] = "Kein Basisordner ausgewaehlt. Bitte Basisiordner über die Schaltfläche >suchen< auswählen.";
                M[3] = "Der Ordner exisitert bereits.";
                M[4] = " erfolgreich erstellt.";
                M[5] = "Die Projektselektion wurde ausgefuehrt. Selektiertes Projekt ist: ";
                M[6] = "Die Unterordnerauswahl wurde ausgefuehrt. Ausgewaehlter FRAMES Unterordner ist: ";
                M[7] = " Wert noch nicht gesetzt. Bitte geben Sie den Wert in das entsprechende Eingabefeld ein.";
                // Ends with "= ", so an error-type string appended to it follows after one space.
                M[8] = "Fehler beim Versuch die Video Kamera zu stoppen. Fehlerart = ";
                M[9] = "Keine gueltige Unterbibliothek gefunden";
                M[10] = "Keinen gueltigen seriellen Port  (COM-Port)  gefunden";
                M[11] = "Nur Unterbibliotheken mit Ganzzahlnamen ( z.B. 0) sind zulaessig.";
                M[12] = "Die Projektparameter wurden geprueft und sind OK.";
                M[13] = "Die Anzahl der Zahnraeder muss 1, 10, 20 oder 25 sein. Bitte korrigieren !";
                M[14] = "JPG Qualitaet muss zwischen <1> und <100> liegen. Bitte korrigieren !";
                M[15] = "Radius muss zwischen <1> und <100> liegen. Defaultwert <3> ist eingesetzt. Wenn erforderlich, bitte aendern!";
                M[16] = "Kontrast muss zwischen <1> und <50> liegen. Defaultwert <10> ist eingesetzt. Wenn erforderlich, bitte aendern!";
                M[17] = "Schwelle muss zwischen <1> und <5> liegen. Defaultwert <4> ist eingesetzt. Wenn erforderlich, bitte aendern!";
                M[18] = "Die Projektparameterpruefung hat Fehler ergeben. Moeglicherweise Dateien nicht vorhanden. Bitte Parameter verifizieren !";
                M[19] = "Sie arbeiten mit der neuesten Version !";
                M[20] = "Updates sind im Internet verfuegbar ! Internetversion ist: ";
                M[21] = "Bilder Ordner konnte nicht gefunden werden. Bitte pruefen, ob der Basisordner und die Unterbibliothek korrekt sind und ob ein gueltiges Projekt ausgewaehlt wurde. ";
                M[22] = "Bilddefinitionsdialog vermutlich nicht gestartet. Bitte erst den Bilddefinitionsdialog starten.";
                M[23] = "Ausgewaehlte Kamera unterstuetzt keine Schnappschuesse. Bitte Videoaufloesung waehlen.";
                // CRLF starts a second line that begins with a space, because the concatenated
                // literal starts with " USB".
                M[24] = "Kamera nicht ausgewaehlt oder nicht aktiv. Kein Bild von Kamera empfangen. Puefen ob Kamera angeschlossen, eingeschaltet und gestartet ist!" + CRLF + " USB Verbindung aus und wieder einschalten hilft meist.";
                M[25] = "Das Transportloch wurde nicht gefunden. Es ist moeglicherweise nicht in der Bildmitte am linken Rand oder es ist zu schmal oder zu breit. Bitte Bild neu einpassen. Die roten Linien geben einen Anhaltspunkt, wo das Transportloch liegen sollte. Aktuelle Breite:";
                M[26] = "Umwandlungsfehler (moeglicherweise falsches Dezimalzeichen) oder unzulaessiger Wert. Bitte ueberpruefen Sie die Eingabe fuer das Feld ";
                M[27] = "Eingabewerte sind OK und wurden uebernommen !";
                M[28] = "Eingabewert fehlt oder ist in unzulaessigen Bereich !";
                M[29] = "Werte aus der INI Datei oder die Standardwerte uebernommen ! Schaltflaeche >uebernehmen< anklicken !";
                M[30] = "Bilderfassung angehalten.";
                M[31] = "Die Kameraeinstellungen wurden gegenueber der vorausgehenden Sitzung moeglicherweise geaendert. Angezeigte Parameter ueberpruefen. Kamera starten !";
                M[32] = "Positionierung des Bildes nicht erfolgreich. Ursache ist moeglicherweise die Rohbildposition im Fenster!";
                M[33] = "Vor der Bildextraktion werden zuerst die Extraktionsparameter gesetzt !";
                M[34] = "Bildposition festgelegt !";
                M[35] = "Bilderfassungskontrollfenster versteckt !";
                // This message contains no CRLF; its sentences are separated by '/' characters in
                // the string itself.
                M[36] = "Kein gueltiges Bild/Transportloch gefunden. Pruefen, ob richtige Kamera gewaehlt/und ob die gewaehlte Kamera korrekt arbeitet./Zur Stromersparnis trennt Windows 10 manchmal Geraete./Sie muessen dann neu verbunden werden./";
                // Four lines joined by three CRLF breaks. The last line names the two answers JA
                // and NEIN and what each one means.
                M[37] = "Wenn kein Bild sichtbar ist: NEIN waehlen." + CRLF + "Die momentane Bildbegrenzung ist durch die gelbe Markierung angezeigt." + CRLF + "Soll diese Markierung verwendet werden? " + CRLF + "JA: Markierung verwenden,    NEIN: Markierung anpassen !";
                M[38] = "Bildposition bestaetigen ";
                M[39] = "Wenn kein Bild angezeigt wird, dann ist vermutlich die Videocamera offline. Aus und wieder einschalten der USB Verbindung hilft meist.";
                M[40] = "Erfasstes Bild nicht verfuegbar und Kamera-Anzeigefenster ist bereits geschlossen. Bitte Kamera schließen und neu starten.";
                M[41] = "Der ausgewaehlte COM Port ist nicht angeschlossen.";
                M[42] = "Unzulaessiger Laufwerksbuchstabe ersetzt durch ";
                M[43] = "Actives Bild konnte nicht eingelesen werden. Grund zur Zeit leider unbekannt ! Bitte Anwendung mit Taskmanager schließen und erneut oeffnen.";
                M[44] = "Vermutliches Ende :";
                M[45] = "Feld enthaelt ungueltige Zeichen. Nur Ziffern erlaubt.";
                M[46] = "VirtualDub AVS Datei nicht generiert, da die angegebene Bilder-Unterbibliothekl nicht vorhanden ist.";
                M[47] = "Das Bild passt nicht in das erfasste Kamerabild. Die Position des Bildes im Bildfenster muss veraendert werden. Der angezeigte Transporlochausschnitt muss voellig rechts von der roten Hilflinie liegen.";
                M[48] = "Das Bild passt nicht in das erfasste Kamerabild. Die Breite und Hoehe des gelben Groeßenrechtecks ueber die Parameter Bildanpassung neu definieren.";
                M[49] = "Anzahl Zaehne des Transportrades ist nicht 1, 10, 20 oder 25. Fuer den angegebenen Wert ";
                M[50] = " muss das erforderliche Controler Programm selbst erstellt werden.";
                M[51] = "Erfassungsfehler! Problem mit dem verwendeten COM Port oder der Movecommand hat die Laenge null.";
                M[52] = "Verwendeter ARDUINO Move-Befehl = ";
                M[53] = "Eingegebene Werte enthalten Fehler. Bitte ueberpruefen Sie die Eingabefelder !";
                M[54] = "  Bilder pro Minute = ";
                M[55] = "Es konnten keine COM Ports gefunden werden. Bitte fuer den Transport ein serielles USB-Geraet (COMx) einrichten. Eventuel FTDE VCP Treiber installieren.";
                // Contains the literal &1 inside the sentence. GetM(56) returns it unreplaced.
                M[56] = "Ein Projekt mit dem ausgewaehlten Namen besteht bereits. Bitte Projekt ID &1 in der Liste der Projekte auswaehlen.";
                M[57] = "Beim Erstellen des neuen Projektes ist ein Fehler aufgetreten. Die Bibliotheken sind moeglicherweise nicht erstellt worden.";
                M[58] = "Das neue Projekt wurde erfolgreich erstellt ! Voller Name = ";
                M[59] = "Noch keine Basisbibliothek ausgewaehlt. Bitte mit dem System-Standarddialog eine Basisbibliothek auswaehlen oder erzeugen. Dazu OK Schaltflaeche anklicken!";
                M[60] = "Kein gueltiges Projekt gefunden. Bitte ein neues Projekt erstellen !";
                M[61] = "Das Programm kann nur einmal aufgerufen werden. Das Programm ist bereits aktiv!";
                // Also carries &1, here standing where the subdirectory name appears in the
                // sentence.
                M[62] = "Alle Bilddateien in der Unterbibliothek &1 wurden geloescht. Eventuell vorhandene Unterbibliotheken wurden erhalten.";
                M[63] = "Die Anwendung wurde auf Grundstellung gesetzt!";
                // Same wording as L[36], including the &1 token, so one string exists in both the
                // log table and the message table.
                M[64] = "Erfassung von &1 Bildern gestartet";
                M[65] = "Bilder-Unterbibliothek geaendert auf ";
                M[66] = "Kein DirectShow faehiges Videogeraet gefunden. Bitte ein DirectShow faehiges Videogeraet mit gueltigen Videoaaufloesungen anschließen.";
                M[67] = "Keine gueltige Videoaufloesung des Geraetes ausgewaehlt. Ist Geraet gueltiges DirectShow Geraet ?";
                // dQ wraps the zero in quotation marks, so the message ends with: auf "0" gesetzt.
                // followed by a trailing space.
                M[68] = "Die Bildunterbibliotheksnummer der INI Datei ist groeßer als die Anzahl verfuegbaren Bildunterbibliotheken des Projektes. Die Bildunterbibliothek wurde auf " + dQ + "0" + dQ + " gesetzt. ";
                M[69] = "Bildunterbibliothek nicht erstellt. Der Name enthaelt ein Minuszeichen !";
                M[70] = "Bitte die ERNEUERN Schaltflaeche im Bilddefinitions Dialog anklicken !";
                M[71] = "Die Loeschung der Bilder eines Bilder-Unterordners wurde angefordert. Bitte mit OK bestaetigen !";
                M[72] = "Kein Name fuer das neue Projekt eingegeben. Bitte geben Sie einen 4 Zeichen langen sprechenden Proketnamen ein!";
                M[73] = "Keine Bildunterbibilotheken erstellt, da keine Basisbibliothek oder kein Projektname vorgegeben ist oder die angegebenen Elemente nicht vorhanden sind. " + CRLF + "Werte bitte eingeben.";
                M[74] = "Verarbeitung normal beendet !";
                M[75] = "Video Geraet erfolgreich ausgewaehlt." + CRLF + "Bitte fortfahren mit der Definition der Eigenschaften des endgueltigen Videobildes";
                M[76] = "Accord .Net Version 3.8 erfasst (wegen eines potentiellen Fehlers) zur Zeit keine Schnappschuesse. Bitte eine Video Aufloesung verwenden !";
                M[77] = "Alle Werte auf Grundstellung gesetzt. Das aktuelle Video-Erfassungsgeraet wurde gestoppt.";
                M[78] = "Alle Werte auf Grundstellung gesetzt. Keine Video-Erfassungskamera ausgewaehlt und daher auch nicht gestopped!";
                M[79] = "Die linke obere Bildecke liegt ausserhalb des gescannten Bildes. Bitte die Werte der Parameter horizontale und/oder vertikale Verschiebung korrigieren.";
                M[80] = "Kein erfasstes Filmbild gefunden. Keine Groeßendefinition oder Stabilisierung eines Bildes moeglich.";
                M[81] = "VideoCaptureDevice wird neu gestartet.";
                M[82] = "Aufwaermung des VideoCaptureDevice aktiv ! Wenn das Bild nicht sauber ins Fenster eingepasst ist, bitte die Schaltflaeche ";
                M[83] = " im Anpassungsdialog anklicken.";
                M[84] = " Der gewaehlte Bilderordner enthaelt Dateie(n) mit ungueltigen Namen! Moeglicherweise falsches Bildnummernformat.";
                M[85] = "Kein erfasstes Bild vorhanden oder kein Transportloch gefunden fuer die Bildanpassung. " + CRLF + "Ist die Video Camera eingeschaltet oder hat sich die Bildposition geändert? Wenn nicht, bitte einschalten und neu starten.";
                M[86] = "Fehler bei der Loeschung der Unterbibliothek ";
                M[87] = "Lokalisieren des Transportloches nicht gelungen. Pruefen, ob die angegebene Helligkeitsschwelle ausreicht !";
                // dQ quotes a button label inside the message. The quoted text "Erfassung starten"
                // is the same as C[106] in this block.
                M[88] = "Verarbeitung unterbrochen ! Anpassung von Bildposition und Bildfarbe möglich. Danach " + dQ + "Erfassung starten" + dQ + " klicken um fortzusetzen.";
                M[89] = "Die Logdatei ist nicht verfuegbar, eventuell durch einen fremden Prozess blockiert !";
                M[90] = "Um den Inhalt der Logdatei anzusehen benuetzen Sie bitte einen Texteditor wie Notepad oder Notepad++ !";
                M[91] = "Die Anwendung wurde erfolgreich beendet !";
                M[92] = "Keine neuer Bilder-Unterordner erstellt. Ungueltiger Name vorgegeben. Nicht im Bereich A bis Z und 0 bis 9. Vorgegebener Name ist: ";
                M[93] = "Bitte einen neuen 4-stellige Projektnamen bereitstellen !";
                M[94] = "Ein Projekt mit dem geforderten Namen gibt es bereits. !";
                M[95] = "Beim Loeschen der Bilder im Bilderordner ist ein Fehler aufgetreten. Es koennen noch Bilder im Ordner vorhanden sein!";
                M[96] = "Bildtransport ohne Bildspeicherung ist nur moeglich, wenn keine Bilderfassung aktiv ist!";
                M[97] = "Der Bilddefinitionsdialog wurde noch nicht geoeffnet. Bitte zuerst ein Videogeraet auswaehlen und darueber den Bilddefinitionsdialog oeffnen.";
                M[98] = "Keine Unterbibliothek spezifiziert oder der Name der Unterbibliothek hat eine ungueltige Laenge. Namenslaenge muss 1 sein! Subdir 0 gesetzt.";
                M[99] = "Transport gestartet: Anzahl Bilder: ";
                M[100] = "Transport wurde beendet bei Transportnummer ";
                M[101] = "Transport nicht gestartet da Aufrufparameter fehlerhaft. URL der Basisbibliothek, Bildgroeße, Startbild Nummer, Bildanzahl und Bildtype ueberpruefen.";
                M[102] = "Verarbeitung wegen Fehler (Bild nicht lesbar oder Transportloch nicht gefunden) unterbrochen !";
                M[103] = " Um den Scrittmotor auf einen bestimmten Winkel zu positionieren, setzt man die Anzahl der Zaehne auf Maximum (25) und die Anzahl der zu transportierenden Bilder auf N = 1. Damit kann die Ausrichtung des Schrittmotors (Winkel) sehr fein eingestellt werden.";
                M[104] = " Kein Bildausschnitt definiert. Um das zu extrahierende Videobild zu definieren, die linke obere und rechte untere Ecke markieren." + CRLF + " Danach mit dem Mauszeiger zur gewuenschten unteren rechten Bildecke. Rechte Maustaste klicken. Die Bildgrenzen werden gelb markiert!";
                M[105] = " Aufhebung der Bildausschnitt-Markierung: mittlere Maustaste klicken !";
                M[106] = " Bildausschnitt-Markierung erneut moeglich. ";
                M[107] = "Position der linken oberen Bildecke nicht ausgefuehrt. Bitte Bildecke mit linker Maustaste festlegen. ";
                M[108] = "Position der linken oberen Bildecke schon festegelegt. Bitte rechte untere Bildecke durch klicken der rechten Maustaste festlegen. ";
                M[109] = "Bei Zahnraedern mit 16 Zaehnen muss ein 0.9° Schrittmotor verwendet werden und die Anzahl Schritte pro Vollumdrehung muss 400 sein.";
                M[110] = "Farbanpassung für erfasste Bilder wurde eingeschaltet.Dies ist ein aufwendiger Prozess. Farbanpassung wird effektiver bei der Videogenerierung vorgenommen!";
                M[111] = "Farbanpassung für erfasste Bilder wurde ausgeschaltet. EIne Farbanpassung wird effektiver bei der Videogenerierung vorgenommen!";
                M[112] = "Vermutlich rotationsfehler. Der Wert für eine Rotation muss zwischen -50 und +50 liegen. Bitte einen entsprechenden Wert wählen!";
                M[113] = "Die übernommenen Werte für die Fensterdimension sind außerhalb der zugelassenen Werte. Sie werden auf die Standardzielgröße (920x720 Px) zurückgestzt.";
                // The index jumps from 113 to 134. M[114] to M[133] are never assigned in either
                // language and so stay null.
                M[134] = "Ausserhalb des Wertebereiches. Nur Werte zwischen 1 und 255 erlaubt !";
                M[135] = "Das Projekt wurde gewechselt. Die ersten Projketwerte wurden vom vorigen Projekt übernommen. Bitte prüfen, ob diese Werte gültig sind!";
                // Starts with " - ", so text joined in front of it reads as a prefix followed by
                // this suffix.
                M[136] = " - Bild auf permanenten Speicher gesichert !";
            }

            // language english

            if (theLang == "EN")
            {
                // The English block assigns the same C, L and M indices as the German block.
                // Switching from DE to EN therefore replaces every slot the German text filled.
                C[0] = "CineFrameCatcher ";
                C[1] = "File";
                C[2] = "Select language";
                C[3] = "Prepare frame grabbing";
                C[4] = "Create new project";
                C[5] = "exit";
                C[6] = "Help";
                C[7] = "About CineFrameCatcher";
                C[8] = "CineFrameCatcher help";
                C[9] = "Show actual parameters";
                C[10] = "German";
                C[11] = "English";
                C[12] = "French";
                C[13] = "Italian";
                C[14] = "Spanish";
                C[15] = "Dutch";
                C[16] = "Polish";
                C[17] = " to the " + CRLF + "main window";
                C[18] = "Generate AVS File for VirtualDub";
                C[19] = "implemented";
                C[20] = "Language selection";
                C[21] = " Project Parameters ";  // 21
                C[22] = "Base directory";
                C[23] = "find base directory";
                C[24] = "Project ID";
                C[25] = "1 char";
                C[26] = "Subdir.";
                C[27] = "Avail file types";
                C[28] = "JPG";
                C[29] = "PNG";
                C[30] = "JPG quality:";
                C[31] = "Image sharpening";
                C[32] = "with valid range";
                C[33] = "gaussian sharpening";
                C[34] = "on/off";
                C[35] = "Radius";
                C[36] = "1-10.0";
                C[37] = "3";
                C[38] = " Contrast";
                C[39] = "1-5.0";
                C[40] = "10";
                C[41] = "Threshold";
                C[42] = "1 - 5 ";
                C[43] = "4";
                C[44] = "adjust frame";
                C[45] = "new subdirectory";  // 45
                C[46] = " Transport Parameter ";
                C[47] = "Select COM Port";
                C[48] = "number sprockets";
                C[49] = "use  1, 8, 10, 16, 20, 25";
                C[50] = "1";
                C[51] = "board";// Stepper Motor Controller
                C[52] = "Arduino";// Stepper Motor Controller
                C[53] = "StepRocker"; // Stepper Motor Controller
                // The leading run of spaces is part of the stored label and is returned by
                // GetC(54) unchanged.
                C[54] = "            speed rpm ";
                C[55] = "milliseconds";
                C[56] = "12";
                C[57] = "fullstep/revolution";
                C[58] = "200";
                C[59] = "Move direction";  // 59
                C[60] = "forward";
                C[61] = "backward";
                C[62] = "block";
                C[63] = "Step type";
                C[64] = "fullstep";
                C[65] = "microstep";
                C[66] = "Actual start frame";
                C[67] = "0";
                C[68] = "4 char";
                C[69] = "frame count";
                C[70] = "0";
                C[71] = "test transport parms";  // 71
                C[72] = " Video Device Parameters ";
                C[73] = "Selected";
                C[74] = "1 char";
                C[75] = "find devices";
                C[76] = "capture device";
                C[77] = "image action";
                C[78] = "flip image";
                C[79] = "Transport delay between frame captures";
                // "300" here against "130" in the German block for the same index C[80].
                C[80] = "300";
                C[81] = "Set camera resolution";
                C[82] = "Target resolution";
                C[83] = "exists";
                C[84] = "test video parms";  // 84
                C[85] = "start";
                C[86] = "exit";
                C[87] = "project name missing";
                C[88] = "not 4 char!";
                C[89] = "created";
                C[90] = "Actual Values";
                C[91] = "INI values";
                C[92] = "Test video parameter";
                C[93] = "StepRocker parms.";
                C[94] = "valid values: 1 to 2047";
                C[95] = "rotation speed";
                C[96] = "acceleration";
                C[97] = "find video device";
                C[98] = "find";
                C[99] = "Test for updates";  // 99
                C[100] = "This application was built using Accord.NET - see:";
                C[101] = "stop";
                C[102] = "close";
                C[103] = "Snapshot resolution";
                C[104] = " (only half of window size presented !) ";
                C[105] = "Definition of frame position and size.  Camera frame size ( w / h ) = ";
                C[106] = "Image recording. Camera frame size ( w / h ) = ";
                C[107] = "Reset";
                C[108] = "Apply";
                C[109] = "Return";
                C[110] = "Brightness threshold";
                C[111] = "threshold < value = dark (0), threshold >= value = bright (1)";
                C[112] = "Row brightness";
                C[113] = "brightness < value = dark(0) , brightness >= value = bright(1)";
                C[114] = "Width adjustment";
                C[115] = "Height adjustment";
                C[116] = "Horizontal adjustement";
                // C[114] to C[117] are the four adjustment labels: width, height, horizontal and
                // vertical.
                C[117] = "Vertical adjustement";
                C[118] = "Note: ratio = multiple of the sprocket hole height";
                C[119] = "( > 0, < 255)";
                C[120] = "( ~ ";
                C[121] = "Image rotation (°; neg. = clockwise";
                C[122] = "Alternative extraction value adjustment";
                C[123] = "( +/- 0 - 100)";
                C[124] = "Define image extraction and image color correction. Grabbed frame size = ";
                C[125] = "Prefer snapshot";
                C[126] = "Framedefinition";
                C[127] = "Start recording";
                C[128] = "Stop grabbing";
                C[129] = "Pause grabbing";
                C[130] = "Trigger snapshot";
                C[131] = " is a wrong value ! Probably not a ditgital value or value out of range!";
                C[132] = "adjust image";
                C[133] = "New value: ";
                C[134] = "extraction size";
                C[135] = "camera on";
                C[136] = "camera off";
                C[137] = " Waiting for camera !";
                C[138] = " not applicable ";
                C[139] = "camera monitor on/of";
                C[140] = "frequency Garbage Collection";
                C[141] = "close form";
                C[142] = "Image grabbing controller";
                C[143] = "Target directory:";
                C[144] = "act. frame number:";
                C[145] = "advance X frames";
                C[146] = "X frames back";
                C[147] = "pause for transport" + CRLF + "or image adjustement";
                C[148] = "continue";
                C[149] = "start";
                C[150] = "waiting";
                C[151] = "active";
                C[152] = "completed";
                C[153] = "running";
                C[154] = "crop";
                C[155] = "pre-stabilize";
                C[156] = "SSD drive ";
                C[157] = "End frame no:";
                C[158] = "refresh image";
                C[159] = "stabilizing: ";
                C[160] = "transport";
                C[161] = "Transport N frames";
                C[162] = "stop";
                C[163] = " generated!";
                C[164] = "error!";
                C[165] = "set image height";
                C[166] = "set image width ";
                C[167] = "pixel";
                C[168] = "new PID";
                C[169] = "snapshots";
                C[170] = "possible";
                C[171] = "not possible";
                C[172] = "start image positioning";
                C[173] = "Req color adjustm";
                C[174] = "Options";
                C[175] = " ? x ? ";
                C[176] = "adjust color";
                C[177] = "New PID";
                C[178] = "function not yet implemented !";
                C[179] = "Erase all images in the image subdirectory";
                C[180] = "Action required";
                C[181] = "Show logfile content.";
                C[182] = "adjust colors";
                C[183] = " To continue click start in the control window!";
                C[184] = "Garbage Col.";
                C[185] = "r e s e t";
                C[186] = "Remember to confirm all textfield input with the ENTER key !";
                C[187] = "Log file content - first lines only - to verify the initial parameter settings !";
                C[188] = "img. pos and size";
                C[189] = "image size";
                C[190] = "X +-";
                C[191] = "Camera Monitor       ";
                C[192] = "Set hole manually";
                C[193] = "brightness threshold";
                C[194] = "Y +-";
                C[195] = "red";
                C[196] = "green";
                C[197] = "blue";
                C[198] = "saturation";
                C[199] = "brightness";
                C[200] = "contrast";
                C[201] = "adjust appearance";
                C[202] = "new definition";
                C[203] = "adjust ";
                C[204] = "top corner";
                C[205] = "Clear logfile content.";
                C[206] = "Enable logging";
                C[207] = "Disable logging";
                C[208] = "crop image height";
                C[209] = "crop image width";
                C[210] = "stop image positioning";
                C[211] = "start transport";
                C[212] = "Arduino/Adafruit cmd";
                C[213] = "start";
                C[214] = "cancel";
                C[215] = "-> main window";
                C[216] = "stop transport";
                C[217] = "adjust position";
                C[218] = "return";
                C[219] = "Position stepper angle";
                C[220] = "click left mouse button to set the upper left image corner.";
                C[221] = "click left mouse button to set the lower aright image corner.";
                C[222] = "halfstep";
                C[223] = "color adjustement";
                C[224] = "-> define window ";
                C[225] = " shutdown ";
                C[226] = " Actual target size set to: ";
                C[227] = "set image reation to 4.3 ";
                C[228] = "Attached XEMEA Camera not supported";
                C[229] = "move up no steps";
                C[230] = "Stepper positioning";


                // define language specific log items
                L[0] = "CineFrameCatcher Logfile    started at: ";
                L[1] = "Current Language = ";
                L[2] = "Brightness thresholdbase = ";
                L[3] = "Row Brightness = ";
                L[4] = "Horizontal adjustment = ";
                L[5] = "Vertical adjustment = ";
                L[6] = "Image width adjustment = ";
                L[7] = "Image height adjustment = ";
                L[8] = "Image rotation =";
                L[9] = "Base directory for image storage = ";
                L[10] = "Subdirectory for image storage = ";
                L[11] = "Image type = ";
                L[12] = "JPG image compression quality = ";
                L[13] = "Image sharpening = ";
                L[14] = "Sharpening radius = ";
                L[15] = "Sharpening contrast = ";
                L[16] = "Sharpening threshold = ";
                L[17] = "Selected COM Port = ";
                L[18] = "Number or sprockes in the transport wheel = ";
                L[19] = "Transport type = ";
                L[20] = "Transport speed = ";
                L[21] = "Transport acceleration = ";
                L[22] = "Steps per revolution = ";
                L[23] = "Step delay = ";
                L[24] = "Transport delay = ";
                L[25] = "Transport direction = ";
                L[26] = "Step type = ";
                L[27] = "Start frame number = ";
                L[28] = "Number of frames = ";
                L[29] = "Selected video resolution = ";
                L[30] = "Flip image = ";
                L[31] = "Stabilize image = ";
                L[32] = "No. MS per FS";
                L[33] = "Selected grabbing device = ";
                L[34] = "Logging is switched off due to the first invocation parameter (parm[0] = 0 ). parm[0] = 1 enables logging.";
                L[35] = "Logging is switched on due to the first invocation parameter (parm[0] = 1 ). parm[0] = 0 disables logging.";
                L[36] = "Grabbing of &1 frames startet";
                L[37] = "The Log file could not be read. File probably locked by a different process.";
                L[38] = "Garbage collection after no of frames:";
                L[39] = "Image processed and saved. Image number = ";
                L[40] = "// Parameter for image stabilization";
                L[41] = "// Common processing parameters";
                L[42] = "// Processing protocoll";
                L[43] = "film type ";
                L[44] = "S8";
                L[45] = "N8";
                L[46] = "9.5 mm";
                L[47] = "16 mm";
                // English version of L[48]: five lines joined by four CRLF breaks, the same layout
                // as the German entry.
                L[48] = "How to mark the spreocket hole:" + CRLF + "Set the mouse pointer to the upper left corner of the sprocket hole." + CRLF + "Press the left mouse key down and hold it." + CRLF + "Drag the mouse pointer to the lower left corner of the sprocket hole" + CRLF + "Release the left mouse key.";
                L[49] = "set invisible";
                L[50] = "(val.range 1-2047)";
                L[51] = "video only - no snapshot";
                L[52] = "rotate video image ";
                L[53] = " from -50 (r >) to + 50 (< l)";
                L[54] = "Select Video Capture Device";
                L[55] = "a large resolution results";
                L[56] = "in better image quality !";
                L[57] = " Video device settings";
                L[58] = "Video device";
                L[59] = "Video resolution";



                // Message Section
                M[0] = "Loaded language is ";
                M[1] = "no messages so far";
                M[2] = "No base directory selected. Please define a base directory via the >find< button.";
                M[3] = "The directory already exists.";
                M[4] = " successfully created.";
                M[5] = "The project selection has been performed. Selected project is: ";
                M[6] = "The subdirectory selection has been performed. Selected FRAMES subdirectory is: ";
                M[7] = " value not yet set. Please enter the value in the appropriate input field ! ";
                M[8] = "Error when trying to stop video capture Device. Erorr Type = ";
                M[9] = "No valid subdirectory found";
                M[10] = "No valid serial port (COM port) found";
                M[11] = "Only Subdirectories with integer names ( e.g. 0 ) are valid.";
                M[12] = "The project parameters have been checked and are OK.";
                M[13] = "Only 1, 10, 20 oder 25 sprockets are supported. Please provide valid value.";
                M[14] = "JPG quality must be between <1> and <100>. Please provide valid value.";
                M[15] = "Radius must be between <1> and <100>. Default value <3> is used. If needed, change this value!";
                M[16] = "Contrast must be between <1> and <50>. Default value <10> is used. If needed, change this value!";
                M[17] = "Threshold must be between <1> and <5>. Default value <4> is used. If needed, change this value!";
                M[18] = "Projectparametertest was erronous. Probably files did not exist. Please verify the parameters.";
                M[19] = "You work with the most recent version !";
                M[20] = "Updates are available ! Internetversion is: ";
                M[21] = "Image directory could not be found. Please check if provided base directory and subdirectory number is correct and if a valid project has been selected. ";
                M[22] = "Frame definition dialog very likely not running. Please first start the frame definition dialog.";
                M[23] = "Selected device dues not support snapshots. Please select a video resolution.";
                M[24] = "Camera not selected or not active. No image received from camera, check if camera is connected, switched on and activated!" + CRLF + "Switchong of and again on of the USB connection normally helps !";
                M[25] = "Sprockethole not found. The visible part of the sprockethole is probably misplaced or too small or too wide. Please reposition the frame. The red lines give guidance where the hole should be located. Actual width: ";
                M[26] = "Converion error (probably wrong decimal character) or invalid value. Please check the provided value for field ";
                M[27] = "Provided values are OK and have been applied !";
                M[28] = "Inputvalue is wrong (too big or too small) !";
                M[29] = "Values from INI file or default values set ! Press >Apply< button !";
                M[30] = "Image grabbing stopped.";
                M[31] = "Camera settings compared to the previous session probably changed. Check the actually presented parameters. Start the camera!";
                M[32] = "Positioning of frame not successful. Reason is probably the raw image position in the window.";
                M[33] = "Before the images are extracted, the extraction parameters are evaluated!";
                M[34] = "Image position defined !";
                M[35] = "Grabbing control window is hidden !";
                M[36] = "No valid image/sprocket hole found. Check if correct camera selected/and if selected camera is working properly./To save power Windows 10 sometimes disconnects devices./They then have to be reconnected./";
                M[37] = "If no image is visible, click NO. " + CRLF + "The actual image borders are marked by a yellow rectangle. " + CRLF + "Are these borders OK ? YES: borders OK,    NO: modify borders ! ";
                M[38] = "Confirm the image borders";
                M[39] = "If no image is presented, the video camera may be offline. Switching the USB connection off and again on normally helps.";
                M[40] = "Grabbed image not available and camera window alread disposed. Please close and re-open the camera.";
                M[41] = "The selected COM Port is not connected.";
                M[42] = "Invalid drive letter replaced by letter ";
                M[43] = "Active image could not be read. Sorry, reason currently not known. Please terminate the application with taskmanager and reopen it again.";
                M[44] = "Estimated end: ";
                M[45] = "Field contain invalid characters. Only digits allowed.";
                M[46] = "VirtualDub AVS file not generated because the specified image subdirectory could not be found.";
                M[47] = "Image dues not fit in the video image rectangle. The position of the image must be changed. The displayed portion of the sprocket hole mus appear completey left of the red auxiliary line.";
                M[48] = "Image does not fit in the video image rectangle. Resize the yellow image rectagle width or height via the adjustment parameters";
                M[49] = "Number of sprockets of transportation wheel is not 1, 10, 20 or 25. For the provided value ";
                M[50] = " you must create / program your own controller sketch.";
                M[51] = "Image catching error. There exists a problem with the used COM port or command has Length zero.";
                M[52] = "Actual ARDUINO move command = ";
                M[53] = "Provided values contain errors. Please check your input !";
                M[54] = "  Frames per minute = ";
                M[55] = "No COM Ports could be found. Please install for the movie transport a serial USB-Device (COMx). Probably FTDE VCP Driver installation required.";
                M[56] = "A project with the provided name already exists. Please use a different 4 character long name.";
                M[57] = "Error on creation of the new project. The desired libraries probably have not been creted.";
                M[58] = "The new project has been successfully created ! Full name is ";
                M[59] = "No base directory selected so far. Please select or create a base directory using the system standard dialog. To do that click OK.";
                M[60] = "No valid project found. Please creat a new project!";
                M[61] = "Program can only be invoked once. The program is alreadx runnig!";
                M[62] = "All files in subdirectory &1 have been deleted. Eventually existing subdirectories have been kept. ";
                M[63] = "The application has been reset !";
                M[64] = "Grabbing of &1 frames startet";
                M[65] = "Subdirectory changed to ";
                M[66] = "No DirectShow video device found. Please use DirectShow capable devices with valid video resolutions.";
                M[67] = "No valid video resolution selected. Is actual device a valid DirectShow device ?";
                // dQ quotes the zero here too, so the text reads: Subdirectory set to "0" .
                M[68] = "The image subdirectory number in the INI file is bigger than the number of available image subdirectories of the project. Subdirectory set to " + dQ + "0" + dQ + " .";
                M[69] = "Subdirectory not created. Name contains a minus sign !";
                M[70] = "Please press the REFRESH button in the image definition dialog !";
                M[71] = "The deletion of all images in an image subdirectory has been requested. Please confirm with OK !";
                M[72] = "No name provided for the new project. Please enter a 4 character long meaningful name !";
                M[73] = "No image subdirectories created because no base directory or project id was provided or the provided elelments did not exits. " + CRLF + "Please provide the values!";
                M[74] = "Imagegrabbing normally ended !";
                M[75] = "VideoCaptureDevice successfully selected." + CRLF + "Please continue with the definition of the final video image properties";
                M[76] = "Accord .Net Version 3.8 (due to a potential error) currently dues not provide snappshots. Please use a video resolution instead !";
                M[77] = "All fields reset to default values. The actual video capture device has been stopped!";
                M[78] = "All fields reset to default values. No video capture device was selected and therefore not stopped!";
                M[79] = "The upper left image corner is outside the grabbed image. Please correct the values of the parameters horizontal and/or vertical adjustment.";
                M[80] = "No catched movie frame found. Sizing or stabilizing of video image not possible";
                M[81] = "VideoCaptureDevice will be restarted.";
                M[82] = "Warming up the VideoCaptureDevice ongoing ! If presented image is not propperly aligned into the window, than please click button ";
                M[83] = " in the adjustment dialog.";
                M[84] = "The selected image subfolder contains file(s) with invalid names! May be invalid image number format.";
                M[85] = "No grabbed image available or sprocket holle not found for the image definition." + CRLF + "Is your Capture Device (Camera) switched on or has the image position changed ? If not, switch it on and restart the application.";
                M[86] = "Attempt failed to clear subdirectory ";
                M[87] = "Localisation of the sprocket hole failed. Check if the provided brightness threshold is sufficient !";
                // The quoted button label "Start recording" is the same text as C[127] in this
                // block.
                M[88] = "Imagegrabbing paused ! If needed, change image position and image color and then click again " + dQ + "Start recording" + dQ + " to continuie.";
                M[89] = "The log file is not accessible, probably blocked by a different process !";
                M[90] = "To show the content of the logfile please use a text editor like Notepad or Notepad++ !";
                M[91] = "The application has been terminated successfully !";
                M[92] = "No new image subdirectory created. Invalid name for subdirectory provided - outside A to Z and 0 to 9. Provideed name is: ";
                M[93] = "Please enter a new 4 character project identification !";
                M[94] = "A project with the specified name already exists.";
                M[95] = "Error occured when trying to clear the image subdirectory. There may still be images in the folder!";
                M[96] = "Image transport without image saving is possible only, when no frame catching is active!";
                M[97] = "Frame definition dialog not yet open. Please select a video device and open the frame definition dialog first!";
                M[98] = "No subdirectory provided or subdirectory name length is not 1. Name length must be 1! Subdir set to 0.";
                M[99] = "Transport started: no of frames: ";
                M[100] = "Frame catching has ended at move no. : ";
                M[101] = "Transport not started - invocation paramteter erronous. Check base library URL, image size, startframe number, image count and imate type.";
                M[102] = "Processing stopped due to an error (image nor readable or stprocket hole not found) !";
                M[103] = " To position the stepper motor to a desired angle set the number of sprockets to the maxiumum (25) and the number of frames to transport to N = 1. This allows to position the steppermotor angle in very fine steps.";
                M[104] = " Image area not defined. To define the image to be extracted mark the upper left and lower right image corner with a left and right mouse click !" + CRLF + " Then move the mouse pointer to the desired lower right image corner. Click the right mouse button again. The image borders will be marked yellow!";
                M[105] = " To undo the image definition click middle mouse key ! ";
                M[106] = " Image positioning again available !";
                M[107] = " Position of upper left corner not defined. Click left mouse button do define the corner. ";
                M[108] = " Position of upper left corner already defined. Click right mouse button do define the lower right image corner. ";
                M[109] = "For sprocket wheels with 16 sprockets a 0.9° stepper motor nust be used and the number of steps for a full revolution must be 400 !";
                M[110] = "Color adjustment for catched images has been switched on. This is a timeconsuming process. Color adjustment can be done more effective during video generation!";
                M[111] = "Color adjustment for catched images has been switched off.  Color adjustment can be done more effective during video generation!!";
                M[112] = "Probably rotation error. The value for a rotation must be between -50 and +50 . Please provide a new value!";
                M[113] = "The values for the frame definition (width or Height) are outside of the valid range. Tee values are set to the standard target image dimension (960x720 px).";
                // First entry after the gap; 114 to 133 stay null here as well.
                M[134] = "Outside valid range. Only values between 1 and 255 allowed !";
                M[135] = "Project changed. The project initial parameters are taken from the previos project. Check if all values are correct!";
                M[136] = " - image stored on permanent storage !";

            }
        }

        /// <summary>
        /// 240 slots, of which LoadLang fills 0 to 230. The static initializers create all three
        /// arrays before any static member runs, so LoadLang has arrays to write into even on the
        /// first SetLanguage call. Assigning an index of 240 or above in LoadLang would throw
        /// IndexOutOfRangeException while loading, so a new label past 239 needs this size raised.
        /// </summary>
        private static String[] C = new String[240];
        /// <summary>
        /// 100 slots, of which LoadLang fills 0 to 59 in both languages; 60 to 99 stay null.
        /// </summary>
        private static String[] L = new String[100];
        /// <summary>
        /// 150 slots, filled at 0 to 113 and 134 to 136. A message added at index 150 or above
        /// would make LoadLang throw.
        /// </summary>
        private static String[] M = new String[150];
        /// <summary>
        /// Carriage return plus line feed, the Windows line break. It is public, static and not
        /// readonly, but it is read only while LoadLang builds strings, so its value at that moment
        /// is what ends up in the tables.
        /// </summary>
        public static String CRLF = "\r\n";
        /// <summary>
        /// A single double-quote character. M[68] and M[88] use it to put quotation marks inside
        /// messages without escaping them in the literals.
        /// </summary>
        public static String dQ = "\"";
    }
}
