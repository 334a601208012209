using System.Text;
using System;
using System.IO;


namespace OutlookRecovery
{
    public partial class ExportOutlookRecovery
    {
        private static string TxtReadUnicode(string path)
        {
            StreamReader myFstreamreader;
            string mySTr = "";
            char mmChar;
            int abccounter = 0;

            myFstreamreader = new StreamReader(path, Encoding.UTF8, true);

            while (!myFstreamreader.EndOfStream)
            {
                mmChar = (char)myFstreamreader.Read();

                if (Convert.ToInt32(mmChar) != 0)
                {
                    mySTr = mySTr + mmChar;
                }
                abccounter++;
            }

            myFstreamreader.Close();
            myFstreamreader.Dispose();
            return mySTr;
        }
    }
}
