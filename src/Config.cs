/*
 * Builds the launcher settings in layers: the embedded launcher.json is applied first, then an
 * override file from a given path or the application folder, so any key missing from the override
 * keeps its embedded value. Apply copies only the keys it recognizes, validating addresses and
 * URLs on the way, and with remote set it takes just the connect address, the news "all" link, the
 * links and the news. LinkItem and NewsItem keep per-language translations and fall back to their
 * default text, while LauncherConfig.TextFor picks a header text from the Localized table, then
 * the Turkish value, then a built-in Lang string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace RenbeRio
{
    // Bir "Bağlantılar" satırı: buton yazısı + adres.
    internal sealed class LinkItem
    {
        public string Text;
        public string Url;

        // Aktif dil için yazı: çeviri tablosundaki yazı, o yoksa varsayılan (launcher.json'daki yazı).
        public Dictionary<string, string> Texts = new Dictionary<string, string>();
        /// <summary>
        /// Looks up the exact language code with the dictionary's default comparer. ReadLocalized
        /// stores lowercase codes, so a caller passing "EN" gets the fallback Text.
        /// </summary>
        public string TextFor(string lang)
        {
            string t;
            return Texts.TryGetValue(lang, out t) ? t : Text;
        }
    }

    // Bir duyuru satırı: başlık + tarih + kısa açıklama + (varsa) aç-butonu adresi.
    internal sealed class NewsItem
    {
        public string Title;
        public string Date;
        public string Text;
        public string Url;

        // Başlık ve açıklamanın çevirileri (launcher.json'daki baslik_xx ve metin_xx).
        public Dictionary<string, string> Titles = new Dictionary<string, string>();
        public Dictionary<string, string> Bodies = new Dictionary<string, string>();
        /// <summary>
        /// Same fallback rule as LinkItem.TextFor: the translated title for the exact code,
        /// otherwise Title.
        /// </summary>
        public string TitleFor(string lang)
        {
            string t;
            return Titles.TryGetValue(lang, out t) ? t : Title;
        }
        public string TextFor(string lang)
        {
            string t;
            return Bodies.TryGetValue(lang, out t) ? t : Text;
        }
    }

    /// <summary>
    /// Field initializers are the defaults, and Apply overwrites a field only when its key is
    /// present, so later layers change just what they name.
    /// </summary>
    internal sealed class LauncherConfig
    {
        public string ServerName = "ElteRen";
        // Oyuna bağlanma adresi.
        public string Connect = "";
        public string StatusAddress = "";
        public string StatusApi = "";
        public string UpdateUrl = "";
        public string FiveMDownload = "https://fivem.net/";
        // Oyun açılınca yapılacak iş (varsayılan "kucult").
        public string AfterPlay = "kucult";

        public string Headline = "SÜRÜŞE HAZIR";
        public string Tagline = "";
        public string Kicker = "";
        public bool Animate = true;

        public string SupportApi = "";
        public string SupportDiscord = "";
        public string Website = "https://elteren.example";
        public string Credit = "Zallator";

        public string StatsApi = "";

        // Duyuruların "tümü" bağlantısı.
        public string NewsMoreUrl = "";

        public List<LinkItem> Links = new List<LinkItem>();

        public List<NewsItem> News = new List<NewsItem>();

        // Çeviri tablosu: anahtar = "alan_dil" (ör. baslik_de), değer = o dildeki metin.
        // "baslik" Türkçe yazılır; "baslik_en"/"baslik_de" diğer diller için değerlerdir.
        public Dictionary<string, string> Localized = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        // Bir alan için aktif dildeki metni seçer: önce çeviri, sonra (yalnızca Türkçe'de)
        // yazılmış olan metin, en son gömülü varsayılan.
        public string TextFor(string field, string trValue, string builtinKey)
        {
            // Example: with lang "en" and field "baslik", "baslik_en" is looked up. If it is
            // missing, trValue is skipped because lang is not "tr", and the built-in string is
            // returned, so Turkish text never appears in another language.
            string lang = Lang.Current;
            string set;
            if (Localized.TryGetValue(field + "_" + lang, out set))
                return set;
            if (lang == "tr" && !string.IsNullOrEmpty(trValue))
                return trValue;
            return Lang.Get(builtinKey);
        }

        /// <summary>
        /// Scans every key of the object. For example "yazi_DE" with prefix "yazi" gives lang "de".
        /// Unsupported codes, non-string values and blank values are dropped, and a kept value is
        /// trimmed.
        /// </summary>
        static void ReadLocalized(Dictionary<string, object> o, string prefix, Dictionary<string, string> target)
        {
            foreach (var kv in o)
            {
                if (!kv.Key.StartsWith(prefix + "_", StringComparison.OrdinalIgnoreCase)) continue;
                string lang = kv.Key.Substring(prefix.Length + 1).ToLowerInvariant();
                string value = kv.Value as string;
                if (Lang.IsSupported(lang) && !string.IsNullOrWhiteSpace(value))
                    target[lang] = value.Trim();
            }
        }

        /// <summary>
        /// Replaced by the override path only after that file has been applied without an
        /// exception.
        /// </summary>
        public string Source = "gömülü launcher.json";

        /// <summary>
        /// A null overridePath means launcher.json in the application folder.
        /// </summary>
        public static LauncherConfig Load(string overridePath)
        {
            var c = new LauncherConfig();
            // Errors from the embedded text are not caught here and reach the caller.
            c.Apply(Json.Obj(Json.Parse(Embedded.Text("launcher.json"))), false);

            string path = overridePath ?? Path.Combine(Program.AppDir, "launcher.json");
            if (File.Exists(path))
            {
                try
                {
                    // If Apply throws part way through, the fields it had already set keep their
                    // new values, while Source keeps the embedded label.
                    c.Apply(Json.Obj(Json.Parse(File.ReadAllText(path, Encoding.UTF8))), false);
                    c.Source = path;
                }
                catch (Exception ex)
                {
                    c.LoadError = Path.GetFileName(path) + " okunamadı: " + ex.Message;
                    Log.Write(c.LoadError);
                }
            }
            return c;
        }

        /// <summary>
        /// Stays null unless the override file failed. The message joins the file name with the
        /// exception message.
        /// </summary>
        public string LoadError;

        /// <summary>
        /// Accepts either cfx.re/join/ followed by 3 to 16 letters or digits, or a host made of
        /// letters, digits, dots and hyphens that starts and ends with a letter or digit,
        /// optionally followed by a colon and 1 to 5 digits.
        /// </summary>
        static readonly Regex AddressPattern = new Regex(
            @"^(cfx\.re/join/[a-z0-9]{3,16}|[a-z0-9]([a-z0-9.\-]*[a-z0-9])?(:\d{1,5})?)$",
            RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        // Adresler önce burada denetlenir; geçersizse null döner.
        public static string NormalizeAddress(string value)
        {
            if (value == null) return null;
            string a = value.Trim();
            a = Regex.Replace(a, @"^(connect\s+|fivem://connect/|https?://)", "", RegexOptions.IgnoreCase).Trim().TrimEnd('/');
            return AddressPattern.IsMatch(a) ? a : null;
        }

        /// <summary>
        /// With remote true, every branding, API and text key is ignored, and only baglantiAdresi,
        /// duyurularTumu, linkler and duyurular are read.
        /// </summary>
        public void Apply(Dictionary<string, object> d, bool remote)
        {
            if (d == null) throw new FormatException("JSON nesnesi bekleniyordu");
            string s;

            if (!remote)
            {
                if ((s = Json.Str(d, "sunucuAdi")) != null) ServerName = s.Trim();
                // An invalid status address clears the field rather than keeping the earlier
                // value. durumApi, destekApi, destekDiscord and istatistikApi behave the same way,
                // while fivemIndir and webSitesi ignore an invalid value and keep the previous
                // one.
                if ((s = Json.Str(d, "durumAdresi")) != null) StatusAddress = NormalizeAddress(s) ?? "";
                if ((s = Json.Str(d, "durumApi")) != null) StatusApi = Web.IsWebUrl(s) ? s.Trim() : "";
                if ((s = Json.Str(d, "guncellemeAdresi")) != null) UpdateUrl = s.Trim();
                if ((s = Json.Str(d, "fivemIndir")) != null && Web.IsWebUrl(s)) FiveMDownload = s.Trim();
                // Stored trimmed and lowercased.
                if ((s = Json.Str(d, "oynaSonrasi")) != null) AfterPlay = s.Trim().ToLowerInvariant();

                if ((s = Json.Str(d, "baslik")) != null) Headline = s.Trim();
                if ((s = Json.Str(d, "altBaslik")) != null) Tagline = s.Trim();
                if ((s = Json.Str(d, "ustYazi")) != null) Kicker = s.Trim();

                // The support and stats endpoints are checked with Updater.IsAllowedUrl, not
                // Web.IsWebUrl, and a rejected value empties the field.
                if ((s = Json.Str(d, "destekApi")) != null) SupportApi = Updater.IsAllowedUrl(s.Trim()) ? s.Trim() : "";
                if ((s = Json.Str(d, "destekDiscord")) != null) SupportDiscord = Web.IsWebUrl(s) ? s.Trim() : "";
                if ((s = Json.Str(d, "webSitesi")) != null && Web.IsWebUrl(s)) Website = s.Trim().TrimEnd('/');
                if ((s = Json.Str(d, "yapimci")) != null) Credit = s.Trim();
                if ((s = Json.Str(d, "istatistikApi")) != null) StatsApi = Updater.IsAllowedUrl(s.Trim()) ? s.Trim() : "";

                // Çeviriler: "baslik_en", "altBaslik_tr", "ustYazi_de" ...
                foreach (var kv in d)
                {
                    // Only the three header fields followed by a two-letter code match. For
                    // example "altBaslik_EN" is stored as Localized["altBaslik_en"], while
                    // non-string values and unsupported codes are skipped.
                    Match m = Regex.Match(kv.Key, @"^(baslik|altBaslik|ustYazi)_([a-z]{2})$", RegexOptions.IgnoreCase);
                    if (!m.Success) continue;
                    string text = kv.Value as string;
                    if (text == null) continue;
                    string lang = m.Groups[2].Value.ToLowerInvariant();
                    if (!Lang.IsSupported(lang)) continue;
                    Localized[m.Groups[1].Value + "_" + lang] = text.Trim();
                }

                if ((s = Json.Str(d, "animasyon")) != null)
                {
                    string a = s.Trim().ToLowerInvariant();
                    // The trimmed, lowercased value turns animation off only for the six listed
                    // words. Anything else, such as "no" or "off", leaves it on.
                    Animate = !(a == "false" || a == "0" || a == "hayir" || a == "hayır" || a == "kapali" || a == "kapalı");
                }
            }

            // Bağlantı adresi ayrı ayrı denetlenir: bozuk bir satır sessizce atılmasın diye loglanır.
            if ((s = Json.Str(d, "baglantiAdresi")) != null && s.Trim().Length > 0)
            {
                // A blank value is skipped entirely, and an invalid one is logged and keeps the
                // previous Connect.
                string normalized = NormalizeAddress(s);
                if (normalized != null) Connect = normalized;
                else Log.Write("Geçersiz baglantiAdresi yok sayıldı: " + s);
            }

            // An invalid URL clears the link.
            if ((s = Json.Str(d, "duyurularTumu")) != null) NewsMoreUrl = Web.IsWebUrl(s) ? s.Trim() : "";

            // When the array is present, the whole list is replaced, so an empty array removes all
            // links. Items without text or without a valid web URL are dropped.
            var lk = Json.Arr(Json.Get(d, "linkler"));
            if (lk != null)
            {
                var list = new List<LinkItem>();
                foreach (object it in lk)
                {
                    var o = Json.Obj(it);
                    string text = Json.Str(o, "yazi");
                    string url = Json.Str(o, "adres");
                    if (!string.IsNullOrWhiteSpace(text) && Web.IsWebUrl(url))
                    {
                        var item = new LinkItem { Text = text.Trim(), Url = url.Trim() };
                        ReadLocalized(o, "yazi", item.Texts);
                        list.Add(item);
                    }
                }
                Links = list;
            }
            // Replaced wholesale like the links. Items without a title are dropped, a missing date
            // or text becomes "", and an invalid address becomes a null Url.
            var arr = Json.Arr(Json.Get(d, "duyurular"));
            if (arr != null)
            {
                var list = new List<NewsItem>();
                foreach (object it in arr)
                {
                    var o = Json.Obj(it);
                    string title = Json.Str(o, "baslik");
                    if (string.IsNullOrWhiteSpace(title)) continue;
                    string url = Json.Str(o, "adres");
                    var item = new NewsItem
                    {
                        Title = title.Trim(),
                        Date = (Json.Str(o, "tarih") ?? "").Trim(),
                        Text = (Json.Str(o, "metin") ?? "").Trim(),
                        Url = Web.IsWebUrl(url) ? url.Trim() : null,
                    };
                    ReadLocalized(o, "baslik", item.Titles);
                    ReadLocalized(o, "metin", item.Bodies);
                    list.Add(item);
                }
                News = list;
            }
        }
    }

    // FiveM kurulu mu ve oyun nasıl başlatılacak?
    internal sealed class FiveMInfo
    {
        public string ExePath;          // bilinen çalıştırılabilir, bulununca
        public bool HasProtocol;        // fivem:// protokolü kayıtlı
        public bool Found { get { return ExePath != null || HasProtocol; } }
        /// <summary>
        /// Labels where ExePath came from and stays "" when nothing was found.
        /// </summary>
        public string Source = "";
    }
}
