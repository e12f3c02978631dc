// Stand-in for the maker's language program EElanguage.exe, which is not to be had; written from its one
// caller, Form1's Language menu, which runs it with the current language and the program's path
// ("se" "<folder>\EE.exe") and closes. It offers the five languages the program knows, the current one
// chosen; OK stores the choice where the program reads its language (language.txt in the program's
// folder, "language=<code>") and starts the program again from the path it was given, with the argument
// "wait" (the program then waits a second at its start, for the closing one to end). Cancel starts it
// again unchanged.
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace EElanguage
{
    static class Program
    {
        static readonly string[] Codes = { "se", "en", "no", "de", "fi" };
        static readonly string[] Names = { "Svenska", "English", "Norsk", "Dansk", "Suomi" };

        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            string current = args.Length > 0 ? args[0].Trim().ToLower() : "se";
            // The full path, so that a path with the program's own separators ("<folder>\EE.exe") names the folder the
            // program then runs from.
            string program = args.Length > 1 ? Path.GetFullPath(args[1]) : "";

            var form = new Form { Text = "Language", FormBorderStyle = FormBorderStyle.FixedDialog, MaximizeBox = false, MinimizeBox = false, StartPosition = FormStartPosition.CenterScreen, ClientSize = new Size(260, 190) };
            var list = new ListBox { Location = new Point(12, 12), Size = new Size(236, 130) };
            list.Items.AddRange(Names);
            list.SelectedIndex = Math.Max(0, Array.IndexOf(Codes, current));
            var ok = new Button { Text = "OK", Location = new Point(92, 155), Size = new Size(75, 23), DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", Location = new Point(173, 155), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };
            list.DoubleClick += (s, e) => ok.PerformClick();
            form.Controls.AddRange(new Control[] { list, ok, cancel });
            form.AcceptButton = ok;
            form.CancelButton = cancel;

            if (form.ShowDialog() == DialogResult.OK && program != "")
            {
                string folder = Path.GetDirectoryName(program);
                File.WriteAllText(Path.Combine(folder, "language.txt"), "language=" + Codes[list.SelectedIndex] + "\r\n", Encoding.GetEncoding(1252));
            }
            if (program != "") Process.Start(program, "wait");
        }
    }
}
