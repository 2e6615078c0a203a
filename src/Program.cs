/*
 * Starts the application with visual styles and runs MainForm until it closes.
 */
using System;
using System.Windows.Forms;

namespace SMS_Sync_Viewer
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }
}
