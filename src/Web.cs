/*
 * Wraps JavaScriptSerializer for parsing and writing, with lookups that accept a null dictionary,
 * and sends GET or JSON POST requests that return the top-level object. It also opens URLs through
 * the shell and turns status and stats endpoints into display strings. Because every lookup
 * tolerates null, a failed or non-object response flows through as missing values instead of
 * exceptions; only the network call itself is wrapped in try blocks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;

namespace RenbeRio
{
    internal static class Json
    {
        public static object Parse(string text)
        {
            // Objects come back as Dictionary<string, object>, arrays as object arrays (which
            // satisfy IList<object>), and numbers as int, long or decimal.
            return new JavaScriptSerializer().DeserializeObject(text);
        }

        public static string Write(object value)
        {
            return new JavaScriptSerializer().Serialize(value);
        }

        public static Dictionary<string, object> Obj(object o)
        {
            // Null for anything that is not a JSON object, such as a top-level array or string.
            return o as Dictionary<string, object>;
        }

        public static IList<object> Arr(object o)
        {
            return o as IList<object>;
        }

        public static object Get(Dictionary<string, object> d, string key)
        {
            object v;
            // A null dictionary or a missing key both give null.
            return d != null && d.TryGetValue(key, out v) ? v : null;
        }

        // Metin olduğu gibi; sayı ve true/false değişmez kültürde metne çevrilir.
        public static string Str(Dictionary<string, object> d, string key)
        {
            object v = Get(d, key);
            if (v is string) return (string)v;
            // Lower-case, matching the JSON literals.
            if (v is bool) return (bool)v ? "true" : "false";
            // Culture-independent, so 37 becomes "37" and a decimal keeps a dot.
            if (v is int || v is long || v is decimal || v is double) return Convert.ToString(v, CultureInfo.InvariantCulture);
            return null;
        }
    }

    internal static class Web
    {
        public static bool IsWebUrl(string s)
        {
            Uri u;
            // Trimmed before parsing, so surrounding spaces do not reject a valid link.
            return s != null && Uri.TryCreate(s.Trim(), UriKind.Absolute, out u)
                && (u.Scheme == Uri.UriSchemeHttp || u.Scheme == Uri.UriSchemeHttps);
        }

        // GET (body null) ya da JSON POST; hata kodlu cevabın gövdesi de okunur.
        public static Dictionary<string, object> Request(string url, object body)
        {
            var req = (HttpWebRequest)WebRequest.Create(url);
            // Ten seconds; a timeout surfaces as an exception to the caller.
            req.Timeout = 10000;
            if (body != null)
            {
                byte[] data = Encoding.UTF8.GetBytes(Json.Write(body));
                req.Method = "POST";
                req.ContentType = "application/json";
                using (var s = req.GetRequestStream()) s.Write(data, 0, data.Length);
            }
            WebResponse resp;
            try { resp = req.GetResponse(); }
            catch (WebException ex)
            {
                // No response at all, such as a refused connection or a timeout, is rethrown. An
                // error status with a body is read like a success, which is how Support sees the
                // server's error code on a 400.
                if (ex.Response == null) throw;
                resp = ex.Response;
            }
            using (resp)
            using (var r = new StreamReader(resp.GetResponseStream(), Encoding.UTF8))
                return Json.Obj(Json.Parse(r.ReadToEnd()));
        }

        public static void Open(string url)
        {
            // Shell execution hands the URL to the default handler. Failures are only logged, so a
            // broken link never throws into a click handler.
            try { using (Process.Start(new ProcessStartInfo(url) { UseShellExecute = true })) { } }
            catch (Exception ex) { Log.Write("Adres açılamadı: " + url + " (" + ex.Message + ")"); }
        }
    }

    internal static class ServerStatus
    {
        public static string Url(LauncherConfig c)
        {
            // An explicit status API wins over the server address.
            if (c.StatusApi != "") return c.StatusApi;
            // A host:port gets the http scheme and the dynamic.json path; with neither set, status
            // is off.
            return c.StatusAddress != "" ? "http://" + c.StatusAddress + "/dynamic.json" : null;
        }

        // null: cevap yok (OFFLINE); "": cevap var, sayı yok; yoksa "n / max".
        public static string Players(string url)
        {
            Dictionary<string, object> d;
            try { d = Web.Request(url, null); }
            catch (Exception ex)
            {
                Log.Write("Sunucu durumu alınamadı: " + ex.Message);
                return null;
            }
            // Answers wrapped in a Data object are unwrapped; otherwise the top level is used.
            d = Json.Obj(Json.Get(d, "Data")) ?? d;
            int n, max;
            // Both counts must parse, from a string or a number; for example, 37 and "128" give
            // "37 / 128". Anything less gives an empty string.
            return int.TryParse(Json.Str(d, "clients"), out n) && int.TryParse(Json.Str(d, "sv_maxclients"), out max)
                ? n + " / " + max : "";
        }

        // aktif, zirve, kayitli; eksik sayı "—".
        public static string[] Tiles(string url)
        {
            // Stays null on failure, so every tile below falls back to a dash.
            Dictionary<string, object> d = null;
            try { d = Web.Request(url, null); }
            catch (Exception ex) { Log.Write("İstatistik alınamadı: " + ex.Message); }
            var tiles = new[] { "aktif", "zirve", "kayitli" };
            for (int i = 0; i < tiles.Length; i++)
            {
                long n;
                // N0 with the invariant culture groups thousands with commas: 15873 becomes
                // "15,873".
                tiles[i] = long.TryParse(Json.Str(d, tiles[i]), NumberStyles.Integer, CultureInfo.InvariantCulture, out n)
                    ? n.ToString("N0", CultureInfo.InvariantCulture) : "—";
            }
            return tiles;
        }
    }
}
