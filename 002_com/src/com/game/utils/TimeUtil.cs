/*
 * Turns Unix timestamps (seconds, server time) into local dates and texts, and second counts into
 * countdown texts.
 */
using System;
using com.game.manager;
using com.game.module.SystemData;

namespace com.game.utils
{
    /// <summary>
    /// Converts between Unix seconds and DateTime through a fixed UTC epoch and shows local times
    /// in fixed patterns. It also splits second counts into days, hours, minutes and seconds for
    /// countdown and elapsed-time texts. The server timestamp from ServerTime stands for now in
    /// GetServerDateTime and in the elapsed and same-day texts; GetTimeStamp alone reads the device
    /// clock. Texts in words come from LanguageManager format keys filled with the split parts.
    /// </summary>
    public class TimeUtil
    {
        /// <summary>
        /// Marked as UTC so that ToLocalTime and ToUniversalTime convert from and to it correctly.
        /// </summary>
        private static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static DateTime GetTime(long timestamp)
        {
            // The result is in the device's time zone: timestamp 0 gives midnight on 1 January
            // 1970 UTC, shown as local time.
            return epoch.AddSeconds(timestamp).ToLocalTime();
        }

        public static DateTime GetServerDateTime()
        {
            return GetTime(ServerTime.Instance.Timestamp);
        }

        public static uint ConvertDateTimeInt(DateTime time)
        {
            // Converting to UTC first lets local and UTC DateTimes give the same count; the cast
            // cuts off fractions of a second.
            return (uint)(time.ToUniversalTime() - epoch).TotalSeconds;
        }

        /// <summary>The device clock now, as a Unix timestamp.</summary>
        public static int GetTimeStamp()
        {
            return (int)(DateTime.UtcNow - epoch).TotalSeconds;
        }

        /// <summary>A number of seconds as days, hours, minutes and seconds.</summary>
        public static TimeProp GetElapsedTime(long seconds)
        {
            TimeProp prop = new TimeProp();
            // Minutes and seconds use % so each stays under 60: 90061 seconds gives 1 day, 1 hour,
            // 1 minute and 1 second.
            prop.Days = (int)(seconds / 86400);
            prop.Hours = (int)(seconds % 86400 / 3600);
            prop.Minutes = (int)(seconds % 3600 / 60);
            prop.Seconds = (int)(seconds % 60);
            return prop;
        }

        /// <summary>How long ago the timestamp was: days, hours, minutes, or just now.</summary>
        public static string GetElapesdTimeDesc(long timestamp)
        {
            // A timestamp ahead of server time counts as zero seconds ago and gives the just-now
            // word.
            TimeProp ago = GetElapsedTime(Math.Max(0, ServerTime.Instance.Timestamp - timestamp));
            if (ago.Days > 0)
            {
                // Only the largest non-zero unit is shown, so 2 days and 5 hours reads as 2 days.
                return string.Format(LanguageManager.GetWord("TimeUtil_100"), ago.Days);
            }
            if (ago.Hours > 0)
            {
                return string.Format(LanguageManager.GetWord("TimeUtil_200"), ago.Hours);
            }
            if (ago.Minutes > 0)
            {
                return string.Format(LanguageManager.GetWord("TimeUtil_300"), ago.Minutes);
            }
            return LanguageManager.GetWord("TimeUtil_400");
        }

        public static string GetTimeMmss(long seconds)
        {
            TimeProp t = GetElapsedTime(seconds);
            // Hours and days fold into the minutes, so 3725 seconds gives "62:05".
            return string.Format("{0:D2}:{1:D2}", t.Minutes + t.Hours * 60 + t.Days * 1440, t.Seconds);
        }

        public static string GetTimeHhmmss(long seconds)
        {
            TimeProp t = GetElapsedTime(seconds);
            // Days fold into the hours, so 90061 seconds gives "25:01:01".
            return string.Format("{0:D2}:{1:D2}:{2:D2}", t.Hours + t.Days * 24, t.Minutes, t.Seconds);
        }

        /// <summary>As GetTimeHhmmss, leaving out the hours under one hour.</summary>
        public static string GetTimeHhmmss2(long seconds)
        {
            // Under an hour the hours are left out, so 125 gives "02:05"; from 3600 on the full
            // hh:mm:ss is used.
            return seconds < 3600 ? GetTimeMmss(seconds) : GetTimeHhmmss(seconds);
        }

        /// <summary>Days in words, then hh:mm:ss.</summary>
        public static string GetTimeDdHhmmss(long seconds)
        {
            TimeProp t = GetElapsedTime(seconds);
            string time = string.Format("{0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);
            // Days are left out of hh:mm:ss here because the word text in front carries them;
            // under a day only the time shows.
            return t.Days > 0 ? string.Format(LanguageManager.GetWord("TimeUtil_500"), t.Days) + time : time;
        }

        /// <summary>Days, hours, minutes and seconds, all in words.</summary>
        public static string GetTimeDdHhmmss2(long seconds)
        {
            TimeProp t = GetElapsedTime(seconds);
            return string.Format(LanguageManager.GetWord("TimeUtil_600"), t.Days, t.Hours, t.Minutes, t.Seconds);
        }

        /// <summary>Days, hours and minutes in words.</summary>
        public static string GetTimeDdHhmm(long seconds)
        {
            TimeProp t = GetElapsedTime(seconds);
            return string.Format(LanguageManager.GetWord("TimeUtil_700"), t.Days, t.Hours, t.Minutes);
        }

        public static string GetTimeHhmm(long timestamp)
        {
            // The local time of day in 24-hour form, such as "09:05".
            return GetTime(timestamp).ToString("HH:mm");
        }

        public static string GetTimemmddHhmm(long timestamp)
        {
            return GetTime(timestamp).ToString("MM-dd HH:mm");
        }

        public static string GetTimeYyyymmdd(long timestamp)
        {
            return GetTime(timestamp).ToString("yyyyMMdd");
        }

        public static string GetTimeYyyymmdd2(long timestamp)
        {
            return GetTime(timestamp).ToString("yyyy-MM-dd");
        }

        public static string GetTimeYyyymmddHhmmss(long timestamp)
        {
            return GetTime(timestamp).ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>Without the seconds.</summary>
        public static string GetTimeYyyymmddHhmmss2(long timestamp)
        {
            return GetTime(timestamp).ToString("yyyy-MM-dd HH:mm");
        }

        /// <summary>Only the time of day when the timestamp is of today.</summary>
        public static string GetTimeYyyymmddHhmmss3(long timestamp)
        {
            DateTime time = GetTime(timestamp);
            // Today means the server's date turned into local time, not the device's date; both
            // dates compared are local.
            return time.Date == GetServerDateTime().Date ? time.ToString("HH:mm:ss") : time.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
}
