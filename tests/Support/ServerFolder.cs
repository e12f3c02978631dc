using System.IO;

namespace Tests.Support
{
    /// <summary>
    /// The program folder as a form that Form1 opens reads it when it is activated: Temp\CI.tmp names the
    /// connection Main and Temp\UI.tmp the user, whom Server\Users.bin lists with the rights the jobs need
    /// and that connection to the given stand-in database.
    /// </summary>
    public static class ServerFolder
    {
        public static void Write(string directory, string database, string user = "anna", string password = "secret")
        {
            foreach (var folder in new[] { "Temp", "Server", "Form" }) Directory.CreateDirectory(Path.Combine(directory, folder));
            WriteStrings(Path.Combine(directory, "Temp", "CI.tmp"), "Main");
            WriteStrings(Path.Combine(directory, "Temp", "UI.tmp"), user, password);
            using (var writer = new BinaryWriter(File.Create(Path.Combine(directory, "Server", "Users.bin"))))
            {
                writer.Write("Users");
                writer.Write("1");
                foreach (var value in new[] { user, char.ToUpperInvariant(user[0]) + user.Substring(1), password, "0", "True" }) writer.Write(value);
                for (int i = 0; i < 36; i++) writer.Write(i == 4 || i == 13 || i == 18 || i == 23 ? "100" : "2");
                for (int i = 0; i < 3; i++) writer.Write("True");
                writer.Write("1");
                foreach (var value in new[] { "Main", database, SqlServerStandIn.DataSource, "False", "False", "15" }) writer.Write(value);
            }
        }

        static void WriteStrings(string file, params string[] values)
        {
            using (var writer = new BinaryWriter(File.Create(file)))
                foreach (var value in values) writer.Write(value);
        }
    }
}
