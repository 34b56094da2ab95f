/*
 * Process-wide helpers: settings in a config.ini beside the executable through the kernel32
 * private profile functions, a log file restarted once a day, console-plus-log tracing tagged with
 * caller name and line, struct-to-byte conversion through unmanaged memory, a mailto launcher and
 * writing one image property item. PrintLine is the common trace path: it writes to the console
 * and then to the log through LogWrite, which opens and closes the file for every line. The only
 * stored state is the log path, fixed at class initialization; each settings call rebuilds the ini
 * path.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace CommonUtilsLib
{
    /// <summary>
    /// Helpers shared by every part: the console/log printer, the config.ini settings, mail,
    /// struct marshalling and image metadata.
    /// </summary>
    public static class CommonUtils
    {
        /// <summary>
        /// Fixed when the class is initialized, so changing CommonClass.PROGRAM_NAME later does not
        /// move the log.
        /// </summary>
        public static string APP_LOG_PATH = Application.StartupPath + "\\" + CommonClass.PROGRAM_NAME + ".log";

        [DllImport("kernel32.dll")]
        private static extern long WritePrivateProfileString(
            string section,
            string key,
            string val,
            string filePath);

        [DllImport("kernel32.dll")]
        private static extern int GetPrivateProfileString(
            string section,
            string key,
            string def,
            StringBuilder retVal,
            int size,
            string filePath);

        /// <summary>
        /// Copies the unmanaged layout of obj into a new array sized by Marshal.SizeOf; the
        /// temporary unmanaged buffer is freed before returning.
        /// </summary>
        public static byte[] StructToByte(object obj)
        {
            int size = Marshal.SizeOf(obj);
            byte[] destination = new byte[size];
            IntPtr buffer = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(obj, buffer, true);
            Marshal.Copy(buffer, destination, 0, size);
            Marshal.FreeHGlobal(buffer);
            return destination;
        }

        /// <summary>
        /// Reverse of StructToByte: only the first SizeOf(T) bytes are read, extra bytes are
        /// ignored and a shorter buffer throws.
        /// </summary>
        public static T ByteToStruct<T>(byte[] buffer) where T : struct
        {
            int size = Marshal.SizeOf(typeof (T));
            if (size > buffer.Length)
                throw new Exception();
            IntPtr memory = Marshal.AllocHGlobal(size);
            Marshal.Copy(buffer, 0, memory, size);
            T structure = (T) Marshal.PtrToStructure(memory, typeof (T));
            Marshal.FreeHGlobal(memory);
            return structure;
        }

        public static void Write(string section, string key, string val)
        {
            string filePath = Application.StartupPath + "\\\\" + "config.ini";
            // Values are lowercased before writing; every Read and Write overload targets
            // config.ini in the executable's directory.
            WritePrivateProfileString(section, key, val.ToLower(), filePath);
        }

        public static string Read(string section, string key, string def)
        {
            string filePath = Application.StartupPath + "\\\\" + "config.ini";
            StringBuilder retVal = new StringBuilder(255);
            // The default comes back when the section or key is missing; values longer than the
            // 255-character buffer come back cut short.
            GetPrivateProfileString(section, key, def, retVal, 255, filePath);
            return retVal.ToString();
        }

        public static void Write(string section, string key, int val)
        {
            string filePath = Application.StartupPath + "\\\\" + "config.ini";
            WritePrivateProfileString(section, key, val.ToString().ToLower(), filePath);
        }

        public static int Read(string section, string key, int def)
        {
            string filePath = Application.StartupPath + "\\\\" + "config.ini";
            StringBuilder retVal = new StringBuilder(255);
            GetPrivateProfileString(section, key, def.ToString(), retVal, 255, filePath);
            // A stored value that is not an integer makes Convert.ToInt32 throw.
            return Convert.ToInt32(retVal.ToString());
        }

        public static void Write(string section, string key, bool val)
        {
            string filePath = Application.StartupPath + "\\\\" + "config.ini";
            // Booleans are stored as 1 or 0; the matching Read treats only 1 as true.
            WritePrivateProfileString(section, key, Convert.ToInt32(val).ToString().ToLower(), filePath);
        }

        public static bool Read(string section, string key, bool def)
        {
            string filePath = Application.StartupPath + "\\\\" + "config.ini";
            StringBuilder retVal = new StringBuilder(255);
            GetPrivateProfileString(section, key, Convert.ToInt32(def).ToString(), retVal, 255, filePath);
            return Convert.ToInt32(retVal.ToString()) == 1;
        }

        public static void LogWriter(string logMessage) => LogWrite(logMessage);

        public static void LogWrite(string logMessage)
        {
            try
            {
                // With no log file, the one-day default forces a new file. An existing file last
                // written a day or more ago is deleted and restarted with a header line.
                TimeSpan timeSpan = new TimeSpan(1, 0, 0, 0);
                if (File.Exists(APP_LOG_PATH))
                    timeSpan = DateTime.Now - File.GetLastWriteTime(APP_LOG_PATH);
                if (timeSpan.Days >= 1)
                {
                    File.Delete(APP_LOG_PATH);
                    Thread.Sleep(100);
                    using (StreamWriter writer = File.CreateText(APP_LOG_PATH))
                        writer.WriteLine("# File: " + APP_LOG_PATH + "\r\n");
                }
                // Each message is appended in its own open-write-close cycle; any failure goes to
                // Trace instead of being thrown.
                using (StreamWriter streamWriter = File.AppendText(APP_LOG_PATH))
                    Log(logMessage, streamWriter);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        public static void Log(string logMessage, TextWriter txtWriter)
        {
            try
            {
                txtWriter.WriteLine("[{0}] {1}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), logMessage);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        public static void PrintLine(
            string message,
            [CallerLineNumber] int lineNumber = 0,
            [CallerMemberName] string caller = null)
        {
            // The attributes fill in the caller name and line at the call site, giving e.g. ">
            // Load():42: text"; the same line also goes to the log.
            string line = "> " + caller + "():" + lineNumber + ": " + message;
            Console.WriteLine(line);
            LogWriter(line);
        }

        public static void MessageShow(
            string message,
            [CallerLineNumber] int lineNumber = 0,
            [CallerMemberName] string caller = null)
        {
            MessageBox.Show(caller + "():" + lineNumber + ": " + message);
        }

        /// <summary>
        /// Subject and body are escaped and null becomes empty; the address is inserted as given,
        /// and the system's mailto handler is launched.
        /// </summary>
        public static void SendMailWithMailTo(string address, string subject, string body) => Process.Start(string.Format("mailto:{0}?Subject={1}&Body={2}", address, Uri.EscapeDataString(subject ?? ""), Uri.EscapeDataString(body ?? "")));

        /// <summary>
        /// Sets one GDI+ property item (an EXIF/TIFF tag) on the image. For type 2 (ASCII) the
        /// value is stored NUL-terminated, as the tag format requires.
        /// </summary>
        public static void SetMetaValue(Image image, int tagId, short type, string value)
        {
            // PropertyItem has no public constructor, so an uninitialized instance is created and
            // every field is set before use; Len counts the trailing NUL.
            PropertyItem item = (PropertyItem)FormatterServices.GetUninitializedObject(typeof(PropertyItem));
            byte[] data = Encoding.ASCII.GetBytes(value + "\0");
            item.Id = tagId;
            item.Type = type;
            item.Len = data.Length;
            item.Value = data;
            image.SetPropertyItem(item);
        }
    }
}
