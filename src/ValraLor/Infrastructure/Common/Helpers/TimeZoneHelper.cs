using System.Configuration;

namespace ValraLor.Infrastructure.Common.Helpers
{
    /// <summary>
    /// The client's time zone id: the one set at run time, else the 'ClientTimeZoneId' appSettings
    /// key, else "Local".
    /// </summary>
    public static class TimeZoneHelper
    {
        private static string s_TimeZoneId;

        public static void SetTimeZoneId(string timeZoneId)
        {
            s_TimeZoneId = timeZoneId;
        }

        public static string GetTimeZoneId()
        {
            if (!string.IsNullOrEmpty(s_TimeZoneId))
            {
                return s_TimeZoneId;
            }

            var configured = ConfigurationManager.AppSettings["ClientTimeZoneId"];
            return string.IsNullOrEmpty(configured) ? "Local" : configured;
        }
    }
}
