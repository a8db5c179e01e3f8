// Stands in for the GoNet framework's logger (GoNetCommon): timestamped lines to the console
// and, when a file is named, appended to that file; Debug lines only when debug is on.
using System;
using System.IO;

namespace GoNetCommon
{
    public class Log
    {
        private readonly string file;
        private readonly bool debug;

        public Log(string file, bool debug)
        {
            this.file = file;
            this.debug = debug;
        }

        public void Info(string message) => Write(message);

        public void Debug(string message)
        {
            if (debug)
                Write(message);
        }

        public void Error(string message) => Write("BŁĄD: " + message);

        private void Write(string message)
        {
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message;
            Console.WriteLine(line);
            if (!string.IsNullOrEmpty(file))
                File.AppendAllText(file, line + Environment.NewLine);
        }
    }
}
