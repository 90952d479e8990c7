/*
 * Holds the program's user-facing texts in three static string tables and fills them for German
 * ("DE") or English ("EN"). C mostly holds short captions such as menu items, button texts and
 * field labels. L holds texts that begin log lines, such as "Selected COM Port = ", plus some
 * labels. M holds longer message sentences. SetLanguage stores a language code in a shared static
 * field and then calls LoadLang, which writes the entries for that code; GetC, GetL and GetM then
 * return entries by index. Because every field is static, all Language instances share one set of
 * tables, and the most recent SetLanguage call decides what every caller reads.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using Accord.Video;
using Accord.Video.DirectShow;
using Accord.Imaging;

namespace CineFrameCatcher
{
	/// <summary>
	/// Has no constructor of its own, so the default one is used. Its instance methods touch only
	/// static fields, which means an object created anywhere sees the tables loaded through any
	/// other object. Before any SetLanguage call with "DE" or "EN", every table entry is null. Both
	/// language branches use the same index for the same text, so a caller's index picks the
	/// matching text in either language.
	/// </summary>
	public class Language
	{
		/// <summary>
		/// Carriage-return/line-feed pair that LoadLang concatenates into multi-line texts such as
		/// C[17], C[147], L[48], M[24], M[37] and M[85]. It is public static and not readonly.
		/// LoadLang reads it each time it runs, so the texts hold whatever value it had during the
		/// last load. A change made after loading does not alter texts that were already built.
		/// </summary>
		public static string CRLF = "\r\n";
		/// <summary>
		/// One double-quote character. LoadLang uses it to wrap "0" in M[68] in both branches and
		/// "Erfassung starten"/"Start recording" in M[88], so those messages show the quoted word
		/// in quotes.
		/// </summary>
		public static string dQ = "\"";
		/// <summary>
		/// Language code shared by all instances. It is null until SetLanguage runs and holds
		/// exactly what was passed, including unsupported codes. LoadLang compares it with "DE" and
		/// "EN" using string ==, which is ordinal and case-sensitive, so "de" or "En" match neither
		/// branch.
		/// </summary>
		private static string theLang;
		/// <summary>
		/// 255 slots, valid indices 0 to 254. Both branches fill 0 to 251 without gaps, so C[252]
		/// to C[254] always stay null.
		/// </summary>
		private static string[] C = new string[255];
		/// <summary>
		/// 100 slots, valid indices 0 to 99. The German branch fills 0 to 64 and the English branch
		/// fills 0 to 65. L[66] to L[99] always stay null.
		/// </summary>
		private static string[] L = new string[100];
		/// <summary>
		/// 150 slots, valid indices 0 to 149. Both branches fill 0 to 113, 131 and 134 to 148.
		/// M[114] to M[130], M[132], M[133] and M[149] always stay null.
		/// </summary>
		private static string[] M = new string[150];


        /// <summary>
        /// The assignment must come before LoadLang, because LoadLang chooses its branch by reading
        /// the static code rather than taking a parameter. An unsupported code is still stored, so
        /// GetActiveLanguage reports it, but the tables keep their earlier contents. For example,
        /// after SetLanguage("EN") then SetLanguage("FR"), GetActiveLanguage returns "FR" while
        /// GetC(11) still returns "English". A null argument is stored and loads nothing, and no
        /// exception is raised.
        /// </summary>
        public void SetLanguage(string aLang)
		{
			theLang = aLang;
			LoadLang();
		}

		/// <summary>
		/// Returns the stored code exactly as last passed to SetLanguage. It returns null before
		/// the first call. It may return a code such as "FR" whose texts were never loaded, so it
		/// does not prove which table contents are active.
		/// </summary>
		public string GetActiveLanguage()
		{
			return theLang;
		}


		/// <summary>
		/// Reads one caption straight from the shared array, with no fallback. An index outside 0
		/// to 254 throws IndexOutOfRangeException. An in-range index that no branch fills (252 to
		/// 254), or any index before a supported language is loaded, gives null. Example: after
		/// SetLanguage("DE"), GetC(11) returns "Englisch"; after SetLanguage("EN") it returns
		/// "English".
		/// </summary>
		public string GetC(int aIndex)
		{
			return C[aIndex];
		}

		/// <summary>
		/// Same direct array read for the L table: an index outside 0 to 99 throws, and unfilled
		/// slots give null. L[65] is written only by the English branch. If "DE" is the first
		/// language loaded, GetL(65) returns null. If "EN" was loaded first and "DE" afterwards,
		/// GetL(65) still returns the English text, because the German branch never overwrites that
		/// slot.
		/// </summary>
		public string GetL(int aIndex)
		{
			return L[aIndex];
		}

		/// <summary>
		/// Direct read of the M table: an index outside 0 to 149 throws, and the unfilled slots 114
		/// to 130, 132, 133 and 149 return null in either language. A caller concatenating a null
		/// result with + gets no text in its place rather than an exception.
		/// </summary>
		public string GetM(int aIndex)
		{
			return M[aIndex];
		}

		/// <summary>
		/// Two independent if blocks rather than if/else; at most one runs because the code cannot
		/// equal both strings. Each branch assigns slots one at a time and never clears the arrays
		/// first. Any slot a branch does not assign keeps what an earlier load stored. If the code
		/// is null or unsupported, neither block runs and nothing changes. Being private and
		/// static, it is reached from this class only through SetLanguage.
		/// </summary>
		private static void LoadLang()
		{

   // German texts. They fill C, then L, then M. Each index here has an English counterpart at the
   // same index further down, apart from L[65].
   if (theLang == "DE") 
      {

        // Keeps a trailing space as part of the text, as does the English C[0].
        C[0] = "Schmalfilm Bilderfassung ";
        C[1] = "Datei";
        C[2] = "Sprache auswählen";
        C[3] = "Bilderfassung vorbereiten";
        C[4] = "Neues Projekt";
        C[5] = "Beenden";
        C[6] = "Hilfe";
        C[7] = "ueber Filmbild Erfassung";
        C[8] = "Filmbild Erfassung Hilfe";
        C[9] = "Aktuelle Parameter anzeigen";
        // C[10] to C[16] hold the names of seven languages, written in the loaded language.
        // LoadLang itself has branches only for "DE" and "EN".
        C[10] = "Deutsch";
        C[11] = "Englisch";
        C[12] = "Französich";
        C[13] = "Italienisch";
        C[14] = "Spanisch";
        C[15] = "Holländisch";
        C[16] = "Polnisch";
        // Starts with a space and uses CRLF, so this caption spans two lines.
        C[17] = " zum " + CRLF + "Hauptfenster";
        C[18] = "AVS Datei fuer VirtualDub erzeugen";
        C[19] = "implementiert";
        C[20] = "Sprachwahl";
        C[21] = " Projekt Parameter ";
        C[22] = "Basis Ordner";
        C[23] = "suche Basis Ordner";
        C[24] = "Proj.Name";
        C[25] =  "1 Zchn";
        C[26] = "Unterbibl.";
        C[27] = "zul. Dateitypen";
        // The German branch stores the file types in lower case ("jpg", "png"), while the English
        // branch stores "JPG" and "PNG". An ordinal comparison of these captions with a fixed
        // string gives different results depending on the loaded language.
        C[28] = "jpg"  ;
        C[29] = "png"  ;
        C[30] = "  JPG Qualität:"  ;
        C[31] = "Schärfung"  ;
        C[32] = "zulässiger Bereich"  ;
        C[33] = "Drehwinkel (0° bis 10°)"  ;
        C[34] = "Rotdifferenz"  ;
        C[35] = "Gründifferenz"  ;
        C[36] = "Blaudifferenz"  ;
        C[37] = "Radius (0,1-10,0)"  ;
        C[38] = "Stärke (0,1-4,5)"  ;
        C[39] = "Schwelle (1 - 5)"  ;
        C[40] = "Helligkeit"  ;
        C[41] = "Kontrast"  ;
        C[42] = "Drehung"  ;
        C[43] = "Erscheinung anpassen"  ;
        C[44] = "Rahmen anpasssen"  ;
        C[45] = "neu"  ;
        C[46] = " Transport Parameter "  ;
        C[47] = "COM Port wählen"  ;
        C[48] = " Anzahl Zähne"  ;
        C[49] = "zul. 1, 8, 10, 12, 16, 20, 25"  ;
        // C[50], C[56], C[58], C[67] and C[70] are numerals stored as text and are identical in
        // both branches.
        C[50] = "1";
        C[51] = "Platine";
        C[52] = "Arduino";
        C[53] = "StepRocker";
        C[54] = "Geschwindigkeit rpm";
        C[55] = "Millisekunden"  ;
        C[56] = "12";
        C[57] = "Vollschritte/Umdr."  ;
        C[58] = "200";
        C[59] = "Transportrichtung";
        C[60] = "vorwärts";
        C[61] = "rückwärts";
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
        C[72] = " Videogeräte Parameter ";
        C[73] = "Ausgewähltes";
        C[74] = "1 Zchn";
        C[75] = "Suche Geräte";
        C[76] = "Erfassungsgerät";
        C[77] = "Bildaktion";
        C[78] = "spiegeln";
        C[79] = "Pause zwischen den Aufnahmen";
        // Holds "130" here but "300" in the English branch. A caller that parses this caption as a
        // number gets a different value depending on the language.
        C[80] = "130";
        C[81] = "Kameraauflösung";
        C[82] = "Zielauflösung";
        C[83] = " besteht";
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
        C[94] = "zul. Werte: 1 bis 2047";
        C[95] = "Geschwindig.";
        C[96] = "Beschleunig.";
        C[97] = "suche Videogerät";
        C[98] = "suche";
		C[99] ="Auf Updates prüfen"  	;
		// Ends with a colon and no address; whatever follows it is not part of this entry.
		C[100] ="Erstellt mit Hilfe von Accord.NET. Siehe:"  	;
             C[101] = "stoppen" 	;
        C[102] = "beenden" 	;
        C[103] = "Schnappschussaufl." 	;
         // Has spaces at both ends, so it reads correctly only when joined to neighbouring text.
         C[104] = " (nur die halbe Fenstergröße angezeigt !) ";
         C[105] = "Definition des Bildausschnitts. Kamerabildgröße (w / h ) = " 	;
         // This index differs in content between languages. The German text is "Erfassung
         // starten", while the English one is a sentence ending in "= " that expects a size to
         // follow.
         C[106] = "Erfassung starten" 	;
         C[107] = "Schaltfläche Neustart angeklickt.";
         C[108] = "Neustart" 	;
         C[109] = "Änderungen zurück" 	;
         C[110] = "Helligkeitsschwelle" 	;
         // C[111] and C[113] describe a split into dark (0) and bright (1) around a threshold.
         // They are text only; no comparison happens in this class.
         C[111] = "Schwelle < Wert: dunkel (0), Schwelle >= Wert: hell (1)" 	;
         C[112] = "Helligkeit Reihe";
         C[113] = "Helligkeit < Wert: dunkel(0) , Hellkigkeit >= Wert:  hell(1)" 	;
         C[114] = "Bildbreitenanpassung" 	;
         C[115] = "Bildhöhenanpassung" 	;
         C[116] = "Horizontale Verschiebung" 	;
         C[117] = "Vertikale Verschiebung" 	;
         C[118] = "Hinweis: Faktor = Vielfaches der Transportlochhöhe" 	;
         C[119] = "( > 0, < 255)" 	;
         // C[120] holds an opening parenthesis with no closing one. C[119] and C[123] are complete
         // bracketed ranges.
         C[120] = "( ~ " 	;
         C[121] = "Bilddrehung" 	;
         C[122] = "Alternativ Extraktionswertanpassung" 	;
         C[123] = "( +/- 0 - 100)"	;
         C[124] = "Bildausschnitt und Bildfarbe definieren. Größe des erfassten Bildes = " 	;
         C[125] = "Schnapsch. nutzen" 	;
         C[126] = "Bilddefinition" 	;
        C[127] = "Bilderfassung starten" 	;
        C[128] = "Erfassung stoppen" 	;
        C[129] = "Erfassung pausieren" 	;
        C[130] = "Einzelbild auslösen" 	;
        // Starts with a space, so it reads correctly only when something precedes it. The same
        // holds for C[137] and C[138].
        C[131] = " ist ungültiger Wert ! Ev. kein Zahlenwert oder nicht im Wertebereich !" 	;
        C[132] = "Bild anpassen";
        C[133] = "Neuer Wert: " 	;
        C[134] = "Erfassungsgröße" 	;
        C[135] = "Kamera starten" 	;
        C[136] = "Kamera stoppen" 	;
        C[137] = " Wartet auf Kamera ! Kamera muss eventuell aus- und wieder angeschaltet werden" 	;
        C[138] = " nicht verfügbar " 	;
        C[139] = "Kamera Monitor an/aus" 	;
        C[140] = "Frequenz Garbage Collection" 	;
        C[141] = "Formular schließen" 	;
        C[142] = "Bilderfassungsüberwachung" 	;
        C[143] = "Zielbibliothek:" 	;
        C[144] = "Akt.-Bildnummer:" 	;
        C[145] = "X Bilder vorwärts" 	;
        C[146] = "X Bilder zurück" 	;
        // Built from two pieces joined by CRLF, giving a two-line caption.
        C[147] = "Pause für Transport" + CRLF + "oder Bildanpassung" ;
        C[148] = "Fortsetzen" 	;
        C[149] = "Start" 	;
        C[150] = "Wartet" 	;
        C[151] = "Aktiv" 	;
        C[152] = "Beendet" 	;
        C[153] = "Läuft !" 	;
        C[154] = "beschneiden" 	;
        C[155] = "vorstabilisieren aktiviert" 	;
        C[156] = "SSD Laufwerk" ;
        C[157] = "End-Bildnummer:" 	;
        C[158] = "Bild erneuern" 	;
        C[159] = "stabilisieren:" ;
        C[160] = "Transport" 	;
        C[161] = "Transport N Bilder" 	;
        C[162] = "Stop" 	;
        // Starts with a space, as does the English counterpart.
        C[163] = " erzeugt!" 	;
        C[164] = "Fehler!" 	;
        C[165] = "Bildhöhe setzen" 	;
        C[166] = "Bildbreite setzen" ;
        C[167] = "Pixel" 	;
        C[168] = "PID neu" 	;
        C[169] = "Schnappschüsse" 	;
        // C[170] has no leading space, while the German C[171] starts with one and the English
        // C[171] does not. Joining these to a preceding word gives different spacing per language.
        C[170] = "unterstützt" ;
        C[171] = " nicht unterstützt"	;
        // C[172] starts with "S" and C[210] with "E" in both branches. Those letters are part of
        // the stored text.
        C[172] = "S Lageanpassung starten" 	;
        C[173] = "Farbanp. fordern" 	;
        C[174] = "Optionen" 	;
        // The German text has two spaces around "x", while the English one has one. The strings
        // are therefore not equal across languages.
        C[175] = " ?  x  ? "	;
        C[176] = "Farben anpassen" 	;
        C[177] = "Neue PID" 	;
        C[178] = "Funktion noch nicht implementiert" 	;
        C[179] = "Alle Bilder der Bilder-Unterbibliothek löschen" 	;
        C[180] = "Aktion erforderlich" 	;
        C[181] = "Inhalt der Log-Datei anzeigen." 	;
        C[182] = "Bildänderungen übernehmen" 	;
        C[183] = " Um fortzufahren klicke Start im Kontrollfenster!" 	;
        // This index holds different kinds of text per language: "Räumt auf" here and "Garbage
        // Col." in English.
        C[184] = "Räumt auf" 	;
        C[185] = "Neu starten" 	;
        C[186] = "Daran denken: Feldeingaben mit der Eingabetaste bestätigen!" 	;
        C[187] = "Inhalt der Log Datei - nur die ersten Zeilen zur Überpruefung der Initialisierungsparameter !" 	;
        C[188] = "Bildpos. und Größe" 	;
        C[189] = "Bildgröße" 	;
        C[190] = "X +-" 	;
        C[191] = "Kamera Monitor       " 	;
        C[192] = "Manuell definieren" 	;
        C[193] = "Helligkeitsschwelle" 	;
        C[194] = "Y +-" 	;
        C[195] = "rot" 	;
        C[196] = "grün" 	;
        C[197] = "blau" 	;
        C[198] = "Drehwinkel 1/10°" 	;
        C[199] = "Helligkeit" 	;
        C[200] = "Kontrast" 	;
        C[201] = "Erscheinungsanpassung" 	;
        C[202] = "neue Definition" 	;
        // C[203] and C[204] hold their words in opposite order between the branches. Here C[203]
        // is the corner wording and C[204] is "anpassen". In English C[203] is "adjust " and
        // C[204] is "top corner".
        C[203] = "Obere Ecke" 	;
        C[204] = "anpassen" 	;
        C[205] = "Inhalt der Logdatei löschen" 	;
        C[206] = "Logging einschalten" 	;
        C[207] = "Logging ausschalten" 	;
        C[208] = "Höhe anpassen" 	;
        C[209] = "Breite anpassen" 	;
        C[210] = "E Anpassung beenden" 	;
        C[211] = "Starte Transport" 	;
        C[212] = "Arduino/Adafruit Cmd" 	;
        C[213] = "Starten" 	;
        C[214] = "Abbrechen" 	;
        C[215] = "-> Hauptfenster->Ende" 	;
        C[216] = "Stoppe Transport" 	;
        C[217] = "Lageanpassung" 	;
        C[218] = "zurück" 	;
        C[219] = "Motorwinkel positionieren" 	;
        C[220] = "Linke Maustaste klicken obere linke Bildecke zu definieren." 	;
        C[221] = "linke Maustaste klicken untere rechte Bildecke zu definieren." 	;
        C[222] = "Halbschritt" 	;
        C[223] = "Farbanpassung" 	;
        C[224] = "-> Definitionsfenster" 	;
        C[225] = "Shutdown wenn beendet" 	;
        // Starts with a space and ends with ": ".
        C[226] = " Actuelle Zielgröße ist: " 	;
        C[227] = "Seitenverhaeltnis 4.3 setzen" 	;
        C[228] = "Angeschlossene XEMEA Camera nicht unterstützt" 	;
        C[229] = "nach oben Anz.Steps" 	;
        C[230] = "Stepper positionieren" 	;
        C[231] = "Leseperiode" 	;
        C[232] = "180° drehen" 	;
        C[233] = "-> Positiv" 	;
        C[234] = "Bildanpassung gefordert !" 	;
        C[235] = "Wert darf nur 200 oder 400 sein." 	;
        C[236] = "und mit Kaliko.Net Version. 3.8x. Siehe:" 	;
        C[237] = "Aktuelles Ergebnis" 	;
        C[238] = "Farbtest" 	;
        C[239] = "Gesicherte Werte" 	;
        C[240] = "Endanpassung" 	;
        // Repeats the text of C[5] and C[86] in the German branch. Identical captions at different
        // indices are allowed; only the index tells them apart.
        C[241] = "Beenden" 	;
        C[242] = "Schärfe testen" 	;
        C[243] = "Farbe testen" 	;
        C[244] = "Bildrand nach" 	;
        C[245] = "oben" 	;
        C[246] = "unten" 	;
        C[247] = "Grundstellung" 	;
        C[248] = "Rotationstest" 	;
        C[249] = " durchgeführt." 	;
        C[250] = "Farbanpassung" 	;
        // Last C entry written in either branch. Slots 252 to 254 are never assigned.
        C[251] = "Werte sichern" 	;

        # region Logtexte
          // Ends with ": ", so the text that follows it is not part of the entry.
          L[0] = "CineFrameCatcher Logfile  gestarted am: ";
          L[1] = "Aktuelle Sprache = ";
          L[2] = "Helligkeitsschwelle = ";
          L[3] = "Helligkeit Reihe = ";
          L[4] = "Horizontale Verschiebung = ";
          L[5] = "Vertikale Verschiebnung = ";
          L[6] = "Bildbreitenanpassung = ";
          L[7] = "Bildhoehenanpassung = ";
          // L[8] ends with "=" and no trailing space in both branches, unlike the " = " endings of
          // L[1] to L[7].
          L[8] = "Bilddrehung =";
          L[9] = "Basisbibliothek fuer die Bildspeicherung = ";
          L[10] = "Unterbibliothek fuer die Bildspeicherung = ";
          L[11] = "Bild Typ = ";
          L[12] = "JPG Bildkompressionsqualität = ";
          // L[13] to L[16] carry no " = " suffix. The German ranges use decimal commas and differ
          // in places from the English ones at the same index: L[15] reads "[0,55-4,50]" here and
          // "[0.1-4.50]" in English, and L[16] reads "[1-5]" here and "[0-5]" in English.
          L[13] = "Schärfung";
          L[14] = "Radius [0,1-10,0]";
          L[15] =  "Stärke [0,55-4,50]";
          L[16] = "Schwelle [1-5]";
          L[17] ="Ausgewählter COM Port = ";
          L[18] = "Zahnanzahl im Transportzahnrad = ";
          L[19] = "Transporttyp = ";
          L[20] =  "Transportgeschwindigkeit = ";
          L[21] =  "Transportbeschleunigung = ";
          L[22] = "Vollschritte pro Umdrehung = ";
          L[23] = "Schrittverzögerung = ";
          L[24] = "Transportverzögerung = ";
          L[25] = "Transportrichtung = ";
          L[26] = "Schrittart = ";
          L[27] = "Nummer des Startbildes = ";
          L[28] = "Anzahl zu erfassender Bilder = ";
          L[29] = "Ausgewaehlte Video Auflösung = ";
          L[30] = "Bild spiegeln = ";
          L[31] = "Bild stabilisieren = ";
          L[32] = "Anz. MS per FS";
          L[33] = "Ausgewähltes Erfassungsgerät = ";
          // L[34] and L[35] describe a first invocation parameter of 0 or 1. This class only
          // stores the wording and reads no parameters.
          L[34] = "Logging ist über den ersten Aufrufparameter (parm[0] = 0 ) ausgeschaltet. parm[0] = 1 schaltet logging wieder ein.";
          L[35] = "Logging ist ueber den ersten Aufrufparameter (parm[0] = 1 ) eingeschaltet. parm[0] = 0 schaltet logging aus.";
          // Contains the marker "&1", which this class leaves in place. The same wording sits at
          // M[64].
          L[36] = "Erfassung von &1 Bildern gestartet";
          L[37] = "Die Log Datei konnte nicht gelesen werden. Möglicherweise durch einen anderen Prozess gesperrt.";
          L[38] = "Garbage Collection nach Anzahl Bilder: ";
          L[39] = "Bild verarbeitet und gespeichert. Bildnummer = ";
          // L[40] to L[42] begin with "//" as part of the text itself.
          L[40] = "// Stabilisierungsparameter"  ;
          L[41] = "// Allgemeine Verarbeitungsparameter";
		  L[42] = "// Verarbeitungsprotokoll";
          // L[43] keeps a trailing space. L[44] to L[47] hold four film type names that are
          // identical in both branches.
          L[43] = "Filmtyp ";
          L[44] = "S8";
          L[45] = "N8";
          L[46] = "9.5 mm";
          L[47] = "16 mm";
		  // Five lines joined with CRLF, making one multi-line instruction text.
		  L[48] = "Markierung des Transportloches:" + CRLF + "Mauszeiger auf linke obere Ecke des Transportloches." + CRLF + "Linke Maustaste drücken und festhalten." + CRLF + "Mauszeiger zur unteren rechten Ecke des Transporloches ziehen" + CRLF + "Linke Maustaste loslassen.";
          L[49] = "verstecken";
          L[50] = "(Bereich 1-2047)";
          L[51] = "Nur Video, kein Schnappschuß!"; 
          L[52] = "Videobild drehen ";
		  L[53] = "Laufwerk für Weissabgleich";
		  L[54] = "Video Erfassungsgerät wählen";
          L[55] = "Eine hohe Auflösung";
          L[56] = "ergibt bessere Bildqualität";
          L[57] = " Einstellungen für das Video Erfassungsgerät";
          L[58] = "Video Erfassungsgerät";
		  L[59] = "Video Auflösung";
		  L[60] = "Änderungen zurück";
		  L[61] = "verbindet";
		  L[62] = "Gammakorr.";
          // The last L slot the German branch writes; L[65] is not assigned here. The English
          // L[63] is padded with spaces (" up "), while the German "rauf" is not.
          L[63] = "rauf";
          L[64] = "runter";


        // Ends with a space, so any text that follows it is separated by that space.
        M[0] = "Geladene Sprache ist ";
		M[1] = "Noch keine Nachrichten";
		M[2] = "Kein Basisordner ausgewählt. Bitte Basisiordner über die Schaltfläche >suchen< auswählen.";
		M[3] = "Der Ordner exisitert bereits.";
		M[4] = " erfolgreich erstellt.";
		M[5] = "Die Projektselektion wurde ausgeführt. Selektiertes Projekt ist: ";
		M[6] = "Die Unterordnerauswahl wurde ausgeführt. Ausgewählter FRAMES Unterordner ist: ";
		// Starts with a space, so it reads correctly only after a preceding name or value.
		M[7] = " Wert noch nicht gesetzt. Bitte geben Sie den Wert in das entsprechende Eingabefeld ein.";
		M[8] = "Fehler beim Versuch die Video Kamera zu stoppen. Fehlerart = ";
		M[9] = "Keine gültige Unterbibliothek gefunden";
		M[10] = "Keinen gültigen seriellen Port  (COM-Port)  gefunden";
		M[11] = "Nur Unterbibliotheken mit Ganzzahlnamen ( z.B. 0) sind zulässig.";
		M[12] = "Die Projektparameter wurden geprüft und sind OK.";
		// Lists the same seven tooth counts as caption C[49].
		M[13] = "Die Anzahl der Zähne muss 1, 8, 10, 12, 16 20 oder 25 sein. Bitte korrigieren !";
		M[14] = "JPG Qualität muss zwischen <1> und <100> liegen. Bitte korrigieren !";
		// M[15] to M[17] state ranges and default values as plain text with decimal commas. The
		// English branch states other numbers at these indices. Nothing in this class checks any
		// value against them.
		M[15] = "Radius muss zwischen <0,1> und <10,0> liegen. Defaultwert <3> ist eingesetzt. Wenn erforderlich, bitte ändern!";
		M[16] = "Stärke muss zwischen <0,1> und <4,5> liegen. Defaultwert <0,55> ist eingesetzt. Wenn erforderlich, bitte ändern!";
		M[17] = "Schwelle muss zwischen <1> und <5> liegen. Defaultwert <3> ist eingesetzt. Wenn erforderlich, bitte ändern!";
		M[18] = "Die Projektparameterprüfung hat Fehler ergeben. Möglicherweise Dateien nicht vorhanden. Bitte Parameter verifizieren !";
		M[19] = "Sie arbeiten mit der neuesten Version !";
		M[20] = "Updates sind im Internet verfügbar ! Internetversion ist: ";
		M[21] = "Bilderordner konnte nicht gefunden werden. Bitte prüfen, ob der Basisordner und die Unterbibliothek korrekt sind und ob ein gültiges Projekt ausgewählt wurde. ";
		M[22] = "Bilddefinitionsdialog vermutlich nicht gestartet. Bitte erst den Bilddefinitionsdialog starten.";
		M[23] = "Ausgewählte Kamera unterstützt keine Schnappschüsse. Bitte Videoauflösung wählen.";
		// Two lines joined with CRLF.
		M[24] = "Kamera nicht ausgewählt oder nicht aktiv. Kein Bild von Kamera empfangen. Prüfen ob Kamera angeschlossen, eingeschaltet und gestartet ist!" + CRLF + " USB Verbindung aus und wieder einschalten hilft manchmal."   ;
		// Ends with "Breite:" without a trailing space, whereas the English text ends with "width:
		// ". A value appended directly gets different spacing per language.
		M[25] = "Das Transportloch wurde nicht gefunden. Es ist möglicherweise nicht an der für den Filmtyp erforderlichen Position oder es ist zu schmal oder zu breit. Bitte Bild neu einpassen. Die roten Linien geben einen Anhaltspunkt, wo das Transportloch liegen sollte. Aktuelle Breite:";
		M[26] = "Umwandlungsfehler (möglicherweise falsches Dezimalzeichen) oder unzulässiger Wert. Bitte überprüfen Sie die Eingabe für das Feld ";
		M[27] = "Eingabewerte sind OK und wurden übernommen !";
		M[28] = "Eingabewert fehlt oder ist in unzulässigen Bereich !";
		M[29] = "Werte aus der INI Datei oder die Standardwerte übernommen ! Schaltfläche >übernehmen< anklicken !";
		M[30] = "Bilderfassung angehalten.";
		M[31] = "Die Kameraeinstellungen wurden gegenüber der vorausgehenden Sitzung möglicherweise geändert. Angezeigte Parameter ueberprüfen. Kamera starten !";
		M[32] = "Positionierung des Bildes nicht erfolgreich. Ursache ist möglicherweise die Rohbildposition im Fenster!";
		M[33] = "Vor der Bildextraktion werden zuerst die Extraktionsparameter gesetzt !";
		M[34] = "Bildposition festgelegt !";
		M[35] = "Bilderfassungskontrollfenster versteckt !";
		M[36] = "Kein gültiges Bild/Transportloch gefunden. Prüfen, ob richtige Kamera gewählt/und ob die gewählte Kamera korrekt arbeitet. Zur Stromersparnis trennt Windows 10 manchmal Geräte. Das Ausstecken (5 bis 10 Skunden) und wieder Einstecken des USB Kabels der Kammera hilft meist !";
		// Four lines joined with CRLF, forming a yes/no question about the yellow marking.
		M[37] = "Wenn kein Bild sichtbar ist: NEIN wählen." + CRLF + "Die momentane Bildbegrenzung ist durch die gelbe Markierung angezeigt." + CRLF + "Soll diese Markierung verwendet werden? " + CRLF + "JA: Markierung verwenden,    NEIN: Markierung anpassen !";
		M[38] = "Bildposition bestätigen ";
		M[39] = "Wenn kein Bild angezeigt wird, dann ist vermutlich die Videocamera nicht verbunden. Aus und wieder einschalten der USB Verbindung hilft meist.";
		M[40] = "Erfasstes Bild nicht verfügbar und Kamera-Anzeigefenster ist bereits geschlossen. Bitte Kamera schließen und neu starten.";
		M[41] = "Der ausgewählte COM Port ist nicht angeschlossen.";
		M[42] = "Unzulässiger Laufwerksbuchstabe ersetzt durch ";
		M[43] = "Actives Bild konnte nicht eingelesen werden. Möglicherweise reagiert das Videoerfassungsgerät nicht. Aktives Erfassungsgerät ist: ";
		M[44] = "Vermutliches Ende :";
		M[45] = "Feld enthält ungültige Zeichen. Nur Ziffern erlaubt.";
		M[46] = "VirtualDub AVS Datei nicht generiert, da die angegebene Bilder-Unterbibliothekl nicht vorhanden ist.";
		M[47] = "Das Bild passt nicht in das erfasste Kamerabild. Die Position des Bildes im Bildfenster muss verändert werden. Der angezeigte Transporlochausschnitt muss völlig rechts von der roten Hilflinie liegen.";
		M[48] = "Das Bild passt nicht in das erfasste Kamerabild. Die Breite und Höhe des gelben Größenrechtecks über die Parameter zur Bildanpassung neu definieren.";
		// M[49] ends and M[50] starts mid-sentence. The text reads as one sentence only when a
		// value is placed between them.
		M[49] = "Anzahl Zähne des Transportrades ist nicht 1, 8, 10, 12, 16, 20 oder 25. Für den angegebenen Wert ";
		M[50] = " muss das erforderliche Controler Programm selbst erstellt werden.";
		M[51] = "Erfassungsfehler! Problem mit dem verwendeten COM Port oder der Movecommand hat die Länge Null.";
		M[52] = "Verwendeter ARDUINO Move-Befehl = ";
		M[53] = "Eingegebene Werte enthalten Fehler. Bitte ueberprüfen Sie die Eingabefelder !";
		M[54] = "  Bilder pro Minute = ";
		M[55] = "Es konnten keine COM Ports gefunden werden. Bitte für den Transport ein serielles USB-Geraet (COMx) einrichten. Eventuell FTDI VCP Treiber installieren.";
		// The German text contains the marker "&1", while the English M[56] has none. Replacing
		// "&1" changes only the German message.
		M[56] = "Ein Projekt mit dem ausgewählten Namen besteht bereits. Bitte Projekt ID &1 in der Liste der Projekte auswählen.";
		M[57] = "Beim Erstellen des neuen Projektes ist ein Fehler aufgetreten. Die Bibliotheken sind möglicherweise nicht erstellt worden.";
		M[58] = "Das neue Projekt wurde erfolgreich erstellt ! Voller Name = ";
		M[59] = "Noch keine Basisbibliothek ausgewählt. Bitte mit dem System-Standarddialog eine Basisbibliothek auswählen oder erzeugen. Dazu OK Schaltfläche anklicken!";
		M[60] = "Kein gültiges Projekt gefunden. Bitte ein neues Projekt erstellen !";
		M[61] = "Das Programm kann nur einmal aufgerufen werden. Das Programm ist bereits aktiv!";
		M[62] = "Alle Bilddateien in der Unterbibliothek &1 wurden gelöscht. Eventuell vorhandene Unterbibliotheken wurden erhalten.";
		M[63] = "Die Anwendung wurde auf Grundstellung gesetzt!";
		// Same wording and "&1" marker as L[36].
		M[64] = "Erfassung von &1 Bildern gestartet";
		M[65] = "Bilder-Unterbibliothek geändert auf ";
		M[66] = "Kein DirectShow fähiges Videogerät gefunden. Bitte ein DirectShow fähiges Videogerät mit gültigen Videoaauflösungen anschließen.";
		M[67] = "Keine gültige Videoauflösung des Gerätes ausgewählt. Ist das Gerät ein gültiges DirectShow Gerät ?";
		// Built with dQ, so the shown text contains "0" in double quotes.
		M[68] = "Die Bildunterbibliotheksnummer der INI Datei ist größer als die Anzahl verfügbaren Bildunterbibliotheken des Projektes. Die Bildunterbibliothek wurde auf " + dQ+ "0" + dQ +" gesetzt. ";
		M[69] = "Bildunterbibliothek nicht erstellt. Der Name enthält ein Minuszeichen !";
		M[70] = "Bitte die ERNEUERN Schaltfläche im Bilddefinitions Dialog anklicken !";
		M[71] = "Die Löschung der Bilder eines Bilder-Unterordners wurde angefordert. Bitte mit OK bestätigen !";
		M[72] = "Kein Name für das neue Projekt eingegeben. Bitte geben Sie einen 4 Zeichen langen sprechenden Projetnamen ein!";
		// Two lines joined with CRLF.
		M[73] = "Keine Bildunterbibilotheken erstellt, da keine Basisbibliothek oder kein Projektname vorgegeben ist oder die angegebenen Elemente nicht vorhanden sind. " + CRLF + "Werte bitte eingeben."; 
		M[74] = "Verarbeitung normal beendet !";
		M[75] = "Videogerät erfolgreich ausgewählt." + CRLF + "Bitte fortfahren mit der Definition der Eigenschaften des endgültigen Videobildes";
		M[76] = "Accord .Net Version 3.8.x erfasst (wegen eines potentiellen Fehlers) zur Zeit keine Schnappschüsse. Bitte eine Video Auflösung verwenden !";
		M[77] = "Alle Werte auf Grundstellung gesetzt. Das aktuelle Videoerfassungsgerät wurde gestoppt.";
		M[78] = "Alle Werte auf Grundstellung gesetzt. Keine Video-Erfassungskamera ausgewählt und daher auch nicht gestopped!";
		M[79] = "Die linke obere Bildecke liegt ausserhalb des gescannten Bildes. Bitte die Werte der Parameter horizontale und/oder vertikale Verschiebung korrigieren.";
		M[80] = "Kein erfasstes Filmbild gefunden. Keine Größendefinition oder Stabilisierung eines Bildes möglich.";
		M[81] = "VideoCaptureDevice wird neu gestartet.";
        // M[82] ends with "Schaltfläche " and M[83] begins with " im Anpassungsdialog". They form
        // one sentence with a button name placed between them.
        M[82] = "Aufwärmung des VideoCaptureDevice dauert an! Wenn das Bild nicht sauber ins Fenster eingepasst ist, bitte die Schaltfläche " ;
		M[83] = " im Anpassungsdialog anklicken.";
		M[84] = " Der gewählte Bilderordner enthält Dateie(n) mit ungültigen Namen! Möglicherweise falsches Bildnummernformat.";
		M[85] = "Kein Bild bzw. trotz starker Reduzierung des Helligkeitsschwellwertes kein Transportloch für die Bildanpassung  gefunden. Ist der Filmtyp korrekt gewählt, " + CRLF + "ist die Videokamera eingeschaltet oder hat sich die Bildposition geändert? Bild unter der Kamera neu positionieren.";
		M[86] = "Fehler bei der Löschung der Unterbibliothek ";
		M[87] = "Lokalisieren des Transportloches nicht gelungen. Prüfen, ob die angegebene Helligkeitsschwelle ausreicht !";
		// Built with dQ around the quoted button caption.
		M[88] = "Verarbeitung unterbrochen ! Anpassung von Bildposition und Bildfarbe möglich. Danach " + dQ + "Erfassung starten" + dQ + " klicken um fortzusetzen.";
		M[89] = "Die Logdatei ist nicht verfügbar, sie ist eventuell durch einen fremden Prozess blockiert !";
		M[90] = "Um den Inhalt der Logdatei anzusehen benützen Sie bitte einen Texteditor wie Notepad oder Notepad++ !";
		M[91] = "Die Anwendung wurde erfolgreich beendet !";
		M[92] = "Keine neuer Bilder-Unterordner erstellt. Ungültiger Name vorgegeben. Nicht im Bereich A bis Z und 0 bis 9. Vorgegebener Name ist: ";
		M[93] = "Bitte einen neuen 4-stellige Projektnamen bereitstellen !";
		M[94] = "Ein Projekt mit dem geforderten Namen gibt es bereits. !";
		M[95] = "Beim Löschen der Bilder im Bilderordner ist ein Fehler aufgetreten. Es können noch Bilder im Ordner vorhanden sein!";
		M[96] = "Bildtransport ohne Bildspeicherung ist nur möglich, wenn keine Bilderfassung aktiv ist!";
		M[97] = "Der Bilddefinitionsdialog wurde noch nicht geöffnet. Bitte zuerst ein Videogerät auswählen und darüber den Bilddefinitionsdialog öffnen.";
		M[98] = "Keine Unterbibliothek spezifiziert oder der Name der Unterbibliothek hat eine ungültige Länge. Namenslänge muss 1 sein! Subdir 0 gesetzt.";
		M[99] = "Transport gestartet: Anzahl Bilder: ";
		M[100] = "Transport wurde beendet bei Transportnummer ";
		M[101] = "Transport nicht gestartet da Aufrufparameter fehlerhaft. URL der Basisbibliothek, Bildgröße, Startbild Nummer, Bildanzahl und Bildtype überprüfen.";
		M[102] = "Verarbeitung wegen Fehler (Bild nicht lesbar oder Transportloch nicht gefunden) unterbrochen !";
		M[103] = " Um den Scrittmotor auf einen bestimmten Winkel zu positionieren, setzt man die Anzahl der Zähne auf Maximum (25) und die Anzahl der zu transportierenden Bilder auf N = 1. Damit kann die Ausrichtung des Schrittmotors (Winkel) sehr fein eingestellt werden.";
		M[104] = " Schwarzes Bild? Ist Licht an ? Kein Bildausschnitt? Zur Extraktionbreichsdefinition: die linke obere Ecke mit linker Maustaste markieren." + CRLF + " Danach mit dem Mauszeiger zur gewünschten unteren rechten Bildecke. Rechte Maustaste klicken. Die Bildgrenzen werden gelb markiert!";
		M[105] = " Aufhebung der Bildausschnitt-Markierung: mittlere Maustaste klicken !";
		M[106] = " Bildausschnitt-Markierung erneut möglich. Bitte in der linken oberen Ecke starten - Linke Maustaste klicken!";
		M[107] = "Position der linken oberen Bildecke nicht ausgeführt. Bitte Bildecke mit linker Maustaste festlegen. ";
		M[108] = "Position der linken oberen Bildecke schon festgelegt. Bitte rechte untere Bildecke durch klicken der rechten Maustaste festlegen. ";	
		M[109] = "Bei Zahnrädern mit 16 Zähnen muss ein 0.9° Schrittmotor verwendet werden und die Anzahl Schritte pro Vollumdrehung muss 400 sein.";	
		M[110] = "Farbanpassung für erfasste Bilder wurde eingeschaltet. Dies ist ein aufwendiger Prozess. Farbanpassung wird effektiver bei der Videogenerierung vorgenommen!";	
		M[111] = "Farbanpassung für erfasste Bilder wurde ausgeschaltet. Eine Farbanpassung wird effektiver bei der Videogenerierung vorgenommen!";	
		M[112] = "Vermutlich Rotationsfehler. Der Wert für eine Rotation muss zwischen -50 und +50 liegen. Bitte einen entsprechenden Wert wählen!";	
		// Last slot of the contiguous run starting at M[0]. M[114] to M[130] are never assigned.
		M[113] = "Die übernommenen Werte für die Fensterdimension sind außerhalb der zugelassenen Werte. Sie werden auf die Standardzielgröße zurückgestzt.";	


               // M[132] and M[133] are skipped in both branches and stay null.
               M[131] = "Noch kein Hilfefenster implementiert !";

               M[134] =  "Ausserhalb des Wertebereiches. Nur Werte zwischen 1 und 255 erlaubt !";

               M[135] =  "Das Projekt wurde gewechselt. Die ersten Projketwerte wurden vom vorigen Projekt übernommen. Bitte prüfen, ob diese Werte gültig sind!";

               M[136] =  " - Bild auf permanenten Speicher gesichert !";

               M[137] = "Überprüfen Sie die Lage des Filmes in der Filmführung. Sie ist möglicherweise verschoben, so dass kein Transportloch gefunden wurde.";

               M[138] =  "Die Versuche schlugen fehl, das Transportloch zu finden. Der Filmstreifen hat sich möglicherweise verschoben. Bitte neu ausrichten.";

               // Contains three markers, "&1", "&2" and "&3", for the red, green and blue values.
               // This class leaves them unreplaced.
               M[139] =  "Farbkorrektur für die Konversion von maskierten Farbnegativbildern zu positiven Farbbildern. Rot = &1, Gruen = &2, Blau = &3 .";

               M[140] =  " Der Bildbereich ist nicht definiert. Mit der mittleren Maustaste ins Bild klicken, um den Bildbereich festzulegen.";

               M[141] =  "Das Transportloch ist nicht an der richtigen Stelle. Bitte Filmtyp und Bildlage unter dem Mikroskop prüfen ! ";
               // Contains the marker "&1" for a drive, left unreplaced here.
               M[142] = "Das Laufwerk &1 existiert nicht. Ein anderes Laufwerk wählen oder ein virtulles Laufwerk anlegen, z.B. AMD Radeon RAMDisk! ";
               M[143] = "Die letzten gespeicherten Projektwerte wurden für die Initialisierung verwendet !";
               M[144] = "Bildposition nicht mehr gültig, Verarbeitung unterbrochen !  Bitte neue Bildposition definieren. ";
               M[145] = "Erfassungkamera nicht aktiv. Bitte Dialog schließen und zuerst das Videogrät aktivieren.";
               M[146] = "Die Bildanzeige befindet sich im Positionierungsmodus !";
               M[147] = "Die Bildanzeige befindet sich im Definitionsmodus (Farbe und Erscheinung)!";
               // Last M entry written in German. M[149] is never assigned.
               M[148] = "Korrekturwert zu rot ermittelt .";

#endregion

       }




          // English texts, checked separately rather than as an else branch. They fill the same C,
          // L and M slots as the German block, plus L[65]. Switching from German to English
          // therefore overwrites every German entry.
          if (theLang == "EN") 
             {


        // Keeps a trailing space, as does the German C[0].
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
        // Starts with a space and spans two lines via CRLF, matching the German C[17].
        C[17] = " to the " + CRLF + "main window";
        C[18] = "Generate AVS File for VirtualDub";
        C[19] =  "implemented";
        C[20] =  "Language selection";
        C[21] = " Project Parameters ";
        C[22] = "Base directory";
        C[23] = "find base directory";
        C[24] = "Project ID";
        C[25] =  "1 char";
        C[26] = "Subdir.";
        C[27] = "Avail file types";
        C[28] = "JPG";
        C[29] = "PNG";
        C[30] =  "JPG quality:";
        C[31] =  "Sharpening";
        C[32] =  "with valid range";
        C[33] = "rotation angle (0° to 10°)";
        C[34] = "delta red";
        C[35] = "delta green";
        C[36] = "delta blue";
        C[37] = "radius (0.1-10.0)";
        C[38] = "strenght (0.1-4.5)";
        C[39] = "threshold (1 - 5)";
        C[40] =  "brightness";
        C[41] =  "contrast";
        C[42] =  "rotation";
        C[43] =  "Adjust apperance (-255 to + 255)";
        C[44] =  "adjust frame";
        C[45] =  "new subdirectory";
        C[46] =  " Transport Parameter ";
        C[47] =  "Select COM Port";
        C[48] =  "number sprockets";
        C[49] =  "use 1, 8, 10, 12, 16, 20, 25";
        C[50] = "1";
        C[51] = "board";
        C[52] = "Arduino";
        C[53] = "StepRocker";
        // Padded with leading and trailing spaces; the German C[54] has none.
        C[54] =  "            speed rpm ";
        C[55] =  "milliseconds";
        C[56] = "12";
        C[57] =  "fullstep/revolution";
        C[58] = "200";
        C[59] =  "Move direction";
        C[60] =  "forward";
        C[61] =  "backward";
        C[62] =  "block";
        C[63] =  "Step type";
        C[64] = "fullstep";
        C[65] =  "microstep";
        C[66] =  "Actual start frame";
        C[67] = "0";
        C[68] = "4 char";
        C[69] =  "frame count";
        C[70] = "0";
        C[71] =  "test transport parms";
        C[72] =  " Video Device Parameters ";
        C[73] = "Selected";
        C[74] = "1 char";
        C[75] =  "find devices";
        C[76] =  "capture device";
        C[77] =  "image action";
        C[78] =  "flip img";
        C[79] = "Delay between frame captures";
        // Holds "300" where the German branch holds "130".
        C[80] = "300";
        C[81] = "Set camera resolution";
        C[82] =  "Target resolution";
        C[83] =  " exists";
        C[84] =  "test video parms";
        C[85] =  "start";
        C[86] =  "exit";
        C[87] =  "project name missing";
        C[88] =  "not 4 char!";
        C[89] =  "created";
        C[90] =  "Actual Values";
        C[91] =  "INI values";
        C[92] =  "Test video parameter";
        C[93] =  "StepRocker parms.";
        C[94] =  "valid values: 1 to 2047";
        C[95] =  "rotation speed";
        C[96] =  "acceleration";
        C[97] =  "find video device";
        C[98] =  "find";
		C[99] ="Test for updates"  	;
           C[100] ="This application was built using Accord.NET - see:"  	;
           C[101] =  "stop" 	;
           C[102] =  "close" 	;
            C[103] =  "Snapshot resolution" 	;
           C[104] =  " (only half of window size presented !) ";
           C[105] =  "Definition of frame position and size.  Camera frame size ( w / h ) = " 	;
            // Ends with "= " to take a size, unlike the German "Erfassung starten" at the same
            // index.
            C[106] =   "Image recording. Camera frame size ( w / h ) = ";
            C[107] =  "Button restart clicked";
            C[108] =  "restart" 	;
            C[109] =  "undo image changes" 	;
            C[110] =  "Brightness threshold" 	;
            C[111] =  "threshold < value = dark (0), threshold >= value = bright (1)" 	;
            C[112] =  "Row brightness";
            C[113] =  "brightness < value = dark(0) , brightness >= value = bright(1)" 	;
            C[114] =  "Width adjustment" 	;
            C[115] =  "Height adjustment" 	;
            C[116] =  "Horizontal adjustement" 	;
            C[117] =  "Vertical adjustement" 	;
            C[118] =  "Note: ratio = multiple of the sprocket hole height" 	;
            C[119] =  "( > 0, < 255)" 	;
            C[120] =  "( ~ " 	;
            C[121] =  "Image rotation (°; neg. = clockwise" 	;
            C[122] =  "Alternative extraction value adjustment" 	;
            C[123] =  "( +/- 0 - 100)"	;
            C[124] =  "Define image extraction and image color correction. Grabbed frame size = " 	;
            C[125] =  "Prefer snapshot" 	;
            C[126] =  "Framedefinition" 	;
            C[127] =  "Start recording" 	;
            C[128] =  "Stop grabbing" 	;
            C[129] =  "Pause grabbing" 	;
            C[130] =  "Trigger snapshot" 	;
            C[131]=  " is a wrong value ! Probably not a ditgital value or value out of range!" 	;
            C[132] =  "adjust image";
           C[133] =  "New value: " 	;
            C[134] =  "extraction size" 	;
            C[135] =  "camera on" 	;
            C[136] =  "camera off" 	;
            C[137] =  " Waiting for video capture device ! May have to be switched off and on again." 	;
            C[138] =  " not applicable " 	;
            C[139] =  "camera monitor on/of" 	;
            C[140] =  "frequency Garbage Collection" 	;
           C[141] =  "close form" 	;
            C[142] =  "Image grabbing controller" 	;
           C[143] =  "Target directory:" 	;
            C[144] =  "act. frame number:" 	;
            C[145] =  "advance X frames" 	;
            C[146] =  "X frames back" 	;
            C[147] =  "pause for transport" + CRLF + "or image adjustement" ;
            C[148] =  "continue" 	;
            C[149] =  "start" 	;
            C[150] =  "waiting" 	;
            C[151] =  "active" 	;
            C[152] =  "completed" 	;
            C[153] =  "running" 	;
            C[154] =  "crop" 	;
            C[155] =  "pre-stabilize" 	;
           C[156] =  "SSD drive " ;
            C[157] =  "End frame no:" 	;
            C[158] =  "refresh image" 	;
            C[159] =  "stabilizing: " ;
            C[160] =  "transport" 	;
            C[161] =  "Transport N frames" 	;
            C[162] =  "stop" 	;
            C[163] =  " generated!" 	;
            C[164] =  "error!" 	;
            C[165] =  "set image height" 	;
            C[166] =  "set image width " ;
            C[167] =  "pixel" 	;
            C[168] =  "new PID" 	;
            C[169] =  "snapshots" 	;
            C[170] =  "possible" ;
            C[171] =  "not possible";
            C[172] =  "S start image positioning" 	;
            C[173] =  "Req color adjustm" 	;
            C[174] =  "Options" 	;
            C[175] =  " ? x ? "	;
            C[176] =  "adjust color" 	;
            C[177] =  "New PID" 	;
            C[178] =  "function not yet implemented !" 	;
           C[179] = "Erase all images in the image subdirectory";
            C[180] =  "Action required" 	;
            C[181] =  "Show logfile content." 	;
            C[182] =  "apply image adjustement" 	;
            C[183] =  " To continue click start in the control window!" 	;
            // Holds "Garbage Col." where the German branch holds "Räumt auf".
            C[184] =  "Garbage Col." 	;
            C[185] =  "start new" 	;
            C[186] =  "Remember to confirm all textfield input with the ENTER key !" 	;
            C[187] =  "Log file content - first lines only - to verify the initial parameter settings !" 	;
            C[188] =  "img. pos and size" 	;
            C[189] =  "image size" 	;
            C[190] =  "X +-" 	;
            C[191] =  "Camera Monitor       " 	;
            C[192] =  "Set hole manually" 	;
            C[193] =  "brightness threshold" 	;
            C[194] =  "Y +-" 	;
            C[195] =  "red" 	;
            C[196] =  "green" 	;
            C[197] =  "blue" 	;
            C[198] =  "rot. angle 1/10°" 	;
            C[199] =  "brightness" 	;
            C[200] =  "contrast" 	;
            C[201] =  "appearance adjustment " 	;
            C[202] =  "new definition" 	;
            // C[203] and C[204] here hold "adjust " and "top corner", the reverse order of the
            // German entries.
            C[203] =  "adjust " 	;
            C[204] =  "top corner" 	;
            C[205] =  "Clear logfile content." 	;
            C[206] =  "Enable logging" 	;
            C[207] =  "Disable logging" 	;
            C[208] =  "crop image height" 	;
            C[209] =  "crop image width" 	;
            C[210] =  "E end image positioning" 	;
            C[211] =  "start transport" 	;
            C[212] =  "Arduino/Adafruit cmd" 	;
            C[213] =  "start" 	;
            C[214] =  "cancel" 	;
            C[215] =  "-> main window->exit" 	;
            C[216] =  "stop transport" 	;
            C[217] =  "adjust position" 	;
            C[218] =  "return" 	;
            C[219] =  "Position stepper angle" 	;
            C[220] =  "click left mouse button to set the upper left image corner." 	;
            C[221] =  "click left mouse button to set the lower aright image corner." 	;
            C[222] =  "halfstep" 	;
            C[223] =  "color adjustement" 	;
            C[224] =  "-> define window " 	;
            C[225] =  "shutdown whin finished" 	;
            C[226] =  " Actual target size set to: " 	;
            C[227] =  "set image reation to 4.3 " 	;
            C[228] =  "Attached XEMEA Camera not supported" 	;
            C[229] =  "move up no steps" 	;
            C[230] =  "Stepper positioning" 	;
            C[231] =  "read timeout" 	;
            C[232] =  "rotate 180°" 	;
            C[233] =  "-> positive" 	;
            C[234] =  "Image adjustment requested !" 	;
            C[235] =  "Only value 200 or 400 allowed." 	;
            C[236] =  "and with Kaliko.Net Version 3.8x  - see:" 	;
            C[237] =  "actual result" 	;
            C[238] =  "color test" 	;
            C[239] =  "Get saved values" 	;
            C[240] =  "final test" 	;
            C[241] =  "return" 	;
            C[242] =  "test sharpness" 	;
            C[243] =  "test color" 	;
            C[244] =  "image border" 	;
            C[245] =  " up " 	;
            C[246] =  " down " 	;
            C[247] =  "image reset" 	;
            C[248] =  "rotation test" 	;
            C[249] =  " performed." 	;
            C[250] =  "color correction" 	;
            C[251] =  "save values" 	;

#region Log file
           // Ends with ": " after extra internal spaces.
           L[0]="CineFrameCatcher Logfile    started at: ";
           L[1]="Current Language = ";
           L[2]="Brightness thresholdbase = ";
           L[3]="Row Brightness = ";
           L[4]="Horizontal adjustment = ";
           L[5]="Vertical adjustment = ";
           L[6]="Image width adjustment = ";
           L[7]="Image height adjustment = ";
           L[8]="Image rotation =";
           L[9]="Base directory for image storage = ";
           L[10]="Subdirectory for image storage = ";
           L[11]="Image type = ";
           L[12]="JPG image compression quality = ";
           L[13]="Image sharpening";
           L[14]="radius [0.1-10.0]";
           L[15]="strength [0.1-4.50]";
           L[16]="threshold [0-5]";
           L[17]="Selected COM Port = ";
           L[18]="Number or sprockes in the transport wheel = ";
           L[19]="Transport type = ";
           L[20]="Transport speed = ";
           L[21]="Transport acceleration = ";
           L[22]="Steps per revolution = ";
           L[23]="Step delay = ";
           L[24]="Transport delay = ";
           L[25]="Transport direction = ";
           L[26]="Step type = ";
           L[27]="Start frame number = ";
           L[28]="Number of frames = ";
           L[29]="Selected video resolution = ";
           L[30]="Flip image = ";
           L[31]="Stabilize image = ";
           L[32]="No. MS per FS";
           L[33]="Selected grabbing device = ";
           L[34]="Logging is switched off due to the first invocation parameter (parm[0] = 0 ). parm[0] = 1 enables logging.";
           L[35]="Logging is switched on due to the first invocation parameter (parm[0] = 1 ). parm[0] = 0 disables logging.";
           L[36]="Grabbing of &1 frames startet" ;
           L[37]="The Log file could not be read. File probably locked by a different process.";
           L[38]="Garbage collection after no of frames:";
           L[39]="Image processed and saved. Image number = ";
           L[40]="// Parameter for image stabilization";
           L[41]="// Common processing parameters";
		   L[42]="// Processing protocoll";
           L[43]="film type ";
           L[44]="S8";
           L[45]="N8";
           L[46]="9.5 mm";
           L[47]="16 mm";
		    // Five lines joined with CRLF, the English counterpart of the German L[48].
		    L[48]="How to mark the spreocket hole:" + CRLF + "Set the mouse pointer to the upper left corner of the sprocket hole." + CRLF + "Press the left mouse key down and hold it." + CRLF + "Drag the mouse pointer to the lower left corner of the sprocket hole" + CRLF + "Release the left mouse key." ;
           L[49]="set invisible";
           L[50]="(val.range 1-2047)";
           L[51]="video only - no snapshot";
           L[52]="rotate video image ";
           L[53]="drive letter for white balance";
           L[54]="Select Video Capture Device";
           L[55]="a large resolution results";
           L[56]="in better image quality !";
           L[57]=" Video device settings";
           L[58]="Video device";
           L[59]="Video resolution";
           L[60]="Undo image changes";
           L[61]="connecting";
            L[62]="gamma corr.";
           L[63]=" up ";
           L[64]="down";
         // The only L slot written by just one branch. Once "EN" has been loaded, later German
         // loads leave this English text in place.
         L[65]="Image is invalid. It is not processed and not saved. Image number = ";
           #endregion

           // Ends with a space, like the German M[0].
           M[0] = "Loaded language is ";
           M[1]="no messages so far";
           M[2]="No base directory selected. Please define a base directory via the >find< button." ;
           M[3]="The directory already exists.";
           M[4]=" successfully created.";
           M[5]="The project selection has been performed. Selected project is: " ;
           M[6]="The subdirectory selection has been performed. Selected FRAMES subdirectory is: ";
           M[7]=" value not yet set. Please enter the value in the appropriate input field ! ";
           M[8]="Error when trying to stop video capture Device. Erorr Type = " ;
           M[9]="No valid subdirectory found";
           M[10]="No valid serial port (COM port) found" ;
           M[11]="Only Subdirectories with integer names ( e.g. 0 ) are valid.";
           M[12]="The project parameters have been checked and are OK.";
           M[13]="Only 1, 8, 10, 12, 16, 20 oder 25 sprockets are supported. Please provide valid value." ;
           M[14]="JPG quality must be between <1> and <100>. Please provide valid value.";
           // The numbers in the English M[15] to M[17] differ from the German ones at the same
           // indices. For example, the radius range here reads "<1> and <100>", and the German one
           // reads "<0,1> and <10,0>". Neither is enforced in this class.
           M[15]="Radius must be between <1> and <100>. Default value <3> is used. If needed, change this value!";
           M[16]="Power must be between <1> and <45>. Default value <5> is used. If needed, change this value!";
           M[17]="Threshold must be between <1> and <5>. Default value <4> is used. If needed, change this value!";
           M[18]="Projectparametertest was erronous. Probably files did not exist. Please verify the parameters." ;
           M[19]="You work with the most recent version !";
           M[20]="Updates are available ! Internetversion is: " ;
           M[21]="Image directory could not be found. Please check if provided base directory and subdirectory number is correct and if a valid project has been selected. ";
		M[22] = "Frame definition dialog very likely not running. Please first start the frame definition dialog.";
		M[23] = "Selected device dues not support snapshots. Please select a video resolution.";
		M[24] = "Camera not selected or not active. No image received from camera, check if camera is connected, switched on and activated!" + CRLF + "Switchong of and again on of the USB connection normally helps !" ;
		M[25] = "Sprockethole not found. The visible part of the sprockethole is probably misplaced or too small or too wide. Please reposition the frame. The red lines give guidance where the hole should be located. Actual width: " ;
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
		M[36] = "No valid image/sprocket hole found. Check if correct camera selected/and if selected camera is working properly. To save power Windows 10 sometimes disconnects USB devices. To disconnect (5 to 10 seconds) and then reconnect the USB cable  of the camera normally helps. ";
		M[37] = "If no image is visible, click NO. " + CRLF + "The actual image borders are marked by a yellow rectangle. " + CRLF + "Are these            borders OK ? YES: borders OK,    NO: modify borders ! ";
		M[38] = "Confirm the image borders";
		M[39] = "If no image is presented, the video camera may be offline. Switching the USB connection off and again on normally helps.";
		M[40] = "Grabbed image not available and camera window alread disposed. Please close and re-open the camera.";
		M[41] = "The selected COM Port is not connected.";
		M[42] = "Invalid drive letter replaced by letter ";
		M[43] = "Active image could not be read. Probably the video capture device is not responding. Actual video capture device is: ";
		M[44] = "Estimated end: " ;
		M[45] = "Field contain invalid characters. Only digits allowed.";
		M[46] = "VirtualDub AVS file not generated because the specified image subdirectory could not be found.";
		M[47] = "Image dues not fit in the video image rectangle. The position of the image must be changed. The displayed portion of the sprocket hole mus appear completey left of the red auxiliary line.";
		M[48] = "Image does not fit in the video image rectangle. Resize the yellow image rectagle width or height via the adjustment parameters";
		// Ends mid-sentence and continues in M[50], which starts with a space. A value goes
		// between the two.
		M[49] = "Number of sprockets of transportation wheel is not 1, 10, 20 or 25. For the provided value ";
		M[50] = " you must create / program your own controller sketch.";
		M[51] = "Image catching error. There exists a problem with the used COM port or command has Length zero." ;
		M[52] = "Actual ARDUINO move command = ";
		M[53] = "Provided values contain errors. Please check your input !";
		M[54] = "  Frames per minute = ";
		M[55] = "No COM Ports could be found. Please install for the movie transport a serial USB-Device (COMx). Probably FTDE VCP Driver installation required.";
		// Has no "&1" marker, unlike the German M[56].
		M[56] = "A project with the provided name already exists. Please use a different 4 character long name.";
		M[57] = "Error on creation of the new project. The desired libraries probably have not been creted.";
		M[58] = "The new project has been successfully created ! Full name is ";
		M[59] = "No base directory selected so far. Please select or create a base directory using the system standard dialog. To do that click OK.";
		M[60] = "No valid project found. Please creat a new project!";
		M[61] = "Program can only be invoked once. The program is alreadx runnig!";
		M[62] = "All files in subdirectory &1 have been deleted. Eventually existing subdirectories have been kept. ";
		M[63] = "The application has been reset !";
		// Contains "&1" and matches L[36] word for word.
		M[64] = "Grabbing of &1 frames startet";
		M[65] = "Subdirectory changed to ";
		M[66] = "No DirectShow video device found. Please use DirectShow capable devices with valid video resolutions.";
		M[67] = "No valid video resolution selected. Is actual device a valid DirectShow device ?";
		// Built with dQ around "0", as in the German branch.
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
		// Ends with "button " and continues in M[83]. The button name goes between the two.
		M[82] = "Warming up the VideoCaptureDevice ongoing ! If presented image is not propperly aligned into the window, than please click button ";
		M[83] = " in the adjustment dialog.";
		M[84] = "The selected image subfolder contains file(s) with invalid names! May be invalid image number format.";
		M[85] = "No image or sprocket hole not found although brightness threshold significantly lowered. Is the film type set correctly, " + CRLF + "is your Capture Device (camera) switched on or has the image position changed ? Try to relocate image under your camera.";
		M[86] = "Attempt failed to clear subdirectory ";
		M[87] = "Localisation of the sprocket hole failed. Check if the provided brightness threshold is sufficient !";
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
		M[104] = " Black image: chack if light is on? Image area not defined? To define extractionb area mark the upper left corner with a left mouse click !" + CRLF + " Then move the mouse pointer to the desired lower right image corner and click the right mouse button. The image borders will be marked yellow!";
		M[105] = " To undo the image definition click middle mouse key ! " ;
		M[106] = " Image positioning again available ! Please start in upper left corner. Click left mouse key!";
		M[107] = " Position of upper left corner not defined. Click left mouse button do define the corner. ";
		M[108] = " Position of upper left corner already defined. Click right mouse button do define the lower right image corner. ";
		M[109] = "For sprocket wheels with 16 sprockets a 0.9° stepper motor nust be used and the number of steps for a full revolution must be 400 !";
		M[110] = "Color adjustment for catched images has been switched on. This is a timeconsuming process. Color adjustment can be done more effective during video generation!";
		M[111] = "Color adjustment for catched images has been switched off.  Color adjustment can be done more effective during video generation!!";
		M[112] = "Probably rotation error. The value for a rotation must be between -50 and +50 . Please provide a new value!";
		// Names a concrete size of 960x720 px that the German M[113] does not mention.
		M[113] = "The values for the frame definition (width or Height) are outside of the valid range. Tee values are set to the standard target image dimension (960x720 px).";
		// M[114] to M[130], M[132] and M[133] stay unassigned in this branch too.
		M[131] = "Help window not yet implemented !";
		M[134] = "Outside valid range. Only values between 1 and 255 allowed !";
		M[135] = "Project changed. The project initial parameters are taken from the previos project. Check if all values are correct!";
		M[136] = " - image stored on permanent storage !";
		M[137] = "Check the film position in the film guide. It probably has shifted, so that the sprocket hole could not be found.";
		M[138] = "The attempts to identify a sprockethole failed. Check the film position in the film guide. It probably has shifted, so that the sprocket hole could not be found.";
		// Carries the "&1", "&2" and "&3" markers for red, green and blue, matching the German
		// M[139].
		M[139] = "Color correction for the conversion of masked color negative images to positiv color images. Red = &1, Green = &2, Blue = &3 .";
		M[140] = " Image area not defined. Click with the middle mouse button into the image to define the image area to be extracted.";
		M[141] = "The sprocket hole is not at the correct position. Please check the film type and the footage position under the microscope ! ";
		M[142] = "The drive  &1 does not excist. Please choose a different drive or allocate a virtual drive - e.g. AMD Radeon RAMDisk";
		M[143] = "The last savend project variables have been used for initialization !";
		M[144] = "Image positioning no longer valid. Processing paused!  Please set a new image position.";
		M[145] = "Camera not active. Please cloase dialog and than activate the video device.";
		M[146] = "The presented image actually is in the postioning mode !";
		M[147] = "The presented image actually is in the definition mode (color and appearance)!";
		// Last English M entry. M[149] stays null in both languages.
		M[148] = "Correction values to white evaluated .";
            }

            }// end of function LoadLang

        }
    }
