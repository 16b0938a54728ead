/*
 * Writes timestamped log lines to a file and passes each line to a LogReport. Init must run first:
 * until it does, Write finds no writer and no report, and the line is dropped. One lock guards the
 * writer, its path and the report reference. Each line is formatted before the lock is taken and
 * sent after it is released.
 */
using System;
using System.IO;
using System.Text;

/// <summary>
/// 日志入口: 写本地日志文件, 并交给 LogReport 发往日志服务器
/// </summary>
public static class LogWrapper
{
    public const int LOG_TYPE_DEBUG = 0;
    public const int LOG_TYPE_INFO = 1;
    public const int LOG_TYPE_ERROR = 2;

    const string LOG_FILE_NAME = "log.txt";
    const string REPORT_ADDRESS = "127.0.0.1";
    const int REPORT_PORT = 10086;

    static readonly object m_lock = new object();
    static StreamWriter m_writer;
    static string m_filePath;
    static LogReport m_report;

    /// <summary>
    /// 创建日志目录, 打开(追加)日志文件, 启动日志上报
    /// </summary>
    public static void Init(string dir)
    {
        lock (m_lock)
        {
            try
            {
                Directory.CreateDirectory(dir);
                string path = Path.GetFullPath(Path.Combine(dir, LOG_FILE_NAME));
                // Calling Init again with the same directory keeps the open writer. A different
                // directory disposes the old writer and opens the new file.
                if (m_writer == null || path != m_filePath)
                {
                    if (m_writer != null)
                    {
                        m_writer.Dispose();
                        m_writer = null;
                    }
                    // Append keeps lines from earlier runs. Sharing ReadWrite and Delete lets
                    // other processes read or remove the open file. The encoding writes no
                    // byte-order mark, and AutoFlush puts each line on disk at once.
                    var stream = new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete);
                    m_writer = new StreamWriter(stream, new UTF8Encoding(false));
                    m_writer.AutoFlush = true;
                    m_filePath = path;
                }
            }
            catch (Exception e)
            {
                m_writer = null;
                m_filePath = null;
                Console.Error.WriteLine("LogWrapper Init failed: " + e.Message);
            }

            // The report is set up even when the file could not be opened, and only once.
            if (m_report == null)
            {
                m_report = new LogReport();
                m_report.Init(REPORT_ADDRESS, REPORT_PORT);
            }
        }
    }

    public static void LogDebug(string msg)
    {
        Write(LOG_TYPE_DEBUG, "DEBUG", msg);
    }

    public static void LogInfo(string msg)
    {
        Write(LOG_TYPE_INFO, "INFO", msg);
    }

    public static void LogError(string msg)
    {
        Write(LOG_TYPE_ERROR, "ERROR", msg);
    }

    static void Write(int type, string level, string msg)
    {
        string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + level + "] " + msg;
        LogReport report;
        lock (m_lock)
        {
            if (m_writer != null)
            {
                try
                {
                    m_writer.WriteLine(line);
                }
                catch (Exception)
                {
                }
            }
            // The reference is copied under the lock and the send happens outside it, so a slow
            // send does not hold up file writes from other threads.
            report = m_report;
        }
        if (report != null)
        {
            report.SendLog(type, line);
        }
    }
}
