/*
 * Appends timestamped entries to a per-day UTF-8 log file in a Log folder under the user's
 * application data folder, through a lazily created singleton. The file path is fixed once, when
 * the class is initialized, and includes the current culture's short date. Because of that, a
 * process that runs past midnight keeps writing to the first day's file. Each public write method
 * catches its own exceptions and sends them to Trace, so logging does not throw to its callers.
 */
namespace Talretec.AlbumMaker.Util
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Text;
    
    /// <summary>
    /// Defines the <see cref="Logger"/>.
    /// </summary>
    public sealed class Logger
    {
        /// <summary>
        /// Defines the LogFilePath.
        /// </summary>
        private static string logFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + string.Format(@"\Log\AlbumMaker_{0}.log", DateTime.Now.ToShortDateString());

        /// <summary>
        /// Defines the LockThis.
        /// </summary>
        private static object lockThis = new object();

        /// <summary>
        /// Defines the Instance.
        /// </summary>
        private static Logger instance = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="Logger"/> class.
        /// </summary>
        private Logger()
        {
            // The folder is created only once, when the singleton is built, so every later Write
            // assumes it still exists.
            string folder = Path.GetDirectoryName(logFilePath);
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
        }

        /// <summary>
        /// Gets Instance.
        /// </summary>
        public static Logger Instance
        {
            get
            {
                // The lock makes sure that only one Logger is created when several threads ask at
                // the same moment.
                lock (lockThis)
                {
                    if (instance == null)
                    {
                        instance = new Logger();
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// WriteLine.
        /// </summary>
        /// <param name="message">Message.</param>
        public void WriteLine(string message)
        {
            try
            {
                StackFrame sf = null;
                // Frame 1 is the method that called WriteLine. Passing true asks for file
                // information, but the file name may still be null when debug symbols are missing.
                StackTrace trace = new StackTrace(true);
                sf = trace.GetFrame(1);

                this.Write(logFilePath, string.Format("[SUBJECT: {0}] {1} \r\n{2}\r\n", sf.GetMethod(), message, sf.GetFileName()));
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// WriteException.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="ex">Exception.</param>
        public void WriteException(string message, Exception ex)
        {
            string exMessage = string.Empty;
            try
            {
                // Only one level of inner exception is added, after an "(InnerException)" marker
                // line.
                if (ex.InnerException == null)
                {
                    exMessage = ex.ToString() + ex.StackTrace;
                }
                else
                {
                    exMessage = ex.ToString() + ex.StackTrace + "\r\n(InnerException)\r\n" + ex.InnerException.ToString() + ex.InnerException.StackTrace;
                }

                this.Write(logFilePath, string.Format("[SUBJECT: {0}] {1}\r\n{2}\r\n", ex.Source, message, exMessage));
            }
            catch (Exception ex2)
            {
                Trace.WriteLine(ex2.ToString());
            }
        }

        /// <summary>
        /// WriteException.
        /// </summary>
        /// <param name="ex">Exception.</param>
        public void WriteException(Exception ex)
        {
            try
            {
                // The exception's TargetSite becomes the message. If TargetSite is null, the
                // failure is caught here and only traced, so nothing reaches the log file.
                this.WriteException(ex.TargetSite.ToString(), ex);
            }
            catch (Exception newEx)
            {
                Trace.WriteLine(newEx.ToString());
            }
        }

        /// <summary>
        /// Write log to the file.
        /// </summary>
        /// <param name="filename">Log path.</param>
        /// <param name="msg">Log message.</param>
        private void Write(string filename, string msg)
        {
            DateTime today = DateTime.Now;
            // Each field is zero-padded to two digits, so month 3, day 4 at 9:05:03 gives "-03-04
            // 09:05:03".
            string time = string.Format("{0}-{1:0#}-{2:0#} {3:0#}:{4:0#}:{5:0#}", today.Year, today.Month, today.Day, today.Hour, today.Minute, today.Second);
            TextWriter w = null;
            try
            {
                // The file is opened in append mode for each entry and closed in finally, so it is
                // not held open between writes.
                w = new StreamWriter(filename, true, Encoding.UTF8);
                w.WriteLine(string.Format("[{0}] {1}", time, msg));
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
            finally
            {
                if (w != null)
                {
                    w.Close();
                }
            }
        }
    }
}
