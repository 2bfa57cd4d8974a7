/*
 * Holds app-wide switches and styling values, read statically by other code, plus a
 * linker-preserve attribute and a class whose type initializer throws. The tab flags decide which
 * tabs StartPage builds. The static constructor then overrides ShowNews by platform.
 */
using System;
using Xamarin.Forms;

namespace MiveTra
{
    [Preserve]
    public static class LinkerPreserve
    {
        static LinkerPreserve()
        {
            // The type initializer always throws, with the SQLite blob cache type's full name as
            // the message, so any use of this class's static members fails.
            throw new Exception(typeof(Akavache.Sqlite3.SQLitePersistentBlobCache).FullName);
        }
    }

    public class PreserveAttribute : Attribute
    {
        public bool AllMembers;
        public PreserveAttribute() { }
    }

    // CHOOSE WHICH TABS TO SHOW: true or false
    public static class GlobalVariables
    {
        /// <summary>
        /// Field initializers run before the static constructor body, so ShowNews here is only the
        /// value for platforms other than iOS and Android.
        /// </summary>
        public static bool ShowSchedule = true;
        public static bool ShowStandings = true;
        public static bool ShowTeams = true;
        public static bool ShowLeaders = true;
        public static bool ShowNews = true;
        public static bool ShowMore = false;

        public static string PickerFont = "Nudista-Bold";
        public static int PickerFontSize = 16;

        public static string iOSStatusBarText = "light";
        public static string PickerArrow = "light";
        public static string CalendarArrow = "dark";

        /// <summary>
        /// Each group gives red, green and blue components of one tab colour, so (1, 27, 71) is the
        /// tab background and (255, 255, 255) the selected colour.
        /// </summary>
        public static int TabColorTabBackgroundRed = 1;
        public static int TabColorTabBackgroundGreen = 27;
        public static int TabColorTabBackgroundBlue = 71;
        public static int TabColorSelectedRed = 255;
        public static int TabColorSelectedGreen = 255;
        public static int TabColorSelectedBlue = 255;

        public static string NavigationFont = "Nudista-Semi-Bold";
        public static int NavigationFontSize = 20;

        //Show on the Leaders Live Stats (leave blank if you don't)
        public static string[] LiveLeaderBasketballFields = { "sPoints", "sAssists", "sReboundsTotal", "sSteals", "sBlocks" };
        /// <summary>
        /// Entries are stat field names as strings, listed in the order given.
        /// </summary>
        public static string[] LiveStatisticsBasketballFields = { "sFieldGoalsPercentage", "sTwoPointersPercentage", "sThreePointersPercentage", "sPointsFromTurnovers", "sPointsInThePaint" };
        public static string[] LiveLeaderFootballFields = { "sGoals", "sShotsOnTarget", "sYellowCards", "sRedCards" };
        public static string[] LiveStatisticsFootballFields = { "sShots", "sShotsOnTarget", "sCorners", "sOffsides", "sYellowCards", "sRedCards" };

        static GlobalVariables()
        {
            // Only iOS and Android are matched, and any other platform keeps the initializer's
            // true.
            if (Device.RuntimePlatform == Device.iOS)
            {
                ShowNews = true;
            }
            else if (Device.RuntimePlatform == Device.Android)
            {
                ShowNews = false;
            }
        }

    }
}
