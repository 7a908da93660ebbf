/*
 * Checks the platform rules with the real classes. Some tests drive a single position or texture
 * updater with fixed GameTime steps and compare exact numbers. The others build a Stage on the
 * started game and move the hero through its frames. DataContent serves every texture a Stage asks
 * for from memory, so the hero and each object are plain coloured rectangles, and a colour picks
 * the rule under test. Stage wires up the hero, level, collision updater, hit and die effects and
 * check points. Each of its frames updates the registered objects, then the level, then the hero,
 * and then handles collisions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using PlatformanceBase;
using PlatformBase;
using PlatformBaseDataTypes;
using Xunit;

namespace TempleDeath.Tests
{
    /// <summary>
    /// The platform rules through the real classes, on a small level whose pictures and colour maps
    /// the test paints as data on the game's GraphicsDevice.
    /// </summary>
    public class PlatformRulesTests
    {
        [Fact]
        public void GravityAcceleratesFrictionSlowsAndTheMaximumSpeedsClamp()
        {
            GameTime tenth = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(100));
            // Starts at the origin with speed (8,0) and gravity (0,10); the steps below show 0.5
            // halving X and 3 and 2.5 capping the X and Y speeds.
            GravityPositionUpdater motion = new GravityPositionUpdater(Vector2.Zero, new Vector2(8, 0), 1, new Vector2(0, 10), 0.5f, 3, 2.5f);

            motion.Update(tenth);
            // Worked step: X speed 8 is held to 3, and Y gains gravity 10 × 0.1 s = 1.
            Assert.Equal(new Vector2(3, 1), motion.Speed);
            motion.Update(tenth);
            // X halves to 1.5, and Y rises to 2.
            Assert.Equal(new Vector2(1.5f, 2), motion.Speed);
            motion.Update(tenth);
            // Y would reach 3 but is capped at 2.5, and X halves to 0.75.
            Assert.Equal(new Vector2(0.75f, 2.5f), motion.Speed);
            // Each update adds the new speed once: 3 + 1.5 + 0.75 = 5.25, and 1 + 2 + 2.5 = 5.5.
            Assert.Equal(new Vector2(5.25f, 5.5f), motion.Position);

            motion.HandleGravity = false;
            motion.Speed = new Vector2(-10, -10);
            motion.Update(tenth);
            // The caps hold in the negative direction too: -10 becomes -3 and -2.5.
            Assert.Equal(new Vector2(-3, -2.5f), motion.Speed);

            motion.IsActive = false;
            // An inactive updater returns false and does not move; the position is still that of
            // the previous update, 5.25 − 3 and 5.5 − 2.5.
            Assert.False(motion.Update(tenth));
            Assert.Equal(new Vector2(2.25f, 3), motion.Position);
            motion.IsActive = true;
            // Making the updater active again clears its speed.
            Assert.Equal(Vector2.Zero, motion.Speed);
        }

        [Fact]
        public void TheHeroStandsOnWhiteAndABluePixelSendsHimBackToTheActiveCheckPointWithOneMoreDeath()
        {
            Fresh.Machine();
            using (TestGame game = new TestGame().Start())
            {
                // Colour map: transparent above y 100, then a white floor for x below 80 and blue
                // from x 80 on.
                Stage stage = new Stage(game, (x, y) => y < 100 ? Color.Transparent : x < 80 ? Color.White : Color.Blue);
                Hero hero = stage.Hero;

                // Landing shows as the hero's parent becoming the level.
                Assert.True(stage.Until(() => hero.Parent == stage.Level));
                // Standing on the floor turns gravity off and zeroes the vertical speed.
                Assert.False(stage.Motion.HandleGravity);
                Assert.Equal(0f, stage.Motion.Speed.Y);
                stage.Frames(60);
                // After sixty frames on the white floor he is still at the check point's x of 10.
                Assert.Equal(new Point(10, 91), hero.WorldPosition);
                Assert.Equal(0, hero.NbHits);

                // Over the blue part of the floor.
                stage.Put(100, 84);
                Assert.True(stage.Until(() => hero.NbHits == 1));
                // The hit puts him back at the first check point, (10,84), and counts one death.
                Assert.Equal(new Vector2(10, 84), hero.LocalPosition);
                Assert.False(hero.Visible);
                Assert.True(hero.CurrentHitFx.Visible);
                Assert.False(stage.Motion.IsActive);

                // Forty frames of 16 ms (640 ms) are enough for the hit effect to finish, the hero
                // to reappear and his motion to restart, with no second hit counted.
                stage.Frames(40);
                Assert.True(hero.Visible);
                Assert.False(hero.CurrentHitFx.Visible);
                Assert.True(stage.Motion.IsActive);
                Assert.Equal(1, hero.NbHits);
            }
        }

        [Fact]
        public void APlatformCarriesTheHeroWhoJumpsOffItOnlyFromAYellowTop()
        {
            Fresh.Machine();
            using (TestGame game = new TestGame().Start())
            {
                Stage stage = new Stage(game);
                Hero hero = stage.Hero;
                // Two 24×4 platforms that differ only in the colour of their picture.
                Platform white = stage.Add(new Platform(stage.Content, "white", "white", stage.Cells, hero), 40, 50);
                Platform yellow = stage.Add(new Platform(stage.Content, "yellow", "yellow", stage.Cells, hero), 100, 50);

                stage.Put(44, 30);
                Assert.True(stage.Until(() => hero.Parent == white));
                // Standing on a platform turns gravity off.
                Assert.False(stage.Motion.HandleGravity);
                stage.PressA();
                // Pressing A on a white top gives no jump.
                Assert.Equal(0f, stage.Motion.Speed.Y);

                stage.Put(104, 30);
                Assert.True(stage.Until(() => hero.Parent == yellow));
                Point landed = hero.WorldPosition;
                // Moves from (100,50) towards (150,50) at 62.5. Ten 16 ms frames are 160 ms, so
                // the platform travels 62.5 × 0.16 = 10 units.
                yellow.PositionUpdater = new LinearPositionUpdater(new Vector2(100, 50), 62.5f, new Vector2(100, 50), new Vector2(150, 50));
                stage.Frames(10);
                Assert.Equal(new Point(110, 50), yellow.WorldPosition);
                // The hero moves the same 10 units with the platform he stands on.
                Assert.Equal(new Point(landed.X + 10, landed.Y), hero.WorldPosition);

                stage.PressA();
                // On a yellow top, A sets the vertical speed to minus JumpSpeed.
                Assert.Equal(-hero.JumpSpeed, stage.Motion.Speed.Y);
                stage.Frames(5);
                Assert.True(hero.WorldPosition.Y < 30);
                // Five frames later he is above y 30 and no longer a child of the platform.
                Assert.Null(hero.Parent);
            }
        }

        [Fact]
        public void ASpringBouncesTheHeroLandingOnItAndLetsHimThroughFromTheSide()
        {
            Fresh.Machine();
            using (TestGame game = new TestGame().Start())
            {
                Stage stage = new Stage(game);
                // A 24×4 spring at (40,60) with a bounce of (0,-6).
                Spring spring = stage.Add(new Spring(stage.Content, "white", "white", stage.Cells, stage.Hero, new Vector2(0, -6)), 40, 60);

                // At x 33, the 8-wide hero reaches the spring's first column, x 40, and his rows
                // 57 to 64 overlap its rows 60 to 63.
                stage.Put(33, 57);
                stage.Frames(1);
                Assert.DoesNotContain(stage.Hero.CollisionStructList, cs => cs.Object == spring);
                // From the side, the spring records no contact and does not push him back.
                Assert.Equal(33, stage.Hero.WorldPosition.X);

                // Dropped onto it from above.
                stage.Put(44, 40);
                Assert.True(stage.Until(() => stage.Motion.Speed.Y < 0));
                // The bounce sets the vertical speed to exactly the spring's -6.
                Assert.Equal(-6f, stage.Motion.Speed.Y);
                // The bounce starts with him at y 51.
                Assert.Equal(51, stage.Hero.WorldPosition.Y);
                stage.Frames(5);
                // Within five frames he rises above y 30.
                Assert.True(stage.Hero.WorldPosition.Y < 30);
            }
        }

        [Fact]
        public void LimeWaterOnALadderSetsItsGravityAndAStrokeWhileAnyOtherPixelGivesNoStroke()
        {
            Fresh.Machine();
            using (TestGame game = new TestGame().Start())
            {
                Stage stage = new Stage(game);
                Vector2 swimGravity = new Vector2(0, 2);
                // The first ladder's picture is lime; the second, "cp", is plain white.
                stage.Add(new Ladder(stage.Content, "lime", "lime", stage.Cells, stage.Hero, swimGravity, new Vector2(0, -1)), 20, 20);
                stage.Add(new Ladder(stage.Content, "cp", "cp", stage.Cells, stage.Hero, swimGravity, new Vector2(0, -1)), 60, 20);

                stage.Put(24, 24);
                stage.Frames(1);
                // Inside the lime ladder, gravity becomes the ladder's swim gravity and is
                // handled.
                Assert.Equal(swimGravity, stage.Motion.Gravity);
                Assert.True(stage.Motion.HandleGravity);
                float speed = stage.Motion.Speed.Y;
                stage.PressA();
                // A adds the stroke (0,-1), so the vertical speed drops by exactly 1.
                Assert.Equal(speed - 1, stage.Motion.Speed.Y);

                stage.Put(64, 24);
                stage.Frames(1);
                // Inside the white ladder the swim gravity is still expected, but A leaves the
                // speed unchanged.
                Assert.Equal(swimGravity, stage.Motion.Gravity);
                speed = stage.Motion.Speed.Y;
                stage.PressA();
                Assert.Equal(speed, stage.Motion.Speed.Y);

                stage.Put(100, 24);
                stage.Frames(1);
                // Away from both ladders, gravity is back to the default.
                Assert.Equal(CollisionStruct.DefaultGravity, stage.Motion.Gravity);
            }
        }

        [Fact]
        public void AOneWayMoverStartsAgainFromItsFirstEndWhileABothWaysMoverTurnsAround()
        {
            GameTime step = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(50));
            // A speed of 100 over 50 ms steps moves 5 units a step between x 0 and x 10.
            LinearPositionUpdater oneWay = new LinearPositionUpdater(Vector2.Zero, 100, Vector2.Zero, new Vector2(10, 0));
            LinearPositionUpdater bothWays = new LinearPositionUpdater(Vector2.Zero, 100, Vector2.Zero, new Vector2(10, 0), true);
            int ends = 0;
            // The trigger's callback counts each time the one-way mover starts over.
            oneWay.LoopTrigger = new Trigger(null, () => ends++);

            List<float> oneWayX = new List<float>();
            List<float> bothWaysX = new List<float>();
            for (int i = 0; i < 6; i++)
            {
                oneWay.Update(step);
                bothWays.Update(step);
                oneWayX.Add(oneWay.GetPosition().X);
                bothWaysX.Add(bothWays.GetPosition().X);
            }

            // Worked: 5, then 10 at the far end, then back to 0 at the first end, and the same
            // again; the two returns give ends = 2.
            Assert.Equal(new float[] { 5, 10, 0, 5, 10, 0 }, oneWayX);
            // The both-ways mover stays at 10 for one step, comes back through 5 to 0, and stays
            // at 0 for a step too.
            Assert.Equal(new float[] { 5, 10, 10, 5, 0, 0 }, bothWaysX);
            Assert.Equal(2, ends);
        }

        [Fact]
        public void ACheckPointTouchedBecomesActivePassesOnItsCompletionAndNeverGivesWayToAnEarlierOne()
        {
            Fresh.Machine();
            using (TestGame game = new TestGame().Start())
            {
                // Four check points on the floor line, with the marketplace one last at (144,0);
                // the floor is the default colour map.
                Stage stage = new Stage(game, null, new Vector2(10, 84), new Vector2(40, 84), new Vector2(70, 84), new Vector2(100, 84), new Vector2(144, 0));
                CheckPointManager manager = stage.Hero.CurrentCheckPointManager;
                CheckPoint[] cps = manager.CheckPointList.ToArray();
                // Only the second check point carries a completion.
                cps[1].Completion = new TempleDeathCompletionEnum(ECompletion.SnakeRoom);
                // The fourth check point is hidden.
                cps[3].Visible = false;
                Assert.Same(cps[0], manager.ActiveCheckPoint);

                stage.Touch(cps[1]);
                Assert.Same(cps[1], manager.ActiveCheckPoint);
                // The active check point runs its active texture updater. The one left behind gets
                // no updater and the manager's non-active picture.
                Assert.Same(cps[1].ActiveTextureUpdater, cps[1].TextureUpdater);
                Assert.Null(cps[0].TextureUpdater);
                Assert.Same(manager.NonActiveCheckPointTex, cps[0].PictureTex);
                // The hero takes the active check point's completion object.
                Assert.Same(cps[1].Completion, stage.Hero.Completion);

                stage.Touch(cps[0]);
                // Touching an earlier check point moves the current index back to 0, but the
                // active check point stays the same.
                Assert.Equal(0, manager.CurrentCheckPointIndex);
                Assert.Same(cps[1], manager.ActiveCheckPoint);

                stage.Touch(cps[2]);
                Assert.Same(cps[2], manager.ActiveCheckPoint);
                // The third check point was given no completion, yet the hero's completion still
                // reads SnakeRoom.
                Assert.Equal((int)ECompletion.SnakeRoom, stage.Hero.Completion.GetValue());

                stage.Touch(cps[3]);
                // A hidden check point moves the index to 3 but is not activated, and the game
                // keeps running.
                Assert.Equal(3, manager.CurrentCheckPointIndex);
                Assert.Same(cps[2], manager.ActiveCheckPoint);
                Assert.Equal(EGameStatus.Running, stage.Hero.GameStatus);
            }
        }

        [Fact]
        public void TheMarketPlaceCheckPointEndsTheDemoInTrialOnly()
        {
            Fresh.Machine();
            using (TestGame game = new TestGame().Start())
            {
                // The next line makes the third check point the marketplace one, in place of the
                // Stage's choice of the last.
                Stage stage = new Stage(game, null, new Vector2(10, 84), new Vector2(40, 84), new Vector2(70, 84), new Vector2(100, 84));
                CheckPointManager manager = stage.Hero.CurrentCheckPointManager;
                manager.MarketPlaceCheckPoint = manager.CheckPointList[2];

                stage.Touch(manager.CheckPointList[1]);
                Assert.Equal(EGameStatus.Running, stage.Hero.GameStatus);
                stage.Touch(manager.CheckPointList[2]);
                // Reaching the marketplace check point ends the demo here, while the game is in
                // trial.
                Assert.Equal(EGameStatus.DemoOver, stage.Hero.GameStatus);

                // With trial off and the status reset, a later check point activates and the game
                // runs on.
                Guide.IsTrialMode = false;
                stage.Hero.GameStatus = EGameStatus.Running;
                stage.Touch(manager.CheckPointList[3]);
                Assert.Same(manager.CheckPointList[3], manager.ActiveCheckPoint);
                Assert.Equal(EGameStatus.Running, stage.Hero.GameStatus);
            }
        }

        [Fact]
        public void TheWispWakesTheGhostWhoFollowsTheCheckPointsUpToTheHerosThenCatchesHimForAGameOver()
        {
            Fresh.Machine();
            using (TestGame game = new TestGame().Start())
            {
                // Seven check points 20 apart, from x 10 to x 130 at y 84, then the marketplace
                // one at (144,0).
                Vector2[] path = Enumerable.Range(0, 7).Select(i => new Vector2(10 + 20 * i, 84)).Concat(new[] { new Vector2(144, 0) }).ToArray();
                Stage stage = new Stage(game, null, path);
                Hero hero = stage.Hero;
                Ghost ghost = stage.Add(new Ghost(stage.Content, "ghost", "ghost", stage.Cells, hero), 0, 0);
                // The ghost starts hidden at (0,0).
                ghost.Visible = false;
                hero.CurrentGhost = ghost;
                // The wisp sits at (144,84) and is linked to the hero and his check point manager.
                GhostFire wisp = stage.Add(new GhostFire(stage.Content, "cp", "cp", stage.Cells, hero, hero.CurrentCheckPointManager, 150, 1, Vector2.Zero), 144, 84);

                // Check point 6, at x 130, becomes active before the wisp is touched.
                stage.Touch(hero.CurrentCheckPointManager.CheckPointList[6]);
                stage.Touch(wisp);
                Assert.True(ghost.Visible);
                Assert.False(wisp.Visible);
                // The ghost appears at path[4], x 90, two check points behind the active one.
                Assert.Equal(path[4], ghost.LocalPosition);

                List<Vector2> track = new List<Vector2>();
                // Records the ghost's position each frame until the hero is hidden, within Until's
                // 300 frames.
                Assert.True(stage.Until(() => { track.Add(ghost.LocalPosition); return !hero.Visible; }));
                int atFifth = track.FindIndex(p => Vector2.Distance(p, path[5]) < 1);
                int atSixth = track.FindIndex(p => Vector2.Distance(p, path[6]) < 2.5f);
                // The ghost must pass path[5] (within 1) before it nears path[6] (within 2.5); if
                // it never nears path[6], the index is -1 and the range fails.
                Assert.InRange(atFifth, 0, atSixth - 1);
                Assert.True(hero.CurrentDieFx.Visible);
                // The catch shows the die effect but does not end the game at once.
                Assert.Equal(EGameStatus.Running, hero.GameStatus);

                stage.Frames(200);
                // After 200 more frames the game is over.
                Assert.Equal(EGameStatus.Over, hero.GameStatus);
            }
        }

        [Fact]
        public void AGhostFasterThanTheArrivalToleranceStillPassesEachCheckPointAndFromTheLastOneFollowsTheHero()
        {
            Fresh.Machine();
            using (TestGame game = new TestGame().Start())
            {
                Vector2[] path = Enumerable.Range(0, 7).Select(i => new Vector2(10 + 20 * i, 84)).Concat(new[] { new Vector2(144, 0) }).ToArray();
                Stage stage = new Stage(game, null, path);
                CheckPointManager manager = stage.Hero.CurrentCheckPointManager;
                // Index 7 is the marketplace check point at (144,0), the last one on the path.
                manager.CurrentCheckPointIndex = 7;
                // 5.3 units a frame on the slow leg, then 16: both step over the 1 unit tolerance.
                CheckPointsPathPositionUpdater ghost = new CheckPointsPathPositionUpdater(manager, 4, 1000, 0, Vector2.Zero, stage.Hero);
                // The hero's position as a Vector2, the target the loop closes in on.
                Vector2 hero = new Vector2(stage.Hero.WorldPosition.X, stage.Hero.WorldPosition.Y);

                int frames = 0;
                // Because && short-circuits, frames equals the number of updates made when the
                // distance ends the loop. Running into the cap leaves frames at 201, outside the
                // checked range.
                while (Vector2.Distance(ghost.Position, hero) > 16 && frames++ < 200)
                    ghost.Update(Ms(16));
                // The ghost's index ends at 7, the manager's current one.
                Assert.Equal(7, ghost.CurrentCheckPointIndex);
                Assert.InRange(frames, 1, 199);
            }
        }

        [Fact]
        public void ACounterClockWiseCircleTurnsTheOtherWayFromAClockwiseOne()
        {
            GameTime tenth = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(100));
            // Both circles use the same pivot, Pi and 10; only the direction of turning differs.
            CircularPositionUpdater clockwise = new CircularPositionUpdater(Vector2.Zero, MathHelper.Pi, 10, CircularPositionUpdater.ECircularPlatformType.Clockwise);
            CircularPositionUpdater counter = new CircularPositionUpdater(Vector2.Zero, MathHelper.Pi, 10, CircularPositionUpdater.ECircularPlatformType.CounterClockWise);

            clockwise.Update(tenth);
            counter.Update(tenth);
            // Y grows downward: from the right of the pivot, clockwise goes down.
            Assert.True(clockwise.GetPosition().Y > 3);
            Assert.Equal(-clockwise.GetPosition().Y, counter.GetPosition().Y, 4);
            Assert.Equal(clockwise.GetPosition().X, counter.GetPosition().X, 4);
        }

        [Fact]
        public void AnImpulseAndAnAnimationLoopDoNotDependOnHowTimeIsCutIntoFrames()
        {
            LinearPositionUpdaterVPhysics split = Body();
            LinearPositionUpdaterVPhysics whole = Body();
            // The split run gets 4 ms and then 41 ms, the same 45 ms that the whole run gets at
            // once.
            split.Update(Ms(4));
            split.Update(Ms(41));
            whole.Update(Ms(45));
            // Five physics steps of 1/120 s: the first takes the impulse (1 unit/s upward), the
            // next four move 1/120 each, and 3.3 ms are left pending.
            Assert.Equal(-0.0367f, whole.GetPosition().Y, 3);
            // Cutting the 45 ms into 4 + 41 lands on the same height to five places.
            Assert.Equal(whole.GetPosition().Y, split.GetPosition().Y, 5);

            // A frame longer than the whole two-frame loop.
            LinearTextureUpdater animation = new LinearTextureUpdater(null, new string[0], 100, 2);
            animation.Update(Ms(450));
            // Worked: 100 ms per picture over 2 pictures is a 200 ms loop, and 450 ms leaves 450 −
            // 2 × 200 = 50.
            Assert.Equal(50, animation.Clock);
        }

        [Fact]
        public void AContactAlreadyListedIsNotListedAgain()
        {
            Fresh.Machine();
            using (TestGame game = new TestGame().Start())
            {
                Hero hero = new Stage(game).Hero;
                ECollisionDirection[] directions = { ECollisionDirection.Down, ECollisionDirection.Left, ECollisionDirection.Right };
                // The list is emptied first, so only the six added contacts count.
                hero.ClearCollisionStructList();
                foreach (ECollisionDirection direction in directions.Concat(directions))
                    hero.AddCollisionStruct(new CollisionStruct { Collide = true, Direction = direction });
                // Three directions, each added twice, leave three entries.
                Assert.Equal(3, hero.CollisionStructList.Count);
            }
        }

        private static GameTime Ms(int a_milliseconds)
        {
            return new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(a_milliseconds));
        }

        /// <summary>
        /// A body that does not travel, weighs 1 and feels no gravity, started, with a jump asked for.
        /// </summary>
        private static LinearPositionUpdaterVPhysics Body()
        {
            // Speed 0, so the body does not travel along its line from the origin towards (100,0).
            LinearPositionUpdaterVPhysicsParams settings = new LinearPositionUpdaterVPhysicsParams(Vector2.Zero, 0, Vector2.Zero, new Vector2(100, 0));
            settings.Mass = 1;
            // With mass 1, an impulse of -120 over one 1/120 s step matches the upward 1 unit/s
            // that the impulse test expects.
            settings.Impulse = -120;
            // The roof is far above, so it does not stop the rise.
            settings.RoofY = -1000;
            LinearPositionUpdaterVPhysics body = new LinearPositionUpdaterVPhysics(settings);
            // The first update runs before the impulse is asked for.
            body.Update(Ms(16));
            body.SetApplyImpulse(1);
            return body;
        }

        [Fact]
        public void ThePrincessReachedEndsTheRunAsASuccess()
        {
            Fresh.Machine();
            using (TestGame game = new TestGame().Start())
            {
                Stage stage = new Stage(game);
                // The princess is a 16×16 white object at (40,84).
                Princess princess = stage.Add(new Princess(stage.Content, "cp", "cp", stage.Cells, stage.Hero), 40, 84);

                stage.Touch(princess);
                // Touching her ends the run as a success, with the completion TheEnd.
                Assert.Equal(EGameStatus.Success, stage.Hero.GameStatus);
                Assert.Equal((int)ECompletion.TheEnd, stage.Hero.Completion.GetValue());
            }
        }

        /// <summary>
        /// The real content, but for the textures a test paints itself.
        /// </summary>
        private sealed class DataContent : ContentManager
        {
            /// <summary>
            /// Painted textures keyed by asset name; painting a name again replaces its texture.
            /// </summary>
            private readonly Dictionary<string, Texture2D> m_textures = new Dictionary<string, Texture2D>();
            private readonly GraphicsDevice m_device;

            public DataContent(Game a_game)
                : base(a_game.Services, "Content")
            {
                // The graphics device that every painted texture is made on.
                m_device = a_game.GraphicsDevice;
            }

            public DataContent Paint(string a_name, int a_width, int a_height, Func<int, int, Color> a_colour)
            {
                // Row-major: index i is pixel (i % width, i / width), so with a width of 160,
                // index 161 is (1,1).
                Color[] data = new Color[a_width * a_height];
                for (int i = 0; i < data.Length; i++)
                    data[i] = a_colour(i % a_width, i / a_width);
                Texture2D texture = new Texture2D(m_device, a_width, a_height);
                texture.SetData(data);
                m_textures[a_name] = texture;
                return this;
            }

            /// <summary>
            /// A painted name returns its texture cast to T, which throws InvalidCastException if T
            /// is not a Texture2D; any other name goes to the normal content under "Content".
            /// </summary>
            public override T Load<T>(string a_name)
            {
                Texture2D texture;
                if (m_textures.TryGetValue(a_name, out texture))
                    return (T)(object)texture;
                return base.Load<T>(a_name);
            }
        }

        /// <summary>
        /// A 160x120 level (a floor at y 100 unless told otherwise) and an 8x8 hero, joined as
        /// GameplayScreen and Level join them; the last check point is the marketplace one and the
        /// hero starts on the first. A frame runs as GameplayScreen runs one.
        /// </summary>
        private sealed class Stage
        {
            /// <summary>
            /// Every frame is 16 ms of elapsed game time.
            /// </summary>
            private static readonly GameTime Frame = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16));
            /// <summary>
            /// Updated each frame in the order added: the hit and die effects, then the check
            /// points, then whatever Add registers.
            /// </summary>
            private readonly List<Drawable> m_objects = new List<Drawable>();

            public readonly DataContent Content;
            public readonly LevelBase Level;
            public readonly Hero Hero;
            public readonly GravityClimbPositionUpdater Motion;

            public Stage(TestGame a_game, Func<int, int, Color> a_floor = null, params Vector2[] a_checkPoints)
            {
                // The level picture is fully transparent, so only the colour map (by default white
                // from y 100 down) decides what the hero meets.
                Content = new DataContent(a_game)
                    .Paint("level", 160, 120, (x, y) => Color.Transparent)
                    .Paint("level_COL", 160, 120, a_floor ?? ((x, y) => y < 100 ? Color.Transparent : Color.White))
                    .Paint("hero", 8, 8, (x, y) => Color.White)
                    .Paint("ghost", 8, 8, (x, y) => Color.White)
                    .Paint("cp", 16, 16, (x, y) => Color.White)
                    .Paint("cp_off", 16, 16, (x, y) => Color.Gray)
                    .Paint("lime", 16, 16, (x, y) => Color.Lime)
                    .Paint("white", 24, 4, (x, y) => Color.White)
                    .Paint("yellow", 24, 4, (x, y) => Color.Yellow);
                Hero = new Hero(Content, "hero", "hero");
                // The level uses the cluster cell sizes that LevelBase declares.
                Level = new LevelBase(Content, "level", "level_COL", Hero, LevelBase.m_cClusterSetCellWidth, LevelBase.m_cClusterSetCellHeight);
                Level.CollisionUpdater = new RefinedCollisionUpdater(Level, Hero, true);
                // The hero's motion uses the default gravity from CollisionStruct; the tests read
                // and change this updater through Motion.
                Motion = new GravityClimbPositionUpdater(Vector2.Zero, Vector2.Zero, 9, CollisionStruct.DefaultGravity, 0.9f, 10, 15f);
                Hero.PositionUpdater = Motion;

                Movable hit = new Movable(Content, "hero");
                // The hit effect shows "hero" 13 times and stays hidden until a hit.
                hit.TextureUpdater = new HeroHitFxTextureUpdater(Content, Enumerable.Repeat("hero", 13).ToArray(), 45, 13, hit, Hero);
                hit.Visible = false;
                Hero.CurrentHitFx = hit;
                Movable die = new Movable(Content, "hero");
                // The die effect does the same with 19 pictures.
                die.TextureUpdater = new HeroDieFxTextureUpdater(Content, Enumerable.Repeat("hero", 19).ToArray(), 150, 19, die, Hero);
                die.Visible = false;
                Hero.CurrentDieFx = die;
                // Both effects are updated each frame with the other objects.
                m_objects.Add(hit);
                m_objects.Add(die);

                // The manager's pictures for a check point that is not active and one that is.
                CheckPointManager manager = new CheckPointManager(Content, "cp_off", "cp");
                Hero.CurrentCheckPointManager = manager;
                if (a_checkPoints.Length == 0)
                    a_checkPoints = new[] { new Vector2(10, 84), new Vector2(144, 0) };
                foreach (Vector2 position in a_checkPoints)
                    Add(new CheckPoint(Content, "cp", "cp", new LinearTextureUpdater(Content, new[] { "cp" }, 100, 1), Cells, Hero, manager), position.X, position.Y);
                // The last check point is the marketplace one; a test can replace it afterwards.
                manager.MarketPlaceCheckPoint = manager.CheckPointList.Last();
                manager.SetCurrentCheckpoint(manager.CheckPointList[0], Hero);
                // The hero starts on the first check point, and the standing test expects no hit
                // to be counted for it.
                Hero.SnapToActiveCheckpointNoHit();
            }

            public ClusterSet Cells
            {
                // The level's cluster set, which every object here is built with.
                get { return Level.GlobalClusterSet; }
            }

            public T Add<T>(T a_object, float a_x, float a_y) where T : Movable
            {
                // Add only sets the position and registers the object for Frames; it returns the
                // object with its own type so callers keep it typed.
                a_object.LocalPosition = new Vector2(a_x, a_y);
                m_objects.Add(a_object);
                return a_object;
            }

            public void Put(float a_x, float a_y)
            {
                // Clearing Parent first detaches the hero from any platform, so the new
                // LocalPosition is not taken relative to it.
                Hero.Parent = null;
                Hero.LocalPosition = new Vector2(a_x, a_y);
            }

            /// <summary>
            /// Puts the hero on the object's top left corner for one frame.
            /// </summary>
            public void Touch(Movable a_object)
            {
                // WorldPosition is a Point, so the hero is put at whole coordinates.
                Put(a_object.WorldPosition.X, a_object.WorldPosition.Y);
                Frames(1);
            }

            public void Frames(int a_count)
            {
                // Objects move before the level and the hero, and collisions are handled last in
                // each frame.
                for (int i = 0; i < a_count; i++)
                {
                    foreach (Drawable drawable in m_objects)
                        drawable.Update(Frame);
                    Level.Update(Frame);
                    Hero.Update(Frame);
                    Level.HandleCollision(Hero);
                }
            }

            public bool Until(Func<bool> a_condition)
            {
                // At most 300 frames, 4.8 s of game time; on timeout it returns false, so the
                // caller's assertion fails instead of looping forever.
                for (int i = 0; i < 300; i++)
                {
                    Frames(1);
                    if (a_condition())
                        return true;
                }
                return false;
            }

            /// <summary>
            /// A (or Space) pressed, as GameplayScreen hands it to whatever the hero touches.
            /// </summary>
            public void PressA()
            {
                // The loop walks a copy of the contact list, so a handler may change the list
                // without breaking the enumeration.
                foreach (CollisionStruct collisionStruct in Hero.CollisionStructList.ToArray())
                {
                    IInputHandler handler = collisionStruct.Object as IInputHandler;
                    // Only contacts whose object handles input get the press, and the contact is
                    // passed along with it.
                    if (handler != null)
                        handler.HandleAPressed(Hero, collisionStruct);
                }
            }
        }
    }
}
