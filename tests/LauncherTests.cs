/*
 * xUnit tests for settings loading, address normalisation, client detection, language persistence,
 * status parsing, update decisions and install, and the support round trip. Answer runs a real
 * HTTP listener on a free loopback port. It replies with whatever Reply and Code hold at the time
 * of each request and records the last request body, so the Web-level code is exercised over
 * actual HTTP. Several tests change static state (Lang, Program.DryRun, FiveM.ExeOverride) and put
 * it back at the end.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using RenbeRio;
using Xunit;

namespace RenbeRio.Tests
{
    // Bu makinede tek cevap veren küçük bir HTTP sunucusu.
    internal sealed class Answer : IDisposable
    {
        /// <summary>
        /// Accepts requests only on the single prefix built in the constructor.
        /// </summary>
        readonly HttpListener listener = new HttpListener();
        public readonly string Url;
        /// <summary>
        /// Read at the moment each request is served, so a test can change it between calls.
        /// </summary>
        public string Reply = "{}";
        public int Code = 200;
        /// <summary>
        /// Body of the most recent request; empty for a GET.
        /// </summary>
        public string Received;

        public Answer()
        {
            // Binding port 0 makes the OS pick a free port; the probe is released so the listener
            // can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://localhost:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            listener.Prefixes.Add(Url);
            listener.Start();
            // Starts the first accept; Serve re-arms itself for every following request.
            listener.BeginGetContext(Serve, null);
        }

        void Serve(IAsyncResult ar)
        {
            HttpListenerContext ctx;
            try
            {
                ctx = listener.EndGetContext(ar);
                // Re-armed before serving so the next request can be accepted. After Dispose,
                // EndGetContext throws and the catch ends the loop.
                listener.BeginGetContext(Serve, null);
            }
            catch { return; }
            // The body is read before replying so POST tests can inspect the JSON that was sent.
            using (var r = new StreamReader(ctx.Request.InputStream)) Received = r.ReadToEnd();
            byte[] data = Encoding.UTF8.GetBytes(Reply);
            ctx.Response.StatusCode = Code;
            // An explicit length lets the client read the whole body without chunked encoding.
            ctx.Response.ContentLength64 = data.Length;
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.Close();
        }

        public void Dispose()
        {
            // After this, requests cannot connect, which the tests use to simulate a server with
            // no answer.
            listener.Close();
        }
    }

    // Tek sınıf: Lang.Current ve logs/ paylaşıldığı için testler sırayla çalışır.
    public class LauncherTests
    {
        /// <summary>
        /// The path is returned so tests can use it as a settings file or a fake exe.
        /// </summary>
        static string TempFile(string text)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, text, Encoding.UTF8);
            return path;
        }

        /// <summary>
        /// A missing file gives the embedded defaults. A local file overrides them with trimmed
        /// values and a normalised address, while an invalid website and a plain-http remote
        /// support URL are not taken. A broken file records a load error starting with its name and
        /// falls back to the embedded settings.
        /// </summary>
        [Fact]
        public void Settings_LocalFileOverridesEmbeddedDefaults_BrokenFileKeepsThem()
        {
            var embedded = LauncherConfig.Load(Path.Combine(Path.GetTempPath(), "yok-" + Guid.NewGuid() + ".json"));
            Assert.Equal("gömülü launcher.json", embedded.Source);
            Assert.Equal("", embedded.Connect);
            Assert.Equal("https://elteren.example", embedded.Website);
            Assert.True(embedded.Animate);

            string local = TempFile("{\"sunucuAdi\": \" Test \", \"baglantiAdresi\": \"connect play.example.com:30120/\", \"animasyon\": false, \"webSitesi\": \"yok\", \"destekApi\": \"http://example.com/destek\"}");
            var c = LauncherConfig.Load(local);
            Assert.Equal(local, c.Source);
            Assert.Equal("Test", c.ServerName);
            Assert.Equal("play.example.com:30120", c.Connect);
            Assert.False(c.Animate);
            Assert.Equal("https://elteren.example", c.Website);
            Assert.Equal("", c.SupportApi);
            Assert.Null(c.LoadError);

            string broken = TempFile("{ \"baglantiAdresi\" \"x\" }");
            var b = LauncherConfig.Load(broken);
            Assert.StartsWith(Path.GetFileName(broken) + " okunamadı", b.LoadError);
            Assert.Equal("gömülü launcher.json", b.Source);
            Assert.Equal("ElteRen", b.ServerName);
        }

        /// <summary>
        /// Depth-first, returning the root itself if it matches, otherwise the first match in
        /// control order.
        /// </summary>
        static Control Find(Control root, Func<Control, bool> match)
        {
            if (match(root)) return root;
            return root.Controls.Cast<Control>().Select(c => Find(c, match)).FirstOrDefault(c => c != null);
        }

        /// <summary>
        /// Forces English and dry-run mode and uses an empty temp file as the client, so Detect
        /// succeeds without a real install. Clicking play must produce the TEST note. Picking
        /// German must persist the code and relabel, and the TEST note must survive because it was
        /// bound as a function.
        /// </summary>
        [Fact]
        public void Window_PlayInTestModeAndLanguagePicker()
        {
            Lang.Init("en");
            Program.DryRun = true;
            FiveM.ExeOverride = TempFile("");
            var cfg = LauncherConfig.Load(TempFile("{\"sunucuAdi\": \"Test\", \"baglantiAdresi\": \"play.example.com\"}"));
            using (var form = new MainForm(cfg, FiveM.Detect()))
            {
                form.Show();
                ((Button)Find(form, c => c.Text == "PLAY\nJoin ElteRen directly")).PerformClick();
                Assert.NotNull(Find(form, c => c.Text.StartsWith("TEST: \"" + FiveM.ExeOverride + "\" \"fivem://connect/play.example.com\"")));
                Assert.Equal("Test", form.Text);

                ((ComboBox)Find(form, c => c is ComboBox && ((ComboBox)c).Items.Contains("Deutsch"))).SelectedItem = "Deutsch";
                Assert.Equal("de", File.ReadAllText(Path.Combine(Log.Dir, "dil.txt")));
                Assert.NotNull(Find(form, c => c.Text == "BEREIT ZUM DRIFTEN"));
                Assert.NotNull(Find(form, c => c.Text.StartsWith("TEST: ")));
            }
            // Restores the shared statics so later tests see the defaults again.
            Program.DryRun = false;
            FiveM.ExeOverride = null;
            Lang.Save("tr");
        }

        /// <summary>
        /// Surrounding spaces, a connect-URI prefix, an https scheme and trailing slashes are
        /// removed. A leading hyphen and a port above 65535 yield null.
        /// </summary>
        [Fact]
        public void Address_IsNormalisedOrRejected()
        {
            Assert.Equal("cfx.re/join/abc123", LauncherConfig.NormalizeAddress(" fivem://connect/cfx.re/join/abc123 "));
            Assert.Equal("play.example.com", LauncherConfig.NormalizeAddress("https://play.example.com//"));
            Assert.Null(LauncherConfig.NormalizeAddress("-bad.example.com"));
            Assert.Null(LauncherConfig.NormalizeAddress("play.example.com:123456"));
        }

        /// <summary>
        /// An existing override file is found with the switch name as its source, and a dry-run
        /// launch describes the quoted full path plus the connect URI. A path that does not exist
        /// is not found.
        /// </summary>
        [Fact]
        public void FiveM_OverrideIsDetectedAndDescribed()
        {
            string exe = TempFile("");
            FiveM.ExeOverride = exe;
            try
            {
                var info = FiveM.Detect();
                Assert.True(info.Found);
                Assert.Equal("--fivem-exe", info.Source);
                Assert.Equal("\"" + Path.GetFullPath(exe) + "\" \"fivem://connect/play.example.com:30120\"",
                    FiveM.Launch(info, "play.example.com:30120", true));

                FiveM.ExeOverride = exe + ".yok";
                Assert.False(FiveM.Detect().Found);
            }
            finally
            {
                FiveM.ExeOverride = null;
            }
        }

        /// <summary>
        /// Saving writes the file. A forced Init changes Current without touching the file, and
        /// Init(null) reads the saved code back. Saving an unknown code leaves Current at de.
        /// </summary>
        [Fact]
        public void Language_ForcedSavedAndRead()
        {
            string file = Path.Combine(Log.Dir, "dil.txt");
            File.Delete(file);
            Lang.Save("de");
            Assert.Equal("de", File.ReadAllText(file));
            Lang.Init("fr");
            Assert.Equal("fr", Lang.Current);
            Assert.Equal("de", File.ReadAllText(file));
            Lang.Init(null);
            Assert.Equal("SPIELEN", Lang.Get("play"));
            Lang.Save("XX");
            Assert.Equal("de", Lang.Current);
            Lang.Save("tr");
        }

        /// <summary>
        /// Counts may be numbers or strings, and may sit inside a Data wrapper; without counts the
        /// result is empty. Missing tiles become dashes, and large numbers get comma grouping. A
        /// closed listener gives null and all dashes, and a status API wins over the address.
        /// </summary>
        [Fact]
        public void Status_ReadsCountDataWrappedNoCountAndNoAnswer()
        {
            using (var a = new Answer())
            {
                a.Reply = "{\"clients\": 37, \"sv_maxclients\": \"128\"}";
                Assert.Equal("37 / 128", ServerStatus.Players(a.Url));
                a.Reply = "{\"Data\": {\"clients\": \"5\", \"sv_maxclients\": 64}}";
                Assert.Equal("5 / 64", ServerStatus.Players(a.Url));
                a.Reply = "{\"hostname\": \"x\"}";
                Assert.Equal("", ServerStatus.Players(a.Url));
                a.Reply = "{\"aktif\": 412, \"kayitli\": 15873}";
                Assert.Equal(new[] { "412", "—", "15,873" }, ServerStatus.Tiles(a.Url));
            }
            using (var gone = new Answer())
            {
                gone.Dispose();
                Assert.Null(ServerStatus.Players(gone.Url));
                Assert.Equal(new[] { "—", "—", "—" }, ServerStatus.Tiles(gone.Url));
            }
            var c = new LauncherConfig { StatusAddress = "play.example.com:30120" };
            Assert.Equal("http://play.example.com:30120/dynamic.json", ServerStatus.Url(c));
            c.StatusApi = "https://api.example.com/durum";
            Assert.Equal("https://api.example.com/durum", ServerStatus.Url(c));
        }

        /// <summary>
        /// Any https URL passes; plain http passes only for loopback hosts, and other schemes fail.
        /// </summary>
        [Fact]
        public void Update_AllowedUrls()
        {
            Assert.True(Updater.IsAllowedUrl("https://example.com/guncelleme.json"));
            Assert.True(Updater.IsAllowedUrl("http://localhost:8765/guncelleme.json"));
            Assert.True(Updater.IsAllowedUrl("http://127.0.0.2/x"));
            Assert.True(Updater.IsAllowedUrl("http://[::1]/x"));
            Assert.False(Updater.IsAllowedUrl("http://example.com/guncelleme.json"));
            Assert.False(Updater.IsAllowedUrl("ftp://localhost/x"));
        }

        /// <summary>
        /// A plain-http download is dropped while the page is kept. The address, links and news are
        /// applied, but the headline and status API keep their values. A later answer without links
        /// keeps the earlier ones, and an unparsable version gives null.
        /// </summary>
        [Fact]
        public void Update_DecidesAndAppliesRemoteLinksAndNewsOnly()
        {
            using (var a = new Answer())
            {
                var c = new LauncherConfig { UpdateUrl = a.Url, StatusApi = "https://api.example.com/durum" };
                a.Reply = "{\"surum\": \"9.1.0\", \"indir\": \"http://example.com/Launcher.exe\", \"sayfa\": \"https://example.com/indir\","
                    + " \"baslik\": \"UZAK\", \"durumApi\": \"https://evil.example/\", \"baglantiAdresi\": \"uzak.example.com\","
                    + " \"linkler\": [{\"yazi\": \"Mağaza\", \"adres\": \"https://example.com/magaza\"}],"
                    + " \"duyurular\": [{\"baslik\": \"Yeni\", \"baslik_en\": \"New\"}]}";
                var u = Updater.Check(c);
                Assert.True(u.Newer);
                Assert.Equal("9.1.0", u.Version);
                Assert.Null(u.Download);
                Assert.Equal("https://example.com/indir", u.Page);
                Assert.Equal("uzak.example.com", c.Connect);
                Assert.Equal("https://example.com/magaza", c.Links[0].Url);
                Assert.Equal("New", c.News[0].TitleFor("en"));
                Assert.Equal("SÜRÜŞE HAZIR", c.Headline);
                Assert.Equal("https://api.example.com/durum", c.StatusApi);

                a.Reply = "{\"surum\": \"1.0.0\", \"indir\": \"https://example.com/Launcher.exe\"}";
                u = Updater.Check(c);
                Assert.False(u.Newer);
                Assert.Equal("https://example.com/Launcher.exe", u.Download);
                Assert.Equal("https://example.com/magaza", c.Links[0].Url);

                a.Reply = "{\"surum\": \"yeni\"}";
                Assert.Null(Updater.Check(c));
            }
        }

        /// <summary>
        /// The listener serves the new content for any path. The old content must end up in .old
        /// and the new content in place, with progress reported at least once.
        /// </summary>
        [Fact]
        public async Task Update_InstallKeepsOldExeAndPutsNewInPlace()
        {
            string exe = TempFile("eski");
            using (var a = new Answer())
            {
                a.Reply = "yeni";
                int last = -1;
                await Updater.Install(a.Url + "Launcher.exe", exe, p => last = p);
                Assert.Equal("yeni", File.ReadAllText(exe));
                Assert.Equal("eski", File.ReadAllText(exe + ".old"));
                Assert.True(last >= 0);
            }
        }

        /// <summary>
        /// Covers the trimmed-length limits, an unselected topic, and missing consent checked with
        /// the last valid topic index.
        /// </summary>
        [Fact]
        public void Support_FormChecksItselfFirst()
        {
            string text = new string('x', 20);
            Assert.Null(Support.Check("Nick", 0, text, true));
            Assert.Equal("sup.err.invalid", Support.Check(" ", 0, text, true));
            Assert.Equal("sup.err.invalid", Support.Check("Nick", 0, " " + new string('x', 19) + " ", true));
            Assert.Equal("sup.err.invalid", Support.Check("Nick", 0, new string('x', 2001), true));
            Assert.Equal("sup.err.topic", Support.Check("Nick", -1, text, true));
            Assert.Equal("sup.err.consent", Support.Check("Nick", 5, text, false));
        }

        /// <summary>
        /// A numeric ticket comes back as a string. The payload carries the topic name for index 3
        /// and a trimmed nick. Each known error code arriving with status 400 is passed through, an
        /// unknown one becomes the generic failure, and a closed server fails both the send and the
        /// token fetch.
        /// </summary>
        [Fact]
        public void Support_SendsFormAndMapsEachAnswer()
        {
            using (var a = new Answer())
            {
                string ticket;
                a.Reply = "{\"token\": \"t1\"}";
                Assert.Equal("t1", Support.Token(a.Url));
                a.Reply = "{\"talep\": 1042}";
                Assert.Null(Support.Send(a.Url, "t1", " Nick ", "", 3, "", "Ödeme yaptım ama VIP gelmedi.", out ticket));
                Assert.Equal("1042", ticket);
                var sent = Json.Obj(Json.Parse(a.Received));
                Assert.Equal("purchase", sent["konu"]);
                Assert.Equal("Nick", sent["nick"]);
                Assert.Equal(true, sent["onay"]);

                a.Code = 400;
                foreach (string code in new[] { "csrf", "rate", "fast", "invalid", "topic", "consent", "unavailable" })
                {
                    a.Reply = "{\"hata\": \"" + code + "\"}";
                    Assert.Equal("sup.err." + code, Support.Send(a.Url, "t1", "Nick", "", 0, "", new string('x', 20), out ticket));
                }
                a.Reply = "{\"hata\": \"bilinmeyen\"}";
                Assert.Equal("sup.err.failed", Support.Send(a.Url, "t1", "Nick", "", 0, "", new string('x', 20), out ticket));
                a.Dispose();
                Assert.Equal("sup.err.failed", Support.Send(a.Url, "t1", "Nick", "", 0, "", new string('x', 20), out ticket));
                Assert.Null(Support.Token(a.Url));
            }
        }
    }
}
