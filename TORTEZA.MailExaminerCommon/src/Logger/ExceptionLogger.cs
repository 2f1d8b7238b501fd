/*
 * Appends timestamped lines to one log file. Every instance writes under a single static lock, so
 * within one process only one line is written at a time.
 */
using System;
using System.IO;

namespace Logger
{
    /// <summary>
    /// Writes error and information lines, tagged with the logger's name, to a log file in the
    /// application's data folder.
    /// </summary>
    public class ExceptionLogger
    {
        /// <summary>
        /// Static, so it is shared by every logger that writes to the same file.
        /// </summary>
        private static readonly object s_objLock = new object();
        private readonly string m_strName;

        /// <summary>
        /// Public and writable: changing it redirects all loggers, including those already created.
        /// </summary>
        public static string LogFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CDTPL", "Logs", "ErrorLog.txt");

        public ExceptionLogger(string p_strName)
        {
            m_strName = p_strName;
        }

        public void LogError(string p_strClass, string p_strMethod, Exception p_objException)
        {
            // A null exception writes an empty message; otherwise the exception's full ToString is
            // written, including its stack trace.
            Write("ERROR", p_strClass, p_strMethod, p_objException == null ? "" : p_objException.ToString());
        }

        public void LogError(string p_strClass, string p_strMethod, string p_strMessage)
        {
            Write("ERROR", p_strClass, p_strMethod, p_strMessage);
        }

        public void LogError(string p_strClass, string p_strMethod, string p_strMessage, Exception p_objException)
        {
            // The message is followed by a space and the exception text when one is given.
            Write("ERROR", p_strClass, p_strMethod, p_strMessage + (p_objException == null ? "" : " " + p_objException));
        }

        public void LogInformation(string p_strMessage)
        {
            // The logger's own name stands as the class and the method is empty, so the line reads
            // "[name] name.: message".
            Write("INFO", m_strName, "", p_strMessage);
        }

        private void Write(string p_strLevel, string p_strClass, string p_strMethod, string p_strMessage)
        {
            try
            {
                lock (s_objLock)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(LogFilePath));
                    // For example: "2000-01-01 12:00:00 ERROR [DXLReaderEngine]
                    // DXLManager.GetFolderItems: ..." followed by a newline. The folder is created
                    // before each write if it does not exist.
                    File.AppendAllText(LogFilePath, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} [{2}] {3}.{4}: {5}{6}",
                        DateTime.Now, p_strLevel, m_strName, p_strClass, p_strMethod, p_strMessage, Environment.NewLine));
                }
            }
            catch (IOException)
            {
                // A log line that cannot be written must not stop the caller.
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
