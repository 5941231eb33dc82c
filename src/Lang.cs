/*
 * Picks one of six interface languages and turns text keys into the translated string for that
 * language. Init chooses the starting language from a caller-supplied code, then the saved file,
 * then Windows culture and region through Detect. Save switches the language and writes the choice
 * to disk. Get and F read the shared Current field on every call, so a change affects only text
 * fetched afterwards, not strings already shown. Each key in Table holds one row with a slot per
 * language, and the slot is chosen by the language code's position in Codes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace RenbeRio
{
    /// <summary>
    /// Yerelleştirilmiş metinler. Seçilen dil logs/dil.txt dosyasında saklanır.
    /// </summary>
    internal static class Lang
    {
        /// <summary>Desteklenen diller; sıra, Table satırlarındaki çeviri sırasıyla aynıdır.</summary>
        public static readonly string[] Codes = { "tr", "en", "de", "az", "ru", "fr" };
        /// <summary>
        /// Display names parallel to Codes: Names[i] is the label for Codes[i], so both arrays must
        /// keep the same length and order, for example in a language picker.
        /// </summary>
        public static readonly string[] Names = { "Türkçe", "English", "Deutsch", "Azərbaycan", "Русский", "Français" };

        /// <summary>
        /// Active language code, shared by every lookup. It is a public writable field, so callers
        /// can assign it directly without IsSupported. Index then maps an unknown value to the
        /// first slot, which is Turkish.
        /// </summary>
        public static string Current = "tr";

        /// <summary>
        /// Membership test used by Init, Save and Detect before any code is accepted.
        /// </summary>
        public static bool IsSupported(string code)
        {
            // Array.IndexOf uses ordinal string equality, so the match is case-sensitive: "EN" or
            // " en" is rejected. Null returns false before the search runs.
            return code != null && Array.IndexOf(Codes, code) >= 0;
        }

        /// <summary>
        /// Açılış sırası: parametre > logs/dil.txt > system locale > İngilizce.
        /// dil.txt yalnızca Save ile değişir.
        /// </summary>
        public static void Init(string forced)
        {
            // A caller-supplied code wins outright. It is not trimmed or lowercased here, unlike
            // the file contents, so it must already be an exact lowercase code such as "de".
            if (IsSupported(forced))
            {
                // This forced choice is not written to disk. The saved file stays as it was, and
                // the next start without a forced code falls back to it.
                Current = forced;
                // Returning here skips both the file read and system detection.
                return;
            }

            // File problems such as a locked file, missing permission or bad path are swallowed on
            // purpose. Any failure simply moves on to Detect instead of stopping startup.
            try
            {
                // A missing file is the normal first-run case and goes straight to Detect.
                if (File.Exists(FilePath))
                {
                    // Trim removes a trailing newline or spaces left by hand editing, and
                    // ToLowerInvariant makes "DE" acceptable. Encoding.UTF8 also reads a file that
                    // starts with a byte-order mark.
                    string s = File.ReadAllText(FilePath, Encoding.UTF8).Trim().ToLowerInvariant();
                    // Empty or unknown file contents, for example "xx", are ignored rather than
                    // reported, and detection runs instead.
                    if (IsSupported(s))
                    {
                        // A valid saved choice takes precedence over the machine's culture
                        // settings.
                        Current = s;
                        return;
                    }
                }
            }
            catch
            {
            }

            // Reached when there is no usable forced code and no usable saved file. The detected
            // result is kept in memory only; Init never writes it back.
            Current = Detect();
        }

        /// <summary>
        /// Changes the active language and remembers it for later starts. This is the only method
        /// here that writes the language file.
        /// </summary>
        public static void Save(string code)
        {
            // An unsupported code, including null or wrong case, leaves both Current and the file
            // untouched.
            if (!IsSupported(code)) return;
            // Current is set before the write is attempted, so the new language applies to this
            // session even if saving fails below.
            Current = code;
            // Write failures are swallowed. In that case the switch lasts only until the program
            // exits, and the next Init reads the old file or runs detection.
            try
            {
                // Creates the folder if it does not exist yet and does nothing if it already
                // exists, so the first save on a fresh machine still works.
                Directory.CreateDirectory(Log.Dir);
                // Writes the bare code with no newline and without a byte-order mark
                // (UTF8Encoding(false)), so the file holds exactly what Init expects after
                // trimming.
                File.WriteAllText(FilePath, code, new UTF8Encoding(false));
            }
            catch
            {
            }
        }

        /// <summary>
        /// The single path used by both Init and Save, so reading and writing always target the
        /// same file inside Log.Dir.
        /// </summary>
        private static string FilePath
        {
            // Path.Combine inserts the separator, so Log.Dir does not need a trailing slash.
            get { return Path.Combine(Log.Dir, "dil.txt"); }
        }

        /// <summary>
        /// Önce Windows arayüz dili, sonra biçim dili (İngilizce dışındaysa),
        /// sonra bölge; hiçbiri uymazsa İngilizce.
        /// </summary>
        public static string Detect()
        {
            // The UI culture is the display language. A language in Codes is accepted unless it is
            // English.
            string uiLang = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            // English is skipped here so a more specific hint later can win. For example, an
            // English Windows UI with German format settings yields "de" in the next step rather
            // than "en".
            if (uiLang != "en" && IsSupported(uiLang)) return uiLang;

            // The format culture controls number and date settings and is often localized even
            // when the UI language is English.
            string formatLang = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
            // The same rule applies as for the UI language: a supported, non-English code is
            // returned. If both cultures are English or unsupported, control reaches the region
            // check.
            if (IsSupported(formatLang) && formatLang != "en") return formatLang;

            // RegionInfo.CurrentRegion can throw on some culture setups. The catch lets detection
            // continue to the final fallbacks.
            try
            {
                // Maps country codes to a language for users whose UI and format cultures were
                // English or unsupported. For example, UI "en", format "en" and region "AT" gives
                // "de".
                switch (RegionInfo.CurrentRegion.TwoLetterISORegionName)
                {
                    // Turkey and Cyprus both map to Turkish.
                    case "TR":
                    case "CY": return "tr";
                    // Switzerland maps to German even though other languages are also spoken
                    // there. This case only runs after both culture checks failed to give a
                    // non-English match.
                    case "CH":
                    case "DE":
                    case "AT": return "de";
                    // Azerbaijan has its own translation column.
                    case "AZ": return "az";
                    // Belarus, Kazakhstan and Kyrgyzstan are grouped with Russia and use the
                    // Russian translations.
                    case "RU":
                    case "BY":
                    case "KZ":
                    case "KG": return "ru";
                    // Belgium and Luxembourg are grouped with France and use French.
                    case "BE":
                    case "FR":
                    case "LU": return "fr";
                }
            }
            catch
            {
            }

            // Ukrainian, Belarusian and Kazakh UI languages have no column of their own, so they
            // fall back to Russian. Only the UI language is checked here. For example, UI "uk"
            // with region "UA" misses the switch and returns "ru".
            if (uiLang == "uk" || uiLang == "be" || uiLang == "kk") return "ru";
            // Final fallback when no culture or region matched, including English-speaking regions
            // and any unsupported language.
            return "en";
        }

        /// <summary>
        /// Slot in each Table row for the active language, taken from its position in Codes. For
        /// example, "az" gives 3.
        /// </summary>
        private static int Index
        {
            // Array.IndexOf returns -1 for a code not in Codes, such as a value assigned directly
            // to Current. Math.Max clamps that to 0, so lookups fall back to the Turkish column
            // instead of failing.
            get { return Math.Max(0, Array.IndexOf(Codes, Current)); }
        }

        /// <summary>
        /// Returns the text for a key in the active language. Every row must have one entry per
        /// code, in Codes order, or an index past the row's end would throw.
        /// </summary>
        public static string Get(string key)
        {
            string[] row;
            // An unknown key returns the key itself, for example Get("missing.key") gives
            // "missing.key". A typo then shows up on screen rather than throwing.
            if (!Table.TryGetValue(key, out row)) return key;
            // A null slot in a row falls back to the Turkish text in slot 0. A null in slot 0 as
            // well would return null.
            return row[Index] ?? row[0];
        }

        /// <summary>
        /// Looks up a template with Get and fills in its {0}-style placeholders. Word order differs
        /// by language, so the placeholder can sit anywhere in the text.
        /// </summary>
        public static string F(string key, params object[] args)
        {
            // InvariantCulture formats numeric arguments the same way whatever the active language
            // is. For example, F("upd.progress", 42) gives "Updating… 42%" in English and
            // "Güncelleniyor… %42" in Turkish. If the key is unknown, the key itself becomes the
            // format string, and stray braces in a translation would make string.Format throw
            // FormatException.
            return string.Format(CultureInfo.InvariantCulture, Get(key), args);
        }

        /// <summary>
        /// Çeviri sırası Codes ile aynı olmalı: tr, en, de, az, ru, fr.
        /// </summary>
        private static readonly Dictionary<string, string[]> Table =
            new Dictionary<string, string[]>
        {
            // ----- Karşılama / anlatım -----
            { "headline", new[] {
                "SÜRÜŞE HAZIR",
                "READY TO DRIFT",
                "BEREIT ZUM DRIFTEN",
                "SÜRÜŞƏ HAZIR",
                "ГОТОВ К ДРИФТУ",
                "PRÊT À DRIFTER" } },

            { "tagline", new[] {
                "Freeroam • Drift • CNR • Roleplay • Yarış • Modlu Araçlar",
                "Freeroam • Drift • CNR • Roleplay • Racing • Custom Cars",
                "Freeroam • Drift • CNR • Roleplay • Rennen • Custom-Autos",
                "Freeroam • Drift • CNR • Roleplay • Yarış • Modlu Maşınlar",
                "Фрироам • Дрифт • CNR • Ролеплей • Гонки • Кастом авто",
                "Freeroam • Drift • CNR • Roleplay • Courses • Voitures custom" } },

            { "kicker", new[] {
                "FIVEM SUNUCUSU  •  TR · EN · DE · AZ · RU · FR",
                "FIVEM SERVER  •  TR · EN · DE · AZ · RU · FR",
                "FIVEM-SERVER  •  TR · EN · DE · AZ · RU · FR",
                "FIVEM SERVERİ  •  TR · EN · DE · AZ · RU · FR",
                "СЕРВЕР FIVEM  •  TR · EN · DE · AZ · RU · FR",
                "SERVEUR FIVEM  •  TR · EN · DE · AZ · RU · FR" } },

            // ----- Düğmeler -----
            { "play", new[] { "OYNA", "PLAY", "SPIELEN", "OYNA", "ИГРАТЬ", "JOUER" } },
            { "play.sub", new[] {
                "ElteRen'e doğrudan bağlan",
                "Join ElteRen directly",
                "Direkt mit ElteRen verbinden",
                "ElteRen-ə birbaşa qoşul",
                "Прямое подключение к ElteRen",
                "Rejoindre ElteRen directement" } },

            { "launching", new[] { "AÇILIYOR…", "LAUNCHING…", "STARTET…", "AÇILIR…", "ЗАПУСК…", "LANCEMENT…" } },
            { "launching.sub", new[] {
                "FiveM başlatılıyor",
                "Starting FiveM",
                "FiveM wird gestartet",
                "FiveM başladılır",
                "Запускаем FiveM",
                "Démarrage de FiveM" } },

            { "getfivem", new[] { "FIVEM İNDİR", "GET FIVEM", "FIVEM LADEN", "FIVEM YÜKLƏ", "СКАЧАТЬ FIVEM", "OBTENIR FIVEM" } },
            { "getfivem.sub", new[] {
                "Önce FiveM kurulmalı",
                "FiveM must be installed first",
                "Zuerst FiveM installieren",
                "Əvvəlcə FiveM quraşdırılmalıdır",
                "Сначала установите FiveM",
                "Installez d'abord FiveM" } },

            // ----- Sunucu satırı -----
            { "note.ready", new[] {
                "✓  FiveM hazır  ·  sunucu listesi açılmadan doğrudan bağlanır",
                "✓  FiveM ready  ·  joins directly, no server list",
                "✓  FiveM bereit  ·  direkte Verbindung ohne Serverliste",
                "✓  FiveM hazırdır  ·  server siyahısı açılmadan birbaşa qoşulur",
                "✓  FiveM готов  ·  прямое подключение без списка серверов",
                "✓  FiveM prêt  ·  connexion directe, sans liste de serveurs" } },
            { "note.missing", new[] {
                "FiveM bulunamadı. Önce FiveM'i kur ve bir kez aç.",
                "FiveM not found. Install FiveM and open it once.",
                "FiveM nicht gefunden. Installiere FiveM und starte es einmal.",
                "FiveM tapılmadı. FiveM-i quraşdır və bir dəfə aç.",
                "FiveM не найден. Установите FiveM и запустите его один раз.",
                "FiveM introuvable. Installez FiveM et lancez-le une fois." } },
            { "note.retry", new[] {
                "Zaten kurulu mu? Yine de bağlanmayı dene",
                "Already installed? Try to connect anyway",
                "Schon installiert? Trotzdem verbinden",
                "Artıq quraşdırılıb? Yenə də qoşulmağa çalış",
                "Уже установлен? Всё равно подключиться",
                "Déjà installé ? Se connecter quand même" } },
            { "note.launching", new[] {
                "FiveM açılıyor, doğrudan ElteRen'e bağlanacaksın…",
                "FiveM is starting, you will join ElteRen directly…",
                "FiveM startet, du wirst direkt mit ElteRen verbunden…",
                "FiveM açılır, birbaşa ElteRen-ə qoşulacaqsan…",
                "FiveM запускается, вы сразу подключитесь к ElteRen…",
                "FiveM démarre, vous allez rejoindre ElteRen directement…" } },
            { "note.download", new[] {
                "FiveM indirme sayfası açıldı. Kurup bir kez açtıktan sonra tekrar OYNA'ya bas.",
                "FiveM download page opened. Install it, open it once, then press PLAY again.",
                "FiveM-Downloadseite geöffnet. Installieren, einmal starten, dann erneut SPIELEN drücken.",
                "FiveM yükləmə səhifəsi açıldı. Quraşdırıb bir dəfə açdıqdan sonra yenidən OYNA düyməsinə bas.",
                "Открыта страница загрузки FiveM. Установите, запустите один раз и снова нажмите ИГРАТЬ.",
                "Page de téléchargement de FiveM ouverte. Installez-le, lancez-le une fois, puis cliquez sur JOUER." } },
            { "note.failed", new[] {
                "FiveM başlatılamadı: {0}",
                "Could not start FiveM: {0}",
                "FiveM konnte nicht gestartet werden: {0}",
                "FiveM başladıla bilmədi: {0}",
                "Не удалось запустить FiveM: {0}",
                "Impossible de démarrer FiveM : {0}" } },
            { "note.noaddr", new[] {
                "Sunucu adresi ayarlanmamış (launcher.json → baglantiAdresi).",
                "Server address is not set (launcher.json → baglantiAdresi).",
                "Serveradresse fehlt (launcher.json → baglantiAdresi).",
                "Server ünvanı təyin edilməyib (launcher.json → baglantiAdresi).",
                "Адрес сервера не задан (launcher.json → baglantiAdresi).",
                "Adresse du serveur non définie (launcher.json → baglantiAdresi)." } },
            { "note.test", new[] {
                "TEST: {0}",
                "TEST: {0}",
                "TEST: {0}",
                "TEST: {0}",
                "ТЕСТ: {0}",
                "TEST : {0}" } },

            // ----- Canlı durum paneli -----
            { "status.checking", new[] { "KONTROL EDİLİYOR", "CHECKING", "WIRD GEPRÜFT", "YOXLANILIR", "ПРОВЕРКА", "VÉRIFICATION" } },
            { "status.online", new[] { "ÇEVRİMİÇİ", "ONLINE", "ONLINE", "ONLAYN", "ОНЛАЙН", "EN LIGNE" } },
            { "status.offline", new[] { "ÇEVRİMDIŞI", "OFFLINE", "OFFLINE", "OFLAYN", "ОФЛАЙН", "HORS LIGNE" } },
            { "status.nocount", new[] {
                "oyuncu sayısı yok",
                "player count unavailable",
                "Spielerzahl unbekannt",
                "oyunçu sayı yoxdur",
                "число игроков неизвестно",
                "nombre de joueurs inconnu" } },
            { "status.unreachable", new[] {
                "sunucuya ulaşılamıyor",
                "server unreachable",
                "Server nicht erreichbar",
                "serverə çatmaq olmur",
                "сервер недоступен",
                "serveur injoignable" } },
            { "tile.active", new[] { "24 SAAT AKTİF", "ACTIVE 24H", "AKTIV 24 STD.", "24 SAAT AKTİV", "ЗА 24 ЧАСА", "ACTIFS 24 H" } },
            { "tile.peak", new[] { "ZİRVE", "PEAK", "SPITZE", "ZİRVƏ", "ПИК", "PIC" } },
            { "tile.accounts", new[] { "KAYITLI OYUNCU", "REGISTERED", "REGISTRIERT", "QEYDİYYATLI", "АККАУНТОВ", "INSCRITS" } },

            // ----- Duyurular / güncelleme / bilgi -----
            { "news", new[] { "DUYURULAR", "NEWS", "NEUIGKEITEN", "ELANLAR", "НОВОСТИ", "ACTUALITÉS" } },
            { "news.all", new[] { "TÜMÜ  ›", "ALL  ›", "ALLE  ›", "HAMISI  ›", "ВСЕ  ›", "TOUT  ›" } },
            { "copy", new[] { "KOPYALA", "COPY", "KOPIEREN", "KOPYALA", "КОПИРОВАТЬ", "COPIER" } },
            { "copied", new[] { "KOPYALANDI ✓", "COPIED ✓", "KOPIERT ✓", "KOPYALANDI ✓", "СКОПИРОВАНО ✓", "COPIÉ ✓" } },
            { "upd.ok", new[] { "Güncel", "Up to date", "Aktuell", "Aktualdır", "Актуально", "À jour" } },
            { "upd.progress", new[] {
                "Güncelleniyor… %{0}",
                "Updating… {0}%",
                "Aktualisiere… {0} %",
                "Yenilənir… %{0}",
                "Обновление… {0}%",
                "Mise à jour… {0} %" } },
            { "upd.restart", new[] { "Yeniden başlatılıyor…", "Restarting…", "Neustart…", "Yenidən başladılır…", "Перезапуск…", "Redémarrage…" } },
            { "upd.install", new[] {
                "Yeni sürüm v{0} · GÜNCELLE",
                "New version v{0} · UPDATE",
                "Neue Version v{0} · UPDATE",
                "Yeni versiya v{0} · YENİLƏ",
                "Версия v{0} · ОБНОВИТЬ",
                "Version v{0} · METTRE À JOUR" } },
            { "upd.link", new[] {
                "Yeni sürüm v{0} · İNDİR",
                "New version v{0} · DOWNLOAD",
                "Neue Version v{0} · LADEN",
                "Yeni versiya v{0} · YÜKLƏ",
                "Версия v{0} · СКАЧАТЬ",
                "Version v{0} · TÉLÉCHARGER" } },
            { "upd.failed.link", new[] {
                "Güncelleme kurulamadı · İNDİR",
                "Update failed · DOWNLOAD",
                "Update fehlgeschlagen · LADEN",
                "Yeniləmə alınmadı · YÜKLƏ",
                "Ошибка обновления · СКАЧАТЬ",
                "Échec de la mise à jour · TÉLÉCHARGER" } },
            { "upd.failed", new[] {
                "Güncelleme kurulamadı",
                "Update failed",
                "Update fehlgeschlagen",
                "Yeniləmə alınmadı",
                "Ошибка обновления",
                "Échec de la mise à jour" } },

            // ----- Sekmeler / modlar -----
            { "tab.home", new[] { "ANA SAYFA", "HOME", "START", "ANA SƏHİFƏ", "ГЛАВНАЯ", "ACCUEIL" } },
            { "tab.support", new[] { "DESTEK", "SUPPORT", "SUPPORT", "DƏSTƏK", "ПОДДЕРЖКА", "SUPPORT" } },
            { "credit", new[] { "Yapımcı: {0}", "Made by {0}", "Entwickelt von {0}", "Hazırlayan: {0}", "Разработчик: {0}", "Créé par {0}" } },
            { "modes", new[] { "OYUN MODLARI", "GAME MODES", "SPIELMODI", "OYUN REJİMLƏRİ", "РЕЖИМЫ ИГРЫ", "MODES DE JEU" } },
            { "mode.freeroam", new[] { "FREEROAM", "FREEROAM", "FREEROAM", "FREEROAM", "СВОБОДНАЯ ЕЗДА", "FREEROAM" } },
            { "mode.freeroam.sub", new[] {
                "Modlu araçlar, serbest sürüş",
                "Custom cars, free driving",
                "Custom-Autos, freies Fahren",
                "Modlu maşınlar, sərbəst sürüş",
                "Кастомные авто, свободная езда",
                "Voitures custom, conduite libre" } },
            { "mode.cnr", new[] { "POLİS HIRSIZ", "COPS & ROBBERS", "COPS & ROBBERS", "POLİS OĞRU", "ПОЛИЦИЯ И ГРАБИТЕЛИ", "FLICS ET VOLEURS" } },
            { "mode.cnr.sub", new[] {
                "Kovalamacanın tarafını seç",
                "Choose your side of the chase",
                "Wähle deine Seite der Jagd",
                "Təqibdə tərəfini seç",
                "Выбери сторону погони",
                "Choisis ton camp" } },
            { "mode.roleplay", new[] { "ROL MODU", "ROLEPLAY", "ROLLENSPIEL", "ROL REJİMİ", "РОЛЕВОЙ РЕЖИМ", "ROLEPLAY" } },
            { "mode.roleplay.sub", new[] {
                "/rolmodu ile isteğe bağlı",
                "Optional, via /rolmodu",
                "Optional über /rolmodu",
                "/rolmodu ilə istəyə bağlı",
                "По желанию: /rolmodu",
                "Facultatif via /rolmodu" } },
            { "mode.gunpvp", new[] { "GUNPVP", "GUNPVP", "GUNPVP", "GUNPVP", "GUNPVP", "GUNPVP" } },
            { "mode.gunpvp.sub", new[] {
                "Nişanını ve reflekslerini dene",
                "Test your aim and reflexes",
                "Teste Zielen und Reflexe",
                "Nişanını və reflekslərini yoxla",
                "Проверь меткость и реакцию",
                "Teste ta visée et tes réflexes" } },

            // ----- Destek sekmesi -----
            { "sup.kicker", new[] { "DESTEK", "SUPPORT", "SUPPORT", "DƏSTƏK", "ПОДДЕРЖКА", "SUPPORT" } },
            { "sup.title", new[] {
                "Birlikte çözelim.",
                "Let’s work it out together.",
                "Wir helfen dir weiter.",
                "Birlikdə həll edək.",
                "Решим вместе.",
                "Trouvons la solution ensemble." } },
            { "sup.intro", new[] {
                "Talebin Discord’a iletilir. Yanıt için Discord üzerinden ekiple iletişimde kal.",
                "Your request goes to Discord. Stay in touch with the team on Discord for a reply.",
                "Deine Anfrage geht an Discord. Bleibe dort mit dem Team für die Antwort in Kontakt.",
                "Sorğun Discord’a göndərilir. Cavab üçün komanda ilə Discord’da əlaqədə qal.",
                "Обращение уйдёт в Discord. Для ответа оставайся на связи с командой там.",
                "La demande est envoyée sur Discord. Reste en contact avec l’équipe sur Discord pour la réponse." } },
            { "sup.nick", new[] { "FiveM nickin nedir? *", "What is your FiveM nickname? *", "Wie lautet dein FiveM-Name? *", "FiveM ləqəbin nədir? *", "Какой у тебя ник в FiveM? *", "Quel est ton pseudo FiveM ? *" } },
            { "sup.discord", new[] { "Discord kullanıcı adın (isteğe bağlı)", "Discord username (optional)", "Discord-Name (optional)", "Discord istifadəçi adın (istəyə bağlı)", "Имя в Discord (необязательно)", "Nom Discord (facultatif)" } },
            { "sup.topic", new[] { "Hangi konuda yardım gerekiyor? *", "What do you need help with? *", "Wobei brauchst du Hilfe? *", "Nə barədə kömək lazımdır? *", "С чем нужна помощь? *", "Pour quoi as-tu besoin d’aide ? *" } },
            { "sup.order", new[] { "Sipariş numarası (isteğe bağlı)", "Order number (optional)", "Bestellnummer (optional)", "Sifariş nömrəsi (istəyə bağlı)", "Номер заказа (необязательно)", "Numéro de commande (facultatif)" } },
            { "sup.message", new[] { "Ne olduğunu anlatır mısın? *", "Tell us what happened *", "Was ist passiert? *", "Nə baş verdiyini izah et *", "Расскажи, что произошло *", "Explique ce qui s’est passé *" } },
            { "sup.hint", new[] {
                "20–2000 karakter. Şifre veya ödeme bilgisi yazma.",
                "20–2000 characters. Do not include passwords or payment details.",
                "20–2000 Zeichen. Keine Passwörter oder Zahlungsdaten.",
                "20–2000 simvol. Şifrə və ya ödəniş məlumatı yazma.",
                "20–2000 символов. Не указывай пароли и платёжные данные.",
                "20–2000 caractères. Ne partage pas de mot de passe ni de données de paiement." } },
            { "sup.consent", new[] {
                "Bu formdaki bilgilerin ElteRen Discord destek ekibine gönderilmesini kabul ediyorum.",
                "I agree to send the information in this form to the ElteRen Discord support team.",
                "Ich stimme zu, diese Angaben an das ElteRen-Discord-Supportteam zu senden.",
                "Bu formadakı məlumatların ElteRen Discord dəstək komandasına göndərilməsinə razıyam.",
                "Я согласен отправить данные формы команде поддержки ElteRen в Discord.",
                "J’accepte l’envoi de ces informations à l’équipe d’assistance Discord ElteRen." } },
            { "sup.submit", new[] {
                "Talebi Discord’a Gönder",
                "Send Request to Discord",
                "Anfrage an Discord senden",
                "Sorğunu Discord’a göndər",
                "Отправить в Discord",
                "Envoyer la demande sur Discord" } },
            { "sup.loading", new[] { "Form hazırlanıyor…", "Preparing form…", "Formular wird vorbereitet…", "Forma hazırlanır…", "Подготовка формы…", "Préparation du formulaire…" } },
            { "sup.sending", new[] { "Gönderiliyor…", "Sending…", "Wird gesendet…", "Göndərilir…", "Отправка…", "Envoi…" } },
            { "sup.success", new[] {
                "Destek talebin gönderildi.",
                "Your support request was sent.",
                "Deine Anfrage wurde gesendet.",
                "Dəstək sorğun göndərildi.",
                "Обращение отправлено.",
                "Ta demande d’aide a été envoyée." } },
            { "sup.ticket", new[] { "Talep numaran", "Your request number", "Deine Anfragenummer", "Sorğu nömrən", "Номер обращения", "Ton numéro de demande" } },
            { "sup.keep", new[] {
                "Bu numarayı sakla. İlerlemeyi ve yanıtı Discord destek ekibiyle takip edebilirsin.",
                "Keep this number. Follow up with the Discord support team for progress and replies.",
                "Bewahre diese Nummer auf. Fortschritt und Antworten erhältst du beim Discord-Team.",
                "Bu nömrəni saxla. Gedişatı və cavabı Discord dəstək komandası ilə izlə.",
                "Сохрани номер. Уточняй статус и ответ у команды поддержки в Discord.",
                "Conserve ce numéro. Fais le suivi auprès de l’équipe d’assistance Discord." } },
            { "sup.discordbtn", new[] { "DISCORD DESTEĞİ", "DISCORD SUPPORT", "DISCORD-SUPPORT", "DISCORD DƏSTƏYİ", "ПОДДЕРЖКА В DISCORD", "ASSISTANCE DISCORD" } },
            { "sup.new", new[] { "YENİ TALEP", "NEW REQUEST", "NEUE ANFRAGE", "YENİ SORĞU", "НОВОЕ ОБРАЩЕНИЕ", "NOUVELLE DEMANDE" } },
            { "sup.err.invalid", new[] {
                "Alanları kontrol et. Nickin ve en az 20 karakterlik açıklaman gerekli.",
                "Check the fields. A nickname and a description of at least 20 characters are required.",
                "Prüfe die Felder. Name und Beschreibung mit mindestens 20 Zeichen sind erforderlich.",
                "Sahələri yoxla. Ləqəb və ən azı 20 simvolluq açıqlama lazımdır.",
                "Проверь поля. Нужны ник и описание не короче 20 символов.",
                "Vérifie les champs. Un pseudo et une description d’au moins 20 caractères sont nécessaires." } },
            { "sup.err.topic", new[] {
                "Bir konu seç.",
                "Choose a topic.",
                "Thema auswählen.",
                "Mövzu seç.",
                "Выбери тему.",
                "Choisir un sujet." } },
            { "sup.err.consent", new[] {
                "Göndermek için onay kutusunu işaretle.",
                "Tick the consent box to send.",
                "Setze das Häkchen bei der Zustimmung.",
                "Göndərmək üçün razılıq qutusunu işarələ.",
                "Отметь согласие, чтобы отправить.",
                "Coche la case de consentement pour envoyer." } },
            { "sup.err.csrf", new[] {
                "Form yenilendi. Bilgilerini kontrol edip yeniden gönder.",
                "The form was refreshed. Check your details and send again.",
                "Das Formular wurde erneuert. Prüfe deine Angaben und sende erneut.",
                "Forma yeniləndi. Məlumatlarını yoxlayıb yenidən göndər.",
                "Форма обновлена. Проверь данные и отправь ещё раз.",
                "Le formulaire a été actualisé. Vérifie les informations et renvoie la demande." } },
            { "sup.err.rate", new[] {
                "Çok sık talep gönderdin. Biraz bekleyip yeniden dene.",
                "Too many requests. Please wait before trying again.",
                "Zu viele Anfragen. Bitte warte vor einem neuen Versuch.",
                "Çox tez-tez sorğu göndərdin. Bir az gözlə və yenidən cəhd et.",
                "Слишком много обращений. Подожди перед следующей попыткой.",
                "Trop de demandes. Patiente avant de réessayer." } },
            { "sup.err.fast", new[] {
                "Birkaç saniye bekleyip yeniden gönder.",
                "Wait a few seconds and send again.",
                "Warte einige Sekunden und sende erneut.",
                "Bir neçə saniyə gözlə və yenidən göndər.",
                "Подожди несколько секунд и отправь ещё раз.",
                "Attends quelques secondes et renvoie la demande." } },
            { "sup.err.unavailable", new[] {
                "Web destek şu an kullanılamıyor. Discord desteğe ulaşabilirsin.",
                "Web support is currently unavailable. You can contact Discord support.",
                "Web-Support ist derzeit nicht verfügbar. Nutze bitte den Discord-Support.",
                "Veb dəstək hazırda əlçatan deyil. Discord dəstəyinə müraciət edə bilərsən.",
                "Веб-поддержка сейчас недоступна. Обратись в поддержку Discord.",
                "L’assistance web est indisponible. Tu peux contacter l’équipe sur Discord." } },
            { "sup.err.failed", new[] {
                "Talebin gönderildiği doğrulanamadı. Tekrar denemeden önce Discord ekibine danışabilirsin.",
                "Delivery could not be confirmed. You may contact Discord support before retrying.",
                "Die Zustellung konnte nicht bestätigt werden. Frage vor einem neuen Versuch beim Discord-Team nach.",
                "Göndərilmə təsdiqlənmədi. Yenidən cəhddən əvvəl Discord komandası ilə əlaqə saxlaya bilərsən.",
                "Доставка не подтверждена. Перед повторной отправкой можешь обратиться в Discord.",
                "L’envoi n’a pas pu être confirmé. Tu peux contacter Discord avant de réessayer." } },
            { "sup.topic.connection", new[] { "Sunucuya giriş", "Joining the server", "Serververbindung", "Serverə giriş", "Подключение к серверу", "Connexion au serveur" } },
            { "sup.topic.technical", new[] { "Teknik sorun / hata", "Technical issue / bug", "Technisches Problem", "Texniki problem / xəta", "Техническая проблема", "Problème technique / bug" } },
            { "sup.topic.gameplay", new[] { "Oyun içi yardım", "In-game help", "Hilfe im Spiel", "Oyunda kömək", "Помощь в игре", "Aide en jeu" } },
            { "sup.topic.purchase", new[] { "VIP / Coin / satın alma", "VIP / Coin / purchases", "VIP / Coin / Einkäufe", "VIP / Coin / alış", "VIP / Coin / покупки", "VIP / Coin / achats" } },
            { "sup.topic.report", new[] { "Oyuncu şikâyeti", "Player report", "Spielermeldung", "Oyunçu şikayəti", "Жалоба на игрока", "Signalement joueur" } },
            { "sup.topic.other", new[] { "Diğer", "Other", "Sonstiges", "Digər", "Другое", "Autre" } }
        };
    }
}
