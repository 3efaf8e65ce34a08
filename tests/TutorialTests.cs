/*
 * Builds three tutorial figures and a tutorial sign through TutorialFactory, attaches each figure
 * to a newly generated enemy, and checks that their moves happen on time.
 */
using mm.Entities;
using mm.Factories;
using mm.Generators;
using Xunit;

namespace mm.Tests
{
    public class TutorialTests
    {
        [Fact]
        public void TutorialFiguresMadeByTheFactoryPlayTheirMovesBesideAnEnemy()
        {
            GameHarness game = GameHarness.AtTitle();
            var figures = (FlatRedBall.Math.PositionedObjectList<TutorialMonk>)GameHarness.Get(GameHarness.Screen, "TutorialMonkList");
            // The factory fills the screen's TutorialMonkList, which then holds the three figures
            // in creation order but not the sign.
            TutorialFactory.Initialize(figures, GameHarness.Screen.ContentManagerName);

            DashTutorial dash = TutorialFactory.AddDashTutorial();
            dash.AttachTo(EnemyManager.Instance.GenerateDashEnemy(), false);
            dash.Start();
            DiveTutorial dive = TutorialFactory.AddDiveTutorial();
            dive.AttachTo(EnemyManager.Instance.GenerateDiveEnemy(), false);
            dive.Start();
            BirdTutorial bird = TutorialFactory.AddBirdTutorial();
            bird.AttachTo(EnemyManager.Instance.GenerateBirdEnemy(), false);
            bird.Start();
            TutorialSign sign = TutorialFactory.AddTutorialSign();
            Assert.Equal(new TutorialMonk[] { dash, dive, bird }, figures);

            // At 0.2 s the dash figure moves at DashVelocity and the dive figure dives. At 0.5 s
            // the bird figure double-jumps and the dash figure pauses. At 0.85 s the dash figure
            // moves again and is behind its enemy.
            game.Run(0.2f);
            Assert.Equal(Monk.DashVelocity, dash.RelativeXVelocity);
            Assert.True(dive.IsDiving);
            game.Run(0.3f);
            Assert.True(bird.IsDoubleJumping);
            Assert.True(dash.IsPaused);
            Assert.Equal(0, dash.RelativeXVelocity);
            game.Run(0.35f);
            Assert.False(dash.IsPaused);
            Assert.True(dash.RelativeX < 0);
            Assert.NotNull(sign);
        }
    }
}
