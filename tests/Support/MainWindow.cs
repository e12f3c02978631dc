using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Tests.Support
{
    /// <summary>
    /// Ekonomi's start in the test process: the real Form1, shown and activated as the program
    /// runs it, in the folder the program takes for its own (the test runner's, as Form1_Load reads
    /// it from the command line), seeded as the build output is (Server\SI.bin, BIN\EEset.bin, Server\Users.bin
    /// with the user admin and a connection to a new stand-in database), then logged in through
    /// the LoginBox. Xvfb has no window manager here, so Activated is raised as one would raise it;
    /// message boxes and the SQL error window are closed by a timer and their captions kept in Messages.
    /// </summary>
    public sealed class MainWindow : IDisposable
    {
        public static readonly List<string> Messages = new List<string>();

        public Ekonomi.Form1 Form { get; private set; }

        public string Database { get; } = SqlServerStandIn.NewDatabaseFile();

        /// <summary>What the message boxes answer (Yes to a question, say); None closes them.</summary>
        public DialogResult Answer { get; set; }

        public static string Directory => Path.GetDirectoryName(Environment.GetCommandLineArgs()[0]) + Path.DirectorySeparatorChar;

        readonly Timer timer = new Timer { Interval = 200 };

        // The file dialogs of a test's jobs move the current folder; it is put back at the end.
        readonly string currentDirectory = Environment.CurrentDirectory;

        public static MainWindow Start()
        {
            // The window installs the Windows Forms context on the test thread and keeps it, as the
            // program's thread does: the jobs' background workers end on it (see SynchronizationContextReset).
            Messages.Clear();
            var window = new MainWindow();
            window.Seed();
            window.timer.Tick += (s, e) => window.CloseMessages();
            window.timer.Start();
            window.Form = new Ekonomi.Form1();
            window.Form.Show();
            Application.DoEvents();
            window.Activate(window.Form);
            var login = window.Find<Ekonomi.LoginBox>("LoginBoxForm");
            if (!login.Visible) throw new InvalidOperationException("no log-in after the start; messages: " + string.Join(" | ", Messages));
            window.Activate(login);
            login.textBoxUserName.Text = "admin";
            login.textBoxPassword.Text = "admin";
            login.comboBoxDatabase.SelectedItem = "Ekonomi";
            login.buttonOK.PerformClick();
            Application.DoEvents();
            window.Activate(window.Form);
            return window;
        }

        void Seed()
        {
            foreach (var folder in new[] { "BIN", "Temp", "Form", "COM", "Server" })
            {
                if (System.IO.Directory.Exists(Directory + folder)) System.IO.Directory.Delete(Directory + folder, true);
                System.IO.Directory.CreateDirectory(Directory + folder);
            }
            File.Copy(Path.Combine(Root(), "001_Ekonomi", "Data", "Server", "SI.bin"), Directory + "Server/SI.bin");
            File.Copy(Path.Combine(Root(), "001_Ekonomi", "Data", "BIN", "EEset.bin"), Directory + "BIN/EEset.bin");
            using (var writer = new BinaryWriter(File.Create(Directory + "Server/Users.bin")))
            {
                writer.Write("Users");
                writer.Write("1");
                foreach (var value in new[] { "admin", "Admin", "admin", "0", "True" }) writer.Write(value);
                for (int i = 0; i < 36; i++) writer.Write(i == 4 || i == 13 || i == 18 || i == 23 ? "100" : "2");
                for (int i = 0; i < 3; i++) writer.Write("True");
                writer.Write("1");
                foreach (var value in new[] { "Ekonomi", Database, SqlServerStandIn.DataSource, "False", "False", "15" }) writer.Write(value);
                // One backup plan, the section UserSettings reads after the connections.
                foreach (var value in new[] { "1", "Ekonomi", "", "0", "False", "0", "True", "True", "True", "0" }) writer.Write(value);
            }
        }

        void CloseMessages()
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && (f.GetType().Name.Contains("MessageBox") || f is Ekonomi.SQLError)).ToList())
            {
                Messages.Add(box.Text);
                if (Answer != DialogResult.None && !(box is Ekonomi.SQLError)) box.DialogResult = Answer;
                else box.Close();
            }
        }

        /// <summary>
        /// Runs the job on a started window whose searches list at most 100 rows (the shipped settings leave the
        /// maximum at 0; 100 as the Settings form sets it); the database error window is closed, its text kept in Messages.
        /// </summary>
        public static void Run(Action<MainWindow> job)
        {
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (var error in Application.OpenForms.OfType<Ekonomi.SQLError>().ToList())
                {
                    Messages.Add(error.textBoxMessage.Text);
                    error.Close();
                }
            };
            using (var window = Start())
            {
                typeof(Ekonomi.Form1).GetField("searchMaxResults", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(window.Form, (short)100);
                typeof(Ekonomi.Form1).GetMethod("SetStringSqlRowMax", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, null);
                timer.Start();
                try { job(window); }
                finally { timer.Stop(); }
            }
        }

        /// <summary>Raises Activated on the form, as a window manager does when it gets the focus.</summary>
        public void Activate(Form form)
        {
            typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        /// <summary>A control of any form by its name, among the form's child controls too.</summary>
        public static T Control<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        /// <summary>Selects a row of a list and activates it, as a double click does.</summary>
        public static void Activate(ListView list, int index)
        {
            list.Items[index].Selected = true;
            typeof(ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        /// <summary>
        /// Answers the file dialog as a user does once it shows: types the path and presses Open or Save.
        /// A dialog still open after that is closed, so no test waits on it. Stop the timer after the job.
        /// </summary>
        public static Timer Choose(FileDialog dialog, string path) => Respond(dialog, () =>
        {
            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).Text = path;
            typeof(FileDialog).GetMethod("OnClickOpenSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { dialog, EventArgs.Empty });
        });

        /// <summary>Answers the folder dialog as a user picks the folder and presses OK (see the file dialog's).</summary>
        public static Timer Choose(FolderBrowserDialog dialog, string folder)
        {
            dialog.SelectedPath = folder;
            return Respond(dialog, null);
        }

        /// <summary>Answers the colour dialog as a user clicks the colour and presses OK (see the file dialog's).</summary>
        public static Timer Choose(ColorDialog dialog, System.Drawing.Color color) => Respond(dialog, () =>
        {
            ((Panel)typeof(ColorDialog).GetField("selectedColorPanel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).BackColor = color;
            ((Button)typeof(ColorDialog).GetField("okButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).PerformClick();
        });

        /// <summary>Answers the font dialog as a user picks the font and presses OK (see the file dialog's).</summary>
        public static Timer Choose(FontDialog dialog, System.Drawing.Font font) => Respond(dialog, () =>
        {
            typeof(FontDialog).GetField("font", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, font);
            ((Button)typeof(FontDialog).GetField("okButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).PerformClick();
        });

        // Once the dialog's window shows: the choice (which presses the dialog's own button), or OK without one;
        // then the window is closed if it is still open.
        static Timer Respond(CommonDialog dialog, Action choose)
        {
            var timer = new Timer { Interval = 300 };
            bool busy = false;
            timer.Tick += (s, e) =>
            {
                var form = (Form)typeof(CommonDialog).GetField("form", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                if (busy || form == null || !form.Visible) return;
                busy = true;
                choose?.Invoke();
                if (choose == null) form.AcceptButton?.PerformClick();
                if (form.Visible) form.Close();
                busy = false;
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Gives the main window the bounds it has maximized on a 1280x1024 screen under jwm (whose task bar takes
        /// the rest); Xvfb has no window manager here to maximize it.
        /// </summary>
        public void Maximize()
        {
            Form.Bounds = new System.Drawing.Rectangle(0, 0, 1280, 995);
            Application.DoEvents();
        }

        /// <summary>
        /// The inputs, buttons and lists shown under root that a mouse can't reach: no point of a 7x3 grid on them
        /// lies inside every parent and in front of the siblings added before them (which stand in front).
        /// </summary>
        public static List<string> Unreachable(Control root)
        {
            IEnumerable<Control> own(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(own(x)));
            bool reachable(Control c, System.Drawing.Point p)
            {
                for (Control cur = c; cur.Parent != null && !(cur is Form); cur = cur.Parent)
                {
                    p = new System.Drawing.Point(p.X + cur.Left, p.Y + cur.Top);
                    Control parent = cur.Parent;
                    if (!parent.ClientRectangle.Contains(p)) return false;
                    for (int i = 0; i < parent.Controls.GetChildIndex(cur); i++)
                        if (parent.Controls[i].Visible && parent.Controls[i].Bounds.Contains(p)) return false;
                }
                return true;
            }
            return own(root).Where(c => c.Visible && (c is TextBoxBase || c is ComboBox || c is ButtonBase || c is DateTimePicker || c is ListView || c is DataGridView || c is ListBox))
                .Where(c => !Enumerable.Range(0, 21).Any(k => reachable(c, new System.Drawing.Point(2 + (c.Width - 4) * (k % 7) / 6, 2 + (c.Height - 4) * (k / 7) / 2))))
                .Select(c => c.Name).ToList();
        }

        /// <summary>A field of Form1 (a control, menu item or dialog), private ones too.</summary>
        public T Find<T>(string name) where T : class
        {
            for (Type type = Form.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (field != null) return (T)field.GetValue(Form);
            }
            return Form.Controls.Find(name, true).FirstOrDefault() as T;
        }

        /// <summary>Runs a button's or menu item's click as the control itself raises it, enabled or not.</summary>
        public static void Fire(object item)
        {
            item.GetType().GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(EventArgs) }, null).Invoke(item, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        /// <summary>Clicks a button or menu item of Form1 by its field name.</summary>
        public void Click(string name)
        {
            object item = Find<object>(name);
            if (item is Button button) button.PerformClick();
            else if (item is ToolStripItem menuItem) menuItem.PerformClick();
            else throw new ArgumentException(name + " is no button or menu item");
            Application.DoEvents();
        }

        /// <summary>Inserts a row into the window's database and returns its identity.</summary>
        public long Insert(string table, params object[] columnsAndValues)
        {
            var names = new List<string>();
            var command = new SqlCommand();
            for (int i = 0; i < columnsAndValues.Length; i += 2)
            {
                names.Add((string)columnsAndValues[i]);
                command.Parameters.AddWithValue("@" + names[names.Count - 1], columnsAndValues[i + 1]);
            }
            command.CommandText = "INSERT INTO [" + table + "] ([" + string.Join("],[", names) + "]) VALUES (@" + string.Join(",@", names) + "); SELECT @@IDENTITY";
            return Convert.ToInt64(Run(command));
        }

        /// <summary>Inserts a row with the given values, and zero, empty text or today for every other column that the
        /// schema requires without a default; returns its identity.</summary>
        public long Seed(string table, params object[] values)
        {
            var list = new List<object>(values);
            string schema = File.ReadAllText(Path.Combine(Root(), "001_Ekonomi", "Database", "Ekonomi.sql"));
            foreach (Match column in Regex.Matches(Regex.Match(schema, @"CREATE TABLE \[" + table + @"\] \((.*?)\);").Groups[1].Value, @"\[(\w+)\] (\w+)[^,\[]*NOT NULL(?! DEFAULT)(?!\w)"))
                if (!column.Value.Contains("IDENTITY") && list.IndexOf(column.Groups[1].Value) < 0)
                    list.AddRange(new object[] { column.Groups[1].Value, column.Groups[2].Value.Contains("char") ? "" : column.Groups[2].Value == "datetime" ? DateTime.Today : 0 });
            return Insert(table, list.ToArray());
        }

        /// <summary>The first value a query gives on the window's database; parameters as name, value pairs.</summary>
        public object Scalar(string sql, params object[] parameters)
        {
            var command = new SqlCommand(sql);
            for (int i = 0; i < parameters.Length; i += 2) command.Parameters.AddWithValue((string)parameters[i], parameters[i + 1]);
            return Run(command);
        }

        object Run(SqlCommand command)
        {
            using (command.Connection = new SqlConnection(SqlServerStandIn.ConnectionString(Database)))
            {
                command.Connection.Open();
                return command.ExecuteScalar();
            }
        }

        /// <summary>The repository's folder, found above the tests' own.</summary>
        public static string Root()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !System.IO.Directory.Exists(Path.Combine(dir.FullName, "001_Ekonomi"))) dir = dir.Parent;
            return dir.FullName;
        }

        public void Dispose()
        {
            timer.Stop();
            // The windows' timers stop and what their background workers still post back runs now: the runner
            // waits for that work after the test, when nothing pumps any more.
            var forms = Application.OpenForms.Cast<Form>().Concat(new Form[] { Form }).Where(f => f != null).ToList();
            var fields = forms.SelectMany(f => f.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Select(field => field.GetValue(f))).ToList();
            foreach (var formTimer in fields.OfType<Timer>()) formTimer.Stop();
            for (var until = DateTime.Now.AddSeconds(10); DateTime.Now < until && fields.OfType<System.ComponentModel.BackgroundWorker>().Any(w => w.IsBusy); System.Threading.Thread.Sleep(10))
                Application.DoEvents();
            Application.DoEvents();
            // Every window of this start goes, so that none of them answers a later test's dialogs.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                try { form.Hide(); form.Dispose(); } catch (Exception) { }
            }
            try { Form.Dispose(); } catch (Exception) { }
            // The fonts of the closed windows are finalized now, while no window draws: Mono's libgdiplus has aborted
            // runs (a double free) when the finalizer thread deleted fonts while the window thread drew.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Environment.CurrentDirectory = currentDirectory;
            // The runner's folder is the tests' current folder too: the folders this start seeded and
            // the program wrote go, so that forms tested on their own don't read its settings.
            foreach (var folder in new[] { "BIN", "Temp", "Form", "COM", "Server" })
            {
                try { System.IO.Directory.Delete(Directory + folder, true); } catch (Exception) { }
            }
        }
    }
}
