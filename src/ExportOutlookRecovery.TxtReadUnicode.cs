/*
 * Reads a whole text file as UTF-8, or in the encoding its byte order mark names, one character at
 * a time, drops every NUL character and returns the rest as one string; the reader is closed after
 * the loop.
 */
using System.Text;
using System;
using System.IO;


namespace OutlookRecovery
{
    public partial class ExportOutlookRecovery
    {
        private static string TxtReadUnicode(string path)
        {
            StreamReader reader;
            string text = "";
            char character;

            reader = new StreamReader(path, Encoding.UTF8, true);

            while (!reader.EndOfStream)
            {
                character = (char)reader.Read();

                if (character != 0)
                {
                    text = text + character;
                }
            }

            reader.Close();
            reader.Dispose();
            return text;
        }
    }
}
