/*
 * Calls CLog4NetParser.Setup before any form exists, then runs MainForm's message loop on an STA
 * thread until it closes.
 */
using System;
using System.Windows.Forms;
using CommonLib.LOG;

namespace DataCollectionSystem
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            CLog4NetParser.Setup("DataCollectionSystem");
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
