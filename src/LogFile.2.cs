/*
 * Appends timestamped plain-text lines to one log file through a single shared static write
 * stream, and can read the whole file back as a string. CreateLogFile opens the stream and must
 * run before any Write method, because those use logWriteStream with no null check. Reopen and
 * ClearLogFile both end by calling CreateLogFile again, while CloseFile and GetFileContent release
 * the stream and clear isOpen. Text becomes bytes through ASCII in StringToByteArray and is
 * decoded as UTF-8 on reading, and the two agree for ASCII. All state is static, so every caller
 * shares the same stream, path and scratch fields.
 */
using System;
using System.IO;
using Accord.Video.DirectShow;

namespace CineFrameCatcher
{
    public class LogFile
    {
        public static string theLogFilePath;
        /// <summary>
        /// The one stream every Write method uses. CreateLogFile opens it in append mode, and
        /// CloseFile, ClearLogFile, GetFileContent or Dispose release it.
        /// </summary>
        public static FileStream logWriteStream;
        public static FileStream logReadStream;
        public static bool disposed = false;
        /// <summary>
        /// CreateLogFile passes this offset to Seek, counted from the current position. At 0 the
        /// Seek moves nothing and only reports where the append stream stands.
        /// </summary>
        public static long actPos = 0;
        /// <summary>
        /// Set true once CreateLogFile opens the stream and false when it is closed. LogFileStatus
        /// reports it.
        /// </summary>
        private static bool isOpen = false;
        public static string CRLF = "\r\n";
        public static bool isLocked;
        public static long curPos;
        public static long readCount;
        public static DateTime aTimeStamp;
        public static string aTextLine ;
        public static string FileHeader = "";
        public static string FileSeperator = "-----------------------------------------------------------------------------------------------------------------------------------------------------------"; 
        public static string BlankLine = " ";
        /// <summary>
        /// WriteLogRecordCont and WriteLogRecordSpace use this indent where other records have a
        /// timestamp.
        /// </summary>
        public static string TwentyBlanks = "                    ";
        public static byte[] lineArray;
        public static byte[] contArray;
        public static int arrayLen;
        public static Language langValues = CineFrameCatcher.langValues;

        /// <summary>
        /// Opens aLogFilePath for appending, creating it if it is absent, and writes one stamped
        /// line naming the file. FileShare.ReadWrite still lets other handles read and write the
        /// file. Any exception is caught and makes the result false; otherwise it is true.
        /// </summary>
        public static bool CreateLogFile(string aLogFilePath)
        {
            bool theResult = true;
            theLogFilePath = aLogFilePath;
            // The header text and the end of the first line come from the language table.
            // WriteLogHeader uses FileHeader later.
            FileHeader = langValues.GetL(0);
            string HeaderEND = langValues.GetC(83);
            try
            {
                logWriteStream = new FileStream(aLogFilePath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite, 8192, false);
                if (logWriteStream != null)
                {
                    theResult = true;
                    aTimeStamp = DateTime.Now; 
                    aTextLine = aTimeStamp.ToString() + " -  File: " + aLogFilePath + HeaderEND + CRLF;
                    isOpen = true;
                    lineArray = StringToByteArray(aTextLine);
                    // In Append mode the stream starts at the end of the file, so with actPos 0
                    // this Seek stays put and curPos receives the current file length.
                    curPos = logWriteStream.Seek(LogFile.actPos, SeekOrigin.Current);
                    logWriteStream.Write(lineArray, 0, lineArray.Length);
                    // The flush pushes the line out of the 8192-byte buffer at once, so readers of
                    // the file see it without waiting for more writes.
                    logWriteStream.Flush();
                }
            }
            catch (Exception e)
            {
                string errorMsg = e.ToString();
                theResult = false;
            }
            return theResult;
        }
        public static bool LogfileExists(string aLogFilePath)
        {
            bool theResult = false;
            if (File.Exists(aLogFilePath))
            {
                theResult = true;
            }
            else
            {
                theResult = false;
            }
            return theResult;
        }
        /// <summary>
        /// Static release of the shared stream. It throws if CreateLogFile has never run, because
        /// logWriteStream is then null.
        /// </summary>
        public static void Dispose()
        {
            logWriteStream.Dispose();
        }
        /// <summary>
        /// Instance cleanup that disposes the shared static stream and ignores any exception. The
        /// finalizer below calls it with false.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (logWriteStream != null)
            {
                try
                {
                    logWriteStream.Dispose();
                }
                catch (Exception)
                {
                }
            }
        }

        ~LogFile()
        {
            Dispose(false);
        }

        /// <summary>
        /// Returns false every time without touching the stream.
        /// </summary>
        public bool LockFilestream() {
            return false;
        }

        /// <summary>
        /// Writes the path, header text and time, then a separator line and a blank line. Unlike
        /// the record writers it does not flush, so this text stays buffered until the next Flush
        /// or close.
        /// </summary>
        public static void WriteLogHeader()
        {
            aTimeStamp = DateTime.Now;
            aTextLine = theLogFilePath + " - " + FileHeader + aTimeStamp.ToString() + CRLF + FileSeperator + CRLF + BlankLine + CRLF;
            curPos = logWriteStream.Position;
            lineArray = StringToByteArray(aTextLine);
            logWriteStream.Write(lineArray, 0, lineArray.Length);
        }
        public static void WriteLogRecord(string aLogRecord)
        {
            string resp;
            try
            {
                // The stamp is the time of this record.
                aTimeStamp = DateTime.Now;
                aTextLine = aTimeStamp.ToString() + " " + aLogRecord + CRLF;
                curPos = logWriteStream.Position;
                lineArray = StringToByteArray(aTextLine);
                logWriteStream.Write(lineArray, 0, lineArray.Length);
                logWriteStream.Flush();
            }
            catch (Exception ex)
            {
                resp = ex.ToString();
            }
        }
        /// <summary>
        /// Writes a continuation line indented by twenty blanks instead of a timestamp. There is no
        /// try block here, so a failed write reaches the caller.
        /// </summary>
        public static void WriteLogRecordCont(string aLogRecord)
        {
            aTextLine = TwentyBlanks + aLogRecord + CRLF;
            curPos = logWriteStream.Position;
            lineArray = StringToByteArray(aTextLine);
            logWriteStream.Write(lineArray, 0, lineArray.Length);
            logWriteStream.Flush();
        }
        /// <summary>
        /// Writes twenty blanks with no line ending, so the next record continues on the same line.
        /// </summary>
        public static void WriteLogRecordSpace()
        {
            aTextLine = TwentyBlanks;
            curPos = logWriteStream.Position;
            lineArray = StringToByteArray(aTextLine);
            logWriteStream.Write(lineArray, 0, lineArray.Length);
            logWriteStream.Flush();
        }
        /// <summary>
        /// Encodes the line as ASCII, one byte per character. Characters outside ASCII become '?'
        /// under the encoding's default replacement fallback.
        /// </summary>
        public static byte[] StringToByteArray(string aLine)
        {
            int slen = aLine.Length;
            byte[] ba = new byte[slen];
            try
            {
                ba = System.Text.Encoding.ASCII.GetBytes(aLine);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
            return ba;
        }

        /// <summary>
        /// Reports isOpen, not whether the stream object can still be written.
        /// </summary>
        public static bool LogFileStatus()
        {
            if (isOpen)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// When a stream object exists, this flushes and closes it, reopens the same path through
        /// CreateLogFile and returns that result. With no stream object it only marks the log open
        /// and returns true, without opening any file.
        /// </summary>
        public static bool Reopen()
        {
            if (logWriteStream != null)
            {
                logWriteStream.Flush();
                logWriteStream.Close();
                isOpen = false;
                return CreateLogFile(theLogFilePath);
            }
            else
            {
                isOpen = true;
            }
            return true;
        }
        /// <summary>
        /// The parameter hides the static path, and CreateLogFile stores it back into
        /// theLogFilePath. After the file is truncated and reopened it holds only the line
        /// CreateLogFile writes. Returns true whatever CreateLogFile returns.
        /// </summary>
        public static bool ClearLogFile(string theLogFilePath)
        {
            logWriteStream.Dispose();
            // Clear File content by overwriting it with an emptystring
            File.WriteAllText(theLogFilePath, "");
            // conitue logging
            CreateLogFile(theLogFilePath);
            return true;
        }
        /// <summary>
        /// get the content of the Logfile
        /// to make errror messages available to the user
        /// </summary>
        /// <param name="logFilePath"></param>
        /// <returns></returns>
        public static string GetFileContent(string logFilePath)
        {
            // opening File
            string theContent = "";
            // The write stream is released before reading, so logging stays closed afterwards
            // until CreateLogFile or Reopen runs again.
            long maxIndex = 0;
            maxIndex = logWriteStream.Length;

            logWriteStream.Dispose();
            isOpen = false;
            // resopen as read-only file for reading 
            logReadStream = new FileStream(logFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
            // The buffer covers the whole file and is filled by repeated Read calls, because one
            // Read may return fewer bytes than asked. Each chunk is decoded and appended as it
            // arrives. For example, a 5000-byte file read as 4096 and then 904 bytes decodes the
            // ranges 0–4096 and 4096–5000. A zero return ends the loop early.
            byte[] readArray = new byte[logReadStream.Length];
            int getCount = (int)logReadStream.Length;
            int actIndex = 0;
            while (getCount > 0)
            {
                int n = logReadStream.Read(readArray, actIndex, getCount);
                if (n == 0) break;
                actIndex += n;
                getCount -= n;
                theContent += System.Text.Encoding.UTF8.GetString(readArray, actIndex - n, n);
            }
            logReadStream.Dispose();
            return theContent;
        }
        /// <summary>
        /// Flushes and disposes the stream if one exists. Returns true in every case.
        /// </summary>
        public static bool CloseFile()
        {
            if (logWriteStream != null)
            {
                logWriteStream.Flush();
                logWriteStream.Dispose();
                isOpen = false;
            }
            return true;
        }
    }
}
