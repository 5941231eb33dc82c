/*
 * Parses the command-line switches, then sets the language, removes the exe left over by an
 * earlier update, loads the settings, detects the client and runs the main window. Log appends
 * timestamped lines to a file in a logs folder next to the exe and swallows any failure, so
 * logging never interrupts the caller. Embedded reads a named manifest resource as UTF-8 text.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace RenbeRio
{
    internal static class Program
    {
        public static readonly string AppDir = Path.GetDirectoryName(typeof(Program).Assembly.Location);
        /// <summary>
        /// Kept whole so Updater.Restart can start the new exe with the same switches.
        /// </summary>
        public static string[] Args = new string[0];
        /// <summary>
        /// Set by --test. Play then asks FiveM.Launch for a description instead of starting the
        /// client.
        /// </summary>
        public static bool DryRun;

        /// <summary>
        /// Windows Forms and the clipboard require a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Args = args;
            string lang = null, config = null;
            for (int i = 0; i < args.Length; i++)
            {
                // A switch given last gets null as its value; for example, a trailing --lang
                // leaves lang null.
                string next = i + 1 < args.Length ? args[i + 1] : null;
                // i++ skips the value, so it is not read as a switch.
                if (args[i] == "--lang") { lang = next; i++; }
                else if (args[i] == "--config") { config = next; i++; }
                else if (args[i] == "--fivem-exe") { FiveM.ExeOverride = next; i++; }
                else if (args[i] == "--test") DryRun = true;
            }
            Lang.Init(lang);
            // Runs first, while no newer instance could still be holding the old file.
            Updater.RemoveOld();
            var cfg = LauncherConfig.Load(config);
            var info = FiveM.Detect();
            Log.Write("Ayarlar: " + cfg.Source + " · FiveM: " + (info.Found ? info.Source : "bulunamadı"));
            Application.EnableVisualStyles();
            Application.Run(new MainForm(cfg, info));
        }
    }

    internal static class Log
    {
        public static string Dir { get { return Path.Combine(Program.AppDir, "logs"); } }

        public static void Write(string message)
        {
            try
            {
                // Serializes appends from the UI thread and background tasks into the one file.
                lock (typeof(Log))
                {
                    Directory.CreateDirectory(Dir);
                    // The invariant culture keeps the timestamp format the same whatever the
                    // user's regional settings.
                    File.AppendAllText(Path.Combine(Dir, "launcher.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss",
                        CultureInfo.InvariantCulture) + "  " + message + Environment.NewLine, Encoding.UTF8);
                }
            }
            catch
            {
            }
        }
    }

    internal static class Embedded
    {
        public static string Text(string name)
        {
            using (var s = typeof(Embedded).Assembly.GetManifestResourceStream(name))
            using (var r = new StreamReader(s, Encoding.UTF8))
                return r.ReadToEnd();
        }
    }
}
