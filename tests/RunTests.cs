/*
 * Plays short stretches of a run through GameHarness, pressing keys and stepping frames. It checks
 * platforms made ahead, jumping and landing, hanging and climbing, enemy contact, score growth and
 * the scrolling background. Platforms and Enemies read the screen's private lists on every access.
 * The two helpers stage a contact by moving an enemy onto the monk or a platform in front of him,
 * instead of waiting for the generators. Times go to game.Run in seconds, or to RunUntil as a
 * limit.
 */
using System.Linq;
using FlatRedBall;
using FlatRedBall.Math;
using mm.Entities;
using mm.Generators;
using mm.Screens;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace mm.Tests
{
    public class RunTests
    {
        static PositionedObjectList<Platform> Platforms
        {
            get { return (PositionedObjectList<Platform>)GameHarness.Get(GameHarness.Screen, "PlatformList"); }
        }

        static PositionedObjectList<Enemy> Enemies
        {
            get { return (PositionedObjectList<Enemy>)GameHarness.Get(GameHarness.Screen, "EnemyList"); }
        }

        /// <summary>Moves the enemy so that its collision lies on the monk's.</summary>
        static void MeetMonk(Enemy enemy, Monk monk)
        {
            // Dependencies are updated first so the collision positions read below match the
            // enemy's position, and again afterwards so the collision follows the move before the
            // next check.
            enemy.ForceUpdateDependenciesDeep();
            enemy.X += monk.Collision.X - enemy.Collision.X;
            enemy.Y += monk.Collision.Y - enemy.Collision.Y;
            enemy.ForceUpdateDependenciesDeep();
        }

        /// <summary>Puts a platform right ahead of the monk at his height, so the world runs him into its side.</summary>
        static Platform PlaceLedge(Monk monk)
        {
            // Takes the first platform whose left edge is more than 30 ahead and puts its left
            // edge 0.5 past the monk's right edge. With monk X 0, ScaleX 10 and ledge ScaleX 40,
            // the ledge X becomes 50.5 and its left edge 10.5.
            Platform ledge = Platforms.First(p => p.X - p.Collision.ScaleX > monk.X + 30);
            ledge.X = monk.X + monk.Collision.ScaleX + ledge.Collision.ScaleX + 0.5f;
            ledge.Y = monk.Y;
            return ledge;
        }

        [Fact]
        public void PlatformsAreMadeAheadAndAJumpLeavesTheGroundWithSmokeAndLandsAgain()
        {
            GameHarness game = GameHarness.AcceptingInput();
            Monk monk = GameHarness.Monk;
            Assert.True(Platforms.Count(p => p.X > monk.X) >= 5);
            Assert.All(Platforms, p => Assert.True(p.XVelocity < 0));
            float groundY = monk.Y;
            // Smoke is counted beforehand so the check needs only an increase, not an exact
            // number.
            int smoke = BackgroundManager.Instance.ArtPieceList.OfType<SmokeJumpPiece>().Count();

            game.Press(Keys.W);
            Assert.Equal(Monk.MonkActionStatus.Jumping, monk.ActionStatus);
            Assert.True(BackgroundManager.Instance.ArtPieceList.OfType<SmokeJumpPiece>().Count() > smoke);
            game.Run(0.2f);
            Assert.True(monk.Y > groundY + 5);
            game.RunUntil(() => monk.ActionStatus == Monk.MonkActionStatus.Jogging, 2);
            Assert.Equal(groundY, monk.Y, 1);
        }

        [Fact]
        public void RunningIntoAPlatformsSideHangsAndStopsTheWorldAndWClimbsOnTop()
        {
            GameHarness game = GameHarness.Running();
            Monk monk = GameHarness.Monk;
            game.Press(Keys.W);
            Platform ledge = PlaceLedge(monk);
            game.RunUntil(() => monk.ActionStatus == Monk.MonkActionStatus.Hanging, 1);
            Assert.Equal(0, SpeedManager.Instance.CurrentVelocity);
            Assert.Equal(0, ledge.XVelocity);

            game.Press(Keys.W);
            Assert.Equal(Monk.MonkActionStatus.Climbing, monk.ActionStatus);
            // The climb ends on the chain's fourth frame, 0.3 s in.
            game.Run(0.2f);
            Assert.Equal(Monk.MonkActionStatus.Climbing, monk.ActionStatus);
            game.RunUntil(() => monk.ActionStatus != Monk.MonkActionStatus.Climbing, 1);
            // After the climb the monk stands on the ledge: his centre is his half-height above
            // the ledge's top edge.
            Assert.Equal(ledge.Y + ledge.Collision.ScaleY + monk.Collision.ScaleY, monk.Y, 1);
            game.RunUntil(() => monk.ActionStatus == Monk.MonkActionStatus.Jogging, 1);
            Assert.True(SpeedManager.Instance.CurrentVelocity < 0);
        }

        [Fact]
        public void AHangLetsGoAfterTwoSeconds()
        {
            GameHarness game = GameHarness.Running();
            Monk monk = GameHarness.Monk;
            game.Press(Keys.W);
            PlaceLedge(monk);
            game.RunUntil(() => monk.ActionStatus == Monk.MonkActionStatus.Hanging, 1);
            float hangY = monk.Y;
            // 1.5 s into the hang the monk has not moved; by 2.5 s he has let go and fallen, and
            // input is off.
            game.Run(1.5f);
            Assert.Equal(hangY, monk.Y);
            game.Run(1);
            Assert.True(monk.Y < hangY);
            Assert.False((bool)GameHarness.Get(GameHarness.Screen, "AcceptInput"));
        }

        [Fact]
        public void ADashKillsADashEnemyRaisesTheMultiplierAndShowsTheSign()
        {
            GameHarness game = GameHarness.Running();
            Monk monk = GameHarness.Monk;
            game.Press(Keys.D);
            Assert.True(monk.IsDashing);
            DashEnemy enemy = EnemyManager.Instance.GenerateDashEnemy();
            Assert.NotEmpty((PositionedObjectList<TutorialArrow>)GameHarness.Get(GameHarness.Screen, "TutorialArrowList"));
            MeetMonk(enemy, monk);
            game.Step();
            // One step of contact while dashing removes the enemy, lifts the multiplier from 1 to
            // 2, shows an x2 sign and leaves the monk alive.
            Assert.DoesNotContain(enemy, Enemies);
            Assert.Equal(2, ScoreManager.Instance.GetMultiplier);
            Assert.Contains(ScoreManager.Instance.ScoreSigns, sign => sign.ScoreTextDisplayText == "x2");
            Assert.NotEqual(Monk.MonkActionStatus.Dead, monk.ActionStatus);
        }

        [Fact]
        public void EnemyContactKillsUnlessTheRightMoveMeetsIt()
        {
            GameHarness game = GameHarness.Running();
            Monk monk = GameHarness.Monk;
            game.Press(Keys.S);
            Assert.True(monk.IsSliding);
            DiveEnemy diver = EnemyManager.Instance.GenerateDiveEnemy();
            MeetMonk(diver, monk);
            // Sliding into a dive enemy removes it; 0.3 s later, a dash enemy met without a dash
            // kills the monk and stays listed.
            game.Step();
            Assert.DoesNotContain(diver, Enemies);

            game.Run(0.3f);
            DashEnemy dasher = EnemyManager.Instance.GenerateDashEnemy();
            MeetMonk(dasher, monk);
            game.Step();
            Assert.Equal(Monk.MonkActionStatus.Dead, monk.ActionStatus);
            Assert.Contains(dasher, Enemies);
        }

        [Fact]
        public void AJumpPushesARestingBirdForKissPoints()
        {
            GameHarness game = GameHarness.Running();
            Monk monk = GameHarness.Monk;
            BirdEnemy bird = EnemyManager.Instance.GenerateBirdEnemy();
            // Zeroing the bird's vertical motion keeps it on the monk until the jump.
            bird.YVelocity = 0;
            bird.YAcceleration = 0;
            MeetMonk(bird, monk);
            game.Press(Keys.W);
            // The jump adds BirdEnemy.KissPoints to the multiplier of 1, keeps the bird, and
            // pushes it down or leaves it below the monk.
            Assert.Equal(1 + BirdEnemy.KissPoints, ScoreManager.Instance.GetMultiplier);
            Assert.Contains(bird, Enemies);
            Assert.True(bird.YVelocity < 0 || bird.Y < monk.Y);
        }

        [Fact]
        public void TheScoreGrowsTenASecondTimesTheMultiplier()
        {
            GameHarness game = GameHarness.Running();
            float before = ScoreManager.Instance.CurrentPlayerScore;
            game.Run(0.5f);
            // Half a second at multiplier 1 adds 5, compared to whole numbers.
            Assert.Equal(before + 5, ScoreManager.Instance.CurrentPlayerScore, 0);
            Assert.Contains("Score", ((FlatRedBall.Graphics.Text)GameHarness.Get(GameHarness.Screen, "ScoreDisplay")).DisplayText);
        }

        [Fact]
        public void TheBackgroundIsMadeScrolledAndRemovedOffScreen()
        {
            GameHarness game = GameHarness.Running();
            BackgroundManager background = BackgroundManager.Instance;
            game.Run(0.1f);
            Assert.NotEmpty(background.HillsPieceList);
            Assert.NotEmpty(background.CloudPieceList);
            ArtPiece hill = background.HillsPieceList[0];
            float x = hill.X;
            game.Run(0.5f);
            Assert.True(hill.X < x);
            // The visible edge depends on depth, so it is taken at the hill's own Z; the hill is
            // then moved 1000 beyond it.
            float leftEdge = SpriteManager.Camera.AbsoluteLeftXEdgeAt(hill.Z);
            hill.X = leftEdge - 1000;
            game.Run(0.1f);
            // Removed, and a pooled piece may come back as the new hill ahead.
            Assert.True(!background.ArtPieceList.Contains(hill) || hill.X > leftEdge);
            // Exactly two hills remain, so a removed hill is replaced.
            Assert.Equal(2, background.HillsPieceList.Count);
        }
    }
}
