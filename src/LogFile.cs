/*
 * Writes timestamped ASCII lines to one log file through a single static append-mode stream, and
 * reads the whole file back on request. CreateLogFile opens the stream, stores the path and writes
 * an opening line. The Write methods then use that stream directly, so CreateLogFile must run
 * first. GetFileContent and CloseFile end the writing stream, and Reopen or CreateLogFile must
 * open it again before more records. Every field that carries state is static, so all callers
 * share one file, one stream and the same scratch fields.
 */
namespace CineFrameCatcher
{
    using System;
    using System.IO;
    using System.Runtime;
    using System.Windows.Forms;
    using System.Timers;

    public class LogFile
    {
        /// <summary>
        /// Windows line ending added to each written line.
        /// </summary>
        public static string CRLF = "\r\n";

        public static bool disposed = false;

        /// <summary>
        /// Offset for the Seek in CreateLogFile, counted from the current position. At 0 the
        /// position stays where Append put it.
        /// </summary>
        public static long actPos = 0;

        public static string theLogFilePath;

        public static FileStream logWriteStream;

        public static FileStream logReadStream;

        /// <summary>
        /// Set true by CreateLogFile once the opening line is written, and false by Reopen,
        /// GetFileContent and CloseFile. LogFileStatus and CloseFile read it.
        /// </summary>
        static bool isOpen4Write = false;

        public static bool isLocked = false;

        public static long curPos = 0;

        public static long readCount = 0;

        public static DateTime aTimeStamp;

        /// <summary>
        /// Scratch fields that every write method overwrites: aTextLine holds the formatted text
        /// and lineArray its ASCII bytes.
        /// </summary>
        public static string aTextLine;

        public static byte[] lineArray;

        public static byte[] contArray;
        public static int arrayLen;

        public static string FileHeader = "";

        public static string FileSeperator = "-----------------------------------------------------------------------------------------------------------------------------------------------------------";
        public static string BlankLine = " ";
        public static string TwentyBlanks = "                    ";
        /// <summary>
        /// Taken from CineFrameCatcher.langValues when LogFile is first initialized. CreateLogFile
        /// reads the header texts from it.
        /// </summary>
        public static Language langValues = CineFrameCatcher.langValues;

        /// <summary>
        /// Returns false when opening or the first write throws; the exception is caught and not
        /// passed on. FileMode.Append keeps existing content and starts writing at its end.
        /// FileShare.ReadWrite lets other streams open the file while this one is open.
        /// </summary>
        public static bool CreateLogFile(string aLogFilePath)
        {
            bool aRetVal = true;
            theLogFilePath = aLogFilePath;
            // Kept in FileHeader so WriteLogHeader can write it later.
            LogFile.FileHeader = langValues.GetL(0);
            string HeaderEND = langValues.GetC(83);

            try
            {
                logWriteStream = new FileStream(aLogFilePath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite, 8192, false);
                if (logWriteStream != null)
                {
                    aRetVal = true;
                    aTimeStamp = DateTime.Now;
                    // Opening line, for example "<timestamp> -  File: C:/x/log.txt" followed by
                    // the language text and CRLF.
                    aTextLine = aTimeStamp.ToString() + " -  File: " + aLogFilePath + HeaderEND + LogFile.CRLF;
                    isOpen4Write = true;
                    lineArray = StringToByteArray(aTextLine);
                    // In Append mode, seeking back before the starting position would throw. With
                    // actPos at 0 nothing moves.
                    curPos = logWriteStream.Seek(actPos, SeekOrigin.Current);
                    logWriteStream.Write(lineArray, 0, lineArray.Length);
                    logWriteStream.Flush();
                }
            }
            catch (Exception excptn)
            {
                string errorMsg = excptn.ToString();
                aRetVal = false;
            }
            return aRetVal;
        }

        /// <summary>
        /// File.Exists also returns false for a null or invalid path and when the caller lacks
        /// permission.
        /// </summary>
        public static bool LogfileExists(string aLogFilePath)
        {
            bool aRetVal = false;
            if (System.IO.File.Exists(aLogFilePath))
            {
                aRetVal = true;
            }
            else
            {
                aRetVal =  false;
            }
                return aRetVal;
        }



        public bool LockFilestream()
        {
            return false;
        }


        /// <summary>
        /// Writes the path, header text and time, then the separator and a line holding one blank.
        /// No Flush follows, so the bytes can stay in the stream's buffer until a later Flush or
        /// Close.
        /// </summary>
        public static void WriteLogHeader()
        {
            aTimeStamp = DateTime.Now;
            aTextLine = LogFile.theLogFilePath + " - " + LogFile.FileHeader + aTimeStamp.ToString() + LogFile.CRLF + LogFile.FileSeperator + LogFile.CRLF + LogFile.BlankLine + LogFile.CRLF;
            curPos = logWriteStream.Position;
            lineArray = StringToByteArray(aTextLine);
            logWriteStream.Write(lineArray, 0, lineArray.Length);
        }

        /// <summary>
        /// Each record carries the time it is written.
        /// </summary>
        public static void WriteLogRecord(string aLogRecord)
        {
            string resp;
            // Any exception, such as a null or already closed stream, is caught here. The record
            // is then not written and the caller is not told.
            try
            {
                aTimeStamp = DateTime.Now;
                aTextLine = aTimeStamp.ToString() + " " + aLogRecord + LogFile.CRLF;
                curPos = logWriteStream.Position;
                lineArray = StringToByteArray(aTextLine);
                logWriteStream.Write(lineArray, 0, lineArray.Length);
                logWriteStream.Flush();
            }
            catch(Exception e) { resp = e.ToString(); }
        }

        /// <summary>
        /// Continuation line: twenty blanks take the place of a timestamp, then the text follows.
        /// There is no try block, so a null or closed stream throws to the caller.
        /// </summary>
        public static void WriteLogRecordCont(string aLogRecord)
        {
            aTextLine = TwentyBlanks + aLogRecord + LogFile.CRLF;
            curPos = logWriteStream.Position;
            lineArray = StringToByteArray(aTextLine);
            logWriteStream.Write(lineArray, 0, lineArray.Length);
            logWriteStream.Flush();
        }

        public static void WriteLogRecordSpace( )
        {
            // No CRLF is added, so the next record begins on the same line after these twenty
            // blanks.
            aTextLine = TwentyBlanks;
            curPos = logWriteStream.Position;
            lineArray = StringToByteArray(aTextLine);
            logWriteStream.Write(lineArray, 0, lineArray.Length);
            logWriteStream.Flush();
        }

        /// <summary>
        /// Encoding.ASCII gives one byte per character and writes '?' for any character above 127.
        /// A null aLine throws at aLine.Length, before the try. The pre-sized array is returned
        /// only if GetBytes throws.
        /// </summary>
        public static byte[] StringToByteArray(string aLine)
        {
            int n = aLine.Length;
            byte[] StrByteArr = new byte[n];
            try
            {
                StrByteArr = System.Text.Encoding.ASCII.GetBytes(aLine);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
            return StrByteArr;
        }

        public static bool LogFileStatus()
        {
            if (isOpen4Write)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// With an open stream, flushes and closes it, then calls CreateLogFile again with the
        /// stored path; that writes a new opening line and its result is returned. With no stream,
        /// only isOpen4Write is set and true is returned.
        /// </summary>
        public static bool Reopen()
        {
            if (logWriteStream != null)
            {
                logWriteStream.Flush();
                logWriteStream.Close();
                isOpen4Write = false;
                return CreateLogFile(theLogFilePath);
            }
            else
            {
                isOpen4Write = true;
            }
            return true;
        }

        /// <summary>
        /// Disposes the writer so File.WriteAllText can truncate the file to length 0, then opens
        /// it again, so the emptied file starts with a fresh opening line. The result of
        /// CreateLogFile is not passed on; true is returned in each case.
        /// </summary>
        public static bool ClearLogFile(string theLogFilePath)
        {
            logWriteStream.Dispose();
            System.IO.File.WriteAllText(theLogFilePath, "");
            CreateLogFile(theLogFilePath);
            return true;
        }


        /// <summary>
        /// Closes the writer first so all buffered bytes reach the file. It then reads the file
        /// through a separate read-only stream and decodes it as UTF-8. The writer stays closed
        /// afterwards.
        /// </summary>
        public static string GetFileContent(string logFilePath)
        {
            string FileContent = "";
            long lng = 0;
            lng = logWriteStream.Length;
            logWriteStream.Close();
            logWriteStream.Dispose();
            isOpen4Write = false;
            logReadStream = new FileStream(logFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            byte[] readbuffer = new byte[logReadStream.Length];
            int totalBytesCopied = 0;
            int ToBeReadCount = (int)logReadStream.Length;
            while (ToBeReadCount > 0)
            {
                int n = logReadStream.Read(readbuffer, totalBytesCopied, ToBeReadCount);
                // A read of zero bytes means the file ended before the Length taken at open, so
                // the loop stops with what it has.
                if (n == 0)
                    break;
                totalBytesCopied += n;
                ToBeReadCount -= n;
                // Decodes only the chunk just read. For a 100-byte file read in one call, n = 100,
                // totalBytesCopied = 100, and the slice starts at 100 - 100 = 0.
                FileContent = FileContent + System.Text.Encoding.UTF8.GetString(readbuffer, totalBytesCopied - n, n);
            }
            logReadStream.Dispose();
            return FileContent;
        }

        /// <summary>
        /// Flushes and disposes only when isOpen4Write is set and a stream exists; the field keeps
        /// its reference to the disposed stream. Returns true in every case.
        /// </summary>
        public static bool CloseFile()
        {
            if (isOpen4Write)
            {
                if (logWriteStream != null)
                {
                    logWriteStream.Flush();
                    logWriteStream.Dispose();
                    isOpen4Write = false;
                }
            }
            else
            {
                // its already closed
            }
            return true;
        }
    }
}
