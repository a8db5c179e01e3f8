/*
 * Turns a captured stack trace plus assert texts into display strings for the assert dialog and
 * the trace output. The first frame not declared on the Check class becomes the assert frame. Its
 * file and line give the method name, the source line shown to the user and a cache key. Source
 * lines are read from disk once per file-and-line key and kept in a dictionary the caller
 * supplies, so later asserts at the same spot skip the file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace Optima.Common.View.WinForms.TraceListener
{
    public class AssertMessage
    {
        #region Constructors

        public AssertMessage(StackTrace trace, string message, string detailMessage, IDictionary<string, string> lineCache)
        {
            _trace = trace;
            _lineCache = lineCache;
            // Null texts become empty strings, so these properties never return null.
            _message = message ?? string.Empty;
            _detailMessage = detailMessage ?? string.Empty;
            // Order matters: BuildStackTrace sets _assertFrame as a side effect, and both
            // FormatFrame and ReadLineContent below read it.
            _stackTrace = BuildStackTrace();
            _assertMethod = FormatFrame(_assertFrame);
            _lineContent = ReadLineContent();
        }

        #endregion

        #region Properties

        public string AssertMethod
        {
            get { return _assertMethod; }
        }

        public string DetailMessage
        {
            get { return _detailMessage; }
        }

        public string Message
        {
            get { return _message; }
        }

        public string StackTrace
        {
            get { return _stackTrace; }
        }

        public string ClassName
        {
            get { return _assertFrame.GetMethod().DeclaringType.Name; }
        }

        public string FullClassName
        {
            get { return _assertFrame.GetMethod().DeclaringType.FullName; }
        }

        public string MethodName
        {
            get { return ClassName + "." + _assertFrame.GetMethod().Name; }
        }

        #endregion

        #region Methods

        private readonly StackTrace _trace;

        private readonly IDictionary<string, string> _lineCache;

        private readonly string _message;

        private readonly string _detailMessage;

        private StackFrame _assertFrame;

        private readonly string _stackTrace;

        /// <summary>
        /// Formats every frame except Check frames, one per line, and records the first kept frame
        /// as the assert frame. The final Remove strips the two-character line break appended after
        /// the last frame.
        /// </summary>
        private string BuildStackTrace()
        {
            StringBuilder builder = new StringBuilder(512);
            foreach (StackFrame item in _trace.GetFrames())
            {
                if (IsCheckFrame(item))
                {
                    continue;
                }

                if (_assertFrame == null)
                {
                    _assertFrame = item;
                }

                builder.Append(FormatFrame(item));
                builder.Append(Environment.NewLine);
            }

            builder.Remove(builder.Length - 2, 2);
            return builder.ToString();
        }

        private bool IsCheckFrame(StackFrame item)
        {
            // Frames are matched by the full name of their declaring type, so only methods
            // declared on that Check class are skipped.
            return item.GetMethod().DeclaringType.FullName == "Optima.Common.DesignByContract.Check";
        }

        [Localizable(false)]
        private string FormatFrame(StackFrame item)
        {
            StringBuilder sb = new StringBuilder(100);
            MethodBase mb = item.GetMethod();
            if (mb.ReflectedType != null)
            {
                sb.Append(mb.ReflectedType.Name);
            }
            else
            {
                sb.Append("<Module>");
            }

            sb.Append(".");
            sb.Append(mb.Name);
            sb.Append("(");
            ParameterInfo[] pars = mb.GetParameters();
            for (int i = 0; i < pars.Length; i++)
            {
                ParameterInfo parInfo = pars[i];
                if (i > 0)
                {
                    sb.Append(", ");
                }

                sb.Append(parInfo.ParameterType.Name);
                sb.Append(" ");
                sb.Append(parInfo.Name);
            }

            sb.Append(")  ");
            sb.Append(item.GetFileName());

            // Without symbol information the line number is 0 and the parenthesised part is left
            // out.
            int lineNumber = item.GetFileLineNumber();
            if (lineNumber > 0)
            {
                sb.Append("(");
                sb.Append(lineNumber.ToString(CultureInfo.InvariantCulture));
                sb.Append(")");
            }

            return sb.ToString();
        }

        private string ReadLineContent()
        {
            string key = GetLineCacheKey();
            if (_lineCache.ContainsKey(key))
            {
                return _lineCache[key];
            }

            int line = Line;
            TextReader reader = null;
            try
            {
                reader = File.OpenText(FilePath);
                string content = string.Empty;
                while (line > 0)
                {
                    line--;
                    content = reader.ReadLine();
                }

                content = content.Trim();
                _lineCache[key] = content;
                return content;
            }
            catch (Exception)
            {
                // Any failure, such as a missing file or a line past the end (ReadLine yields null
                // and Trim throws), is cached as an empty string so the file is not retried for
                // that key.
                _lineCache[key] = string.Empty;
                return string.Empty;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        public string FilePath
        {
            get { return _assertFrame.GetFileName(); }
        }

        public string FileName
        {
            get { return Path.GetFileName(_assertFrame.GetFileName()); }
        }

        public int Line
        {
            get { return _assertFrame.GetFileLineNumber(); }
        }

        public string LineContent
        {
            get { return _lineContent; }
        }

        private readonly string _assertMethod;

        private readonly string _lineContent;

        /// <summary>
        /// Key is the file path followed by the line in brackets, for example
        /// 'C:\src\Order.cs[42]'. The trace listener also uses it to remember asserts the user
        /// chose to ignore.
        /// </summary>
        public string GetLineCacheKey()
        {
            return string.Format("{0}[{1}]", FilePath, Line);
        }

        #endregion
    }
}
