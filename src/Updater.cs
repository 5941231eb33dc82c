/*
 * Fetches a remote JSON answer, feeds it into the settings and decides whether a newer version is
 * offered as a download or a page. Install downloads the replacement next to the running exe and
 * swaps the two by renaming. Restart starts the new file with the same arguments, and RemoveOld
 * deletes the previous exe at the next startup.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace RenbeRio
{
    // Güncelleme cevabı: Newer değilse "güncel"; Download ya da Page yeni sürüme götürür.
    internal sealed class UpdateInfo
    {
        /// <summary>
        /// The parsed version turned back into a string, so surrounding spaces are gone.
        /// </summary>
        public string Version;
        public bool Newer;
        public string Download;
        public string Page;
    }

    internal static class Updater
    {
        /// <summary>
        /// The running assembly's path, used both for the swap and for restarting.
        /// </summary>
        static readonly string ExePath = typeof(Updater).Assembly.Location;

        // https her yere, http yalnızca bu makineye.
        public static bool IsAllowedUrl(string s)
        {
            Uri u;
            // Loopback covers localhost, any 127.x address and [::1]; plain http to any other host
            // is refused.
            return s != null && Uri.TryCreate(s, UriKind.Absolute, out u)
                && (u.Scheme == Uri.UriSchemeHttps || (u.Scheme == Uri.UriSchemeHttp && u.IsLoopback));
        }

        // Cevabı ayarlara uygular (uzak kaynak), sonra sürümü karşılaştırır; sürüm yoksa null.
        public static UpdateInfo Check(LauncherConfig cfg)
        {
            var d = Web.Request(cfg.UpdateUrl, null);
            // Applied before the version check, so remote values arrive even when the answer has
            // no usable version. The test shows the address, links and news taken while the
            // headline and status URL stay.
            cfg.Apply(d, true);
            Version v;
            // A missing or unparsable version, such as a word, makes the whole result null.
            if (!Version.TryParse((Json.Str(d, "surum") ?? "").Trim(), out v)) return null;
            // Compared with the running assembly's version; for example, 9.1.0 against a lower
            // assembly version gives Newer true.
            var u = new UpdateInfo { Version = v.ToString(), Newer = v > typeof(Updater).Assembly.GetName().Version };
            string s = (Json.Str(d, "indir") ?? "").Trim();
            // The download must pass the stricter rule, so a plain-http remote download is
            // dropped. The page only has to be an http or https URL.
            if (IsAllowedUrl(s)) u.Download = s;
            s = Json.Str(d, "sayfa");
            if (Web.IsWebUrl(s)) u.Page = s.Trim();
            return u;
        }

        // İndirir, çalışan exe'yi .old olarak bırakır, yenisini yerine koyar.
        public static async Task Install(string url, string exe, Action<int> progress)
        {
            using (var wc = new WebClient())
            {
                wc.DownloadProgressChanged += (s, e) => progress(e.ProgressPercentage);
                // Written to a .new file first, so a failed download leaves the current exe
                // untouched.
                await wc.DownloadFileTaskAsync(new Uri(url), exe + ".new");
            }
            // The earlier .old is deleted first because File.Move will not overwrite an existing
            // file.
            File.Delete(exe + ".old");
            File.Move(exe, exe + ".old");
            File.Move(exe + ".new", exe);
        }

        public static Task Install(string url, Action<int> progress)
        {
            return Install(url, ExePath, progress);
        }

        public static void Restart()
        {
            Log.Write("Güncellendi, yeniden başlatılıyor");
            // Each argument is wrapped in quotes; the using only releases the process handle.
            using (Process.Start(ExePath, string.Join(" ", Program.Args.Select(a => "\"" + a + "\"")))) { }
        }

        public static void RemoveOld()
        {
            try { File.Delete(ExePath + ".old"); }
            catch (Exception ex) { Log.Write("Eski sürüm silinemedi: " + ex.Message); }
        }
    }
}
