using System;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// Ekonomi's start: runs the main window. Form1 itself reads the command line (its first
    /// argument may ask it to wait), finds its folders from the program's path and opens the
    /// log-in and database choice as its Load and Activated handlers decide.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
