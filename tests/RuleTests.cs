/*
 * Checks single game rules on their own: pool hand-out, platform placement, the multiplier
 * timeout, the speed cap, factory teardown, music stopping, high-score ranking, hotkey parsing and
 * the jump moves. Most tests start from a GameHarness state and then drive one manager directly,
 * calling its Activity or a private method reached by reflection, instead of playing a whole run.
 * Private fields are read by name through GameHarness.Get, so renaming them breaks these tests.
 */
using System;
using System.Linq;
using System.Reflection;
using FlatRedBall;
using FlatRedBall.Math;
using mm.Data;
using mm.Entities;
using mm.Factories;
using mm.Generators;
using mm.Input;
using mm.Performance;
using mm.Screens;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace mm.Tests
{
    /// <summary>The rules and branches that the jobs rest on.</summary>
    public class RuleTests
    {
        /// <summary>
        /// Bare IPoolable for the pool test; the test reads the Used flag that PoolList sets as it
        /// hands an object out and takes it back.
        /// </summary>
        class Pooled : IPoolable
        {
            public int Index { get; set; }
            public bool Used { get; set; }
        }

        [Fact]
        public void APoolHandsOutUnusedObjectsOnlyAndTakesThemBackEvenAfterAClear()
        {
            PoolList<Pooled> pool = new PoolList<Pooled>();
            Pooled first = new Pooled();
            pool.AddToPool(first);
            // With one object in the pool it is handed out and marked used, so the next request
            // finds nothing free and returns null.
            Assert.Same(first, pool.GetNextAvailable());
            Assert.True(first.Used);
            Assert.Null(pool.GetNextAvailable());
            pool.MakeUnused(first);
            Assert.Same(first, pool.GetNextAvailable());
            pool.Clear();
            // After Clear the pool no longer lists the object: MakeUnused still resets its Used
            // flag, but GetNextAvailable returns null.
            pool.MakeUnused(first);
            Assert.False(first.Used);
            Assert.Null(pool.GetNextAvailable());
        }

        [Fact]
        public void PlatformsAreGeneratedWithinTheHeightLimitsAndAJumpableGap()
        {
            GameHarness.AtTitle();
            PlatformManager manager = PlatformManager.Instance;
            // GenerateNewPlatform is private, so reflection calls it 60 times to build enough
            // neighbouring pairs to check.
            MethodInfo generate = typeof(PlatformManager).GetMethod("GenerateNewPlatform", BindingFlags.NonPublic | BindingFlags.Instance);
            for (int i = 0; i < 60; i++)
            {
                generate.Invoke(manager, null);
            }
            var platforms = (PositionedObjectList<Platform>)GameHarness.Get(manager, "mActivePlatformsList");
            float minY = (float)GameHarness.Get(manager, "mMinPlatformY");
            float maxY = (float)GameHarness.Get(manager, "mMaxPlatformY");
            for (int i = 1; i < platforms.Count; i++)
            {
                Platform previous = platforms[i - 1], platform = platforms[i];
                Assert.InRange(platform.Y, minY + platform.Collision.ScaleY, maxY - platform.Collision.ScaleY);
                // ScaleX is a half-width in FlatRedBall, so this runs from the previous right edge
                // to this left edge. For example, a previous platform at X 0 with ScaleX 50 ends
                // at 50, and one at X 120 with ScaleX 40 starts at 80, a gap of 30, inside the
                // required 10 to 100.
                float gap = (platform.X - platform.Collision.ScaleX) - (previous.X + previous.Collision.ScaleX);
                Assert.InRange(gap, 10, 100);
            }
        }

        [Fact]
        public void TheMultiplierFallsBackToOneFourSecondsAfterTheLastKill()
        {
            GameHarness game = GameHarness.AtTitle();
            ScoreManager score = ScoreManager.Instance;
            // Starting from 1, two kills lift the multiplier to 3, and the score is expected to
            // gain the new multiplier each time, 2 then 3.
            score.AddMultiplier(DashEnemy.PointValue, 0, 0);
            score.AddMultiplier(DashEnemy.PointValue, 0, 0);
            Assert.Equal(3, score.GetMultiplier);
            Assert.Equal(2 + 3, score.CurrentPlayerScore);
            // 3.9 s after the last kill the multiplier holds; 0.2 s more, 4.1 s in all, passes
            // four seconds and it drops back to 1.
            game.Run(3.9f);
            score.Activity();
            Assert.Equal(3, score.GetMultiplier);
            game.Run(0.2f);
            score.Activity();
            Assert.Equal(1, score.GetMultiplier);
        }

        [Fact]
        public void TheWorldStopsAcceleratingAtTheSpeedCap()
        {
            GameHarness game = GameHarness.AtTitle();
            SpeedManager speed = SpeedManager.Instance;
            ScoreManager.Instance.AddMultiplier(DashEnemy.PointValue, 0, 0);
            // The world moves left, so speeds are negative; starting 0.05 short of
            // -Monk.MaxVelocity with the monk's acceleration carries the velocity past the cap.
            speed.SetCurrentVelocity(-Monk.MaxVelocity + 0.05f);
            speed.SetCurrentAcceleration(-Monk.Acceleration);
            game.Step();
            speed.Activity();
            Assert.Equal(-Monk.Acceleration, speed.CurrentAcceleration);
            // One Activity keeps the acceleration; the next sets it to 0 everywhere, including
            // platforms and the one score sign the kill created.
            speed.Activity();
            Assert.Equal(0, speed.CurrentAcceleration);
            float capped = speed.CurrentVelocity;
            Assert.True(capped < -Monk.MaxVelocity);
            Assert.All((PositionedObjectList<Platform>)GameHarness.Get(PlatformManager.Instance, "mActivePlatformsList"), p => Assert.Equal(0, p.XAcceleration));
            Assert.Equal(0, Assert.Single(ScoreManager.Instance.ScoreSigns).XAcceleration);
            speed.Activity();
            Assert.Equal(capped, speed.CurrentVelocity);
        }

        [Fact]
        public void AFactoryDestroyedWithItsScreenNoLongerFillsThatScreensList()
        {
            GameHarness.AtTitle();
            string content = (string)GameHarness.Get(typeof(BirdEnemyFactory), null, "mContentManagerName");

            // Each factory is initialised with one list and destroyed, then initialised with
            // another list and asked to create. The first list must stay empty, so Destroy has to
            // detach the factory from the list it was given.
            PositionedObjectList<Enemy> enemies = new PositionedObjectList<Enemy>();
            BirdEnemyFactory.Initialize(enemies, content);
            BirdEnemyFactory.Destroy();
            BirdEnemyFactory.Initialize(new PositionedObjectList<BirdEnemy>(), content);
            BirdEnemyFactory.CreateNew();
            BirdEnemyFactory.Destroy();

            PositionedObjectList<ArtPiece> sky = new PositionedObjectList<ArtPiece>();
            StaticArtPieceFactory.Initialize(sky, content);
            StaticArtPieceFactory.Destroy();
            StaticArtPieceFactory.Initialize(new PositionedObjectList<StaticArtPiece>(), content);
            StaticArtPieceFactory.CreateNew();
            StaticArtPieceFactory.Destroy();

            PositionedObjectList<ArtPiece> trees = new PositionedObjectList<ArtPiece>();
            TreePieceFactory.Initialize(trees, content);
            TreePieceFactory.Destroy();
            TreePieceFactory.Initialize(new PositionedObjectList<TreePiece>(), content);
            TreePieceFactory.CreateNew();
            TreePieceFactory.Destroy();

            Assert.Empty(enemies);
            Assert.Empty(sky);
            Assert.Empty(trees);
        }

        [Fact]
        public void MusicStopsWhenOnlyTheGameOverCueHasPlayed()
        {
            GameHarness.AtTitle();
            MusicManager music = new MusicManager();
            music.Initialize();
            music.StopMusic();
            music.PlayMusic("Content/Sound/Music/gameover.ogg");
            Assert.True(music.GameOverMusic.IsPlaying);
            music.StopMusic();
            Assert.False(music.GameOverMusic.IsPlaying);
        }

        [Fact]
        public void ANewScoreIsRankedAmongTheSavedOnes()
        {
            GameHarness.ClearHighScores();
            GameHarness game = GameHarness.Running();
            ScoreManager.Instance.CurrentPlayerScore = 2500.4f;
            game.FallToDeath();
            game.Run(3.5f);
            GameOverScreen gameOver = (GameOverScreen)GameHarness.Popups(GameHarness.Screen).Single();
            var table = (System.Collections.Generic.List<HighScore>)GameHarness.Get(gameOver, "mHighScores");
            // After ClearHighScores the table is expected to hold 8000, 4000, 3000, 2000 and 1000.
            // The new score slots in fourth, slightly above 2500 because it may still grow before
            // the run ends, and ranks are renumbered 1 to 6.
            Assert.Equal(new[] { 8000, 4000, 3000 }, table.Take(3).Select(s => s.playerScore));
            Assert.InRange(table[3].playerScore, 2500, 2510);
            Assert.Equal(new[] { 2000, 1000 }, table.Skip(4).Select(s => s.playerScore));
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, table.Select(s => s.rank));
        }

        [Fact]
        public void HotkeysAreSingleLettersOfEitherCase()
        {
            InputHandler handler = new InputHandler();
            Assert.Equal(Keys.Q, handler.TranslateHotkeyToKey("Q"));
            Assert.Equal(Keys.Q, handler.TranslateHotkeyToKey("q"));
            Assert.Throws<Exception>(() => handler.TranslateHotkeyToKey("1"));
        }

        [Fact]
        public void AJumpAllowsOneDoubleJumpAShortJumpOnReleaseAndADiveThatPlaysTheDiveChain()
        {
            GameHarness game = GameHarness.AcceptingInput();
            Monk monk = GameHarness.Monk;

            game.KeysDown = new[] { Keys.W };
            game.Step();
            float heldVelocity = monk.YVelocity;
            game.KeysDown = new Keys[0];
            game.Step();
            // Releasing W after one held step halves the upward velocity; the range leaves room
            // for one step of gravity below the exact half.
            Assert.InRange(monk.YVelocity, heldVelocity / 2 - 2, heldVelocity / 2);
            Assert.False(monk.IsDoubleJumping);
            game.Press(Keys.W);
            Assert.True(monk.IsDoubleJumping);
            float doubleJumpVelocity = monk.YVelocity;
            // A third press starts no further jump, so the velocity keeps falling under gravity.
            game.Press(Keys.W);
            Assert.True(monk.YVelocity < doubleJumpVelocity);

            game.Press(Keys.S);
            Assert.Equal(Monk.MonkActionStatus.Diving, monk.ActionStatus);
            Assert.True(monk.IsDiving);
            Assert.Equal("MonkDive", monk.VisibleRepresentation.CurrentChainName);
            game.RunUntil(() => monk.ActionStatus == Monk.MonkActionStatus.Jogging, 2);
            game.Step();
            Assert.False(monk.IsDiving);
        }
    }
}
