/*
 * Tests what happens after a fall kills the monk, using only what the harness can press and read
 * through reflection. In the first test the death stops the music and the world, and about three
 * seconds later a game-over popup opens with the high-score table. The typed name is saved to
 * isolated storage, and the title returns. The second test first writes a full 100-entry table,
 * then checks that the table saved over it still deserializes. Both tests go through the harness's
 * shared isolated-storage file, so each one clears that file or overwrites it before it runs.
 */
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Xml.Serialization;
using FlatRedBall;
using mm.Data;
using mm.Entities;
using mm.Generators;
using mm.Screens;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace mm.Tests
{
    public class GameOverTests
    {
        static string ReadTable()
        {
            using (IsolatedStorageFileStream stream = new IsolatedStorageFileStream("highscores.xml", FileMode.Open, IsolatedStorageFile.GetUserStoreForApplication()))
            using (StreamReader reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        [Fact]
        public void AFallKillsStopsTheMusicAndThreeSecondsLaterTheTypedNameIsSavedAndTheTitleReturns()
        {
            // Deleting the saved table makes the popup start from the five default scores that are
            // checked below.
            GameHarness.ClearHighScores();
            GameHarness game = GameHarness.Running();
            Assert.True(MusicManager.Instance.RunningMusic.IsPlaying);
            Monk monk = GameHarness.Monk;
            game.FallToDeath();
            Assert.Equal(Monk.MonkActionStatus.Dead, monk.ActionStatus);
            // The death itself stops the running music and sets the scroll speed to zero, within
            // the single frame FallToDeath steps.
            Assert.False(MusicManager.Instance.RunningMusic.IsPlaying);
            Assert.Equal(0, SpeedManager.Instance.CurrentVelocity);

            // Nothing is open at 2.5 s but one popup is open by 3.5 s, so the game-over screen
            // appears between those two times after the death.
            game.Run(2.5f);
            Assert.Empty(GameHarness.Popups(GameHarness.Screen));
            game.Run(1);
            GameOverScreen gameOver = Assert.IsType<GameOverScreen>(Assert.Single(GameHarness.Popups(GameHarness.Screen)));
            Assert.True(MusicManager.Instance.GameOverMusic.IsPlaying);
            // The popup's own list of scores, read through reflection: the five defaults in score
            // order, then the new entry at index 5 under its starting name.
            var table = (System.Collections.Generic.List<HighScore>)GameHarness.Get(gameOver, "mHighScores");
            Assert.Equal(6, table.Count);
            Assert.Equal(new[] { 8000, 4000, 3000, 2000, 1000 }, table.Take(5).Select(s => s.playerScore));
            Assert.Equal("New Player", table[5].playerName);

            // Each press holds the key for one frame and releases it for the next, and the edits
            // taken together must leave exactly "bo" as the saved name.
            foreach (Keys key in new[] { Keys.Back, Keys.B, Keys.O, Keys.Space, Keys.D7, Keys.Back, Keys.Enter })
            {
                game.Press(key);
            }
            Assert.Empty(GameHarness.Popups(GameHarness.Screen));
            Assert.Contains("<playerName>bo</playerName>", ReadTable());
            // The title's monk jogs again within two seconds of Enter, with the game not started
            // and the running music back on.
            game.RunUntil(() => monk.ActionStatus == Monk.MonkActionStatus.Jogging, 2);
            Assert.False(GameScreen.GameStarted);
            Assert.True(MusicManager.Instance.RunningMusic.IsPlaying);
            Assert.False(MusicManager.Instance.GameOverMusic.IsPlaying);
            Assert.Equal(GlobalData.VisibleScreenState.GameScreen, GlobalData.Instance.VisibleScreen);
        }

        [Fact]
        public void AShorterNameSavedOverAFullTableLeavesAFileThatLoads()
        {
            // One hundred entries with scores from 10000 down to 9901 and long names, so this file
            // is longer than the one the save writes over it.
            HighScoresList full = new HighScoresList();
            for (int i = 0; i < 100; i++)
            {
                full.Entries.Add(new HighScore { rank = i + 1, playerName = "A Long Saved Name", playerScore = 10000 - i });
            }
            using (IsolatedStorageFileStream stream = new IsolatedStorageFileStream("highscores.xml", FileMode.Create, IsolatedStorageFile.GetUserStoreForApplication()))
            {
                new XmlSerializer(typeof(HighScoresList)).Serialize(stream, full);
            }
            // The run reads the 100-entry file written just above, and the new score ends up as
            // entry 99 while the count stays at 100.
            GameHarness game = GameHarness.Running();
            game.FallToDeath();
            game.Run(3.5f);
            foreach (Keys key in new[] { Keys.Back, Keys.B, Keys.O, Keys.Enter })
            {
                game.Press(key);
            }

            // The whole file is parsed again, so this passes only if the shorter save leaves no
            // bytes of the longer file after its end.
            HighScoresList saved = (HighScoresList)new XmlSerializer(typeof(HighScoresList)).Deserialize(new StringReader(ReadTable()));
            Assert.Equal(100, saved.Entries.Count);
            Assert.Equal("bo", saved.Entries[99].playerName);
            // Removes the 100-entry file so that later tests start from the default table.
            GameHarness.ClearHighScores();
        }
    }
}
