/*
 * Locates FiveM and starts a connect URL. Detect checks, in order, the command-line override, the
 * user's URL association in the registry, the machine-wide fivem protocol and the default
 * LocalAppData folder, and TrySet lets the first executable found win. BuildStart runs the
 * executable directly only when an override is set and otherwise hands the URL to explorer.exe.
 * Describe and Launch both go through BuildStart, so the logged command matches the one started.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace RenbeRio
{
    internal static class FiveM
    {
        public static string ConnectUrl(string address)
        {
            return "fivem://connect/" + address;
        }

        /// <summary>
        /// When set, Detect skips the registry. If the file does not exist, ExePath and HasProtocol
        /// both stay unset, so Found is false.
        /// </summary>
        public static string ExeOverride;

        public static FiveMInfo Detect()
        {
            var info = new FiveMInfo();

            if (ExeOverride != null)
            {
                info.ExePath = File.Exists(ExeOverride) ? Path.GetFullPath(ExeOverride) : null;
                info.Source = "--fivem-exe";
                return info;
            }

            // Registry errors are logged, and detection continues with the default folder.
            try
            {
                // 1) Kullanıcı anahtarındaki yönlendirmeyi izle.
                string name = ReadString(Registry.CurrentUser,
                    @"Software\FiveM\Capabilities\URLAssociations", "fivem");
                // The value names a class under HKCR whose open command points at the executable,
                // and its presence alone marks the protocol as registered.
                if (!string.IsNullOrWhiteSpace(name))
                {
                    info.HasProtocol = true;
                    TrySet(info, CommandExe(name.Trim() + @"\shell\open\command"), "kayıt defteri (" + name.Trim() + ")");
                }

                // 2) Makinenin fivem protokolü (HKCR birleşik görünüm).
                using (var k = Registry.ClassesRoot.OpenSubKey("fivem"))
                {
                    if (k != null && k.GetValue("URL Protocol") != null) info.HasProtocol = true;
                }
                // Does nothing if step 1 already set ExePath.
                TrySet(info, CommandExe(@"fivem\shell\open\command"), "kayıt defteri (fivem protokolü)");
            }
            catch (Exception ex)
            {
                Log.Write("FiveM kayıt okuma hatası: " + ex.Message);
            }

            // 3) Kilitli/bozuk kayıt olsa bile varsayılan klasör yoklanır.
            if (info.ExePath == null)
            {
                string dflt = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    "FiveM", "FiveM.exe");
                if (File.Exists(dflt)) { info.ExePath = dflt; info.Source = "varsayılan klasör"; }
            }
            return info;
        }

        static ProcessStartInfo BuildStart(FiveMInfo info, string address)
        {
            string url = ConnectUrl(address);
            // An executable found through the registry or the default folder is not run directly.
            // Without an override, launching always goes through explorer.exe.
            if (ExeOverride != null && info.ExePath != null)
            {
                return new ProcessStartInfo(info.ExePath, "\"" + url + "\"")
                {
                    UseShellExecute = true,
                    WorkingDirectory = Path.GetDirectoryName(info.ExePath)
                };
            }
            // Protokol üzerinden: Windows'in fivem: işleyicisine devreder.
            return new ProcessStartInfo(Path.Combine(Environment.GetFolderPath(
                        Environment.SpecialFolder.Windows), "explorer.exe"), "\"" + url + "\"")
            { UseShellExecute = false };
        }

        public static string Describe(FiveMInfo info, string address)
        {
            ProcessStartInfo psi = BuildStart(info, address);
            // BuildStart always sets arguments, so in practice the quoted executable plus
            // arguments form is returned.
            return string.IsNullOrEmpty(psi.Arguments) ? psi.FileName : ("\"" + psi.FileName + "\" " + psi.Arguments);
        }

        public static string Launch(FiveMInfo info, string address, bool dryRun)
        {
            ProcessStartInfo psi = BuildStart(info, address);
            string desc = Describe(info, address);
            Log.Write((dryRun ? "TEST, çalıştırılmadı: " : "FiveM başlatılıyor: ") + desc);
            if (!dryRun)
            {
                // With dryRun nothing starts and the description is only logged. The Process
                // handle is disposed at once without waiting for the game.
                using (Process.Start(psi)) { }
            }
            return desc;
        }

        static void TrySet(FiveMInfo info, string exe, string source)
        {
            // The first source to supply a path wins, and a null exe never clears one already
            // found.
            if (info.ExePath != null || exe == null) return;
            info.ExePath = exe;
            info.Source = source;
        }

        static string ReadString(RegistryKey root, string subKey, string name)
        {
            // An empty value name reads the key's default value, and a value that is not a string
            // yields null.
            using (var k = root.OpenSubKey(subKey))
                return k != null ? (k.GetValue(name) as string) : null;
        }

        // "...\shell\open\command" içeriğine bakılır: değeri
        // "...\FiveM.exe" "%1"
        // biçimindeki bir komuttur; buradan exe yolu çıkarılır.
        static string CommandExe(string classesSubKey)
        {
            string cmd = ReadString(Registry.ClassesRoot, classesSubKey, "");
            if (string.IsNullOrWhiteSpace(cmd)) return null;

            cmd = Environment.ExpandEnvironmentVariables(cmd.Trim());
            string exe;
            // For example "\"C:\X\FiveM.exe\" \"%1\"" gives C:\X\FiveM.exe. An unquoted command is
            // cut after its first ".exe", so "C:\X\FiveM.exe %1" gives the same path.
            if (cmd.StartsWith("\""))
            {
                int closing = cmd.IndexOf('"', 1);
                if (closing < 0) return null;
                exe = cmd.Substring(1, closing - 1);
            }
            else
            {
                int ext = cmd.IndexOf(".exe", StringComparison.OrdinalIgnoreCase);
                if (ext < 0) return null;
                exe = cmd.Substring(0, ext + 4);
            }

            // The result must end in .exe and exist on disk, otherwise null lets the next
            // detection step try.
            if (!exe.EndsWith(".exe", StringComparison.OrdinalIgnoreCase)) return null;
            if (!File.Exists(exe)) return null;
            return exe;
        }
    }
}
