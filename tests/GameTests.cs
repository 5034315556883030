/*
 * These tests drive HappyTap through PhoneHost: launch the App, tap elements by name, advance
 * simulated time and read the rendered screen as text lines. Shows and Text pull one element's
 * displayed value out of those lines, and AssertScore checks the score text, the height of the
 * happiness bar and the background image together. PhoneHost is static and highscore.txt sits in
 * the application's isolated store, so state carries across launches. That is why parallel runs
 * are disabled and why a test that needs a known high score writes or deletes the file itself.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using HappyTap;
using Microsoft.Phone;
using Microsoft.Xna.Framework.Audio;
using Xunit;

// The tests share the phone's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HappyTap.Tests
{
    public class GameTests
    {
        /// <summary>
        /// Receives everything the app writes through PhoneHost.Output. An empty result means
        /// nothing was printed, such as no sound that failed to load.
        /// </summary>
        private StringWriter output;

        /// <summary>Launches App on a fresh phone, as the example does.</summary>
        private void Launch(string input = "")
        {
            output = new StringWriter();
            PhoneHost.Output = output;
            // Each line of input answers one prompt in order, for example "cancel\nok\n" in the
            // back-button test.
            PhoneHost.Input = new StringReader(input);
            PhoneHost.Launch(typeof(App));
        }

        private void StartGame(string input = "")
        {
            Launch(input);
            // Tap returns whether a visible element of that name took the tap, so this checks that
            // the intro's play button is there.
            Assert.True(PhoneHost.Tap("btnPlay"));
            // The game screen shows only after the fade: still hidden at 0.4 s, shown at 0.5 s, as
            // the fade test checks.
            PhoneHost.Advance(TimeSpan.FromSeconds(0.5));
        }

        /// <summary>What the screen shows of the named element after its type and name; null when hidden.</summary>
        private static string Shows(string name)
        {
            foreach (string line in PhoneHost.Screen().Split('\n'))
            {
                // Splits into at most three words (type, name, rest), so a value containing spaces
                // stays whole. For example, the play button's line gives "\"play\"", quotes
                // included.
                string[] parts = line.Trim().Split(new[] { ' ' }, 3);
                if (parts.Length > 1 && parts[1] == name)
                    return parts.Length > 2 ? parts[2] : "";
            }
            return null;
        }

        private static string Text(string name)
        {
            // Shows returns null for a hidden element, so Text throws instead of returning null.
            return Shows(name).Trim('"');
        }

        /// <summary>Taps a visible smiley of that kind, letting the flips turn one up where none is.</summary>
        private static void TapSmiley(string kind, int times = 1)
        {
            // Any stops at the first index whose tap succeeds. When none of the twelve is visible,
            // one second passes so the flips can turn one up, and the loop tries again.
            for (int i = 0; i < times; i++)
                while (!Enumerable.Range(0, 12).Any(k => PhoneHost.Tap("smiley" + kind + k)))
                    PhoneHost.Advance(TimeSpan.FromSeconds(1));
        }

        private static bool[] HappyShown()
        {
            return Enumerable.Range(0, 12).Select(k => Shows("smileyHappy" + k) != null).ToArray();
        }

        private static IsolatedStorageFile Store
        {
            get { return IsolatedStorageFile.GetUserStoreForApplication(); }
        }

        private static string Stored()
        {
            // Reads only the first line and throws if the file does not exist.
            using (var reader = new StreamReader(Store.OpenFile("highscore.txt", FileMode.Open)))
                return reader.ReadLine();
        }

        private static void AssertScore(int score, int background)
        {
            Assert.Equal(score.ToString(), Text("txtHappiness"));
            // Integer division: a score of 30 gives -24, 1020 gives -816, and -20 gives 16.
            Assert.Equal("TranslateY " + (-score * 4 / 5), Shows("recHappiness"));
            Assert.Equal("background /HappyTap;component/Images/HappyTapBG" + background + ".png", Shows("MainScreen"));
        }

        [Fact]
        public void LaunchShowsTheIntrosPlayButton()
        {
            Launch();
            Assert.Contains("IntroScreen", PhoneHost.Screen());
            Assert.Equal("\"play\"", Shows("btnPlay"));
        }

        [Fact]
        public void PlayFadesIntoTheGameShowingTheStoredHighScore()
        {
            // A stored score written before launch is what the game should show as its high score.
            using (var writer = new StreamWriter(Store.CreateFile("highscore.txt")))
                writer.WriteLine("120");
            Launch();
            PhoneHost.Tap("btnPlay");
            PhoneHost.Advance(TimeSpan.FromSeconds(0.4));
            Assert.Equal("\"play\"", Shows("btnPlay"));
            Assert.DoesNotContain("MainGame", PhoneHost.Screen());

            PhoneHost.Advance(TimeSpan.FromSeconds(0.1));
            Assert.Equal("120", Text("txtHighScore"));
            Assert.Equal("30", Text("txtCountdown"));
            AssertScore(0, 1);
            // XOR: at each of the twelve positions exactly one of the happy and sad smileys is on
            // screen.
            Assert.All(Enumerable.Range(0, 12), k => Assert.True(Shows("smileyHappy" + k) == null ^ Shows("smileySad" + k) == null));
            // Every sound loaded and the click played.
            Assert.Equal("", output.ToString());
        }

        [Fact]
        public void HappyTapsAddAndSadTapsTakeAwayByTier()
        {
            StartGame();
            TapSmiley("Happy");
            // The first happy tap adds 30. Another 33 at 30 each reach 1020, and from there on
            // taps add 20, so 49 reach 2000.
            AssertScore(30, 1);
            TapSmiley("Happy", 33);
            AssertScore(1020, 2);
            TapSmiley("Happy", 49);
            AssertScore(2000, 2);
            TapSmiley("Happy");
            AssertScore(2020, 3);
            // From 2020, happy taps add 10, so 98 reach 3000.
            TapSmiley("Happy", 98);
            AssertScore(3000, 3);
            TapSmiley("Happy", 3);
            AssertScore(3020, 4);

            // Going down, 4 sad taps take 20 off 3020, 100 take 1000 off 3000, and one more from
            // 2000 takes 20.
            TapSmiley("Sad", 4);
            AssertScore(3000, 3);
            TapSmiley("Sad", 100);
            AssertScore(2000, 2);
            TapSmiley("Sad");
            AssertScore(1980, 2);
            TapSmiley("Sad", 49);
            AssertScore(1000, 1);
            // 33 sad taps at 30 each take 1000 down to 10.
            TapSmiley("Sad", 33);
            AssertScore(10, 1);
            // A sad tap under 30 still takes 30; below 0 sad taps change nothing, and a negative
            // score keeps the background.
            TapSmiley("Sad", 2);
            AssertScore(-20, 1);
            Assert.Equal("", output.ToString());
        }

        [Fact]
        public void EachSecondOneSmileyOfRowsOneAndTwoAndOneOfRowsThreeAndFourTurnsOver()
        {
            StartGame();
            for (int second = 0; second < 3; second++)
            {
                bool[] before = HappyShown();
                PhoneHost.Advance(TimeSpan.FromSeconds(1));
                bool[] after = HappyShown();
                Assert.Equal(1, Enumerable.Range(0, 6).Count(k => before[k] != after[k]));
                Assert.Equal(1, Enumerable.Range(6, 6).Count(k => before[k] != after[k]));
            }
        }

        [Fact]
        public void RoundsEndAtZeroSaveABetterScoreAndPlayAgain()
        {
            // With no stored file, the first round's score counts as the first high score, hence
            // "got" rather than "beat".
            Store.DeleteFile("highscore.txt");
            StartGame();
            TapSmiley("Happy");
            // Stops one second short of the end, reading the countdown only after the tap has been
            // made.
            PhoneHost.Advance(TimeSpan.FromSeconds(int.Parse(Text("txtCountdown")) - 1));
            Assert.Equal("1", Text("txtCountdown"));
            Assert.Null(Shows("canvasCover"));
            PhoneHost.Advance(TimeSpan.FromSeconds(1));
            Assert.Equal("0", Text("txtCountdown"));
            // "\\n" is a backslash followed by n, exactly as the result text holds it.
            Assert.Equal("congratulations!\\n you got the high score. \\n\\n your score is: 30", Text("txtResult"));
            Assert.Equal("30", Stored());
            // The overlay takes the taps, and the countdown stays at 0.
            Assert.DoesNotContain(Enumerable.Range(0, 12), k => PhoneHost.Tap("smileyHappy" + k) || PhoneHost.Tap("smileySad" + k));
            PhoneHost.Advance(TimeSpan.FromSeconds(2));
            Assert.Equal("0", Text("txtCountdown"));

            // Play again from the overlay starts the next round at once, with no fade to wait for.
            PhoneHost.Tap("btnPlay");
            TapSmiley("Happy");
            PhoneHost.Advance(TimeSpan.FromSeconds(30));
            // A score equal to the stored 30 does not beat it, so the result is a loss and the
            // file keeps 30.
            Assert.Equal("you lose! \\n\\n your score is: 30", Text("txtResult"));
            Assert.Equal("30", Stored());

            PhoneHost.Tap("btnPlay");
            // 34 happy taps make 30 + 33 × 30 = 1020, which beats the stored 30.
            TapSmiley("Happy", 34);
            PhoneHost.Advance(TimeSpan.FromSeconds(30));
            Assert.Equal("congratulations!\\n you beat the high score. \\n\\n your score is: 1020", Text("txtResult"));
            Assert.Equal("1020", Stored());

            // Play again hides the overlay, shows the new high score and resets the score, the bar
            // and the background.
            PhoneHost.Tap("btnPlay");
            Assert.Null(Shows("canvasCover"));
            Assert.Equal("1020", Text("txtHighScore"));
            AssertScore(0, 1);

            // A fresh launch reads 1020 back from the store, so the high score outlives the run.
            StartGame();
            Assert.Equal("1020", Text("txtHighScore"));
        }

        [Fact]
        public void BackAsksWhetherToQuitCancelGoesOnAndOkCloses()
        {
            // The first back press answers "cancel" and the second answers "ok".
            StartGame("cancel\nok\n");
            PhoneHost.Back();
            Assert.Equal("PAUSE\n\n\n\ndo you want to quit application?\n\n\n\n\n(ok or cancel)\n", output.ToString().Replace("\r", ""));
            Assert.False(PhoneHost.Closed);
            PhoneHost.Advance(TimeSpan.FromSeconds(1));
            // After cancel the round goes on: one second takes the countdown from 30 to 29.
            Assert.Equal("29", Text("txtCountdown"));

            PhoneHost.Back();
            Assert.True(PhoneHost.Closed);
        }

        [Fact]
        public void ASoundThatCannotBeLoadedStaysNullAndSaysSo()
        {
            Launch();
            SoundEffect sound;
            // On failure the out parameter stays null and the app prints which file could not be
            // loaded.
            App.LoadSound("Sounds/missing.wav", out sound);
            Assert.Null(sound);
            Assert.Equal("Couldn't load sound Sounds/missing.wav", output.ToString().Trim());
        }
    }
}
