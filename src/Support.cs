/*
 * Validates the support form locally, fetches a token from the support endpoint and posts the
 * request as JSON. Every outcome becomes a language key, so the form only has to display it. The
 * position in Topics is shared with the topic combo box: the selected index is sent as
 * Topics[index].
 */
using System;
using System.Collections.Generic;

namespace RenbeRio
{
    // Destek formu: destekApi'den jeton alır, talebi gönderir; sonuç Lang anahtarı olarak döner.
    internal static class Support
    {
        /// <summary>
        /// The order must match the combo box, which Relabel fills in this same order.
        /// </summary>
        public static readonly string[] Topics = { "connection", "technical", "gameplay", "purchase", "report", "other" };
        /// <summary>
        /// Only these server codes are passed on as their own keys; any other code becomes the
        /// generic failure.
        /// </summary>
        static readonly string[] Errors = { "csrf", "rate", "fast", "invalid", "topic", "consent", "unavailable" };

        // Formun kendi denetimi: hata anahtarı, geçerse null.
        public static string Check(string nick, int topic, string message, bool consent)
        {
            // Checked after trimming: a message of 19 x's padded with spaces counts as 19 and is
            // rejected. Lengths 20 to 2000 pass.
            int len = message.Trim().Length;
            if (nick.Trim().Length == 0 || len < 20 || len > 2000) return "sup.err.invalid";
            // -1 means nothing is selected.
            if (topic < 0 || topic >= Topics.Length) return "sup.err.topic";
            return consent ? null : "sup.err.consent";
        }

        public static string Token(string api)
        {
            // Any failure, including a response without a token, yields null, which the form
            // treats as the service being unavailable.
            try { return Json.Str(Web.Request(api, null), "token"); }
            catch (Exception ex)
            {
                Log.Write("Destek jetonu alınamadı: " + ex.Message);
                return null;
            }
        }

        // Talep numarası ticket'a yazılır ve null döner; yoksa sup.err.* anahtarı.
        public static string Send(string api, string token, string nick, string discord, int topic, string order, string message, out string ticket)
        {
            // Left null on every failure path, so callers read it only when the result is null.
            ticket = null;
            Dictionary<string, object> d;
            try
            {
                // The consent flag is always sent as true because Check has already refused
                // unchecked forms.
                d = Web.Request(api, new Dictionary<string, object>
                {
                    { "token", token }, { "nick", nick.Trim() }, { "discord", discord.Trim() }, { "konu", Topics[topic] },
                    { "siparis", order.Trim() }, { "mesaj", message.Trim() }, { "onay", true }
                });
            }
            catch (Exception ex)
            {
                Log.Write("Destek talebi gönderilemedi: " + ex.Message);
                return "sup.err.failed";
            }
            // A numeric ticket such as 1042 is converted to the string "1042" by Json.Str.
            string t = Json.Str(d, "talep");
            if (!string.IsNullOrWhiteSpace(t))
            {
                ticket = t.Trim();
                return null;
            }
            string code = Json.Str(d, "hata");
            // For example, an unknown code is reported as the generic failure, not passed through.
            return Array.IndexOf(Errors, code) >= 0 ? "sup.err." + code : "sup.err.failed";
        }
    }
}
