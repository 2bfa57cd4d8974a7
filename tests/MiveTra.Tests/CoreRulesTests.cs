using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using MiveTra.Core.Converters;
using MiveTra.Core.Services;
using MiveTra.Host;
using Xamarin.Forms;
using Xunit;

namespace MiveTra.Tests
{
    public class CoreRulesTests
    {
        /// <summary>
        /// Counts the reads, so a cache can be seen to read a file once.
        /// </summary>
        class CountingFiles : IFileSystemService
        {
            /// <summary>
            /// Keyed by the relative path the services ask for. FileExists and ReadData both look
            /// here, so removing a key makes a file disappear for both calls.
            /// </summary>
            public readonly Dictionary<string, string> Files = new Dictionary<string, string>();
            /// <summary>
            /// Incremented on every ReadData call, including one that throws for a missing key, so
            /// even a failed lookup counts as a read.
            /// </summary>
            public int Reads;

            public bool FileExists(string filePath) => Files.ContainsKey(filePath);

            public string ReadData(string fileName)
            {
                Reads++;
                // A missing key throws FileNotFoundException carrying the requested name, which is
                // the exception the layout test expects to reach it unchanged.
                return Files.TryGetValue(fileName, out var text) ? text : throw new FileNotFoundException(fileName);
            }
        }

        /// <summary>
        /// Starts the host platform before registering. It returns the file double so a test can
        /// change files after its services exist.
        /// </summary>
        static CountingFiles Register(CultureInfo culture)
        {
            HostPlatform.Start();
            var files = new CountingFiles();
            DependencyService.RegisterSingleton<IFileSystemService>(files);
            DependencyService.RegisterSingleton<ILocalize>(new CultureLocalize(culture));
            return files;
        }

        [Fact]
        public void TranslationReadsTheLanguageFileElseEnglishAndFallsBackToTheKey()
        {
            // With culture de-AT, the service is expected to keep the full locale name but find
            // its text in the two-letter language file, de.json.
            var files = Register(CultureInfo.GetCultureInfo("de-AT"));
            files.Files["Localization/Translations/de.json"] = "{\"Teams\":{\"translation\":\"Mannschaften\"}}";
            files.Files["Localization/Translations/en.json"] = "{\"Teams\":{\"translation\":\"Teams\"}}";
            var german = new TranslationService();
            Assert.Equal("de-AT", german.Locale.Name);
            Assert.Equal("Mannschaften", german.Translate("Teams"));

            // With de.json gone, only en.json remains, and the next service reports en-GB as its
            // locale rather than keeping de-AT.
            files.Files.Remove("Localization/Translations/de.json");
            var english = new TranslationService();
            Assert.Equal("en-GB", english.Locale.Name);
            Assert.Equal("Teams", english.Translate("Teams"));
            // For a key absent from the file, a non-empty second argument is returned, but an
            // empty one is not used and the key itself comes back.
            Assert.Equal("Fallback", english.Translate("Missing", "Fallback"));
            Assert.Equal("Missing", english.Translate("Missing", ""));
        }

        [Fact]
        public void StylesheetIsEmptyWhenMissingAndReadOnceWhenPresent()
        {
            var files = Register(CultureInfo.GetCultureInfo("en-GB"));
            var css = new CSSCacheService();
            // A missing stylesheet gives the empty string with Reads still 0, so the service
            // decides without calling ReadData, which would have counted even when it threw.
            Assert.Equal("", css.GetCSSStr(typeof(SchedulePage), Folders.CSSPages));
            Assert.Equal(0, files.Reads);

            // Adding the file after the miss shows the miss was not remembered. The next call
            // reads the file, and the repeat call is answered from memory, leaving Reads at 1.
            files.Files["CSS/Pages/SchedulePage.css"] = "label { color: red; }";
            Assert.Equal("label { color: red; }", css.GetCSSStr(typeof(SchedulePage), Folders.CSSPages));
            Assert.Equal("label { color: red; }", css.GetCSSStr(typeof(SchedulePage), Folders.CSSPages));
            Assert.Equal(1, files.Reads);
        }

        [Fact]
        public void LayoutIsReadOncePerTypeWhateverTheFolder()
        {
            var files = Register(CultureInfo.GetCultureInfo("en-GB"));
            files.Files["XAML/Pages/TeamsPage.xaml"] = "<ContentPage/>";
            var xaml = new XamlCacheService();
            Assert.Equal("<ContentPage/>", xaml.GetXamlStr(typeof(TeamsPage), Folders.XamlPages));
            // A different folder for the same type returns the same text with no new read, so the
            // cached entry depends on the type alone. A type never read still reaches ReadData,
            // and its FileNotFoundException is not swallowed.
            Assert.Equal("<ContentPage/>", xaml.GetXamlStr(typeof(TeamsPage), Folders.XamlStackLayouts));
            Assert.Equal(1, files.Reads);
            Assert.Throws<FileNotFoundException>(() => xaml.GetXamlStr(typeof(LeadersPage), Folders.XamlPages));
        }

        [Fact]
        public void JsonCompareMatchesEqualJsonOnly()
        {
            var a = new List<Team> { new Team { teamId = 1, teamName = "A" } };
            // The collection type does not matter: a List and an array with equal items match. One
            // differing field, or a null second argument, gives false.
            Assert.True(Compare.JsonCompare(a, new[] { new Team { teamId = 1, teamName = "A" } }));
            Assert.False(Compare.JsonCompare(a, new List<Team> { new Team { teamId = 1, teamName = "B" } }));
            Assert.False(Compare.JsonCompare(a, null));
        }

        [Fact]
        public void ConvertersHideZerosNameFlagsAndFillPlaceholders()
        {
            var icon = new BoxScoreIconVisibleConverter();
            // The icon is hidden for the text "0" and for null, but "0.0" shows it, so the test is
            // on the string rather than its numeric value.
            Assert.False((bool)icon.Convert("0", typeof(bool), null, CultureInfo.InvariantCulture));
            Assert.False((bool)icon.Convert(null, typeof(bool), null, CultureInfo.InvariantCulture));
            Assert.True((bool)icon.Convert("0.0", typeof(bool), null, CultureInfo.InvariantCulture));

            var flag = new CountryCodeToFlagConverter();
            // A two-letter code becomes flag_ plus the lower-case code. A value that is not a
            // string, such as the int 44, gives null.
            Assert.Equal("flag_gb", flag.Convert("GB", typeof(string), null, CultureInfo.InvariantCulture));
            Assert.Null(flag.Convert(44, typeof(string), null, CultureInfo.InvariantCulture));

            var placeholder = new ImagePlaceholderConverter();
            // The converter parameter is the fallback image name, used in place of a null value. A
            // non-null value passes through unchanged.
            Assert.Equal("player_place_holder", placeholder.Convert(null, typeof(string), "player_place_holder", CultureInfo.InvariantCulture));
            Assert.Equal("photo.png", placeholder.Convert("photo.png", typeof(string), "player_place_holder", CultureInfo.InvariantCulture));
        }

        [Fact]
        public void SelectedCompetitionIsTheMatchingIdElseTheFirst()
        {
            AppHarness.StartPlatform();
            DependencyService.Register<IAppConfigService, AppConfigService>();
            var hs = new HostedDataService();
            var filter = new Core.FilterLists { competitions = new List<Competition> { new Competition { competitionId = 101, name = "League" }, new Competition { competitionId = 102, name = "Cup" } } };
            Assert.Equal(new[] { "League", "Cup" }, hs.GetFilterComps(filter));
            // The result is the position of the competition whose id equals the parsed string: 102
            // sits at index 1, and an unknown 999 gives 0. An empty string fails to parse and
            // throws FormatException.
            Assert.Equal(1, hs.GetFilterCompsSelected(filter, "102"));
            Assert.Equal(0, hs.GetFilterCompsSelected(filter, "999"));
            Assert.Throws<FormatException>(() => hs.GetFilterCompsSelected(filter, ""));
        }

        [Fact]
        public void StandingsNeedNoLiveUrlAndAreNotStoredWhenAskedWithoutRefresh()
        {
            AppHarness.StartPlatform();
            DependencyService.Register<IAppConfigService, AppConfigService>();
            DependencyService.Get<IAppConfigService>().Config.DataFeedSettings.LiveUrl = null;
            var hs = new HostedDataService();
            // Task.Run keeps the async call off the test thread. GetAwaiter().GetResult() rethrows
            // the HttpRequestException itself rather than wrapping it in an AggregateException.
            // Asked without refresh and with no live URL, the call must fail, while the refreshed
            // call still returns four rows.
            Assert.ThrowsAny<HttpRequestException>(() => Task.Run(() => hs.GetStandings()).GetAwaiter().GetResult());
            Assert.Equal(4, Task.Run(() => hs.GetStandings(true)).Result.standings.Count);
        }
    }
}
