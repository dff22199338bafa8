// Stand-in for Unity's Debug: each message is one line on standard output.
using System;
using System.Diagnostics;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>Writes log messages, one line each, to standard output.</summary>
    public class Debug
    {
        private static readonly object sz_Lock = new object();

        public static void Log(object _message)
        {
            Write(null, _message);
        }

        /// <summary>
        /// The context argument is ignored in this stub, as in every context overload here; Unity
        /// uses it to link the message to that object in the Console.
        /// </summary>
        public static void Log(object _message, Object _context)
        {
            Write(null, _message);
        }

        public static void LogFormat(string _format, params object[] _args)
        {
            Write(null, string.Format(CultureInfo.InvariantCulture, _format, _args));
        }

        public static void LogWarning(object _message)
        {
            Write("Warning: ", _message);
        }

        public static void LogWarning(object _message, Object _context)
        {
            Write("Warning: ", _message);
        }

        public static void LogWarningFormat(string _format, params object[] _args)
        {
            Write("Warning: ", string.Format(CultureInfo.InvariantCulture, _format, _args));
        }

        public static void LogError(object _message)
        {
            Write("Error: ", _message);
        }

        public static void LogError(object _message, Object _context)
        {
            Write("Error: ", _message);
        }

        public static void LogErrorFormat(string _format, params object[] _args)
        {
            Write("Error: ", string.Format(CultureInfo.InvariantCulture, _format, _args));
        }

        public static void LogException(Exception _exception)
        {
            LogException(_exception, null);
        }

        /// <summary>The exception's type and message with the first frames where it was thrown.</summary>
        public static void LogException(Exception _exception, Object _context)
        {
            string frames = string.Empty;
            StackTrace trace = new StackTrace(_exception, false);
            int shown = 0;
            // This stub shows at most four frames and drops frames whose type is in
            // System.Reflection or missing, while Unity logs the exception's full stack trace.
            for (int i = 0; i < trace.FrameCount && shown < 4; i++)
            {
                System.Reflection.MethodBase method = trace.GetFrame(i).GetMethod();
                if (method != null && method.DeclaringType != null && !method.DeclaringType.FullName.StartsWith("System.Reflection"))
                {
                    shown++;
                    frames += (frames.Length == 0 ? " (at " : " <- ") + method.DeclaringType + "." + method.Name;
                }
            }
            Write("Exception: ", _exception.GetType().FullName + ": " + _exception.Message + (frames.Length > 0 ? frames + ")" : string.Empty));
        }

        private static void Write(string _prefix, object _message)
        {
            string text = _message == null ? "Null" : _message.ToString();
            lock (sz_Lock)
            {
                Console.Out.WriteLine(_prefix + text);
                Console.Out.Flush();
            }
        }
    }
}
