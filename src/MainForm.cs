/*
 * Builds the launcher window with two tabs. The home tab starts the game client, shows server
 * status, stat tiles, links, news and the update offer; the support tab sends a request form.
 * Every control that shows text is registered with a function that produces that text, so changing
 * the language re-runs all of them through Relabel. Status polling, stats, the update check and
 * the support token run on Task.Run and come back through async void handlers that rebind labels.
 * The fields launching, online, token and updAction carry state between those handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace RenbeRio
{
    internal sealed class MainForm : Form
    {
        /// <summary>
        /// The lambdas read this object live. Updater.Check applies the remote answer into this
        /// same instance, so the Relabel that follows the check shows the new address, links and
        /// news.
        /// </summary>
        readonly LauncherConfig cfg;
        /// <summary>
        /// Replaced by a fresh FiveM.Detect on every Play click, so the button and retry link
        /// reflect whether the client can be found right now, not only at startup.
        /// </summary>
        FiveMInfo info;
        // Her denetimin yazısı; dil değişince hepsi yeniden okunur.
        readonly Dictionary<Control, Func<string>> texts = new Dictionary<Control, Func<string>>();
        /// <summary>
        /// Kept as fields because later handlers rebind their text, toggle their visibility or read
        /// their values.
        /// </summary>
        readonly Button play, copy, updButton, submit, supDiscord;
        readonly Label note, statusLabel, players, updLabel, supMsg, ticketLabel;
        readonly LinkLabel retry, newsAll;
        readonly Panel dot;
        readonly FlowLayoutPanel statusRow, tilesRow, links, news, supForm, supDone;
        readonly Label[] tiles = new Label[3];
        readonly ComboBox topic;
        readonly TextBox nick, discord, order, message;
        readonly CheckBox consent;
        /// <summary>
        /// Assigned only by UpdateButton, which is also the only place updButton becomes visible.
        /// The button therefore cannot be clicked before an action exists.
        /// </summary>
        Action updAction;
        /// <summary>
        /// Null while loading or when no token could be fetched. Submit is enabled only while this
        /// is non-null.
        /// </summary>
        string token;
        /// <summary>
        /// True from the start of a launch attempt until three seconds later. ShowPlay disables the
        /// button and shows the launching text meanwhile.
        /// </summary>
        bool launching;
        /// <summary>
        /// Null until the first status answer arrives (gray dot), then true for green or false for
        /// red.
        /// </summary>
        bool? online;
        /// <summary>
        /// Advanced every 80 ms by the pulse timer. PaintDot turns it into the dot's alpha.
        /// </summary>
        int pulse;

        /// <summary>
        /// Every control is created before Relabel, ShowPlay and the background calls run, because
        /// those touch topic, links, news, play and retry directly.
        /// </summary>
        public MainForm(LauncherConfig cfg, FiveMInfo info)
        {
            this.cfg = cfg;
            this.info = info;
            Text = cfg.ServerName;
            ClientSize = new Size(960, 720);
            StartPosition = FormStartPosition.CenterScreen;

            var tabs = new TabControl { Dock = DockStyle.Fill };
            var home = Page(tabs, "tab.home");
            var support = Page(tabs, "tab.support");
            Controls.Add(tabs);
            // Added after the Fill-docked tabs so it docks first and keeps its 32 px strip.
            // RightToLeft flow puts the language picker at the right edge with the credit link to
            // its left.
            var top = Add(this, new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32, FlowDirection = FlowDirection.RightToLeft }, null);
            var picker = Add(top, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 140 }, null);
            picker.Items.AddRange(Lang.Names);
            // IndexOf gives -1 when the current code is not in the list, and Math.Max turns that
            // into the first entry instead of an invalid selection.
            picker.SelectedIndex = Math.Max(0, Array.IndexOf(Lang.Codes, Lang.Current));
            // Saves the choice first so the language is persisted, then re-runs every bound text,
            // the topic list and the link and news rows.
            picker.SelectedIndexChanged += delegate { Lang.Save(Lang.Codes[picker.SelectedIndex]); Relabel(); };
            AddLink(top, () => Lang.F("credit", cfg.Credit), () => Web.Open(cfg.Website));

            // ----- Ana sayfa -----
            AddLabel(home, () => cfg.TextFor("ustYazi", cfg.Kicker, "kicker"), 9, FontStyle.Bold);
            AddLabel(home, () => cfg.TextFor("baslik", cfg.Headline, "headline"), 24, FontStyle.Bold);
            AddLabel(home, () => cfg.TextFor("altBaslik", cfg.Tagline, "tagline"), 11, FontStyle.Regular);
            // Created with no text; ShowPlay binds it at the end of the constructor once info is
            // known.
            play = AddButton(home, null, () => Play(false));
            play.Font = new Font(Font.FontFamily, 13, FontStyle.Bold);
            play.AutoSize = false;
            play.Size = new Size(360, 70);
            var row = Row(home);
            note = AddLabel(row, null, 9, FontStyle.Regular);
            // Passes anyway=true, so Play skips the download redirect and tries to launch even
            // when detection failed.
            retry = AddLink(row, K("note.retry"), () => Play(true));
            row = Row(home);
            AddLabel(row, () => cfg.Connect, 12, FontStyle.Bold);
            copy = AddButton(row, K("copy"), Copy);
            statusRow = Row(home);
            // A plain panel with no text; its colour and pulse come entirely from PaintDot.
            dot = Add(statusRow, new Panel { Size = new Size(16, 16), Margin = new Padding(3, 6, 3, 3) }, null);
            dot.Paint += PaintDot;
            statusLabel = AddLabel(statusRow, K("status.checking"), 10, FontStyle.Bold);
            players = AddLabel(statusRow, null, 10, FontStyle.Regular);
            tilesRow = Row(home);
            for (int i = 0; i < tiles.Length; i++)
            {
                tiles[i] = AddLabel(tilesRow, null, 10, FontStyle.Bold);
                tiles[i].Margin = new Padding(3, 3, 40, 3);
            }
            // Dash placeholders until the first stats answer replaces them.
            SetTiles(new[] { "—", "—", "—" });
            AddLabel(home, K("modes"), 11, FontStyle.Bold);
            row = Row(home);
            foreach (string m in new[] { "mode.freeroam", "mode.cnr", "mode.roleplay", "mode.gunpvp" })
            {
                // Each label's lambda keeps its own key and is re-evaluated on every Relabel.
                string key = m;
                AddLabel(row, () => Lang.Get(key) + "\n" + Lang.Get(key + ".sub"), 9, FontStyle.Regular).Margin = new Padding(3, 3, 24, 3);
            }
            // Left empty here; FillLists fills this row and the news column from cfg on every
            // Relabel.
            links = Row(home);
            row = Row(home);
            AddLabel(row, K("news"), 11, FontStyle.Bold);
            newsAll = AddLink(row, K("news.all"), () => Web.Open(cfg.NewsMoreUrl));
            news = Row(home, FlowDirection.TopDown);
            row = Row(home);
            updLabel = AddLabel(row, null, 9, FontStyle.Regular);
            // Hidden until CheckUpdate decides there is something to offer.
            updButton = AddButton(row, null, () => updAction());
            updButton.Visible = false;

            // ----- Destek -----
            AddLabel(support, K("sup.kicker"), 9, FontStyle.Bold);
            AddLabel(support, K("sup.title"), 20, FontStyle.Bold);
            AddLabel(support, K("sup.intro"), 9, FontStyle.Regular);
            // supForm and supDone are never visible together: Submit swaps them on success and
            // NewRequest swaps them back.
            supForm = Row(support, FlowDirection.TopDown);
            nick = Field(supForm, "sup.nick", new TextBox { MaxLength = 64 });
            discord = Field(supForm, "sup.discord", new TextBox { MaxLength = 64 });
            topic = Field(supForm, "sup.topic", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            order = Field(supForm, "sup.order", new TextBox { MaxLength = 64 });
            message = Field(supForm, "sup.message", new TextBox { Multiline = true, Height = 110, MaxLength = 2000, ScrollBars = ScrollBars.Vertical });
            AddLabel(supForm, K("sup.hint"), 8, FontStyle.Regular);
            // Uses Add with a bound text instead of Field, because the checkbox carries its own
            // caption.
            consent = Add(supForm, new CheckBox { Width = 800, Height = 36 }, K("sup.consent"));
            submit = AddButton(supForm, K("sup.submit"), Submit);
            supMsg = AddLabel(supForm, null, 9, FontStyle.Bold);
            supDiscord = AddButton(supForm, K("sup.discordbtn"), () => Web.Open(cfg.SupportDiscord));
            supDone = Row(support, FlowDirection.TopDown);
            supDone.Visible = false;
            AddLabel(supDone, K("sup.success"), 14, FontStyle.Bold);
            AddLabel(supDone, K("sup.ticket"), 9, FontStyle.Regular);
            ticketLabel = AddLabel(supDone, null, 20, FontStyle.Bold);
            AddLabel(supDone, K("sup.keep"), 9, FontStyle.Regular);
            row = Row(supDone);
            AddButton(row, K("sup.discordbtn"), () => Web.Open(cfg.SupportDiscord));
            AddButton(row, K("sup.new"), NewRequest);

            // Must run before ShowPlay and Note because it fills the topic list and the link and
            // news rows the first time.
            Relabel();
            ShowPlay();
            // A config load error takes priority over the detection note, so a broken settings
            // file is visible right away.
            Note(cfg.LoadError != null ? () => cfg.LoadError : K(info.Found ? "note.ready" : "note.missing"));

            // Re-polls status and stats every 60 s on top of the initial call below.
            var minute = new Timer { Interval = 60000 };
            minute.Tick += delegate { RefreshStatus(); };
            minute.Start();
            // Enabled only when animation is on. Without it pulse never changes, and PaintDot uses
            // full alpha anyway.
            var pulseTimer = new Timer { Interval = 80, Enabled = cfg.Animate };
            pulseTimer.Tick += delegate { pulse++; dot.Invalidate(); };
            // These three start background work and return at their first await, so the
            // constructor finishes while they are still running.
            RefreshStatus();
            CheckUpdate();
            LoadToken(null);
        }

        /// <summary>
        /// The args are fixed when the function is created; only the template is looked up again
        /// per language. For example, K("upd.install", version) shows the same version in every
        /// language.
        /// </summary>
        static Func<string> K(string key, params object[] args)
        {
            return () => Lang.F(key, args);
        }

        /// <summary>
        /// One text source per control: binding again replaces the earlier function, so a later
        /// Relabel cannot restore an old message.
        /// </summary>
        void Bind(Control c, Func<string> text)
        {
            texts[c] = text;
            c.Text = text();
        }

        /// <summary>
        /// Clearing the items resets the selection, so the index is saved and restored. An empty
        /// selection stays -1. Items are added in Support.Topics order, so the index still maps to
        /// the same topic in Submit.
        /// </summary>
        void Relabel()
        {
            foreach (var kv in texts)
                kv.Key.Text = kv.Value();
            int sel = topic.SelectedIndex;
            topic.Items.Clear();
            foreach (string t in Support.Topics)
                topic.Items.Add(Lang.Get("sup.topic." + t));
            topic.SelectedIndex = sel;
            FillLists();
        }

        // Bağlantılar ve duyurular (yerel ya da güncelleme cevabından).
        void FillLists()
        {
            // These buttons and labels are created with null text, so they never enter texts.
            // Clearing and recreating them here is what puts them into the new language.
            links.Controls.Clear();
            foreach (var l in cfg.Links)
            {
                string url = l.Url;
                AddButton(links, null, () => Web.Open(url)).Text = l.TextFor(Lang.Current);
            }
            news.Controls.Clear();
            foreach (var n in cfg.News)
            {
                var head = Row(news);
                AddLabel(head, null, 10, FontStyle.Bold).Text = n.TitleFor(Lang.Current) + "    " + n.Date;
                string url = n.Url;
                // A news item without a URL gets no arrow button.
                if (url != null) AddButton(head, null, () => Web.Open(url)).Text = "›";
                AddLabel(news, null, 9, FontStyle.Regular).Text = n.TextFor(Lang.Current);
            }
            // Only an empty string hides the link.
            newsAll.Visible = cfg.NewsMoreUrl != "";
        }

        void Note(Func<string> text)
        {
            Bind(note, text);
        }

        void ShowPlay()
        {
            // Launching wins over detection, so the button never shows play while a launch is in
            // progress.
            string key = launching ? "launching" : info.Found ? "play" : "getfivem";
            Bind(play, () => Lang.Get(key) + "\n" + Lang.Get(key + ".sub"));
            play.Enabled = !launching;
            // Offered only when the client was not found, as a way to try anyway.
            retry.Visible = !info.Found;
        }

        /// <summary>
        /// Detects again on every click, so a client installed after startup is picked up.
        /// </summary>
        async void Play(bool anyway)
        {
            info = FiveM.Detect();
            // Without a client and without the retry override, the download page is opened instead
            // of launching.
            if (!info.Found && !anyway)
            {
                Web.Open(cfg.FiveMDownload);
                Note(K("note.download"));
                ShowPlay();
                return;
            }
            // An empty address, as in the embedded defaults, stops the launch with its own note.
            if (cfg.Connect == "")
            {
                Note(K("note.noaddr"));
                ShowPlay();
                return;
            }
            // Set before the launch call so the button is disabled during it and for the delay
            // below.
            launching = true;
            ShowPlay();
            Note(K("note.launching"));
            try
            {
                // In dry-run mode Launch returns a description of the command instead of starting
                // it, and the note shows that description.
                string desc = FiveM.Launch(info, cfg.Connect, Program.DryRun);
                if (Program.DryRun) Note(K("note.test", desc));
                else if (cfg.AfterPlay == "kucult") WindowState = FormWindowState.Minimized;
            }
            catch (Exception ex)
            {
                Log.Write("FiveM başlatılamadı: " + ex.Message);
                Note(K("note.failed", ex.Message));
            }
            // The delay runs even after a failure, so the button stays disabled for three seconds
            // either way.
            await Task.Delay(3000);
            launching = false;
            ShowPlay();
        }

        /// <summary>
        /// A clipboard failure is only logged; the button still shows the copied text for two
        /// seconds.
        /// </summary>
        async void Copy()
        {
            try { Clipboard.SetText(cfg.Connect); }
            catch (Exception ex) { Log.Write("Adres kopyalanamadı: " + ex.Message); }
            Bind(copy, K("copied"));
            await Task.Delay(2000);
            Bind(copy, K("copy"));
        }

        async void RefreshStatus()
        {
            // A null status URL hides the status row, and an empty StatsApi hides the tiles, so
            // each source can be switched off alone.
            string url = ServerStatus.Url(cfg), stats = cfg.StatsApi;
            statusRow.Visible = url != null;
            tilesRow.Visible = stats != "";
            if (url != null)
            {
                // The HTTP call runs on a pool thread; the await resumes on the UI thread before
                // any control is touched.
                string p = await Task.Run(() => ServerStatus.Players(url));
                online = p != null;
                Bind(statusLabel, K(p != null ? "status.online" : "status.offline"));
                // Null means no answer (offline, unreachable), an empty string means online with
                // no count, and anything else is shown as is, such as "37 / 128".
                Bind(players, p == null ? K("status.unreachable") : p == "" ? K("status.nocount") : () => p);
                dot.Invalidate();
            }
            // Tiles always returns three entries, falling back to dashes, so SetTiles can index 0
            // to 2.
            if (stats != "") SetTiles(await Task.Run(() => ServerStatus.Tiles(stats)));
        }

        /// <summary>
        /// Needs at least three values, in the same order ServerStatus.Tiles returns them. The
        /// value is fixed and only the caption is translated again.
        /// </summary>
        void SetTiles(string[] values)
        {
            string[] keys = { "tile.active", "tile.peak", "tile.accounts" };
            for (int i = 0; i < tiles.Length; i++)
            {
                string value = values[i], key = keys[i];
                Bind(tiles[i], () => value + "\n" + Lang.Get(key));
            }
        }

        void PaintDot(object sender, PaintEventArgs e)
        {
            // Alpha swings between 110 and 255: pulse 0 gives sin 0 and alpha 110; near pulse
            // 12.6, pulse/8 is about π/2 and alpha is 255. |sin| repeats every π, about 25 ticks
            // or 2 s at 80 ms.
            int alpha = cfg.Animate ? 110 + (int)(145 * Math.Abs(Math.Sin(pulse / 8.0))) : 255;
            Color c = online == null ? Color.Gray : online == true ? Color.LimeGreen : Color.Red;
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            using (var b = new SolidBrush(Color.FromArgb(alpha, c)))
                e.Graphics.FillEllipse(b, 1, 1, 13, 13);
        }

        async void CheckUpdate()
        {
            // A missing URL, or one rejected by IsAllowedUrl, skips the check entirely.
            if (!Updater.IsAllowedUrl(cfg.UpdateUrl)) return;
            UpdateInfo u;
            try { u = await Task.Run(() => Updater.Check(cfg)); }
            catch (Exception ex)
            {
                Log.Write("Güncelleme denetlenemedi: " + ex.Message);
                return;
            }
            // Runs even when u is null, because Check has already applied remote links, news and
            // the address to cfg before it parsed the version.
            Relabel();
            if (u == null) return;
            // Not newer gives an up-to-date note. Otherwise a direct download is preferred over a
            // page link, and with neither nothing is shown.
            if (!u.Newer) Bind(updLabel, K("upd.ok"));
            else if (u.Download != null) UpdateButton(K("upd.install", u.Version), () => Install(u));
            else if (u.Page != null) UpdateButton(K("upd.link", u.Version), () => Web.Open(u.Page));
        }

        void UpdateButton(Func<string> text, Action action)
        {
            Bind(updButton, text);
            updAction = action;
            updButton.Visible = true;
        }

        /// <summary>
        /// The button is hidden first so a second click cannot start another download. Progress
        /// updates are posted to the form's thread with BeginInvoke.
        /// </summary>
        async void Install(UpdateInfo u)
        {
            updButton.Visible = false;
            try
            {
                await Updater.Install(u.Download, p => BeginInvoke((Action)(() => Bind(updLabel, K("upd.progress", p)))));
            }
            catch (Exception ex)
            {
                Log.Write("Güncelleme kurulamadı: " + ex.Message);
                // With a page available, the button becomes a link to it and the label is cleared;
                // otherwise only the failure text is shown.
                if (u.Page != null) UpdateButton(K("upd.failed.link"), () => Web.Open(u.Page));
                Bind(updLabel, u.Page != null ? () => "" : K("upd.failed"));
                return;
            }
            // The new exe is started with the same arguments before this one exits. The previous
            // exe stays as .old until RemoveOld runs at the next start.
            Bind(updLabel, K("upd.restart"));
            Updater.Restart();
            Application.Exit();
        }

        /// <summary>
        /// after is a message key to show once a fresh token arrives; Submit passes the csrf error
        /// so the user sees why the form reset.
        /// </summary>
        async void LoadToken(string after)
        {
            token = null;
            submit.Enabled = false;
            supDiscord.Visible = false;
            Bind(supMsg, K("sup.loading"));
            string api = cfg.SupportApi;
            // An empty SupportApi makes no request and is treated like a failed fetch: Submit
            // stays off and the Discord button appears.
            token = api == "" ? null : await Task.Run(() => Support.Token(api));
            submit.Enabled = token != null;
            supDiscord.Visible = token == null;
            Bind(supMsg, K(token == null ? "sup.err.unavailable" : after ?? ""));
        }

        async void Submit()
        {
            // Checked locally first, so an invalid form never reaches the server.
            string err = Support.Check(nick.Text, topic.SelectedIndex, message.Text, consent.Checked);
            if (err != null)
            {
                Bind(supMsg, K(err));
                return;
            }
            submit.Enabled = false;
            Bind(supMsg, K("sup.sending"));
            // Control values are copied to locals on the UI thread, so the background send does
            // not touch any control.
            string api = cfg.SupportApi, t = token, n = nick.Text, d = discord.Text, o = order.Text, m = message.Text, ticket = null;
            int k = topic.SelectedIndex;
            err = await Task.Run(() => Support.Send(api, t, n, d, k, o, m, out ticket));
            submit.Enabled = true;
            // A csrf answer fetches a new token. LoadToken disables Submit again until it arrives,
            // then shows the csrf message.
            if (err == "sup.err.csrf") LoadToken(err);
            else if (err != null) Bind(supMsg, K(err));
            else
            {
                // On success the ticket is shown and the form is swapped out for the done panel.
                ticketLabel.Text = ticket;
                supForm.Visible = false;
                supDone.Visible = true;
            }
        }

        /// <summary>
        /// Clears every field and the consent, switches back to the form and fetches a new token
        /// for the next request.
        /// </summary>
        void NewRequest()
        {
            foreach (var box in new[] { nick, discord, order, message })
                box.Text = "";
            topic.SelectedIndex = -1;
            consent.Checked = false;
            supDone.Visible = false;
            supForm.Visible = true;
            LoadToken(null);
        }

        // ----- Denetim yardımcıları -----
        T Add<T>(Control parent, T c, Func<string> text) where T : Control
        {
            parent.Controls.Add(c);
            if (text != null) Bind(c, text);
            return c;
        }

        /// <summary>
        /// UseMnemonic off makes an &amp; in server-supplied text show literally. A maximum width
        /// of 880 with height 0 wraps long text at 880 px with unlimited height.
        /// </summary>
        Label AddLabel(Control parent, Func<string> text, float size, FontStyle style)
        {
            return Add(parent, new Label { AutoSize = true, UseMnemonic = false, MaximumSize = new Size(880, 0), Font = new Font(Font.FontFamily, size, style) }, text);
        }

        Button AddButton(Control parent, Func<string> text, Action click)
        {
            var b = Add(parent, new Button { AutoSize = true }, text);
            b.Click += delegate { click(); };
            return b;
        }

        LinkLabel AddLink(Control parent, Func<string> text, Action click)
        {
            var l = Add(parent, new LinkLabel { AutoSize = true, Margin = new Padding(8, 6, 8, 3) }, text);
            l.LinkClicked += delegate { click(); };
            return l;
        }

        /// <summary>
        /// WrapContents is off, so a row grows wide instead of breaking. A TopDown row stacks its
        /// children vertically.
        /// </summary>
        FlowLayoutPanel Row(Control parent, FlowDirection direction = FlowDirection.LeftToRight)
        {
            return Add(parent, new FlowLayoutPanel { AutoSize = true, FlowDirection = direction, WrapContents = false }, null);
        }

        /// <summary>
        /// The caption goes in as its own label just before the box, so in a TopDown parent it sits
        /// above the field.
        /// </summary>
        T Field<T>(Control parent, string key, T box) where T : Control
        {
            AddLabel(parent, K(key), 9, FontStyle.Regular);
            box.Width = 520;
            return Add(parent, box, null);
        }

        /// <summary>
        /// The tab title is bound to the key. The filling panel is what callers add to, and its
        /// AutoScroll lets long content scroll.
        /// </summary>
        FlowLayoutPanel Page(TabControl tabs, string key)
        {
            var page = Add(tabs, new TabPage(), K(key));
            return Add(page, new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true, Padding = new Padding(16) }, null);
        }
    }
}
