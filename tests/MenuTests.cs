/*
 * Checks the start page's menus: resetting progress from settings, the about page, and the ad
 * banner's height. The banner's height follows the screen height that is set in the DeviceInfo
 * stub.
 */
using System.Linq;
using GuessTheAnime.Controls;
using GuessTheAnime.Helpers;
using GuessTheAnime.Views;
using Xamarin.Forms;
using Xunit;
using Settings = GuessTheAnime.Helpers.Settings;
using static Acr.DeviceInfo.DeviceInfo;
using static GuessTheAnime.Tests.Game;

namespace GuessTheAnime.Tests
{
    public class MenuTests
    {
        [Fact]
        public void ResetWithYes_RelocksAllButTheFirstLevelAndZeroesTheScores()
        {
            // Three levels are open, with scores of 9 and 8 on the first two, so the reset has
            // something to clear.
            Save("3", "9-8-", "9-8-");

            Play("tap settings", "tap Reset", "YES");

            Assert.Equal("1", Settings.LastUnlockedLevel);
            // Both strings are read back padded to every level, so each best and last score must
            // be 0.
            Assert.All(Settings.LevelMax.LevelSettingsToArray().Concat(Settings.LevelLast.LevelSettingsToArray()), score => Assert.Equal(0, score));
        }

        [Fact]
        public void ResetWithCancel_ChangesNothing()
        {
            Save("3", "9-8-", "9-8-");

            Play("tap settings", "tap Reset", "CANCEL");

            // Cancelling leaves all three saved strings exactly as they were written.
            Assert.Equal(("3", "9-8-", "9-8-"), (Settings.LastUnlockedLevel, Settings.LevelMax, Settings.LevelLast));
        }

        [Fact]
        public void About_OpensAndShowsItsText()
        {
            Save("1");

            Play("tap about");

            Assert.IsType<About>(Top);
            Assert.Contains(Top.Descendants().OfType<Label>(), label => label.Text.Length > 20);
        }

        /// <summary>
        /// Starts the game at the given screen height and reads the height requested by the start
        /// page's only AdMobView. The finally block restores 640, so later tests see the default
        /// height even if this one fails.
        /// </summary>
        static double BannerHeight(int screenHeight)
        {
            Hardware.ScreenHeight = screenHeight;
            try
            {
                Play();
                return Top.Descendants().OfType<AdMobView>().Single().HeightRequest;
            }
            finally
            {
                Hardware.ScreenHeight = 640;
            }
        }

        [Fact]
        public void AdBanner_IsFiftyHighOnATypicalScreen()
        {
            Save("1");
            Assert.Equal(50, BannerHeight(640));
        }

        [Fact]
        public void AdBanner_IsThirtyTwoUpTo400AndNinetyAbove720()
        {
            Save("1");
            // 400 is the top of the 32 band and 721 the first height past 720, so both edges of
            // the rule are checked.
            Assert.Equal(32, BannerHeight(400));
            Assert.Equal(90, BannerHeight(721));
        }
    }
}
