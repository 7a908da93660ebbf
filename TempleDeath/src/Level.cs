/*
 * Builds one platform level whose layout, speeds and enemy counts depend on the chosen difficulty,
 * and then runs it each frame. The constructor creates hazards, platforms, decorations and
 * checkpoints, and sorts them into five lists that are drawn and updated from back to front.
 * Triggers are wired as closures over shared local variables, and a boolean map is turned into
 * brick walls at the end. Touching the princess pushes a screen whose callback rebuilds parts of
 * the level for the return journey, guarded by m_returnPathProcessed. Each frame, Update advances
 * every list, HandleCollision resolves the hero's contacts through the shared cluster grid, and
 * Draw and DrawNearest render the layers around the hero.
 */
using System;
using System.Collections.Generic;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PlatformanceBase;
using PlatformBase;
using PlatformBaseDataTypes;

namespace TempleDeath
{
    /// <summary>
    /// Inherits Collidable, so the base constructor loads the level's own picture and collision
    /// texture from the two names passed in. Draw and Update extend the base versions rather than
    /// replacing them. IUpdatable and IInputHandler bring in the Update override and the A-button
    /// handlers near the end of the class. The level is itself collidable: HandleCollision tests
    /// the hero against it before testing any object in the grid.
    /// </summary>
    public class Level : Collidable, IUpdatable, IInputHandler
    {
        /// <summary>
        /// This class reads and writes this field only through the backgroundTex property. Nothing
        /// else in the class touches it, so it stays null unless outside code sets it.
        /// </summary>
        private Texture2D m_backgroundTex;
        /// <summary>
        /// ExtractTextureCollisionData reads this texture's width, height and texels, so it must be
        /// set through collisionTex before that method is called. The constructor does not assign
        /// it.
        /// </summary>
        private Texture2D m_collisionTex;
        // Store the four channels that we need to check
        private Color m_collisionColor;
        /// <summary>
        /// Stays null until ExtractTextureCollisionData fills it. After that it holds one colour
        /// per texel of the collision texture in row order, so its length equals the texture width
        /// times its height.
        /// </summary>
        private Color[] m_collisionTextureData;

        /// <summary>
        /// This is the spatial grid handed to nearly every collidable built in the constructor.
        /// HandleCollision reads its per-cell lists to find the objects the hero might touch. It is
        /// reached from outside only through GlobalClusterSet.
        /// </summary>
        private ClusterSet m_clusterSet;
        /// <summary>
        /// This list is drawn by DrawNearest after the nearest background and updated last by
        /// Update, so its contents appear above everything else. The constructor puts only the
        /// start arrow here.
        /// </summary>
        private List<Drawable> m_frontEndDynamicObjects;

        /// <summary>
        /// These give the cell size in pixels. They are used both as the ClusterSet cell size and
        /// as divisors for the grid's column and row counts, so changing one changes the grid shape
        /// too.
        /// </summary>
        private const int m_cClusterSetCellWidth = 10;
        private const int m_cClusterSetCellHeight = 12;

        /// <summary>
        /// Loaded for every difficulty. Draw renders it between the far and near object lists, so
        /// near objects cover it and it covers far ones.
        /// </summary>
        private Drawable m_nearBackground = null;
        /// <summary>
        /// Chosen by one of three separate difficulty tests in the constructor. DrawNearest draws
        /// it after the nearest objects and before the front-end list. If the difficulty matched
        /// none of the three tests, it would stay null.
        /// </summary>
        private Drawable m_nearestBackground = null;
        /// <summary>
        /// This is the nearest object layer. DrawNearest draws it after the hero, beneath the
        /// nearest background. Hidden checkpoints, the creeper enemies, the hit and death effects,
        /// the ghost and the rays are placed here.
        /// </summary>
        private List<Drawable> m_nearestDynamicObjects;
        /// <summary>
        /// This is the near layer. Draw renders it after the near background, so these objects
        /// cover that background. Most moving platforms, visible checkpoints and objects spawned
        /// later by triggers go here.
        /// </summary>
        private List<Drawable> m_nearDynamicObjects;
        /// <summary>
        /// This is the far layer. It is drawn before the near background, so that background can
        /// hide parts of these objects. Undrawn contact actors and every brick wall from the
        /// blocking map are added here.
        /// </summary>
        private List<Drawable> m_farDynamicObjects;
        /// <summary>
        /// This is the farest layer. It is drawn first after the level picture, so every other
        /// layer may overlap it. It is also updated first in Update, before the far, near, nearest
        /// and front-end lists.
        /// </summary>
        private List<Drawable> m_farestDynamicObjects;

        /// <summary>
        /// This is the hero the caller passes in. The constructor attaches its checkpoint manager,
        /// hit and death effects and ghost. Nearly every collidable receives it through
        /// CurrentHero, and the return-path callback later swaps its textures and sprite
        /// rectangles.
        /// </summary>
        private Hero m_hero;
        /// <summary>
        /// Read by AdaptInt and AdaptFloat. Many direct comparisons in the constructor and in the
        /// return-path callback also read it, so its value decides which objects exist at all.
        /// </summary>
        private EGamerLevel m_gamerLevel;

        /// <summary>
        /// Used only inside the princess contact trigger, to push the screen whose callback
        /// rebuilds the level for the return.
        /// </summary>
        private ScreenManager m_screenManager;

        /// <summary>
        /// These five checkpoints are kept as fields because other methods need them after
        /// construction. The pre-rotor and watermill checkpoints bound the pool test, the circus
        /// one is the last-checkpoint test, and the pre-rotor, pool-rotor and pre-tube ones are
        /// registered a second time for the return path.
        /// </summary>
        private CheckPoint m_checkPoint_preRotor;
        private CheckPoint m_checkPoint_poolRotor;
        private CheckPoint m_checkPoint_prePoolTube;
        private CheckPoint m_checkPoint_watermill;
        private CheckPoint m_checkPoint_circus;
        /// <summary>
        /// Starts false. The princess trigger sets it to true once, and this class never clears it.
        /// The temple door trigger reads it on every contact to decide between showing the door and
        /// spawning the helicopter.
        /// </summary>
        private bool m_returnPathProcessed;

        /// <summary>
        /// Many locals declared in this constructor are captured by trigger closures and outlive
        /// the call. Because C# closures share captured variables rather than copying them, an
        /// assignment inside one closure is seen by every other closure and later reader of the
        /// same variable. The return-path callback relies on this when it changes nbPassesPerUnit
        /// and treadMillSpeedRatio.
        /// </summary>
        public Level(ContentManager content, ScreenManager a_screenManager, string pictureName, string collisionName, Hero a_hero, EGamerLevel a_gamerLevel)
            : base(content, pictureName, collisionName)
        {
            m_screenManager = a_screenManager;
            m_hero = a_hero;
            m_gamerLevel = a_gamerLevel;
            // White is stored as the level's collision colour. This class only exposes it through
            // CollisionColor and never compares against it.
            m_collisionColor = Color.White;

            // Load your textures.
            m_nearBackground = new Drawable(content, "textures/backgrounds/nearBackground");
            // These are three independent tests rather than an else-if chain. Each picks a
            // different texture for the nearest background, and exactly one can match for a known
            // difficulty.
            if (m_gamerLevel == EGamerLevel.Easy)
            {
                m_nearestBackground = new Drawable(content, "textures/backgrounds/nearestBackground_EASY");
            }
            if (m_gamerLevel == EGamerLevel.Medium)
            {
                m_nearestBackground = new Drawable(content, "textures/backgrounds/nearestBackground_MED");
            }
            if (m_gamerLevel == EGamerLevel.HardCore)
            {
                m_nearestBackground = new Drawable(content, "textures/backgrounds/nearestBackground_HARD");
            }


            // All five lists start empty here. Objects are appended throughout the constructor,
            // and triggers append more later, such as the wood chunks, the speed trunk, the
            // helicopter and the return-path springs.
            m_farestDynamicObjects = new List<Base.Drawable>();
            m_farDynamicObjects = new List<Base.Drawable>();
            m_nearDynamicObjects = new List<Base.Drawable>();
            m_nearestDynamicObjects = new List<Base.Drawable>();
            m_frontEndDynamicObjects = new List<Base.Drawable>();

            // The grid cells are 10 by 12 pixels. The column and row counts are the level picture
            // size divided by the cell size, using integer division, so leftover pixels at the
            // right or bottom edge fall outside any cell. For example, a picture 1285 pixels wide
            // gives 128 columns.
            m_clusterSet = new ClusterSet(m_cClusterSetCellWidth, m_cClusterSetCellHeight, (uint)base.PictureTex.Width / m_cClusterSetCellWidth, (uint)base.PictureTex.Height / m_cClusterSetCellHeight);

            //*****************************************************************
            // CheckPoint and heros
            CheckPointManager levelCheckPointManager = new CheckPointManager(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_nonActive");
            // The hero points to this manager before HandleCheckpoints builds any checkpoint.
            // CurrentCheckpointIsAPoolOne and CurrentCheckpointIsTheLastOne later read the current
            // index through this same hero reference.
            m_hero.CurrentCheckPointManager = levelCheckPointManager;
            // This builds the outbound checkpoint chain and the tomb, and makes cp1 current. The
            // ghost fire and the start arrow further down both use this manager after this call.
            HandleCheckpoints(content, levelCheckPointManager);

                        //*****************************************************************
            // Hero hit fx
            string[] heroHitFxTextureNames = new string[]  
            {   "textures/sprites/HeroHit/fx01",  
                "textures/sprites/HeroHit/fx02",
                "textures/sprites/HeroHit/fx03",
                "textures/sprites/HeroHit/fx04",
                "textures/sprites/HeroHit/fx05",
                "textures/sprites/HeroHit/fx06",
                "textures/sprites/HeroHit/fx07",
                "textures/sprites/HeroHit/fx08",
                "textures/sprites/HeroHit/fx09",
                "textures/sprites/HeroHit/fx10",
                "textures/sprites/HeroHit/fx11",
                "textures/sprites/HeroHit/fx12",
                "textures/sprites/HeroHit/fx13"
            }; 
            // The effect sprite starts on its first frame. Its updater receives both the sprite
            // and the hero, so the animation can be driven from the hero's state. The hero keeps a
            // reference to it through CurrentHitFx.
            Movable heroHit = new Movable(content, "textures/sprites/HeroHit/fx01");
            // Thirteen hit frames at 45 each.
            HeroHitFxTextureUpdater heroHitFxTextureUpdater = new HeroHitFxTextureUpdater(content, heroHitFxTextureNames, 45, 13, heroHit, m_hero);
            heroHit.TextureUpdater = heroHitFxTextureUpdater;
            heroHit.Visible = false;
            // Added to the nearest list this early, so it is drawn beneath every nearest object
            // added later, including the creeper enemies, the ghost and the death effect.
            NearestDynamicObjects.Add(heroHit);
            m_hero.CurrentHitFx = heroHit;
            
            //*****************************************************************
            // Hero die fx
            string[] heroDieFxTextureNames = new string[]   { "textures/sprites/HeroDie/fx01",
                                                       "textures/sprites/HeroDie/fx02",
                                                       "textures/sprites/HeroDie/fx03",
                                                       "textures/sprites/HeroDie/fx04",
                                                       "textures/sprites/HeroDie/fx05",
                                                       "textures/sprites/HeroDie/fx06",
                                                       "textures/sprites/HeroDie/fx07",
                                                       "textures/sprites/HeroDie/fx08",
                                                       "textures/sprites/HeroDie/fx09",
                                                       "textures/sprites/HeroDie/fx10",
                                                       "textures/sprites/HeroDie/fx09",
                                                       "textures/sprites/HeroDie/fx08",
                                                       "textures/sprites/HeroDie/fx09",
                                                       "textures/sprites/HeroDie/fx08",
                                                       "textures/sprites/HeroDie/fx09",
                                                       "textures/sprites/HeroDie/fx10",
                                                       "textures/sprites/HeroDie/fx11",
                                                       "textures/sprites/HeroDie/fx12",
                                                       "textures/sprites/HeroDie/fx13"};
            // Unlike the hit effect, the death sprite is not added to any list here. It is
            // appended to the nearest list as the very last step of the constructor.
            Movable heroDie = new Movable(content, "textures/sprites/HeroDie/fx01");
            // Nineteen death frames at 150 each. The frame list repeats 8 to 10 in a loop before
            // finishing.
            HeroDieFxTextureUpdater heroDieFxTextureUpdater = new HeroDieFxTextureUpdater(content, heroDieFxTextureNames, 150, 19, heroDie, a_hero);
            heroDie.TextureUpdater = heroDieFxTextureUpdater;
            heroDie.Visible = false;
            // The hero holds the death effect through CurrentDieFx, and the updater built above
            // holds the hero as a_hero. This is the same instance as m_hero.
            m_hero.CurrentDieFx = heroDie;

            //*****************************************************************
            // Ghost and princess

            Ghost ghost = new Ghost(content, "textures/sprites/Ghost/ghost01", "textures/sprites/Ghost/ghost_COL", m_clusterSet, CurrentHero);
            // The ghost alternates between these two textures.
            string[] ghostTextureNames = new string[] { "textures/sprites/Ghost/ghost01", 
                                                        "textures/sprites/Ghost/ghost02" 
                                                       };
            // Two frames at 500 each, so one full flicker takes 1000.
            LinearTextureUpdater ghostTextureUpdater = new LinearTextureUpdater(content, ghostTextureNames, 500, 2);
            ghost.TextureUpdater = ghostTextureUpdater;
            ghost.Visible = false;
            // The ghost starts hidden and is handed to the hero. It is added to the nearest list
            // only at the end of the constructor, and the return-path callback hides it again.
            m_hero.CurrentGhost = ghost;



            string[] willowIspTextureNames = new string[] { "textures/sprites/Ghost/willowisp01", 
                                                            "textures/sprites/Ghost/willowisp02", 
                                                            "textures/sprites/Ghost/willowisp03", 
                                                            "textures/sprites/Ghost/willowisp04" 
                                                          };
            // Four willow-wisp frames at 80 each, giving a 320 cycle. The updater is attached to
            // the ghost fire below.
            LinearTextureUpdater willowIspTextureUpdater = new LinearTextureUpdater(content, willowIspTextureNames, 80, 4);

            int nbFramesPerCheckpoint = 11;
            // The ghost fire spends 7, 11 or 15 frames per checkpoint, from easy to hardcore.
            AdaptInt(ref nbFramesPerCheckpoint, 7, 11, 15);
            // The pass count per checkpoint stays at 10 on every difficulty. Only the frame count
            // per checkpoint above is adapted.
            int nbPassesPerCheckpoint = 10;
            // This fixed offset of (-19, -19) goes to the ghost fire together with the checkpoint
            // manager, so the fire is tied to the same checkpoint sequence the hero uses.
            Vector2 offset = new Vector2(-19, -19);
            GhostFire ghostFire = new GhostFire(content, "textures/sprites/Ghost/willowisp01", "textures/sprites/Ghost/willowisp_COL",
                                                m_clusterSet, CurrentHero, levelCheckPointManager, nbFramesPerCheckpoint, nbPassesPerCheckpoint, offset);
            ghostFire.TextureUpdater = willowIspTextureUpdater;
            // Its starting position in level coordinates. The fire is added to the near layer.
            ghostFire.LocalPosition = new Vector2(289, 244);
            NearDynamicObjects.Add(ghostFire);

            // The final false argument is the only difference in form from the trap actuator
            // further down, which passes true to the same constructor.
            RefinedCollisionActor princess = new RefinedCollisionActor(content, "textures/sprites/Princess/princess01", "textures/sprites/Princess/princess_COL", m_clusterSet,
                                                                                CurrentHero, false);
            // This is the same spot as hidden checkpoint cp65 and as the departure sprite the
            // return-path callback creates.
            princess.LocalPosition = new Vector2(724, 229);
            string[] princessTextureNames = new string[] { "textures/sprites/Princess/princess01", 
                                                           "textures/sprites/Princess/princess02"
            };
            LinearTextureUpdater princessTextureUpdater = new LinearTextureUpdater(content, princessTextureNames, 300, 2);
            princess.TextureUpdater = princessTextureUpdater;
            // The princess's contact trigger is assigned only near the end of the constructor,
            // once everything that the return closure captures has been declared.
            NearDynamicObjects.Add(princess);


            //*****************************************************************
            // Returning path blocks height mapping
            bool[][] blockedHeights = new bool[320][];
            // The blocking map is 320 columns by 180 rows of 4-pixel cells, so it covers 1280 by
            // 720 pixels. The first index is the column (x) and the second is the row (y). Each
            // true cell later becomes one 4x4 brick at (i*4, j*4).
            for (int i = 0; i < 320; ++i)
            {
                // Each column gets its own 180-entry row array, so valid indices are a column from
                // 0 to 319 and a row from 0 to 179. Any marking loop that writes outside those
                // ranges would throw.
                blockedHeights[i] = new bool[180];
                for (int j = 0; j < 180; ++j)
                {
                    // New bool arrays already start false in C#, so this assignment only restates
                    // the default value.
                    blockedHeights[i][j] = false;
                }
            }


            //*****************************************************************
            // Deferred visibility (medium and plus)
            if (m_gamerLevel != EGamerLevel.Easy)
            {
                // The starting value equals the hardcore choice. AdaptInt overwrites it on every
                // known difficulty, and this block does not run on easy.
                int nbDeferredPasses = 1000;
                // The platform stays hidden for 600 passes on medium and 1000 on hardcore. This
                // block never runs on easy.
                AdaptInt(ref nbDeferredPasses, 100, 600, 1000);

                // The second timing value, 1000, is the same on medium and hardcore. Only the
                // hidden pass count differs between them.
                DeferredVisibilityPlatform deferredVisibilityPlatform = new DeferredVisibilityPlatform(content, "textures/sprites/Platform/defPlat01", "textures/sprites/Platform/defPlat01_COL",
                                                                                                         m_clusterSet, CurrentHero, nbDeferredPasses, 1000);
                deferredVisibilityPlatform.LocalPosition = new Vector2(564, 108);
                NearDynamicObjects.Add(deferredVisibilityPlatform);
            }

            //*****************************************************************
            // Straights and nearest background

            // 1. arrow chaser
            float nbPassesPerUnit = 1.0f;
            // The chaser delay is 100000 divided by the rate. On easy, 0.30 gives a speed of 84
            // and a delay of 333333.
            AdaptFloat(ref nbPassesPerUnit, 0.30f, 0.35f, 0.40f);
            // The arrow moves between x 525 and 625 on row 132. Medium gives a speed of 0.35 * 280
            // = 98 and a delay of 285714, and hardcore gives a speed of 112.
            LinearPositionUpdater blowGunChaserPositionUpdater = new LinearPositionUpdater(new Vector2(525, 132), nbPassesPerUnit * 280, new Vector2(525, 132), new Vector2(625, 132));
            BulletChaser blowGunChaser = BulletChaser.Create(content, blowGunChaserPositionUpdater,
                                                             (int)(100000 / nbPassesPerUnit), 1, null, "textures/sprites/Bullet/arrow", "textures/sprites/Bullet/arrow", m_clusterSet, CurrentHero);
            // Goes to the farest layer, so platforms and backgrounds drawn later can overlap the
            // arrow.
            FarestDynamicObjects.Add(blowGunChaser);


            // The mini spike exists only on medium and hardcore.
            if (m_gamerLevel != EGamerLevel.Easy)
            {
                // 2. mini spike floorer
                Obstacle miniSpike = new Obstacle(content, "textures/sprites/Spike/miniSpike01", "textures/sprites/Spike/miniSpike_COL", m_clusterSet, CurrentHero);
                miniSpike.LocalPosition = new Vector2(612, 116);
                string[] miniSpikeTextureNames = new string[] { "textures/sprites/Spike/miniSpike01", 
                                                                "textures/sprites/Spike/miniSpike02", 
                                                                "textures/sprites/Spike/miniSpike03", 
                                                                "textures/sprites/Spike/miniSpike04", 
                                                                "textures/sprites/Spike/miniSpike05", 
                                                                "textures/sprites/Spike/miniSpike06"
                                                              };
                // At 30 per slot, the full 30-slot cycle lasts 30 * 30 = 900.
                LinearTextureUpdater miniSpikeTextureUpdater = new LinearTextureUpdater(content, miniSpikeTextureNames, 30, 30);
                // Thirty timed slots filled from six textures, so the spike idles on a single
                // frame for most of its cycle.
                miniSpikeTextureUpdater.FillWithSingleFrame(0, 6);
                miniSpike.TextureUpdater = miniSpikeTextureUpdater;
                FarestDynamicObjects.Add(miniSpike);
            }

            // 3. snake and croc creeper
            string[] crocTextureNames = new string[] { "textures/sprites/Enemies/crocCroc01", 
                                                       "textures/sprites/Enemies/crocCroc02" };

            string[] snakeTextureNames = new string[] { "textures/sprites/Enemies/snake01", 
                                                        "textures/sprites/Enemies/snake02" };


            // Each creeper becomes the parent of the crocs and snakes attached after it, so their
            // position ranges are offsets from the creeper's origin rather than level coordinates.
            Creeper creeper = new Creeper(content, "textures/sprites/Creeper/creeper_13x105", "textures/sprites/Creeper/creeper_13x105_COL",
                                          m_clusterSet, CurrentHero);
            creeper.LocalPosition = new Vector2(643, 70);
            NearestDynamicObjects.Add(creeper);

            // Each croc gets its own updater even when the timings match, so no two crocs are
            // forced to animate in step.
            LinearTextureUpdater crocTextureUpdater1 = new LinearTextureUpdater(content, crocTextureNames, 150, 2);
            Bullet croc1 = new Bullet(content, "textures/sprites/Enemies/crocCroc01", "textures/sprites/Enemies/crocCroc_COL",
                                      m_clusterSet, CurrentHero);
            croc1.Parent = creeper;
            // Offsets are relative to the parent creeper. The croc oscillates between 89 and 69
            // pixels below the creeper's origin.
            LinearPositionUpdater crocPositionUpdater1 = new LinearPositionUpdater(new Vector2(-1, 89), 20, new Vector2(-1, 89), new Vector2(-1, 69), true);
            croc1.TextureUpdater = crocTextureUpdater1;
            croc1.PositionUpdater = crocPositionUpdater1;
            NearestDynamicObjects.Add(croc1);


            Creeper creeperBis = new Creeper(content, "textures/sprites/Creeper/creeper_13x105", "textures/sprites/Creeper/creeper_13x105_COL",
                                             m_clusterSet, CurrentHero);
            creeperBis.LocalPosition = new Vector2(678, 70);
            NearestDynamicObjects.Add(creeperBis);

            // This updater is built on every difficulty, but it is attached only to snake0, which
            // exists only on medium and hardcore.
            LinearTextureUpdater snakeTextureUpdater1 = new LinearTextureUpdater(content, snakeTextureNames, 250, 2);
            if (m_gamerLevel != EGamerLevel.Easy)
            {
                Bullet snake0 = new Bullet(content, "textures/sprites/Enemies/snake01", "textures/sprites/Enemies/snake_COL",
                                           m_clusterSet, CurrentHero);
                // The snake moves between 30 above and 15 below the creeper's origin at rate 10,
                // starting 10 above.
                LinearPositionUpdater snakePositionUpdater0 = new LinearPositionUpdater(new Vector2(2, -10), 10, new Vector2(2, -30), new Vector2(2, 15), true);
                snake0.Parent = creeperBis;
                snake0.TextureUpdater = snakeTextureUpdater1;
                snake0.PositionUpdater = snakePositionUpdater0;
                NearestDynamicObjects.Add(snake0);
            }

            LinearTextureUpdater crocTextureUpdater2 = new LinearTextureUpdater(content, crocTextureNames, 150, 2);
            Bullet croc2 = new Bullet(content, "textures/sprites/Enemies/crocCroc01", "textures/sprites/Enemies/crocCroc_COL",
                                      m_clusterSet, CurrentHero);
            // croc2 shares creeperBis with snake0 and croc3. Its own range is 89 to 79 below the
            // creeper.
            croc2.Parent = creeperBis;
            LinearPositionUpdater crocPositionUpdater2 = new LinearPositionUpdater(new Vector2(-1, 89), 20, new Vector2(-1, 89), new Vector2(-1, 79), true);
            croc2.TextureUpdater = crocTextureUpdater2;
            croc2.PositionUpdater = crocPositionUpdater2;
            NearestDynamicObjects.Add(croc2);

            LinearTextureUpdater crocTextureUpdater3 = new LinearTextureUpdater(content, crocTextureNames, 150, 2);
            Bullet croc3 = new Bullet(content, "textures/sprites/Enemies/crocCroc01", "textures/sprites/Enemies/crocCroc_COL",
                                      m_clusterSet, CurrentHero);
            croc3.Parent = creeperBis;
            // The third enemy on creeperBis. Its range, 64 to 40, is higher up the creeper than
            // croc2's.
            LinearPositionUpdater crocPositionUpdater3 = new LinearPositionUpdater(new Vector2(-1, 89), 20, new Vector2(-1, 64), new Vector2(-1, 40), true);
            croc3.TextureUpdater = crocTextureUpdater3;
            croc3.PositionUpdater = crocPositionUpdater3;
            NearestDynamicObjects.Add(croc3);


            Creeper creeperTer = new Creeper(content, "textures/sprites/Creeper/creeper_13x105", "textures/sprites/Creeper/creeper_13x105_COL",
                                             m_clusterSet, CurrentHero);
            creeperTer.LocalPosition = new Vector2(718, 52);
            NearestDynamicObjects.Add(creeperTer);

            LinearTextureUpdater crocTextureUpdater4 = new LinearTextureUpdater(content, crocTextureNames, 110, 2);
            Bullet croc4 = new Bullet(content, "textures/sprites/Enemies/crocCroc01", "textures/sprites/Enemies/crocCroc_COL",
                                      m_clusterSet, CurrentHero);
            croc4.Parent = creeperTer;
            // At rate 3, croc4 is the slowest creeper enemy, swinging between 95 and 85 below
            // creeperTer.
            LinearPositionUpdater crocPositionUpdater4 = new LinearPositionUpdater(new Vector2(-1, 89), 3, new Vector2(-1, 95), new Vector2(-1, 85), true);
            croc4.TextureUpdater = crocTextureUpdater4;
            croc4.PositionUpdater = crocPositionUpdater4;
            NearestDynamicObjects.Add(croc4);


            // On easy, creeperTer gets a fifth croc ranging from 5 to 75. On hardcore it gets a
            // snake ranging from -20 to 45. On medium it gets neither.
            if (m_gamerLevel == EGamerLevel.Easy)
            {
                LinearTextureUpdater crocTextureUpdater5 = new LinearTextureUpdater(content, crocTextureNames, 110, 2);
                Bullet croc5 = new Bullet(content, "textures/sprites/Enemies/crocCroc01", "textures/sprites/Enemies/crocCroc_COL",
                                          m_clusterSet, CurrentHero);
                croc5.Parent = creeperTer;
                LinearPositionUpdater crocPositionUpdater5 = new LinearPositionUpdater(new Vector2(-1, 5), 20, new Vector2(-1, 5), new Vector2(-1, 75), true);
                croc5.TextureUpdater = crocTextureUpdater5;
                croc5.PositionUpdater = crocPositionUpdater5;
                NearestDynamicObjects.Add(croc5);
            }
            else if (m_gamerLevel == EGamerLevel.HardCore)
            {
                Bullet snake1 = new Bullet(content, "textures/sprites/Enemies/snake01", "textures/sprites/Enemies/snake_COL",
                                           m_clusterSet, CurrentHero);
                // This snake ranges from 20 above to 45 below creeperTer at rate 15, with its own
                // texture updater.
                LinearPositionUpdater snakePositionUpdater1 = new LinearPositionUpdater(new Vector2(2, -10), 15, new Vector2(2, -20), new Vector2(2, 45), true);
                LinearTextureUpdater snakeTextureUpdater2 = new LinearTextureUpdater(content, snakeTextureNames, 250, 2);
                snake1.Parent = creeperTer;
                snake1.TextureUpdater = snakeTextureUpdater2;
                snake1.PositionUpdater = snakePositionUpdater1;
                NearestDynamicObjects.Add(snake1);
            }


            Creeper creeperQuatro = new Creeper(content, "textures/sprites/Creeper/creeper_13x105", "textures/sprites/Creeper/creeper_13x105_COL",
                                                m_clusterSet, CurrentHero);
            creeperQuatro.LocalPosition = new Vector2(758, 58);
            NearestDynamicObjects.Add(creeperQuatro);

            // The slowest croc animation on a creeper, at 130 per frame, with a range of 89 to 79
            // at rate 25.
            LinearTextureUpdater crocTextureUpdater6 = new LinearTextureUpdater(content, crocTextureNames, 130, 2);
            Bullet croc6 = new Bullet(content, "textures/sprites/Enemies/crocCroc01", "textures/sprites/Enemies/crocCroc_COL",
                                      m_clusterSet, CurrentHero);
            croc6.Parent = creeperQuatro;
            LinearPositionUpdater crocPositionUpdater6 = new LinearPositionUpdater(new Vector2(-1, 89), 25, new Vector2(-1, 89), new Vector2(-1, 79), true);
            croc6.TextureUpdater = crocTextureUpdater6;
            croc6.PositionUpdater = crocPositionUpdater6;
            NearestDynamicObjects.Add(croc6);


            // On medium and hardcore, creeperQuatro also carries a snake ranging from -10 to 45,
            // starting at 20.
            if (m_gamerLevel != EGamerLevel.Easy)
            {
                LinearTextureUpdater snakeTextureUpdater3 = new LinearTextureUpdater(content, snakeTextureNames, 250, 2);
                Bullet snake2 = new Bullet(content, "textures/sprites/Enemies/snake01", "textures/sprites/Enemies/snake_COL",
                                           m_clusterSet, CurrentHero);
                LinearPositionUpdater snakePositionUpdater2 = new LinearPositionUpdater(new Vector2(2, 20), 20, new Vector2(2, -10), new Vector2(2, 45), true);
                snake2.Parent = creeperQuatro;
                snake2.TextureUpdater = snakeTextureUpdater3;
                snake2.PositionUpdater = snakePositionUpdater2;
                NearestDynamicObjects.Add(snake2);
            }

            // 4. boulets chaser
            if (m_gamerLevel != EGamerLevel.Easy)
            {
                // This block never runs on easy, so the easy value passed to AdaptInt is never
                // used. In practice the boulet count is 1 on medium and 2 on hardcore.
                int boundleSet = 0;
                AdaptInt(ref boundleSet, 1, 1, 2);
                // Boulet count is 1 on easy and medium and 2 on hardcore. Gravity at a fifth of
                // the default gives a slow arc.
                GravityPositionUpdater cannonChaserPositionUpdater1 = new GravityPositionUpdater(new Vector2(790, 137), new Vector2(3, -2.4f), 9, Gravity / 5);
                // Boulets launch from (790, 137) with a delay of 2000 between launches.
                BulletChaser cannonChaser1 = BulletChaser.Create(content, cannonChaserPositionUpdater1,
                                                                 2000, boundleSet, null, "textures/sprites/bullet/boulet", "textures/sprites/bullet/boulet", m_clusterSet, CurrentHero);
                NearDynamicObjects.Add(cannonChaser1);
            }

            // 5. green platform
            if (m_gamerLevel == EGamerLevel.Easy)
            {
                // This platform exists only on easy and is placed at (899, 138).
                Platform platform1 = new Platform(content, "textures/sprites/Platform/junglePlat", "textures/sprites/Platform/junglePlat_COL",
                                                  m_clusterSet, CurrentHero);
                platform1.LocalPosition = new Vector2(899, 138);
                NearDynamicObjects.Add(platform1);
            }


            // 6. bird chaser
            if (m_gamerLevel != EGamerLevel.Easy)
            {
                // Six names that include a repeat of frame 02. The updater below spreads them over
                // twelve slots.
                string[] birdTextureNames = new string[]{ "textures/sprites/Birds/birdA01",
                                                          "textures/sprites/Birds/birdA02",
                                                          "textures/sprites/Birds/birdA03",
                                                          "textures/sprites/Birds/birdA02",
                                                          "textures/sprites/Birds/birdA07",
                                                          "textures/sprites/Birds/birdA04",
                };
                // Twelve slots at 800 each give a cycle of 9600, filled from the six textures by
                // the call on the next line.
                LinearTextureUpdater birdTextureUpdater = new LinearTextureUpdater(content, birdTextureNames, 800, 12);
                birdTextureUpdater.FillWithSingleFrame(0, 6);
                Obstacle bird = new Obstacle(content, "textures/sprites/Birds/birdA01", "textures/sprites/Birds/birdA_COL", m_clusterSet, CurrentHero);
                bird.LocalPosition = new Vector2(1016, 94);
                bird.TextureUpdater = birdTextureUpdater;
                NearDynamicObjects.Add(bird);
            }


            // 7. trunk platforms
            float trunkMinY = 110;
            // The upper bound starts at 150 and AdaptFloat below sets it per difficulty. Together
            // with trunkMinY it gives 105 to 150 on medium and 110 to 150 on hardcore.
            float trunkMaxY = 150;
            AdaptFloat(ref trunkMinY, 100, 105, 110);
            // The trunk moves between trunkMinY and trunkMaxY. On easy that is 100 to 153, a
            // 53-pixel run against 40 on hardcore.
            AdaptFloat(ref trunkMaxY, 153, 150, 150);

            Platform trunk = new Platform(content, "textures/sprites/Platform/platform_23x13", "textures/sprites/Platform/platform_23x13_COL",
                                          m_clusterSet, CurrentHero);
            // The trunk moves vertically on x 1080 between trunkMaxY and trunkMinY at speed 40,
            // starting at y 115.
            LinearPositionUpdater trunkPositionUpdater = new LinearPositionUpdater(new Vector2(1080, 115), 40, new Vector2(1080, trunkMaxY), new Vector2(1080, trunkMinY), true);
            trunk.PositionUpdater = trunkPositionUpdater;
            NearDynamicObjects.Add(trunk);


            // nbPassesPerUnit is reused for many objects. Each block resets it to 1, adapts it,
            // and reads it once while building. It is also captured by the return-path closure,
            // which assigns it later.
            nbPassesPerUnit = 1.0f;
            AdaptFloat(ref nbPassesPerUnit, 0.57f, 0.8f, 1.0f);
            // The speed is 34.2, 48 or 60. The chaser starts at x 880 and travels between 1160 and
            // 831 on row 180.
            LinearPositionUpdater speedTrunkChaserPositionUpdater = new LinearPositionUpdater(new Vector2(880, 180), nbPassesPerUnit * 60, new Vector2(1160, 180), new Vector2(831, 180));
            // The rate is truncated to int before dividing. On easy, 0.57 * 60 = 34.2 becomes 34,
            // giving a delay of 329000 / 34 = 9676.
            PlatformChaser speedTrunkChaser = PlatformChaser.Create(content, speedTrunkChaserPositionUpdater, (int)(329000 / ((int)(nbPassesPerUnit * 60))),
                                                                    2, null, "textures/sprites/Platform/trunk_60x10", "textures/sprites/Platform/trunk_60x10_COL", m_clusterSet, CurrentHero);
            // On medium the delay is 329000 / 48 = 6854, and on hardcore it is 329000 / 60 = 5483.
            FarestDynamicObjects.Add(speedTrunkChaser);
            nbPassesPerUnit = 1.0f;
            AdaptFloat(ref nbPassesPerUnit, 0.5f, 0.8f, 1.0f);
            // Not attached to any object yet. The contact trigger further down hands it to the
            // speed trunk. Speeds are 100, 160 or 200, from x 1130 to 530 on row 200.
            LinearPositionUpdater speedTrunkPositionUpdater = new LinearPositionUpdater(new Vector2(1130, 200), nbPassesPerUnit * 200, new Vector2(1130, 200), new Vector2(530, 200));

            // Captured by the trigger condition below. As a captured local, it lives as long as
            // the trigger keeps the closure.
            bool fallenTrunksCreated = false;
            // Both chunk launchers start at (543, 206) with different initial velocities and a
            // fifth of the default gravity. They are created here but used only when the trigger
            // fires.
            GravityPositionUpdater fallenTrunksPositionUpdater = new GravityPositionUpdater(new Vector2(543, 206), new Vector2(-0.65f, -0.7f), 9, Gravity / 5);
            // Both chunk chasers stay null until the trigger action runs. The return-path callback
            // captures these variables and tests both for null before using them.
            BulletChaser fallenTrunksBulletChaser = null;
            GravityPositionUpdater fallenTrunksPositionUpdater2 = new GravityPositionUpdater(new Vector2(543, 206), new Vector2(-0.2f, -0.9f), 9, Gravity / 5);
            BulletChaser fallenTrunksBulletChaser2 = null;

            // The condition flips its captured flag on the first call, so the falling wood chunks
            // are created on the first loop of the speed trunk and never again.
            Trigger createFallenTrunkTrigger = new Trigger( () => 
                                                            {
                                                              if (!fallenTrunksCreated)
                                                              {
                                                                    fallenTrunksCreated = true;
                                                                    return true;
                                                              }
                                                              else
                                                              {
                                                                    return false;
                                                              }
                                                            }, 
                                                            () => {
                                                                // Chunk counts are chosen when the trigger fires.
                                                                // Easy gets 1 and 1, medium 2 and 2, and hardcore 2
                                                                // and 3.
                                                                int fallenTrunkSet = 0;
                                                                AdaptInt(ref fallenTrunkSet, 1, 2, 2);
                                                                int fallenTrunkSet2 = 0;
                                                                AdaptInt(ref fallenTrunkSet2, 1, 2, 3);
                                                                // The two streams launch with different delays, 1555
                                                                // and 2490, so their chunks fall out of step.
                                                                fallenTrunksBulletChaser = BulletChaser.Create(content, fallenTrunksPositionUpdater, 1555, fallenTrunkSet, null, "textures/sprites/bullet/woodChunk", "textures/sprites/bullet/woodChunk", m_clusterSet, CurrentHero);
                                                                NearDynamicObjects.Add(fallenTrunksBulletChaser);
                                                                fallenTrunksBulletChaser2 = BulletChaser.Create(content, fallenTrunksPositionUpdater2, 2490, fallenTrunkSet2, null, "textures/sprites/bullet/woodChunk", "textures/sprites/bullet/woodChunk", m_clusterSet, CurrentHero);
                                                                NearDynamicObjects.Add(fallenTrunksBulletChaser2);
                                                            }
                                                          );
            // The trigger hangs on the speed trunk's loop, so nothing falls until the trunk has
            // been spawned and has completed one loop.
            speedTrunkPositionUpdater.LoopTrigger = createFallenTrunkTrigger;


            Platform speedTrunk = null;
            // The condition is true only while speedTrunk is still null. The first contact creates
            // the trunk, and later contacts do nothing.
            ContactTrigger speedTrunkContactTrigger = new ContactTrigger(   () =>
                                                                            {
                                                                                if (speedTrunk == null)
                                                                                {
                                                                                    return true;
                                                                                }
                                                                                return false;
                                                                            },
                                                                            () =>
                                                                            {
                                                                                speedTrunk = new Platform(content, "textures/sprites/Platform/trunk_60x10", "textures/sprites/Platform/trunk_60x10_COL", m_clusterSet, 
                                                                                                             CurrentHero);
                                                                                // The shared updater built above is attached only
                                                                                // here, so the trunk starts moving from its start
                                                                                // point only once the hero triggers it.
                                                                                speedTrunk.PositionUpdater = speedTrunkPositionUpdater;
                                                                                FarestDynamicObjects.Add(speedTrunk);
                                                                            }
                                                                        );
            
            // An undrawn checkpoint-shaped actor used purely as a contact zone at the cp3
            // position.
            SimpleCollisionActor speedTrunkActor = new SimpleCollisionActor(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL",
                                                                            m_clusterSet, CurrentHero);
            // The actor sits at the cp3 position, so reaching that checkpoint also touches the
            // trigger.
            speedTrunkActor.LocalPosition = new Vector2(1134, 118);
            speedTrunkActor.Drawn = false;            
            speedTrunkActor.CurrentContactTrigger = speedTrunkContactTrigger;
            // Added to the far layer even though it is undrawn, so Update still runs it every
            // frame.
            FarDynamicObjects.Add(speedTrunkActor);


            //*****************************************************************
            // Nearest background
            // 1. 2
            string[] tex1 = new string[] { "textures/sprites/Decoration/river_wat01",
                                           "textures/sprites/Decoration/river_wat02",
                                           "textures/sprites/Decoration/river_wat03"};
            
            // Five start points, 110 pixels apart, along row 192.
            Vector2[] pos = new Vector2[] { new Vector2(1000, 192),
                                            new Vector2(890, 192),
                                            new Vector2(780, 192),
                                            new Vector2(670, 192),
                                            new Vector2(560, 192)
            };
            
            for (int i = 0; i < pos.Length; ++i)
            {
                nbPassesPerUnit = 1.0f;
                AdaptFloat(ref nbPassesPerUnit, 0.5f, 0.8f, 1.0f);

                // Each water strip starts at its own x but loops over the same 1100 to 550 span,
                // so the strips stay evenly spaced.
                LinearPositionUpdater linearWatterPositionUpdater = new LinearPositionUpdater(pos[i], nbPassesPerUnit * 75, new Vector2(1100, 192), new Vector2(550, 192));
                // Each water strip uses speed 37.5, 60 or 75, depending on the rate adapted just
                // above.
                Movable wat = new Movable(content, "textures/sprites/Decoration/river_wat01");
                wat.PositionUpdater = linearWatterPositionUpdater;

                // Frame times step down per strip (400, 370, 340 and so on) so the strips are out
                // of phase.
                LinearTextureUpdater watterTextureUpdater = new LinearTextureUpdater(content, tex1, 400 - i * 30, 3);
                wat.TextureUpdater = watterTextureUpdater;
                FarestDynamicObjects.Add(wat);
            }

            // 3
            string[] tex2 = new string[] { "textures/sprites/Decoration/cascade_splash01",
                                           "textures/sprites/Decoration/cascade_splash02",
                                           "textures/sprites/Decoration/cascade_splash03"};
            
            // Ten fixed splash spots along the cascade. None of them is given a position updater.
            Vector2[] pos2 = new Vector2[] { new Vector2(547, 189),
                                             new Vector2(532, 195),
                                             new Vector2(521, 204),
                                             new Vector2(542, 202),
                                             new Vector2(478, 290),
                                             new Vector2(469, 351),
                                             new Vector2(498, 351),
                                             new Vector2(485, 517),
                                             new Vector2(504, 504),
                                             new Vector2(517, 502),
            };
            
            for (int i = 0; i < pos2.Length; ++i)
            {
                Movable spl = new Movable(content, "textures/sprites/Decoration/cascade_splash01");
                spl.LocalPosition = pos2[i];
                // The frame time drops by 10 per spot, from 300 for the first to 210 for the
                // tenth, so neighbouring splashes animate out of phase.
                LinearTextureUpdater splTextureUpdater = new LinearTextureUpdater(content, tex2, 300 - i * 10, 3);
                spl.TextureUpdater = splTextureUpdater;
                FarestDynamicObjects.Add(spl);
            }
            
            // 4
            string[] tex3 = new string[] { "textures/sprites/Decoration/cascade_wat01_01",
                                           "textures/sprites/Decoration/cascade_wat01_02",
                                           "textures/sprites/Decoration/cascade_wat01_03"};
            
            // Twelve fixed cascade spots. Each gets its own updater in the loop below.
            Vector2[] pos3 = new Vector2[] { new Vector2(525, 320),
                                             new Vector2(510, 280),
                                             new Vector2(493, 379),
                                             new Vector2(519, 405),
                                             new Vector2(516, 418),
                                             new Vector2(503, 307),
                                             new Vector2(489, 414),
                                             new Vector2(521, 255),
                                             new Vector2(486, 317),
                                             new Vector2(519, 368),
                                             new Vector2(522, 468),
                                             new Vector2(490, 464),
            };
            
            for (int i = 0; i < pos3.Length; ++i)
            {

                Movable wat = new Movable(content, "textures/sprites/Decoration/cascade_wat01_01");
                wat.LocalPosition = pos3[i];
                // The frame time runs from 200 down to 90 across the twelve spots.
                LinearTextureUpdater watTextureUpdater = new LinearTextureUpdater(content, tex3, 200 - i * 10, 3);
                wat.TextureUpdater = watTextureUpdater;
                FarestDynamicObjects.Add(wat);
            }

            //*****************************************************************
            // Near background

            // Temple door
            Platform templeDoor = new Platform(content, "textures/sprites/Platform/templeDoor", "textures/sprites/Platform/templeDoor_COL",
                                               m_clusterSet, CurrentHero);
            // The door starts hidden at (342, 184). Its trigger actor sits 32 pixels to the left,
            // at (310, 184).
            templeDoor.LocalPosition = new Vector2(342, 184);
            templeDoor.Visible = false;

            NearDynamicObjects.Add(templeDoor);

            // With no condition, every contact runs the action. Before the return path, touching
            // shows the door. After it, the first touch while the door is still visible hides it
            // and spawns the helicopter, and the Visible check stops a second one being spawned.
            ContactTrigger templeDoorTrigger = new ContactTrigger(null,
                                                             () =>
                                                             {
                                                                if (!m_returnPathProcessed)
                                                                {
                                                                    templeDoor.Visible = true;
                                                                }
                                                                else
                                                                {
                                                                    if (templeDoor.Visible)
                                                                    {
                                                                        templeDoor.Visible = false;
                                                                        // The helicopter is built only on the first touch
                                                                        // after the return begins while the door is still
                                                                        // visible. It is added to the near layer and kept
                                                                        // nowhere else.
                                                                        Princess princess2 = new Princess(content, "textures/sprites/Helico/helico01", "textures/sprites/Helico/helico_COL",
                                                                                                            m_clusterSet, CurrentHero);
                                                                        string[] princessTextureNames2 = new string[] { "textures/sprites/Helico/helico01", 
                                                                                                                        "textures/sprites/Helico/helico02"
                                                                        };
                                                                        LinearTextureUpdater princessTextureUpdater2 = new LinearTextureUpdater(content, princessTextureNames2, 300, 2);
                                                                        princess2.TextureUpdater = princessTextureUpdater2;
                                                                        Platform platform2 = new Platform(content, "textures/sprites/Platform/platform_32x13", "textures/sprites/Platform/platform_32x13_COL", m_clusterSet, CurrentHero);
                                                                        platform2.Visible = false;
                                                                        // This invisible platform is only an anchor at the
                                                                        // origin. The helicopter is its child, so the
                                                                        // child's position updater moves in world
                                                                        // coordinates from (370, 0) to (370, 150).
                                                                        platform2.LocalPosition = new Vector2(0, 0);
                                                                        LinearPositionUpdater princess2PositionUpdater = new LinearPositionUpdater(new Vector2(370, 0), 20, new Vector2(370, 0), new Vector2(370, 150), true);
                                                                        princess2.Parent = platform2;
                                                                        princess2.PositionUpdater = princess2PositionUpdater;
                                                                        NearDynamicObjects.Add(princess2);
                                                                    }
                                                                }
                                                             }
                                                            );
            SimpleCollisionActor templeDoorActor = new SimpleCollisionActor(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL",
                                                                            m_clusterSet, CurrentHero);
            // The actor is undrawn and in the far layer, so the only effect of touching it is the
            // door trigger.
            templeDoorActor.LocalPosition = new Vector2(310, 184);
            templeDoorActor.Drawn = false;            
            templeDoorActor.CurrentContactTrigger = templeDoorTrigger;
            FarDynamicObjects.Add(templeDoorActor);
            
            // 1. arrow chaser
            nbPassesPerUnit = 1.0f;
            // The speed is 56, 98 or 140. The delay is 82000 divided by the rate, for example
            // 82000 / 0.35 = 234285 on medium.
            AdaptFloat(ref nbPassesPerUnit, 0.2f, 0.35f, 0.5f);
            // The arrow travels from x 342 back to 260 along row 218.
            LinearPositionUpdater corridorBlowGunChaserPositionUpdater = new LinearPositionUpdater(new Vector2(342, 218), nbPassesPerUnit * 280, new Vector2(342, 218), new Vector2(260, 218));
            BulletChaser corridorBlowGunChaser = BulletChaser.Create(content, corridorBlowGunChaserPositionUpdater, (int)(82000.0f / nbPassesPerUnit),
                                                                 1, null, "textures/sprites/Bullet/arrowR", "textures/sprites/Bullet/arrowR", m_clusterSet, CurrentHero);
            FarestDynamicObjects.Add(corridorBlowGunChaser);


            // Declared outside the if so the return-path callback can capture it. It stays null on
            // easy, and that callback checks the difficulty before touching it.
            BulletChaser corridorFireballChaser = null;
            if (m_gamerLevel != EGamerLevel.Easy)
            {
                // 2. meteor chaser
                nbPassesPerUnit = 1.0f;
                AdaptFloat(ref nbPassesPerUnit, 20, 20, 20);
                // The rate is 20 on every difficulty, so the meteor delay is 120000 / 20 = 6000.
                LinearPositionUpdater meteorChaserPositionUpdater = new LinearPositionUpdater(new Vector2(232, 180), nbPassesPerUnit, new Vector2(232, 180), new Vector2(232, 300));
                corridorFireballChaser = BulletChaser.Create(content, meteorChaserPositionUpdater, (int)(120000.0f / nbPassesPerUnit),
                                                                   2, null, "textures/sprites/FireBall/lightningBall", "textures/sprites/FireBall/fireBall",
                                                                   m_clusterSet, CurrentHero);
                FarestDynamicObjects.Add(corridorFireballChaser);
            }


            // 3. pusers
            nbPassesPerUnit = 1.0f;
            // The rate is 0.5 on easy and 1.0 on medium and hardcore.
            AdaptFloat(ref nbPassesPerUnit, 0.5f, 1.0f, 1.0f);
            Platform pusher = new Platform(content, "textures/sprites/Platform/pyraPusher", "textures/sprites/Platform/pyraPusher_COL",
                                           m_clusterSet, CurrentHero);
            // The pusher slides between x 255 and 319 on row 270, at 65 on easy and 130 otherwise.
            LinearPositionUpdater pusherPositionUpdater = new LinearPositionUpdater(new Vector2(255, 270), 130 * nbPassesPerUnit, new Vector2(255, 270), new Vector2(319, 270), true);
            pusher.PositionUpdater = pusherPositionUpdater;
            NearDynamicObjects.Add(pusher);
            // Identify uncrossable map area (left to right)
            // From top left to bottom right
            for (int i = 82; i < 87; ++i)
            {
                // Only row 65 is marked here, across columns 82 to 86. That covers x 328 to 347
                // and y 260 to 263.
                for (int j = 65; j < 66; ++j)
                {
                    blockedHeights[i][j] = true;
                }
            }
            // Column 86, rows 66 to 68, continues the previous strip downward from y 264 to 275.
            for (int i = 86; i < 87; ++i)
            {
                for (int j = 66; j < 69; ++j)
                {
                    blockedHeights[i][j] = true;
                }
            }

            // Easy and medium get the plate at (348, 309) from the start. Hardcore gets one at the
            // same spot only from the return-path callback.
            if (m_gamerLevel != EGamerLevel.HardCore)
            {
                Platform pusherPlat = new Platform(content, "textures/sprites/Platform/pusherPlat", "textures/sprites/Platform/pusherPlat_COL",
                                                   m_clusterSet, CurrentHero);
                pusherPlat.LocalPosition = new Vector2(348, 309);
                FarDynamicObjects.Add(pusherPlat);
            }

            float blinkingPlatformTimeRatio = 1.0f;
            // Easy doubles the blinking period (2000) and hardcore shortens it to 900.
            AdaptFloat(ref blinkingPlatformTimeRatio, 2.0f, 1.5f, 0.9f);
            Platform corridorTimerDisplayer = new Platform(content, "textures/sprites/Platform/platform_130x10", "textures/sprites/Platform/platform_130x10_COL",
                                                           m_clusterSet, CurrentHero);
            corridorTimerDisplayer.LocalPosition = new Vector2(278, 363);
            // The platform starts invisible. On the way back, only the period is raised while the
            // false start and the 200 value stay the same.
            LinearVisibilityUpdater corridorTimerDisplayerVisiblityUpdater = new LinearVisibilityUpdater(false, 1000 * blinkingPlatformTimeRatio, 200);
            corridorTimerDisplayer.VisibilityUpdater = corridorTimerDisplayerVisiblityUpdater;
            NearDynamicObjects.Add(corridorTimerDisplayer);


            // 4. spikes corridor
            Obstacle corridorSpike = new Obstacle(content, "textures/sprites/Spike/spikes01", "textures/sprites/Spike/spikes_COL", m_clusterSet, CurrentHero);
            corridorSpike.LocalPosition = new Vector2(256, 359);
            string[] miniSpikeTextureNames2 = new string[] { "textures/sprites/Spike/spikes01", 
                                                            "textures/sprites/Spike/spikes02", 
                                                            "textures/sprites/Spike/spikes03", 
                                                            "textures/sprites/Spike/spikes04", 
                                                            "textures/sprites/Spike/spikes05", 
                                                            "textures/sprites/Spike/spikes06"
            };
            // As with the mini spike, 30 slots of 30 give a 900 cycle filled from six textures.
            LinearTextureUpdater miniSpikeTextureUpdater2 = new LinearTextureUpdater(content, miniSpikeTextureNames2, 30, 30);
            miniSpikeTextureUpdater2.FillWithSingleFrame(0, 6);
            corridorSpike.TextureUpdater = miniSpikeTextureUpdater2;
            FarestDynamicObjects.Add(corridorSpike);

            // 5. 3 spikes group        
            nbPassesPerUnit = 1.0f;
            // Blade speeds are scaled by 0.75, 1.3 or 1.6 across the three groups below.
            AdaptFloat(ref nbPassesPerUnit, 0.75f, 1.3f, 1.6f);

            // The same six factors serve all three blade groups. They are symmetric, so blade 0
            // matches blade 5 and blade 2 matches blade 3.
            float[] delays = new float[] { 15, 9, 3, 3, 9, 15 };
            Vector2[] nextSpikePositions = new Vector2[] {  new Vector2(310, 360), 
                                                            new Vector2(320, 350), 
                                                            new Vector2(330, 340), 
                                                            new Vector2(330, 340), 
                                                            new Vector2(320, 350), 
                                                            new Vector2(310, 360)};
            // This is the first group, upward blades on row 380. Blade 5 has the same bounds as
            // blade 0 (292 and 342) but starts at x 342, the opposite end.
            for (int i = 0; i < nextSpikePositions.Length; ++i)
            {
                Platform catchSpike0 = new Platform(content, "textures/sprites/Spike/snakeBladeUP", "textures/sprites/Spike/snakeBladeUP_COL",
                                                    m_clusterSet, CurrentHero);
                // Each Vector2 here holds two x bounds, not an (x, y) point. For i = 0 the blade
                // moves between x 292 and 342 on row 380. Its speed is 15 * 1.4 * 0.75 = 15.75 on
                // easy.
                LinearPositionUpdater catchSpike0PositionUpdater = new LinearPositionUpdater(new Vector2(292 + i * 10, 380), delays[i] * 1.4f * nbPassesPerUnit, new Vector2(nextSpikePositions[i].X - 18, 380), new Vector2(nextSpikePositions[i].Y - 18, 380), true);
                catchSpike0.PositionUpdater = catchSpike0PositionUpdater;
                NearDynamicObjects.Add(catchSpike0);
            }

            nextSpikePositions = new Vector2[] {new Vector2(275, 325), 
                                                new Vector2(285, 315), 
                                                new Vector2(295, 305), 
                                                new Vector2(295, 305), 
                                                new Vector2(285, 315), 
                                                new Vector2(275, 325)};
            for (int i = 0; i < nextSpikePositions.Length; ++i)
            {
                Platform catchSpike0 = new Platform(content, "textures/sprites/Spike/snakeBlade", "textures/sprites/Spike/snakeBlade_COL",
                                                    m_clusterSet, CurrentHero);
                // Second group on row 415. The bounds are each pair minus 23, for example 252 and
                // 302 for i = 0. The start is 252 + i * 10, and the speed factor is 1.1.
                LinearPositionUpdater catchSpike0PositionUpdater = new LinearPositionUpdater(new Vector2(252 + i * 10, 415), delays[i] * 1.1f * nbPassesPerUnit, new Vector2(nextSpikePositions[i].X - 23, 415), new Vector2(nextSpikePositions[i].Y - 23, 415), true);
                catchSpike0.PositionUpdater = catchSpike0PositionUpdater;
                NearDynamicObjects.Add(catchSpike0);
            }

            nextSpikePositions = new Vector2[] {new Vector2(345, 395), 
                                                new Vector2(355, 385), 
                                                new Vector2(365, 375), 
                                                new Vector2(365, 375), 
                                                new Vector2(355, 385), 
                                                new Vector2(345, 395)
            };

            for (int i = 0; i < nextSpikePositions.Length; ++i)
            {
                Platform catchSpike0 = new Platform(content, "textures/sprites/Spike/snakeBlade", "textures/sprites/Spike/snakeBlade_COL",
                                                    m_clusterSet, CurrentHero);
                // Third group on row 415, with offset 13 and factor 1.2. For i = 0 the blade runs
                // from 332 to 382, starting at 332.
                LinearPositionUpdater catchSpike0PositionUpdater = new LinearPositionUpdater(new Vector2(332 + i * 10, 415), delays[i] * 1.2f * nbPassesPerUnit, new Vector2(nextSpikePositions[i].X - 13, 415), new Vector2(nextSpikePositions[i].Y - 13, 415), true);
                catchSpike0.PositionUpdater = catchSpike0PositionUpdater;
                NearDynamicObjects.Add(catchSpike0);
            }

            // 6. arrow chaser - treadmill
            float treadMillSpeedRatio = 1.0f;
            AdaptFloat(ref treadMillSpeedRatio, 15, 15, 15);
            // The treadmill path runs diagonally from (360, 428) to (460, 528).
            LinearPositionUpdater treadMillChaserPositionUpdater = new LinearPositionUpdater(new Vector2(360, 428), treadMillSpeedRatio, new Vector2(360, 428), new Vector2(460, 528));
            // The rate is 15 on every difficulty, so the delay is 100000 / 15 = 6666.
            PlatformChaser treadMill = PlatformChaser.Create(content, treadMillChaserPositionUpdater, 100000 / (int)treadMillSpeedRatio,
                                                                   6, null, "textures/sprites/Platform/stairway_32x13", "textures/sprites/Platform/platform_32x13_COL", m_clusterSet, CurrentHero);
            // Six stair pieces make up the treadmill. The return path hides it and adds a slower
            // copy on the same path.
            FarestDynamicObjects.Add(treadMill);

            // 7. hatchet
            nbPassesPerUnit = 1.0f;
            // The rotation passed below is -rate * 3.2, which is -1.6, -2.56 or -3.2.
            AdaptFloat(ref nbPassesPerUnit, 0.5f, 0.8f, 1.0f);
            RotationActor hatchet = new RotationActor(content, "textures/sprites/Platform/hatchet_16x16", "textures/sprites/Platform/hatchet_16x16_COL",
                                                      m_clusterSet, CurrentHero, -nbPassesPerUnit * 3.2f);
            hatchet.LocalPosition = new Vector2(433, 448);
            FarestDynamicObjects.Add(hatchet);


            // 8. corridor lift
            Platform lift = new Platform(content, "textures/sprites/Platform/platform_32x13", "textures/sprites/Platform/platform_32x13_COL",
                                         m_clusterSet, CurrentHero);
            // The lift runs between y 540 and 628 on x 445 at speed 20. The return path gives it a
            // new updater that starts at 515.
            LinearPositionUpdater liftPositionUpdater = new LinearPositionUpdater(new Vector2(445, 540), 20, new Vector2(445, 540), new Vector2(445, 628), true);
            lift.PositionUpdater = liftPositionUpdater;
            NearDynamicObjects.Add(lift);


            // 9. catch fireball
            Platform subLift = new Platform(content, "textures/sprites/Platform/platform_32x13", "textures/sprites/Platform/platform_32x13_COL",
                                            m_clusterSet, CurrentHero);
            subLift.Visible = false;
            // Parenting to the lift makes the hidden sub-lift, and the fireball that circles it,
            // travel with the lift.
            subLift.Parent = lift;
            // This sits at the lift's texture centre, which gives the fireball a circle centred on
            // the lift.
            subLift.LocalPosition = new Vector2(subLift.PictureTex.Width / 2, subLift.PictureTex.Height / 2);
            NearDynamicObjects.Add(subLift);
            // The circling fireball exists only on medium and hardcore.
            if (m_gamerLevel != EGamerLevel.Easy)
            {
                Bullet fireBall1 = new Bullet(content, "textures/sprites/FireBall/lightningBall", "textures/sprites/FireBall/fireBall",
                                              m_clusterSet, CurrentHero);
                // The radius is half the platform width, and the fireball turns pi per time unit
                // around the sub-lift.
                CircularPositionUpdater fireBall1PositionUpdater = new CircularPositionUpdater(new Vector2(0, 0), MathHelper.Pi, subLift.PictureTex.Width / 2, CircularPositionUpdater.ECircularPlatformType.CounterClockWise);
                fireBall1.Parent = subLift;
                fireBall1.PositionUpdater = fireBall1PositionUpdater;
                NearDynamicObjects.Add(fireBall1);
            }


            // 10/11. platform spikes
            float liftSpeedRatio = 1.0f;
            AdaptFloat(ref liftSpeedRatio, 0.9f, 1.1f, 1.3f);
            Platform bigLift = new Platform(content, "textures/sprites/Platform/platform_32x13", "textures/sprites/Platform/platform_32x13_COL",
                                            m_clusterSet, CurrentHero);
            // The range is y 500 to 632, starting at 628. The speed is 72, 88 or 104, and 54, 66
            // or 78 on the way back.
            LinearPositionUpdater bigLiftPositionUpdater = new LinearPositionUpdater(new Vector2(396, 628), 80 * liftSpeedRatio, new Vector2(396, 500), new Vector2(396, 632), true);
            bigLift.PositionUpdater = bigLiftPositionUpdater;
            NearDynamicObjects.Add(bigLift);

            Obstacle catchSpike1 = new Obstacle(content, "textures/sprites/Spike/horizSpike01R", "textures/sprites/Spike/horizSpike01R_COL",
                                                m_clusterSet, CurrentHero);
            // Both horizontal spikes use the same collision texture even though their pictures
            // face opposite ways.
            catchSpike1.LocalPosition = new Vector2(417, 580);
            NearDynamicObjects.Add(catchSpike1);

            Obstacle catchSpike2 = new Obstacle(content, "textures/sprites/Spike/horizSpike01", "textures/sprites/Spike/horizSpike01R_COL",
                                                m_clusterSet, CurrentHero);
            catchSpike2.LocalPosition = new Vector2(387, 540);
            NearDynamicObjects.Add(catchSpike2);

            // Identify uncrossable map area (from top to bottom)
            for (int i = 62; i < 95; ++i)
            {
                for (int j = 110; j < 112; ++j)
                {
                    // Rows are shifted down by 15, so j from 110 to 111 marks rows 125 and 126.
                    // That is y from 500 to 507 pixels, across columns 62 to 94 (x from 248 to
                    // 379).
                    blockedHeights[i][j + 15] = true;
                }
            }


            // 12. platform on legs
            Platform trap = new Platform(content, "textures/sprites/Platform/pusher_32x50", "textures/sprites/Platform/pusher_32x50_COL",
                                         m_clusterSet, CurrentHero);
            // The updater's start point, (355, 427), is 5 pixels below the trap's resting
            // position, (355, 422). The range runs to (330, 452).
            LinearPositionUpdater trapPositionUpdater = new LinearPositionUpdater(new Vector2(355, 427), 130, new Vector2(355, 427), new Vector2(330, 452), true);
            trap.LocalPosition = new Vector2(355, 422);
            FarDynamicObjects.Add(trap);
            // The trap platform is static until the hero lands on the hidden actuator. Then the
            // stored updater is attached and it starts sliding.
            DownContactTrigger trapTrigger = new DownContactTrigger(null, () =>
                                                                            {
                                                                                trap.PositionUpdater = trapPositionUpdater;
                                                                            }
                                                                    );
            RefinedCollisionActor trapActuator = new RefinedCollisionActor(content, "textures/sprites/Platform/platform_32x13", "textures/sprites/Platform/platform_32x13_COL",
                                                                           m_clusterSet,
                                                                           CurrentHero, true);
            // The hidden actuator sits at (328, 472), below and to the left of the trap's resting
            // spot.
            trapActuator.LocalPosition = new Vector2(328, 472);
            trapActuator.Drawn = false;
            trapActuator.CurrentContactTrigger = trapTrigger;
            FarDynamicObjects.Add(trapActuator);


            // 13. hatchet and platform
            nbPassesPerUnit = 1.0f;
            // The rate is 0.3, 0.8 or 1.0, giving rotations of 0.96, 2.56 or 3.2.
            AdaptFloat(ref nbPassesPerUnit, 0.3f, 0.8f, 1.0f);
            RotationActor hatchet2 = new RotationActor(content, "textures/sprites/Platform/hatchet_16x16", "textures/sprites/Platform/hatchet_16x16_COL",
                                                       m_clusterSet, CurrentHero, nbPassesPerUnit * 3.2f);
            hatchet2.LocalPosition = new Vector2(288, 477);
            FarestDynamicObjects.Add(hatchet2);
            // hatchet2 and hatchet3 turn at the same speed in opposite directions, 24 pixels apart
            // on row 477.
            RotationActor hatchet3 = new RotationActor(content, "textures/sprites/Platform/hatchet_16x16", "textures/sprites/Platform/hatchet_16x16_COL",
                                                       m_clusterSet, CurrentHero, -nbPassesPerUnit * 3.2f);
            hatchet3.LocalPosition = new Vector2(264, 477);
            FarestDynamicObjects.Add(hatchet3);


            // 14. Last springs out of lavas
            Platform corridorPusher = new Platform(content, "textures/sprites/Platform/corridorPusher", "textures/sprites/Platform/corridorPusher_COL",
                                                   m_clusterSet, CurrentHero);
            // The pusher moves from x 215 to 345 on row 517 at 200. It is built without the final
            // true argument that most moving platforms here pass.
            LinearPositionUpdater corridorPusherPositionUpdater = new LinearPositionUpdater(new Vector2(215, 517), 200, new Vector2(215, 517), new Vector2(345, 517));
            corridorPusher.PositionUpdater = corridorPusherPositionUpdater;
            FarDynamicObjects.Add(corridorPusher);

            // All three lava springs push with -1.6 times JumpSpeed on y and sit 60 pixels apart
            // on row 630. The return path strengthens only spring1.
            Spring spring1 = new Spring(content, "textures/sprites/Platform/spring_13x17", "textures/sprites/Platform/spring_13x17_COL", m_clusterSet, CurrentHero,
                                        new Vector2(0,
                                                    -1.6f * m_hero.JumpSpeed)
                                       );
            spring1.LocalPosition = new Vector2(365, 630);
            FarestDynamicObjects.Add(spring1);
            Spring spring2 = new Spring(content, "textures/sprites/Platform/spring_13x17", "textures/sprites/Platform/spring_13x17_COL", m_clusterSet, CurrentHero,
                                        new Vector2(0,
                                                    -1.6f * m_hero.JumpSpeed)
                                       );
            spring2.LocalPosition = new Vector2(305, 630);
            FarestDynamicObjects.Add(spring2);
            Spring spring3 = new Spring(content, "textures/sprites/Platform/spring_13x17", "textures/sprites/Platform/spring_13x17_COL", m_clusterSet, CurrentHero,
                                        new Vector2(0,
                                                    -1.6f * m_hero.JumpSpeed)
                                       );
            spring3.LocalPosition = new Vector2(245, 630);
            FarestDynamicObjects.Add(spring3);

            // 15. Break toward corridor
            Obstacle corridorSpike2 = new Obstacle(content, "textures/sprites/Spike/snakeBladeUP", "textures/sprites/Spike/snakeBladeUP_COL",
                                                   m_clusterSet, CurrentHero);
            // The blade slides from x 234 to 350 on row 538 at speed 30.
            LinearPositionUpdater corridorSpike2PositionUpdater = new LinearPositionUpdater(new Vector2(234, 538), 30, new Vector2(234, 538), new Vector2(350, 538));
            corridorSpike2.PositionUpdater = corridorSpike2PositionUpdater;
            NearestDynamicObjects.Add(corridorSpike2);

            // 16. Flames on sol
            nextSpikePositions = new Vector2[] {new Vector2(230, 630), 
                                                new Vector2(264, 632), 
                                                new Vector2(279, 633), 
                                                new Vector2(290, 632), 
                                                new Vector2(326, 633), 
                                                new Vector2(337, 632), 
                                                new Vector2(348, 633)
            };

            string[] flame1TextureNames = new string[] { "textures/sprites/Decoration/LavaFlame01",
                                                         "textures/sprites/Decoration/LavaFlame02",
                                                         "textures/sprites/Decoration/LavaFlame03",
                                                         "textures/sprites/Decoration/LavaFlame04",
                                                         "textures/sprites/Decoration/LavaFlame05",
                                                         "textures/sprites/Decoration/LavaFlame06"
            };

            // The second sequence plays frames 1 to 6 and back down to 2, ten frames in all. The
            // first plays 1 to 6 only.
            string[] flame2TextureNames = new string[] { "textures/sprites/Decoration/LavaFlame01",
                                                         "textures/sprites/Decoration/LavaFlame02",
                                                         "textures/sprites/Decoration/LavaFlame03",
                                                         "textures/sprites/Decoration/LavaFlame04",
                                                         "textures/sprites/Decoration/LavaFlame05",
                                                         "textures/sprites/Decoration/LavaFlame06",
                                                         "textures/sprites/Decoration/LavaFlame05",
                                                         "textures/sprites/Decoration/LavaFlame04",
                                                         "textures/sprites/Decoration/LavaFlame03",
                                                         "textures/sprites/Decoration/LavaFlame02"
            };

            // One updater is shared by every flame of a kind, so they animate in step. The timing
            // is 150 times the flame count, which is 1050 for seven flames.
            LinearTextureUpdater flameTextureUpdater1 = new LinearTextureUpdater(content, flame1TextureNames, 150 * nextSpikePositions.Length, 6);
            // 140 * 7 = 980 over ten frames for the second flame of each pair.
            LinearTextureUpdater flameTextureUpdater2 = new LinearTextureUpdater(content, flame2TextureNames, 140 * nextSpikePositions.Length, 10);
            for (int i = 0; i < nextSpikePositions.Length; ++i)
            {
                Movable flame1 = new Movable(content, "textures/sprites/Decoration/LavaFlame01");
                flame1.LocalPosition = nextSpikePositions[i];
                flame1.TextureUpdater = flameTextureUpdater1;
                NearDynamicObjects.Add(flame1);
                Movable flame2 = new Movable(content, "textures/sprites/Decoration/LavaFlame01");
                // The second flame of each pair sits 2 pixels to the right, overlapping the first
                // with a different animation.
                flame2.LocalPosition = nextSpikePositions[i] + new Vector2(2, 0);
                flame2.TextureUpdater = flameTextureUpdater2;
                NearDynamicObjects.Add(flame2);

            }

            // 17. fireball spawner
            if (m_gamerLevel != EGamerLevel.Easy)
            {
                nbPassesPerUnit = 1.0f;
                AdaptFloat(ref nbPassesPerUnit, 1.2f, 1.5f, 2.0f);
                int offsetPosY = 0;
                // On medium the fireball's path is shifted 3 pixels down.
                AdaptInt(ref offsetPosY, 0, 3, 0);
                Bullet fireBall2 = new Bullet(content, "textures/sprites/FireBall/lightningBall", "textures/sprites/FireBall/fireBall",
                                              m_clusterSet, CurrentHero);
                // On medium and hardcore the fireball bobs between y 560 and 590, shifted 3 down
                // on medium. Its speed is 15 on medium and 20 on hardcore.
                LinearPositionUpdater fireBall2PositionUpdater = new LinearPositionUpdater(new Vector2(280, 560 + offsetPosY), nbPassesPerUnit * 10, new Vector2(280, 560 + offsetPosY), new Vector2(280, 590 + offsetPosY), true);
                fireBall2.PositionUpdater = fireBall2PositionUpdater;
                FarestDynamicObjects.Add(fireBall2);
            }


            // 18. spikes tower
            Rectangle tdRect = new Rectangle(130, 190, 78, 460);
            // The maze width goes to the tower manager. AdaptInt picks 16 on all three
            // difficulties.
            int xMazeBlocks = 16;
            AdaptInt(ref xMazeBlocks, 16, 16, 16); // Note: it has been stated that we does not manage properly maze with a number of blocks different from 16 :p
            float downSpringFactor = 1.1f;
            // The tower springs push at 1.55, 1.5 or 1.45 times JumpSpeed from easy to hardcore.
            // Narrower textures are used at higher difficulty.
            AdaptFloat(ref downSpringFactor, 1.55f, 1.5f, 1.45f);
            // The offset is 16 on every difficulty and is passed to the tower manager.
            float springOffsetX = 0;
            AdaptFloat(ref springOffsetX, 16, 16, 16);
            TowerSpring downSpring1 = null;
            TowerSpring downSpring2 = null;
            if (m_gamerLevel == EGamerLevel.Easy)
            {
                downSpring1 = new TowerSpring(content, "textures/sprites/Platform/stairway_24x7", "textures/sprites/Platform/stairway_24x7_COL", 
                                              m_clusterSet, CurrentHero, new Vector2(0, -downSpringFactor * m_hero.JumpSpeed));
                downSpring2 = new TowerSpring(content, "textures/sprites/Platform/stairway_24x7", "textures/sprites/Platform/stairway_24x7_COL", 
                                              m_clusterSet, CurrentHero, new Vector2(0, -downSpringFactor * m_hero.JumpSpeed));
            }
            else if (m_gamerLevel == EGamerLevel.Medium)
            {
                downSpring1 = new TowerSpring(content, "textures/sprites/Platform/stairway_20x7", "textures/sprites/Platform/stairway_20x7_COL", 
                                              m_clusterSet, CurrentHero, new Vector2(0, -downSpringFactor * m_hero.JumpSpeed));
                downSpring2 = new TowerSpring(content, "textures/sprites/Platform/stairway_20x7", "textures/sprites/Platform/stairway_20x7_COL", 
                                              m_clusterSet, CurrentHero, new Vector2(0, -downSpringFactor * m_hero.JumpSpeed));
            }
            else if (m_gamerLevel == EGamerLevel.HardCore)
            {
                downSpring1 = new TowerSpring(content, "textures/sprites/Platform/stairway_16x7", "textures/sprites/Platform/stairway_16x7_COL", 
                                              m_clusterSet, CurrentHero, new Vector2(0, -downSpringFactor * m_hero.JumpSpeed));
                downSpring2 = new TowerSpring(content, "textures/sprites/Platform/stairway_16x7", "textures/sprites/Platform/stairway_16x7_COL", 
                                              m_clusterSet, CurrentHero, new Vector2(0, -downSpringFactor * m_hero.JumpSpeed));
            }

            TowerBullet tdBullet = new TowerBullet(content, "textures/sprites/Platform/towerBullet_80x6", "textures/sprites/Platform/towerBullet_80x6",
                                                   m_clusterSet, CurrentHero);
            // A checkpoint-looking actor at (222, 560), 5 pixels right of cp31 at (217, 560). It
            // is linked to the tower manager below and hidden on the return path.
            PreTowerBullet towerBullet_checkPoint_preTower = new PreTowerBullet(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL",
                                                                                m_clusterSet, CurrentHero);
            towerBullet_checkPoint_preTower.LocalPosition = new Vector2(222, 560);

            // tdRect spans x 130 to 207 and y 190 to 649. The manager also receives the hero's
            // jump speed, both springs, the tower bullet and the spring offset.
            TempleDeathTowerManager towerManager = new TempleDeathTowerManager(content, m_clusterSet, CurrentHero, tdRect, xMazeBlocks,
                                                                               m_hero.JumpSpeed, downSpring1, downSpring2, tdBullet, springOffsetX);
            // The checkpoint bullet, both springs and the tower bullet all point to the same
            // manager. It is built after them because it receives them as arguments.
            towerBullet_checkPoint_preTower.m_towerManager = towerManager;
            downSpring1.m_towerManager = towerManager;
            downSpring2.m_towerManager = towerManager;
            tdBullet.m_towerManager = towerManager;

            NearestDynamicObjects.Add(downSpring1);
            NearestDynamicObjects.Add(downSpring2);
            NearDynamicObjects.Add(tdBullet);

            // Five lava spots at the tower base, 15 pixels apart from x 130 to 190, plus a repeat
            // of (230, 630) from the corridor set.
            Vector2[] flamePos = new Vector2[] {new Vector2(230, 630), 
                                             new Vector2(130, 636), 
                                             new Vector2(145, 637), 
                                             new Vector2(160, 636),  
                                             new Vector2(175, 637), 
                                             new Vector2(190, 636)
            };

            // New updaters with 150 * 6 = 900 and 140 * 6 = 840. Reassigning these variables does
            // not change the corridor flames, which keep the updaters they were given.
            flameTextureUpdater1 = new LinearTextureUpdater(content, flame1TextureNames, 150 * flamePos.Length, 6);
            flameTextureUpdater2 = new LinearTextureUpdater(content, flame2TextureNames, 140 * flamePos.Length, 10);
            for (int i = 0; i < flamePos.Length; ++i)
            {
                Movable flame1 = new Movable(content, "textures/sprites/Decoration/LavaFlame01");
                flame1.LocalPosition = flamePos[i];
                flame1.TextureUpdater = flameTextureUpdater1;
                NearDynamicObjects.Add(flame1);
                Movable flame2 = new Movable(content, "textures/sprites/Decoration/LavaFlame01");
                flame2.LocalPosition = flamePos[i] + new Vector2(2, 0);
                flame2.TextureUpdater = flameTextureUpdater2;
                NearDynamicObjects.Add(flame2);

            }


            // 19. player hitting door
            Platform caveEntryRock = new Platform(content, "textures/sprites/Bullet/bigRockDoor", "textures/sprites/Bullet/bigRockDoor_COL",
                                                  m_clusterSet, CurrentHero);
            // The rock stays visible until the mirror-disable trigger finds the mirror at a ray
            // angle. It is never removed from the far list.
            caveEntryRock.LocalPosition = new Vector2(546, 226);
            FarDynamicObjects.Add(caveEntryRock);

            // 20. mirror rays
            Obstacle littleRay = new Obstacle(content, "textures/sprites/RotationActor/littleRay", "textures/sprites/RotationActor/littleRay_COL",
                                              m_clusterSet, CurrentHero);
            // Both rays share the point (279, 89), and both are handed to the mirror.
            littleRay.LocalPosition = new Vector2(279, 89);

            NearestDynamicObjects.Add(littleRay);

            Obstacle bigRay = new Obstacle(content, "textures/sprites/RotationActor/bigRay", "textures/sprites/RotationActor/bigRay_COL",
                                           m_clusterSet, CurrentHero);
            bigRay.LocalPosition = new Vector2(279, 89);

            NearestDynamicObjects.Add(bigRay);

            float mirrorSpeed = 1;
            // The speed is negative (counter-rotation). Medium is -2.56 and hardcore is -2.88.
            AdaptFloat(ref mirrorSpeed, -1.6f, -3.2f * 0.8f, -3.6f * 0.8f);
            Mirror mirror = new Mirror(content, "textures/sprites/RotationActor/mirror", "textures/sprites/RotationActor/mirror_COL",
                                       m_clusterSet, CurrentHero, mirrorSpeed, -1, -1, littleRay, bigRay);
            // The mirror sits at (263, 106), 16 pixels left of and 17 below the rays' point.
            mirror.LocalPosition = new Vector2(263, 106);
            NearestDynamicObjects.Add(mirror);
            // Enabling works only while the mirror is stopped, so pressing the switch again while
            // it turns keeps its speed unchanged.
            DownContactTrigger mirrorEnableTrigger = new DownContactTrigger(() =>
                                                                            {
                                                                            if (mirror.Speed == 0)
                                                                            {
                                                                                return true;
                                                                            }
                                                                            return false;
                                                                            },
                                                                            () =>
                                                                            {
                                                                                mirror.Speed = mirrorSpeed;
                                                                            }
                                                                           );
            Platform switchMirrorEnable = new Platform(content, "textures/sprites/Platform/switch", "textures/sprites/Platform/switch_COL",
                                                       m_clusterSet, CurrentHero);
            // The enable switch is at (318, 166), 33 pixels right of the disable switch on the
            // same row.
            switchMirrorEnable.LocalPosition = new Vector2(318, 166);
            switchMirrorEnable.CurrentContactTrigger = mirrorEnableTrigger;
            FarDynamicObjects.Add(switchMirrorEnable);

            // The condition has a side effect. When the mirror is moving and AngleForRay reports
            // true at that moment, the cave rock disappears for good. The mirror stops whenever it
            // was moving, whether or not the angle matched.
            DownContactTrigger mirrorDisableTrigger = new DownContactTrigger(() =>
                                                                            {
                                                                                if (mirror.Speed != 0)
                                                                                {
                                                                                    if (mirror.AngleForRay())
                                                                                    {
                                                                                        if (caveEntryRock.Visible)
                                                                                        {
                                                                                            caveEntryRock.Visible = false;
                                                                                        }
                                                                                    }
                                                                                    return true;
                                                                                }
                                                                                return false;
                                                                            },
                                                                            () =>
                                                                            {
                                                                                mirror.Speed = 0;
                                                                            }
                                                                           );
            Platform switchMirrorDisable = new Platform(content, "textures/sprites/Platform/switch", "textures/sprites/Platform/switch_COL",
                                                        m_clusterSet, CurrentHero);
            switchMirrorDisable.LocalPosition = new Vector2(285, 166);
            switchMirrorDisable.CurrentContactTrigger = mirrorDisableTrigger;
            FarDynamicObjects.Add(switchMirrorDisable);


            // 21. trolley triggers
            TrolleyTrigger trolley = new TrolleyTrigger(content, "textures/sprites/Platform/mineCart", "textures/sprites/Platform/mineCart_COL",
                                                        m_clusterSet, CurrentHero,
                                                        () => { return true; },
                                                        () => { });
            // The action passed to the constructor does nothing, and SetAction below installs the
            // real one. The real action names trolley, and C# treats a variable as unassigned
            // inside its own initializer.
            nbPassesPerUnit = 1.0f;
            AdaptFloat(ref nbPassesPerUnit, 1.0f, 1.5f, 2.0f);

            // The sinusoidal path runs from (635, 260) to (760, 395) at speed 40, 60 or 80, with
            // 30 and rate * pi / 2 as its last two values. The trolley itself is also passed in.
            SinusoidalPositionUpdater trolleyPositionUpdater = new TrolleyPositionUpdater(new SinusoidalPositionUpdaterParams(new Vector2(635, 260), nbPassesPerUnit * 40, new Vector2(635, 260), new Vector2(760, 395), false,
                                                                                                                                30,
                                                                                                                                (float)(nbPassesPerUnit * Math.PI / 2)),
                                                                                                                                trolley);
            // The updater is attached only when the trolley fires. The immediate Update with a
            // fresh GameTime applies the first step in the same frame.
            trolley.SetAction(  () =>
                                {
                                    trolley.PositionUpdater = trolleyPositionUpdater;
                                    trolley.PositionUpdater.Update(new GameTime());
                                });
            
            // The trolley starts at the same point its path begins.
            trolley.LocalPosition = new Vector2(635, 260);
            NearestDynamicObjects.Add(trolley);
            int index = 0;

            Obstacle trolleySpike0 = new Obstacle(content, "textures/sprites/Spike/crystalSpike", "textures/sprites/Spike/miniSpike_COL", m_clusterSet, CurrentHero);
            // With index 0 this places the spike at (680, 313).
            trolleySpike0.LocalPosition = new Vector2(635 + (index + 1) * 45, 260 + (index + 1) * 53);
            // On easy the first spike is hidden, but it is still placed and added to the nearest
            // list.
            if (m_gamerLevel == EGamerLevel.Easy)
            {
                trolleySpike0.Visible = false;
            }
            NearestDynamicObjects.Add(trolleySpike0);

            index = 1;
            Obstacle trolleySpike1 = new Obstacle(content, "textures/sprites/Spike/crystalSpike", "textures/sprites/Spike/miniSpike_COL", m_clusterSet, CurrentHero);
            // With index 1 this places the spike at (751, 351).
            trolleySpike1.LocalPosition = new Vector2(635 + (index + 1) * 45 + 26, 260 + (index + 1) * 53 - 15);
            NearestDynamicObjects.Add(trolleySpike1);

            Obstacle endingWaySpike1 = new Obstacle(content, "textures/sprites/Spike/spikes01", "textures/sprites/Spike/spikes_COL", m_clusterSet, CurrentHero);
            // The two ending spikes sit 54 pixels apart on row 408.
            endingWaySpike1.LocalPosition = new Vector2(705, 408);
            FarestDynamicObjects.Add(endingWaySpike1);

            Obstacle endingWaySpike2 = new Obstacle(content, "textures/sprites/Spike/spikes01", "textures/sprites/Spike/spikes_COL", m_clusterSet, CurrentHero);
            endingWaySpike2.LocalPosition = new Vector2(759, 408);
            FarestDynamicObjects.Add(endingWaySpike2);


            // 22. springs
            Spring lastOneSpring = new Spring(content, "textures/sprites/Platform/spring_13x17", "textures/sprites/Platform/spring_13x17_COL", m_clusterSet, CurrentHero,
                                              new Vector2(0,
                                                          -1.6f * m_hero.JumpSpeed)
                                              );
            // This spring is hidden on the return path.
            lastOneSpring.LocalPosition = new Vector2(543, 416);
            FarestDynamicObjects.Add(lastOneSpring);


            // 23. fireball
            int nbFireBalls = 6;
            int nbPasses = 2;
            // Fireballs pass 4, 3 or 2 times from easy to hardcore, as the manager's pass setting.
            AdaptInt(ref nbPasses, 4, 3, 2);

            string[] spearFireBallRainNames = new string[] { "textures/sprites/FireBall/fireBall2_01", 
                                                            "textures/sprites/FireBall/fireBall2_02",
                                                            "textures/sprites/FireBall/fireBall2_03" };

            // One updater is shared by all six fireballs, so they animate in step.
            LinearTextureUpdater spearFireBallRainTextureUpdater = new LinearTextureUpdater(content, spearFireBallRainNames, 2000, 3);

            // The manager receives the fireball count and pass setting. Each chaser below receives
            // its index i and this manager.
            RainChaserManager rainChaserManager = new RainChaserManager(nbFireBalls, nbPasses);
            for (int i = 0; i < nbFireBalls; ++i)
            {
                // The columns are 20 pixels apart, from x 562 to 662. Each rises from y 528 to 388
                // at speed 50.
                LinearPositionUpdater rainChaserPositionUpdater = new LinearPositionUpdater(new Vector2(562 + i * 20, 528), 50, new Vector2(562 + i * 20, 528), new Vector2(562 + i * 20, 388));
                // Every column uses delay 2800 and count 4. Only the index and path differ.
                RainChaser rainChaser = RainChaser.Create(content, rainChaserPositionUpdater, 2800, 4, spearFireBallRainTextureUpdater,
                                                       "textures/sprites/FireBall/fireBall2_01", "textures/sprites/FireBall/fireBall2_COL",
                                                       m_clusterSet, CurrentHero, i, rainChaserManager);
                NearestDynamicObjects.Add(rainChaser);
            }

            //*****************************************************************
            // 24. 2 sols
            pos = new Vector2[] {   new Vector2(555, 515), 
                                    new Vector2(570, 516), 
                                    new Vector2(590, 515), 
                                    new Vector2(605, 515), 
                                    new Vector2(620, 517), 
                                    new Vector2(635, 515), 
                                    new Vector2(655, 516)};

            // Reassigning tex1 and tex2 binds new arrays. Updaters built earlier keep whichever
            // arrays they were given.
            tex1 = new string[]{ "textures/sprites/Decoration/LavaFlame01",
                                 "textures/sprites/Decoration/LavaFlame02",
                                 "textures/sprites/Decoration/LavaFlame03",
                                 "textures/sprites/Decoration/LavaFlame04",
                                 "textures/sprites/Decoration/LavaFlame05",
                                 "textures/sprites/Decoration/LavaFlame06"
            };

            tex2 = new string[]{ "textures/sprites/Decoration/LavaFlame01",
                                 "textures/sprites/Decoration/LavaFlame02",
                                 "textures/sprites/Decoration/LavaFlame03",
                                 "textures/sprites/Decoration/LavaFlame04",
                                 "textures/sprites/Decoration/LavaFlame05",
                                 "textures/sprites/Decoration/LavaFlame06",
                                 "textures/sprites/Decoration/LavaFlame05",
                                 "textures/sprites/Decoration/LavaFlame04",
                                 "textures/sprites/Decoration/LavaFlame03",
                                 "textures/sprites/Decoration/LavaFlame02"
            };

            // Seven spots here give 150 * 7 = 1050 and 140 * 7 = 980.
            LinearTextureUpdater flameMasks0TextureUpdater = new LinearTextureUpdater(content, tex1, 150 * pos.Length, 6);
            LinearTextureUpdater flameMasks1TextureUpdater = new LinearTextureUpdater(content, tex2, 140 * pos.Length, 10);
            for (int i = 0; i < pos.Length; ++i)
            {
                Movable flameMask0 = new Movable(content, "textures/sprites/Decoration/LavaFlame01");
                flameMask0.LocalPosition = pos[i];
                flameMask0.TextureUpdater = flameMasks0TextureUpdater;
                NearDynamicObjects.Add(flameMask0);
                Movable flameMask1 = new Movable(content, "textures/sprites/Decoration/LavaFlame01");
                // The offset is 4 pixels here, against 2 for the corridor and tower flames.
                flameMask1.LocalPosition = pos[i] + new Vector2(4, 0);
                flameMask1.TextureUpdater = flameMasks1TextureUpdater;
                NearDynamicObjects.Add(flameMask1);
            }


            //*****************************************************************
            // 25. others precedent stuff completed (pool, pools, circus, final)
            // rooter 1
            nbPassesPerUnit = 1.0f;
            AdaptFloat(ref nbPassesPerUnit, 0.5f, 0.8f, 0.9f);
            // The rotation is -1.6, -2.56 or -2.88. The return-path callback negates it in place.
            RotationActor caveWindMill = new RotationActor(content, "textures/sprites/RotationActor/caveDigger", "textures/sprites/RotationActor/caveDigger_COL",
                                                           m_clusterSet, CurrentHero, -nbPassesPerUnit * 3.2f);
            caveWindMill.LocalPosition = new Vector2(600, 350);
            FarDynamicObjects.Add(caveWindMill);


            // rooter 2
            Ladder poolLadderBase = new Ladder(content, "textures/sprites/Ladder/pool_613x115", "textures/sprites/Ladder/pool_613x115", m_clusterSet, CurrentHero,
                                               new Vector2(0, 2), new Vector2(0, -m_hero.JumpSpeed / 5));
            poolLadderBase.LocalPosition = new Vector2(488, 534);
            poolLadderBase.Drawn = false;        
            FarestDynamicObjects.Add(poolLadderBase);


            Ladder poolLadderCeil = new Ladder(content, "textures/sprites/Ladder/poolGround_613x115", "textures/sprites/Ladder/poolGround_613x115", m_clusterSet, CurrentHero,
                                               new Vector2(0, 2), new Vector2(0, -m_hero.JumpSpeed / 5), true);
            poolLadderCeil.LocalPosition = new Vector2(488, 534);
            poolLadderCeil.Drawn = false;        
            FarestDynamicObjects.Add(poolLadderCeil);


            nbPassesPerUnit = 1.0f;
            AdaptFloat(ref nbPassesPerUnit, 0.3f, 0.4f, 0.5f);
            RotationActor poolRotor = null;
            // Easy uses its own rotor textures. Every difficulty uses the same rotation and path.
            if (m_gamerLevel == EGamerLevel.Easy)
            {
                poolRotor = new RotationActor(content, "textures/sprites/Pool/poolRotor_64x64_easy", "textures/sprites/Pool/poolRotor_64x64_easy_COL",
                                              m_clusterSet, CurrentHero, nbPassesPerUnit * 3.2f);
            }
            else
            {
                poolRotor = new RotationActor(content, "textures/sprites/Pool/poolRotor_64x64", "textures/sprites/Pool/poolRotor_64x64_COL",
                                              m_clusterSet, CurrentHero, nbPassesPerUnit * 3.2f);
            }
            // Parenting to the undrawn ladder makes the rotor's path offsets relative to that
            // ladder.
            poolRotor.Parent = poolLadderBase;
            // The rotor moves relative to the pool ladder, between 60 and 160 on x. Its rate is
            // 100 / 3 times the difficulty factor.
            LinearPositionUpdater poolRotorPositionUpdater = new LinearPositionUpdater(new Vector2(130, 52), 100.0f / 3 * nbPassesPerUnit, new Vector2(60, 52), new Vector2(160, 52), true);
            poolRotor.PositionUpdater = poolRotorPositionUpdater;
            NearDynamicObjects.Add(poolRotor);

            nbPassesPerUnit = 1.0f;
            AdaptFloat(ref nbPassesPerUnit, 0.3f, 0.6f, 1.0f);
            // The chaser runs from x 516 to 1150 on row 609, starting at 685. Its speed is 84, 168
            // or 280.
            LinearPositionUpdater poolChaserPositionUpdater = new LinearPositionUpdater(new Vector2(685, 609), nbPassesPerUnit * 280, new Vector2(516, 609), new Vector2(1150, 609));
            string[] medusaTextureNames = new string[] { "textures/sprites/Enemies/medusa01", 
                                                          "textures/sprites/Enemies/medusa02" };

            LinearTextureUpdater medusaTextureUpdater = new LinearTextureUpdater(content, medusaTextureNames, 250, 2);
            // The delay is 634000 divided by the rate. On easy, 0.3 gives 2113333.
            BulletChaser poolChaser = BulletChaser.Create(content, poolChaserPositionUpdater, (int)(634000 / nbPassesPerUnit), 1, medusaTextureUpdater, 
                                                          "textures/sprites/Enemies/medusa01", "textures/sprites/Enemies/medusa_COL", m_clusterSet, CurrentHero);
            FarestDynamicObjects.Add(poolChaser);


            if (m_gamerLevel == EGamerLevel.HardCore)
            {
                // On hardcore only, a mini spike is placed relative to the pool ladder at (223,
                // -5).
                Obstacle invisiAwaitMalus0 = new Obstacle(content, "textures/sprites/Spike/miniSpike01", "textures/sprites/Spike/miniSpike_COL", m_clusterSet, CurrentHero);
                invisiAwaitMalus0.Parent = poolLadderBase;
                invisiAwaitMalus0.LocalPosition = new Vector2(223, -5);
                NearestDynamicObjects.Add(invisiAwaitMalus0);
            }

            // Another undrawn ladder, at (1100, 550), with a zero second vector.
            Ladder poolLadderSpecified = new Ladder(content, "textures/sprites/Ladder/pool_50x115", "textures/sprites/Ladder/pool_50x115", m_clusterSet, CurrentHero,
                                                    new Vector2(0, -10), new Vector2(0,
                                                                                    0));
            poolLadderSpecified.LocalPosition = new Vector2(1100, 550);
            poolLadderSpecified.Drawn = false;        
            FarestDynamicObjects.Add(poolLadderSpecified);

            Platform poolPlatform = new Platform(content, "textures/sprites/Platform/platformPool_32x13", "textures/sprites/Platform/platform_32x13_COL",
                                                 m_clusterSet, CurrentHero);
            poolPlatform.LocalPosition = new Vector2(1040, 550);
            // The anchor platform is hidden, and its child circles it at radius 30.
            poolPlatform.Visible = false;
            NearDynamicObjects.Add(poolPlatform);

            Platform poolPlatformChild = new Platform(content, "textures/sprites/Platform/platformPool_32x13", "textures/sprites/Platform/platform_32x13_COL",
                                                      m_clusterSet, CurrentHero);

            nbPassesPerUnit = 1.0f;
            AdaptFloat(ref nbPassesPerUnit, 0.65f, 1.0f, 1.0f);
            // The angular rate is 0.65 * pi / 2 on easy and pi / 2 otherwise.
            CircularPositionUpdater poolPlatformChildPositionUpdater = new CircularPositionUpdater(new Vector2(0, 0), nbPassesPerUnit * MathHelper.Pi / 2.0f, 30, CircularPositionUpdater.ECircularPlatformType.CounterClockWise);
            poolPlatformChild.Parent = poolPlatform;
            poolPlatformChild.PositionUpdater = poolPlatformChildPositionUpdater;
            NearDynamicObjects.Add(poolPlatformChild);

            Vector2[] bubblePos = new Vector2[]{new Vector2(1106, 625), 
                                                new Vector2(1120, 605), 
                                                new Vector2(1112, 585), 
                                                new Vector2(1108, 560), 
                                                new Vector2(1110, 534), 
                                                new Vector2(1114, 560), 
                                                new Vector2(1116, 605)
            };

            // One speed per bubble. The loop indexes this array with bubblePos, so both arrays
            // must keep the same length.
            int[] bubbleSpeeds = new int[] {75, 60, 85, 70, 65, 80, 70};
            for (int i = 0; i < bubblePos.Length; ++i)
            {
                Movable bubble = new Movable(content, "textures/sprites/Pool/bubbles");
                // Each bubble rises between y 650 and 530 on its own x.
                LinearPositionUpdater bubblePositionUpdater = new LinearPositionUpdater(bubblePos[i], bubbleSpeeds[i], new Vector2(bubblePos[i].X, 650), new Vector2(bubblePos[i].X, 530));
                bubble.PositionUpdater = bubblePositionUpdater;
                FarestDynamicObjects.Add(bubble);
            }

            // This door uses fixed timings of 100 and 4000. The final door instead takes a
            // difficulty value in the second slot.
            PrincessDoor elPoolDoor = new PrincessDoor(content, "textures/sprites/Platform/waterDoor", "textures/sprites/Platform/waterDoor_COL",
                                                       m_clusterSet, CurrentHero, 100, 4000);
            elPoolDoor.LocalPosition = new Vector2(988, 495);
            FarestDynamicObjects.Add(elPoolDoor);

            nbPassesPerUnit = 1.0f;
            AdaptFloat(ref nbPassesPerUnit, 0.5f, 0.8f, 1.0f);
            LinearPositionUpdater corridorTrunkPositionUpdater = new LinearPositionUpdater(new Vector2(620, 450), nbPassesPerUnit * 50, new Vector2(620, 450), new Vector2(900, 450));
            // The rate is truncated before the integer division. Easy 25 gives 11200, medium 40
            // gives 7000, and hardcore 50 gives 5600.
            PlatformChaser corridorTrunk = PlatformChaser.Create(content, corridorTrunkPositionUpdater, (int)(280000 / (int)(nbPassesPerUnit * 50)), 3, null,
                                                                 "textures/sprites/Platform/platform_23x13", "textures/sprites/Platform/platform_23x13_COL", m_clusterSet, CurrentHero);
            FarestDynamicObjects.Add(corridorTrunk);

            string[] ballTextureNames = new string[] { "textures/sprites/Bullet/hugeStone04", 
                                                       "textures/sprites/Bullet/hugeStone03",
                                                       "textures/sprites/Bullet/hugeStone02", 
                                                       "textures/sprites/Bullet/hugeStone01"
                                                      };
            // Four stone frames in reverse numeric order, at 150 each.
            LinearTextureUpdater ballTextureUpdater = new LinearTextureUpdater(content, ballTextureNames, 150, 4);
            nbPassesPerUnit = 1.0f;
            AdaptFloat(ref nbPassesPerUnit, 1.2f, 1.5f, 2.0f);
            Bullet ball = new Bullet(content, "textures/sprites/Bullet/hugeStone01", "textures/sprites/Bullet/hugeStone_COL", 
                                     m_clusterSet, CurrentHero);
            // The ball rolls from x 880 to 1200 on row 434 at 180, 225 or 300. The return path
            // replaces this updater with a fixed 180.
            LinearPositionUpdater ballPositionUpdater = new LinearPositionUpdater(new Vector2(880, 434), nbPassesPerUnit * 150, new Vector2(880, 434), new Vector2(1200, 434));
            ball.PositionUpdater = ballPositionUpdater;
            ball.TextureUpdater = ballTextureUpdater;
            FarestDynamicObjects.Add(ball);

            Spring excessSpring = new Spring(content, "textures/sprites/Platform/spring_13x17", "textures/sprites/Platform/spring_13x17_COL", m_clusterSet, CurrentHero,
                                             new Vector2(0,
                                                         -1.5f * m_hero.JumpSpeed)
                                            );
            excessSpring.LocalPosition = new Vector2(1142, 454);
            FarestDynamicObjects.Add(excessSpring);

            Platform excessPlatform = new Platform(content, "textures/sprites/Platform/platform_23x13", "textures/sprites/Platform/platform_23x13_COL", m_clusterSet, CurrentHero);
            excessPlatform.LocalPosition = new Vector2(1075, 395);
            if (m_gamerLevel != EGamerLevel.Easy)
            {
                // Off by default on easy. Elsewhere it blinks with 1000 and 303 as its timing
                // pair.
                LinearVisibilityUpdater excessPlatformVisibilityUpdater = new LinearVisibilityUpdater(false, 1000, 303);
                excessPlatform.VisibilityUpdater = excessPlatformVisibilityUpdater;
            }
            NearDynamicObjects.Add(excessPlatform);
            
            // The arrow starts still at (952, 405). Its updater is attached only by the hiding
            // platform's trigger.
            Bullet ballTrap = new Bullet(content, "textures/sprites/Bullet/arrow", "textures/sprites/Bullet/arrow", m_clusterSet, CurrentHero);
            ballTrap.LocalPosition = new Vector2(952, 405);
            // Speed 220, with zero for the last two sinusoidal values, along row 405.
            TrolleyPositionUpdater ballTrapPositionUpdater = new TrolleyPositionUpdater(new SinusoidalPositionUpdaterParams(new Vector2(952, 405), 220, new Vector2(952, 405), new Vector2(1200, 405), false,
                                                                                                                            0,
                                                                                                                            0),
                                                                                                                            ballTrap);
            FarDynamicObjects.Add(ballTrap);
            // When the hero lands on this platform, the hidden arrow trap starts its run from x
            // 952 to 1200.
            DeferredVisibilityPlatform ballTrapHider = new DeferredVisibilityPlatform(content, "textures/sprites/Platform/defPlat01", "textures/sprites/Platform/defPlat01_COL",
                                                                                      m_clusterSet, CurrentHero, 140, 400);
            // With no condition, every downward contact assigns the same updater object again.
            DownContactTrigger ballTrapHiderTrigger = new DownContactTrigger(null, () =>
                                                                            {
                                                                                ballTrap.PositionUpdater = ballTrapPositionUpdater;
                                                                            }
                                                                            );
            ballTrapHider.CurrentContactTrigger = ballTrapHiderTrigger;
            ballTrapHider.LocalPosition = new Vector2(1040, 382);
            NearDynamicObjects.Add(ballTrapHider);
            
            nbPassesPerUnit = 1.0f;
            // The rate is 0.5 on easy and 0.8 on medium and hardcore.
            AdaptFloat(ref nbPassesPerUnit, 0.5f, 0.8f, 0.8f);
            
            string[] blowGunChaserNames = new string[] { "textures/sprites/Platform/fireCircle_10x40_01", 
                                                         "textures/sprites/Platform/fireCircle_10x40_02",
                                                         "textures/sprites/Platform/fireCircle_10x40_03",
                                                         "textures/sprites/Platform/fireCircle_10x40_02" };
            // Shared by both fire-circle chasers, so they animate in step.
            LinearTextureUpdater blowGunChaserTextureUpdater = new LinearTextureUpdater(content, blowGunChaserNames, 500, 4);
            
            LinearPositionUpdater blowGunChaserPositionUpdater1 = new LinearPositionUpdater(new Vector2(1090, 301), nbPassesPerUnit * 65, new Vector2(1090, 301), new Vector2(803, 301));
            // The delay is 287000 divided by the float rate. On easy, 0.5 * 65 = 32.5 gives 8830.
            PlatformChaser chaser1 = PlatformChaser.Create(content, blowGunChaserPositionUpdater1, (int)(287000 / (nbPassesPerUnit * 65)), 2, blowGunChaserTextureUpdater,
                                                           "textures/sprites/Platform/fireCircle_10x40_01", "textures/sprites/Platform/fireCircle_10x40_COL",
                                                           m_clusterSet, CurrentHero);
            FarDynamicObjects.Add(chaser1);
            // Same path as chaser1 but faster: speed 50 or 80, with delays of 5740 on easy and
            // 3587 otherwise. chaser1's delay is 5519 off easy.
            LinearPositionUpdater blowGunChaserPositionUpdater2 = new LinearPositionUpdater(new Vector2(1090, 301), nbPassesPerUnit * 100, new Vector2(1090, 301), new Vector2(803, 301));
            PlatformChaser chaser2 = PlatformChaser.Create(content, blowGunChaserPositionUpdater2, (int)(287000 / (nbPassesPerUnit * 100)), 2, blowGunChaserTextureUpdater,
                                                           "textures/sprites/Platform/fireCircle_10x40_01", "textures/sprites/Platform/fireCircle_10x40_COL",
                                                           m_clusterSet, CurrentHero);
            FarDynamicObjects.Add(chaser2);


            nbPassesPerUnit = 1.0f;
            // Medium is the fastest setting here, at 1.0. Hardcore is 0.8.
            AdaptFloat(ref nbPassesPerUnit, 0.6f, 1.0f, 0.8f);
            nbPasses = 1;
            AdaptInt(ref nbPasses, 1, 1, 2);

            // The path runs from x 1087 to 780 on row 284 at rate * 50. The true flag goes to the
            // accelerating updater.
            AccelLinearPositionUpdater ballChaserPositionUpdater = new AccelLinearPositionUpdater(new LinearPositionUpdaterParams(new Vector2(1087, 284), nbPassesPerUnit * 50, new Vector2(1087, 284), new Vector2(780, 284)), true);
            // The rate is truncated before dividing. On easy, 30 gives 10233 and a final delay of
            // 10233 / 6 = 1705. On medium, 50 gives 6140, then 6140 / 4 - 100 = 1435. On hardcore,
            // 40 gives 7675, then 7675 / 5 = 1535.
            int delay = 307000 / (int)(nbPassesPerUnit * 50);
            int delayChange = 0;
            AdaptInt(ref delayChange, delay / 6, delay / 4 - 100, delay / 5);
            BulletChaser ballChaser = BulletChaser.Create(content, ballChaserPositionUpdater, delayChange, nbPasses, null,
                                                          "textures/sprites/FireBall/lightningBall", "textures/sprites/FireBall/lightningBall",
                                                          m_clusterSet, CurrentHero);
            FarDynamicObjects.Add(ballChaser);

            Spring ballReinitSpring = new Spring(content, "textures/sprites/Platform/spring_13x13", "textures/sprites/Platform/spring_13x13_COL", m_clusterSet, CurrentHero,
                                                 new Vector2(0,
                                                             -1.2f * m_hero.JumpSpeed)
                                                );
            // This weaker spring, at -1.2 times JumpSpeed, is hidden on hardcore during the
            // return.
            ballReinitSpring.LocalPosition = new Vector2(1023, 290);
            FarestDynamicObjects.Add(ballReinitSpring);


            // final brick wall
            for (int i = 0; i < 3; ++i)
            {
                Obstacle bigRocksTrap = new Obstacle(content, "textures/sprites/Spike/miniSpike01", "textures/sprites/Spike/miniSpike_COL", m_clusterSet, CurrentHero);
                // The spikes sit at x 970, 895 and 820 on row 247.
                bigRocksTrap.LocalPosition = new Vector2(970 - i * 75, 247);
                string[] spearSpikeTextureNames = new string[] { "textures/sprites/Spike/miniSpike01", 
                                                                 "textures/sprites/Spike/miniSpike02", 
                                                                 "textures/sprites/Spike/miniSpike03", 
                                                                 "textures/sprites/Spike/miniSpike04", 
                                                                 "textures/sprites/Spike/miniSpike05", 
                                                                 "textures/sprites/Spike/miniSpike06"
                };
                // Each spike gets a new updater, unlike the shared flame updaters.
                LinearTextureUpdater spearSpikeTextureUpdater = new LinearTextureUpdater(content, spearSpikeTextureNames, 30, 30);
                if (i == 1 && m_gamerLevel != EGamerLevel.Easy)
                {
                    // Only the middle spike moves, 25 pixels either side of x 895, and never on
                    // easy.
                    LinearPositionUpdater bigRocksTrapPositionUpdater = new LinearPositionUpdater(new Vector2(970 - i * 75, 247), 35, new Vector2(970 - i * 75 - 25, 247), new Vector2(970 - i * 75 + 25, 247), true);
                    bigRocksTrap.PositionUpdater = bigRocksTrapPositionUpdater;
                }
                spearSpikeTextureUpdater.FillWithSingleFrame(0, 6);
                bigRocksTrap.TextureUpdater = spearSpikeTextureUpdater;
                FarestDynamicObjects.Add(bigRocksTrap);
            }


            // princess door
            nbPassesPerUnit = 1.0f;
            // Door timing is 11000, 9500 or 8500 from easy to hardcore.
            AdaptFloat(ref nbPassesPerUnit, 11000, 9500, 8500);
            PrincessDoor actressDoor = new PrincessDoor(content, "textures/sprites/Platform/incaDoor", "textures/sprites/Platform/incaDoor_COL",
                                                        m_clusterSet, CurrentHero, 100, nbPassesPerUnit);
            actressDoor.LocalPosition = new Vector2(804, 222);
            FarestDynamicObjects.Add(actressDoor);

            // Turns every marked cell into a solid brick. This must run after every cell is
            // marked, because cells set later would never become walls.
            for (int i = 0; i < 320; ++i)
            {
                for (int j = 0; j < 180; ++j)
                {
                    if (blockedHeights[i][j])
                    {
                        Platform wall = new Platform(content, "textures/sprites/Wall/brick_04x04", "textures/sprites/Wall/brick_04x04_COL",
                                                     m_clusterSet, CurrentHero);
                        // Each cell index is scaled by the 4-pixel brick size. For example, cell
                        // (82, 65) becomes a brick at (328, 260).
                        wall.LocalPosition = new Vector2(i * 4, j * 4);
                        FarDynamicObjects.Add(wall);
                    }
                }
            }

            //*****************************************************************
            // Return the princess trigger
            ContactTrigger returnTrigger = new ContactTrigger(  null,
                                                                () => {
                                                                    // Any contact after the first returns at once, so
                                                                    // this trigger pushes at most one screen.
                                                                    if (m_returnPathProcessed)
                                                                    {
                                                                        return;
                                                                    }
                                                                    // Set before the screen is added, so the temple door
                                                                    // switches to its helicopter branch right away, even
                                                                    // before the screen's callback runs.
                                                                    m_returnPathProcessed = true;
                                                                    IMenuEntriesLayouter layouter = new GridMenuLayouter(6, 150, 150, TempleDeathLayoutPositions.NextPos);
                                                                    m_screenManager.AddScreen(new FreedGraceBellyScreen(content, layouter, 
                                                                                                () =>
                                                                                                {
                                                                                                    // Everything below runs in the screen's callback,
                                                                                                    // not on contact. The level is rebuilt for the
                                                                                                    // return journey only once that screen invokes it.
                                                                                                    princess.Visible = false;
                                                                                                    // Replaces the princess with an animated departure
                                                                                                    // sprite at the same coordinates.
                                                                                                    Movable movablePrincess = new Movable(content, "textures/sprites/Princess/princessGone01");
                                                                                                    movablePrincess.LocalPosition = new Vector2(724, 229);
                                                                                                    
                                                                                                    string[] textureNames = new string[] {  "textures/sprites/Princess/princessGone01", 
                                                                                                                                            "textures/sprites/Princess/princessGone02"
                                                                                                    };
                                                                                                    LinearTextureUpdater textureUpdater = new LinearTextureUpdater(content, textureNames, 300, 2);
                                                                                                    movablePrincess.TextureUpdater = textureUpdater;
                                                                                                    NearDynamicObjects.Add(movablePrincess);
                                                                                                    
                                                                                                    // Gives the hero new idle, run, jump and dive
                                                                                                    // textures while keeping the original climb frames.
                                                                                                    HeroTextureUpdater heroTextureUpdater = new HeroTextureUpdater(m_hero, content, "textures/sprites/HeroActress/hero_idle",
                                                                                                                                "textures/sprites/HeroActress/hero_run01",
                                                                                                                                "textures/sprites/HeroActress/hero_run02",
                                                                                                                                "textures/sprites/HeroActress/hero_jumping",
                                                                                                                                "textures/sprites/HeroActress/hero_dive",
                                                                                                                                "textures/sprites/Hero/hero_climb01",
                                                                                                                                "textures/sprites/Hero/hero_climb02"
                                                                                                                              );
                                                                                                    m_hero.TextureUpdater = heroTextureUpdater;
                                                                                                    // The sprite rectangles follow the new idle texture
                                                                                                    // so collision uses the changed character's size.
                                                                                                    // The offset places the sprite relative to that
                                                                                                    // rectangle.
                                                                                                    m_hero.SpriteRectangle = heroTextureUpdater.TexIdle.Bounds;
                                                                                                    m_hero.OffsetedSpriteRectangle = heroTextureUpdater.TexIdle.Bounds;
                                                                                                    m_hero.Offset = new Point(-7, -3);

                                                                                                    
                                                                                                    string[] heroActressHitNames = new string[] {   "textures/sprites/HeroActressHit/fx01",
                                                                                                                                                    "textures/sprites/HeroActressHit/fx02",
                                                                                                                                                    "textures/sprites/HeroActressHit/fx03",
                                                                                                                                                    "textures/sprites/HeroActressHit/fx04",
                                                                                                                                                    "textures/sprites/HeroActressHit/fx05",
                                                                                                                                                    "textures/sprites/HeroActressHit/fx06",
                                                                                                                                                    "textures/sprites/HeroActressHit/fx07",
                                                                                                                                                    "textures/sprites/HeroActressHit/fx08",
                                                                                                                                                    "textures/sprites/HeroActressHit/fx09",
                                                                                                                                                    "textures/sprites/HeroActressHit/fx10",
                                                                                                                                                    "textures/sprites/HeroActressHit/fx11",
                                                                                                                                                    "textures/sprites/HeroActressHit/fx12",
                                                                                                                                                    "textures/sprites/HeroActressHit/fx13"
                                                                                                    };

                                                                                                    // A new hit effect replaces the old one on the hero.
                                                                                                    // The old effect stays in the nearest list.
                                                                                                    Movable heroActressHit = new Movable(content, "textures/sprites/HeroActressHit/fx01");
                                                                                                    HeroHitFxTextureUpdater heroActressHitFxTextureUpdater = new HeroHitFxTextureUpdater(content, heroActressHitNames, 45, 13, heroActressHit, m_hero);
                                                                                                    heroActressHit.TextureUpdater = heroActressHitFxTextureUpdater;
                                                                                                    heroActressHit.Visible = false;
                                                                                                    NearestDynamicObjects.Add(heroActressHit);
                                                                                                    m_hero.CurrentHitFx = heroActressHit;
                                                                                                    ghost.Visible = false;

                                                                                                    // The return checkpoints are registered after the
                                                                                                    // outbound ones, so their indices follow on from the
                                                                                                    // outbound set.
                                                                                                    HandleCheckpointsFromActress(content, levelCheckPointManager);                                                                                                
                                                                                                    // The final door loses its visibility updater and is
                                                                                                    // then hidden.
                                                                                                    actressDoor.VisibilityUpdater = null;
                                                                                                    actressDoor.Visible = false;
                                                                                                    if (m_gamerLevel == EGamerLevel.HardCore)
                                                                                                    {
                                                                                                        ballReinitSpring.Visible = false;
                                                                                                    }
                                                                                                    
                                                                                                    // nbPassesPerUnit is a local captured by this
                                                                                                    // closure. Assigning it here changes the shared
                                                                                                    // variable and gives the boulder a fixed rate of 1.2
                                                                                                    // * 150 = 180 whatever the difficulty.
                                                                                                    nbPassesPerUnit = 1.2f;
                                                                                                    LinearPositionUpdater ballPositionUpdater2 = new LinearPositionUpdater(new Vector2(880, 434), nbPassesPerUnit * 150, new Vector2(880, 434), new Vector2(1200, 434));
                                                                                                    ball.PositionUpdater = ballPositionUpdater2;

                                                                                                    Spring slowSpring = new Spring(content, "textures/sprites/Platform/spring_13x6", "textures/sprites/Platform/spring_13x6_COL",m_clusterSet, CurrentHero,
                                                                                                                                   new Vector2(0,
                                                                                                                                               -1.2f * m_hero.JumpSpeed)
                                                                                                                                  );
                                                                                                    // A slow spring at (487, 546) and, next, a long one
                                                                                                    // at (523, 516) with three times jump speed.
                                                                                                    slowSpring.LocalPosition = new Vector2(487, 546);
                                                                                                    FarestDynamicObjects.Add(slowSpring);
                                                                                                    
                                                                                                    Spring longSpring = new Spring(content, "textures/sprites/Platform/spring_13x6", "textures/sprites/Platform/spring_13x6_COL",m_clusterSet, CurrentHero,
                                                                                                                                   new Vector2(0,
                                                                                                                                               -3.0f * m_hero.JumpSpeed)
                                                                                                                                  );
                                                                                                    longSpring.LocalPosition = new Vector2(523, 516);
                                                                                                    FarestDynamicObjects.Add(longSpring);

                                                                                                    if (m_gamerLevel != EGamerLevel.Easy)
                                                                                                    {
                                                                                                        // Both chaser references are set only once the
                                                                                                        // fallen-trunk trigger has fired. If the hero never
                                                                                                        // looped the speed trunk, no plane crash effect is
                                                                                                        // added.
                                                                                                        if (fallenTrunksBulletChaser != null && fallenTrunksBulletChaser2 != null)
                                                                                                        {
                                                                                                            // Erase other fallen trunk
                                                                                                            fallenTrunksBulletChaser.Visible = false;
                                                                                                            fallenTrunksBulletChaser2.Visible = false;
                                                                                                            // The earlier chasers are hidden and removed, and
                                                                                                            // replaced by one-chunk chasers that reuse the same
                                                                                                            // launch points and delays (1555 and 2490).
                                                                                                            NearDynamicObjects.Remove(fallenTrunksBulletChaser);
                                                                                                            NearDynamicObjects.Remove(fallenTrunksBulletChaser2);
                                                                                                            // Plane effect
                                                                                                            GravityPositionUpdater planeCrashedTrunksPositionUpdater = new GravityPositionUpdater(new Vector2(543, 206), new Vector2(-0.65f, -0.7f), 9, Gravity / 5);
                                                                                                            GravityPositionUpdater planeCrashedTrunksPositionUpdater2 = new GravityPositionUpdater(new Vector2(543, 206), new Vector2(-0.2f, -0.9f), 9, Gravity / 5);
                                                                                                            BulletChaser planeCrashedTrunksBulletChaser = BulletChaser.Create(content, planeCrashedTrunksPositionUpdater, 1555, 1, null, 
                                                                                                                                                                              "textures/sprites/bullet/woodChunk", 
                                                                                                                                                                              "textures/sprites/bullet/woodChunk", m_clusterSet, CurrentHero);
                                                                                                            NearDynamicObjects.Add(planeCrashedTrunksBulletChaser);
                                                                                                            BulletChaser planeCrashedTrunksBulletChaser2 = BulletChaser.Create(content, planeCrashedTrunksPositionUpdater2, 2490, 1, null, 
                                                                                                                                                                               "textures/sprites/bullet/woodChunk", 
                                                                                                                                                                               "textures/sprites/bullet/woodChunk", m_clusterSet, CurrentHero);
                                                                                                            NearDynamicObjects.Add(planeCrashedTrunksBulletChaser2);
                                                                                                            
                                                                                                            // Plane crashed
                                                                                                            Collidable crashedPlane = new Collidable(content, "textures/sprites/Helico/helico01", "textures/sprites/Helico/helico_COL");
                                                                                                            string[] textureNames2 = new string[] { "textures/sprites/Helico/helico01", 
                                                                                                                                                    "textures/sprites/Helico/helico02"
                                                                            };
                                                                                                            LinearTextureUpdater textureUpdater2 = new LinearTextureUpdater(content, textureNames2, 300, 2);
                                                                                                            crashedPlane.TextureUpdater = textureUpdater2;
                                                                                                            crashedPlane.Visible = false;
                                                                                                            NearDynamicObjects.Add(crashedPlane);
                                                                                                        }
                                                                                                    }

                                                                                                    // Negating the speed reverses the cave digger's
                                                                                                    // rotation on the way back.
                                                                                                    caveWindMill.Speed = -caveWindMill.Speed;
                                                                                                    lastOneSpring.Visible = false;
                                                                                                    
                                                                                                    // The trolley and both its spikes are hidden on the
                                                                                                    // way back.
                                                                                                    trolleySpike1.Visible = false;
                                                                                                    trolleySpike0.Visible = false;
                                                                                                    trolley.Visible = false;
                                                                                                    
                                                                                                    // Three short springs push with -1.8, -0.95 and -1.7
                                                                                                    // times JumpSpeed.
                                                                                                    Spring shortSpring = new Spring(content, "textures/sprites/Platform/spring_13x6", "textures/sprites/Platform/spring_13x6_COL", m_clusterSet, CurrentHero,
                                                                                                                                    new Vector2(0,
                                                                                                                                                -1.8f * m_hero.JumpSpeed)
                                                                                                                                   );
                                                                                                    shortSpring.LocalPosition = new Vector2(740, 413);
                                                                                                    FarestDynamicObjects.Add(shortSpring);
                                                                                                    
                                                                                                    Spring shortSpring2 = new Spring(content, "textures/sprites/Platform/spring_13x6", "textures/sprites/Platform/spring_13x6_COL", m_clusterSet, CurrentHero,
                                                                                                                                     new Vector2(0,
                                                                                                                                                 -0.95f * m_hero.JumpSpeed)
                                                                                                                                    );
                                                                                                    shortSpring2.LocalPosition = new Vector2(708, 323);
                                                                                                    FarestDynamicObjects.Add(shortSpring2);
                                                                                                    
                                                                                                    Spring shortSpring3 = new Spring(content, "textures/sprites/Platform/spring_13x6", "textures/sprites/Platform/spring_13x6_COL", m_clusterSet, CurrentHero,
                                                                                                                                     new Vector2(0,
                                                                                                                                                 -1.7f * m_hero.JumpSpeed)
                                                                                                                                    );
                                                                                                    shortSpring3.LocalPosition = new Vector2(677, 333);
                                                                                                    FarestDynamicObjects.Add(shortSpring3);
                                                                                                    
                                                                                                    // ReturnWay switches the tower manager to the return
                                                                                                    // layout, and the pre-tower checkpoint bullet is
                                                                                                    // hidden.
                                                                                                    towerManager.ReturnWay = true;
                                                                                                    towerBullet_checkPoint_preTower.Visible = false;
                                                                                                
                                                                                                    // This scales the first lava spring by 1.3, so its
                                                                                                    // push goes from -1.6 to -2.08 times JumpSpeed.
                                                                                                    spring1.InjectedSpeed = new Vector2( 1.3f * spring1.InjectedSpeed.X, 1.3f * spring1.InjectedSpeed.Y);                                                                                               

                                                                                                    corridorPusher.Visible = false;
                                                                                                    
                                                                                                    // On the way back the big lift runs at 60 instead of
                                                                                                    // 80 times the ratio. The small lift now starts at y
                                                                                                    // 515 instead of 540.
                                                                                                    LinearPositionUpdater springLiftPositionUpdater = new LinearPositionUpdater(new Vector2(396, 628), 60 * liftSpeedRatio, new Vector2(396, 500), new Vector2(396, 632), true);
                                                                                                    bigLift.PositionUpdater = springLiftPositionUpdater;
                                                                                                    LinearPositionUpdater springChildLiftPositionUpdater = new LinearPositionUpdater(new Vector2(445, 515), 20, new Vector2(445, 515), new Vector2(445, 628), true);
                                                                                                    lift.PositionUpdater = springChildLiftPositionUpdater;

                                                       
                                                                                                    // Rebinding the captured ratio to 5 gives the new
                                                                                                    // treadmill a delay of 100000 / 5 = 20000, against
                                                                                                    // 100000 / 15 = 6666 on the way out.
                                                                                                    treadMillSpeedRatio = 5;
                                                                                                    // The old treadmill is hidden, not removed. A slower
                                                                                                    // one is added to the farest list.
                                                                                                    treadMill.Visible = false;
                                                                                                    LinearPositionUpdater treadMillChaserPositionUpdater2 = new LinearPositionUpdater(new Vector2(360, 428), treadMillSpeedRatio, new Vector2(360, 428), new Vector2(460, 528));
                                                                                                    PlatformChaser treadMill2 = PlatformChaser.Create(content, treadMillChaserPositionUpdater2, (int)(100000 / treadMillSpeedRatio), 6,
                                                                                                                                                      null, "textures/sprites/Platform/stairway_32x13", "textures/sprites/Platform/platform_32x13_COL", m_clusterSet, CurrentHero);
                                                                                                    FarestDynamicObjects.Add(treadMill2);
                                                                                                    
                                                                                                    hatchet.Visible = false;
                                                                                                    Spring pusherSpring = new Spring(content, "textures/sprites/Platform/spring_13x17", "textures/sprites/Platform/spring_13x17_COL", m_clusterSet, 
                                                                                                                                     CurrentHero,
                                                                                                                                     new Vector2(0,
                                                                                                                                                 -1.6f * m_hero.JumpSpeed)
                                                                                                                                    );
                                                                                                    pusherSpring.LocalPosition = new Vector2(222, 409);
                                                                                                    FarestDynamicObjects.Add(pusherSpring);

                                                                                                    // The blinking period grows from 1000 to 1200 times
                                                                                                    // the difficulty ratio. For example, on easy it is
                                                                                                    // 2400 instead of 2000.
                                                                                                    LinearVisibilityUpdater corridorTimerDisplayerVisiblityUpdater3 = new LinearVisibilityUpdater(false, 1200 * blinkingPlatformTimeRatio, 200);
                                                                                                    corridorTimerDisplayer.VisibilityUpdater = corridorTimerDisplayerVisiblityUpdater3;
                                                                                                    corridorSpike.Visible = false;
                                                                                                    
                                                                                                    // Hardcore now gets the plate at (348, 309) that
                                                                                                    // easy and medium have had from the start.
                                                                                                    if (m_gamerLevel == EGamerLevel.HardCore)
                                                                                                    {
                                                                                                        Platform pusherPlat2 = new Platform(content, "textures/sprites/Platform/pusherPlat", "textures/sprites/Platform/pusherPlat_COL",
                                                                                                                                            m_clusterSet, CurrentHero);
                                                                                                        pusherPlat2.LocalPosition = new Vector2(348, 309);
                                                                                                        FarDynamicObjects.Add(pusherPlat2);
                                                                                                    }
                                                                                                    Spring pusherSpring2 = new Spring(content, "textures/sprites/Platform/spring_13x6", "textures/sprites/Platform/spring_13x6_COL", m_clusterSet, CurrentHero,
                                                                                                                                      new Vector2(0,
                                                                                                                                                  -1.3f * m_hero.JumpSpeed)
                                                                                                                                     );
                                                                                                    pusherSpring2.LocalPosition = new Vector2(352, 305);
                                                                                                    FarestDynamicObjects.Add(pusherSpring2);
                                                                                                    
                                                                                                    if (m_gamerLevel != EGamerLevel.Easy)
                                                                                                    {
                                                                                                        // Only reached off easy, where the fireball chaser
                                                                                                        // was built.
                                                                                                        corridorFireballChaser.Visible = false;
                                                                                                    }
                                                                                                    
                                                                                                    if (m_gamerLevel == EGamerLevel.HardCore)
                                                                                                    {
                                                                                                        corridorBlowGunChaser.Visible = false;
                                                                                                        // On hardcore the corridor arrow is replaced with a
                                                                                                        // fixed speed of 98 and a delay of 234285, in place
                                                                                                        // of the difficulty-scaled pair.
                                                                                                        LinearPositionUpdater blowGunChaserPositionUpdater3 = new LinearPositionUpdater(new Vector2(342, 218), 98, new Vector2(342, 218), new Vector2(260, 218));
                                                                                                        // The values 98 and 234285 match the medium speed,
                                                                                                        // 0.35 * 280, and the medium delay, 82000 / 0.35.
                                                                                                        BulletChaser blowGunChaser3 = BulletChaser.Create(content, blowGunChaserPositionUpdater3, 234285,
                                                                                                                                                         1, null, "textures/sprites/Bullet/arrowR", "textures/sprites/Bullet/arrowR", m_clusterSet, CurrentHero);
                                                                                                        FarestDynamicObjects.Add(blowGunChaser3);
                                                                                                    }
                                                                                                }), GameplayScreen.m_PlayerIndex);
                                                                });
            // Attaching this to the princess starts the return path on first contact.
            princess.CurrentContactTrigger = returnTrigger;

            //*****************************************************************
            // Hero start arrow

            string[] heroStartArrowTextureNames = new string[]  { "textures/sprites/HeroStart/arrow01",
                                                                "textures/sprites/HeroStart/arrow02",
                                                                "textures/sprites/HeroStart/arrow03",
                                                                "textures/sprites/HeroStart/arrow04"
            };
            // ActiveCheckPoint is read after HandleCheckpoints has set cp1 as current, so the
            // arrow spawns above the starting checkpoint. Moving this before the checkpoint setup
            // would break that.
            HeroStartArrow heroStartArrow = new HeroStartArrow(content, "textures/sprites/HeroStart/arrow01", CurrentHero, levelCheckPointManager.ActiveCheckPoint.LocalPosition);
            // The start arrow uses four frames at 80 each.
            LinearTextureUpdater heroStartArrowTextureUpdater = new LinearTextureUpdater(content, heroStartArrowTextureNames, 80, 4);
            heroStartArrow.TextureUpdater = heroStartArrowTextureUpdater;
            // The arrow sits 16 pixels right of and 88 pixels above the start checkpoint.
            heroStartArrow.LocalPosition = new Vector2(levelCheckPointManager.ActiveCheckPoint.LocalPosition.X + 16, levelCheckPointManager.ActiveCheckPoint.LocalPosition.Y - 88);
            FrontEndDynamicObjects.Add(heroStartArrow);
            // The ghost and death effect are added last to the nearest list so they draw over
            // every other nearest object.
            NearestDynamicObjects.Add(ghost);
            NearestDynamicObjects.Add(heroDie);
        }

        /// <summary>
        /// Builds the outbound checkpoints and then the tomb. All of them share one active-state
        /// animation.
        /// </summary>
        private void HandleCheckpoints(ContentManager content, CheckPointManager levelCheckPointManager)
        {   
            string[] textureNames = new string[] {  "textures/sprites/CheckPoint/checkPoint_active01", 
                                                    "textures/sprites/CheckPoint/checkPoint_active02", 
                                                    "textures/sprites/CheckPoint/checkPoint_active03", 
                                                    "textures/sprites/CheckPoint/checkPoint_active02", 
                                                    "textures/sprites/CheckPoint/checkPoint_active01", 
                                                    "textures/sprites/CheckPoint/checkPoint_active03", 
                                                    "textures/sprites/CheckPoint/checkPoint_active02", 
                                                    "textures/sprites/CheckPoint/checkPoint_active03", 
                                                    "textures/sprites/CheckPoint/checkPoint_active01", 
                                                    "textures/sprites/CheckPoint/checkPoint_active03", 
                                                    "textures/sprites/CheckPoint/checkPoint_active01", 
                                                    "textures/sprites/CheckPoint/checkPoint_active02"
            };

            // Twelve frames at 100 each, with the three active textures interleaved to form a
            // flicker.
            LinearTextureUpdater checkPointActiveTextureUpdater = new LinearTextureUpdater(content, textureNames, 100, 12);

            bool ghostCheckPointVisibility = false;
            // Checkpoints built with this flag still exist and register, but stay hidden. They act
            // as silent respawn points.
            HandleCheckpointsToActress(content, levelCheckPointManager, checkPointActiveTextureUpdater, ghostCheckPointVisibility);
            
            // The tomb shares the active animation with the outbound checkpoints.
            CheckPoint tomb = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                             checkPointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            tomb.LocalPosition = new Vector2(782, 235);
            // The tomb is created after the outbound chain, so it takes the next index after the
            // circus and the last hidden checkpoint.
            tomb.Completion = new TempleDeathCompletionEnum(ECompletion.Actress); 
            NearDynamicObjects.Add(tomb);
        }

        /// <summary>
        /// Registration order here sets the index order, which CurrentCheckpointIsAPoolOne and
        /// CurrentCheckpointIsTheLastOne rely on. Keep pre-rotor, the pool checkpoints, watermill
        /// and circus in this sequence.
        /// </summary>
        private void HandleCheckpointsToActress(ContentManager content, CheckPointManager levelCheckPointManager, 
                                                LinearTextureUpdater checkpointActiveTextureUpdater, bool ghostCheckPointVisibility)
        {   
            // Every checkpoint receives the shared active animation, the grid, the hero and the
            // manager. The manager argument links it into the checkpoint sequence.
            CheckPoint cp1 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                            checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp1.LocalPosition = new Vector2(525, 105);
            NearDynamicObjects.Add(cp1);
            CheckPoint cp2 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                            checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp2.LocalPosition = new Vector2(933, 88);
            NearDynamicObjects.Add(cp2);
            CheckPoint cp3 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                            checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp3.LocalPosition = new Vector2(1134, 118);
            NearDynamicObjects.Add(cp3);
            CheckPoint cp4 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                            checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp4.LocalPosition = new Vector2(326, 191);
            NearDynamicObjects.Add(cp4);
            CheckPoint cp5 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                            checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp5.LocalPosition = new Vector2(320, 205);
            // This is the first hidden checkpoint. Each one given the flag goes to the nearest
            // list, and visible ones go to the near list.
            cp5.Visible = ghostCheckPointVisibility;
            NearestDynamicObjects.Add(cp5);
            CheckPoint cp6 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                            checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp6.LocalPosition = new Vector2(249, 195);
            NearDynamicObjects.Add(cp6);
            CheckPoint cp7 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                            checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp7.LocalPosition = new Vector2(245, 255);
            cp7.Visible = ghostCheckPointVisibility;
            NearestDynamicObjects.Add(cp7);
            CheckPoint cp8 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                            checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp8.LocalPosition = new Vector2(242, 290);
            // Completion markers appear along the chain in this order: Tomb, SnakeRoom, LowTemple,
            // Tower, Mines, PoolWheel, PoolDoor, Platforms, Boulder and Circus.
            cp8.Completion = new TempleDeathCompletionEnum(ECompletion.Tomb); 
            NearDynamicObjects.Add(cp8);
            CheckPoint cp9 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                            checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp9.LocalPosition = new Vector2(340, 280);
            cp9.Visible = ghostCheckPointVisibility;
            NearestDynamicObjects.Add(cp9);
            CheckPoint cp14 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                             checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            // cp14 is later named the marketplace checkpoint.
            cp14.LocalPosition = new Vector2(372, 317);
            NearDynamicObjects.Add(cp14);
            CheckPoint cp17 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                             checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp17.LocalPosition = new Vector2(340, 335);
            cp17.Visible = ghostCheckPointVisibility;
            NearestDynamicObjects.Add(cp17);
            CheckPoint cp18 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                             checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp18.LocalPosition = new Vector2(255, 335);
            cp18.Visible = ghostCheckPointVisibility;
            NearestDynamicObjects.Add(cp18);
            CheckPoint cp20 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                             checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp20.LocalPosition = new Vector2(236, 408);
            NearDynamicObjects.Add(cp20);
            CheckPoint cp21 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                             checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp21.LocalPosition = new Vector2(395, 408);
            cp21.Completion = new TempleDeathCompletionEnum(ECompletion.SnakeRoom); 
            NearDynamicObjects.Add(cp21);
            CheckPoint cp22 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                             checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp22.LocalPosition = new Vector2(458, 500);
            cp22.Visible = ghostCheckPointVisibility;
            NearestDynamicObjects.Add(cp22);
            CheckPoint cp23 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                            checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp23.LocalPosition = new Vector2(458, 626);
            cp23.Visible = ghostCheckPointVisibility;
            NearestDynamicObjects.Add(cp23);
            CheckPoint cp24 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                            checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp24.LocalPosition = new Vector2(431, 625);
            NearDynamicObjects.Add(cp24);
            CheckPoint cp25 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                            checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp25.LocalPosition = new Vector2(406, 626);
            cp25.Visible = ghostCheckPointVisibility;
            NearestDynamicObjects.Add(cp25);
            CheckPoint cp26 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                            checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp26.LocalPosition = new Vector2(400, 480);
            cp26.Visible = ghostCheckPointVisibility;
            NearestDynamicObjects.Add(cp26);
            CheckPoint cp27 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                             checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp27.LocalPosition = new Vector2(237, 454);
            NearDynamicObjects.Add(cp27);
            CheckPoint cp28 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                             checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp28.LocalPosition = new Vector2(240, 504);
            cp28.Visible = ghostCheckPointVisibility;
            NearestDynamicObjects.Add(cp28);
            CheckPoint cp29 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                             checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp29.LocalPosition = new Vector2(340, 504);
            cp29.Visible = ghostCheckPointVisibility;
            NearestDynamicObjects.Add(cp29);
            CheckPoint cp30 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                             checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp30.LocalPosition = new Vector2(340, 564);
            cp30.Visible = ghostCheckPointVisibility;
            NearestDynamicObjects.Add(cp30);
            CheckPoint cp31 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                             checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp31.LocalPosition = new Vector2(217, 560);
            cp31.Completion = new TempleDeathCompletionEnum(ECompletion.LowTemple); 
            NearDynamicObjects.Add(cp31);
            CheckPoint cp32 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                             checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp32.LocalPosition = new Vector2(175, 560);
            cp32.Visible = ghostCheckPointVisibility;
            NearestDynamicObjects.Add(cp32);
            CheckPoint cp34 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                             checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp34.LocalPosition = new Vector2(175, 170);
            cp34.Visible = ghostCheckPointVisibility;
            NearestDynamicObjects.Add(cp34);
            CheckPoint cp35 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                             checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp35.LocalPosition = new Vector2(226, 155);
            cp35.Completion = new TempleDeathCompletionEnum(ECompletion.Tower); 
            NearDynamicObjects.Add(cp35);
            // tomb2 is visible at (595, 258) and carries no completion marker.
            CheckPoint tomb2 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                              checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            tomb2.LocalPosition = new Vector2(595, 258);
            NearDynamicObjects.Add(tomb2);
            CheckPoint cp36 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                             checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp36.LocalPosition = new Vector2(650, 258);
            cp36.Visible = ghostCheckPointVisibility;
            NearestDynamicObjects.Add(cp36);
            CheckPoint cp38 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                             checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp38.LocalPosition = new Vector2(750, 350);
            cp38.Visible = ghostCheckPointVisibility;
            NearestDynamicObjects.Add(cp38);
            CheckPoint cp39 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                             checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp39.LocalPosition = new Vector2(682, 400);
            NearDynamicObjects.Add(cp39);
            CheckPoint cp40 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                             checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp40.LocalPosition = new Vector2(560, 410);
            cp40.Visible = ghostCheckPointVisibility;
            NearestDynamicObjects.Add(cp40);
            CheckPoint cp41 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                             checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp41.LocalPosition = new Vector2(551, 358);
            NearDynamicObjects.Add(cp41);
            CheckPoint cp42 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                             checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp42.LocalPosition = new Vector2(650, 358);
            cp42.Visible = ghostCheckPointVisibility;
            NearestDynamicObjects.Add(cp42);
            CheckPoint cp43 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                             checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp43.LocalPosition = new Vector2(620, 318);
            cp43.Visible = ghostCheckPointVisibility;
            NearestDynamicObjects.Add(cp43);
            CheckPoint cp45 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                             checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp45.LocalPosition = new Vector2(551, 318);
            cp45.Visible = ghostCheckPointVisibility;
            NearestDynamicObjects.Add(cp45);
            CheckPoint cp47 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                             checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp47.LocalPosition = new Vector2(502, 354);
            cp47.Completion = new TempleDeathCompletionEnum(ECompletion.Mines); 
            NearDynamicObjects.Add(cp47);
            // This checkpoint opens the pool range tested by CurrentCheckpointIsAPoolOne.
            m_checkPoint_preRotor = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                                  checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            m_checkPoint_preRotor.LocalPosition = new Vector2(494, 611);
            NearDynamicObjects.Add(m_checkPoint_preRotor);
            m_checkPoint_poolRotor = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                                   checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            m_checkPoint_poolRotor.LocalPosition = new Vector2(684, 623);
            m_checkPoint_poolRotor.Completion = new TempleDeathCompletionEnum(ECompletion.PoolWheel); 
            NearDynamicObjects.Add(m_checkPoint_poolRotor);
            m_checkPoint_prePoolTube = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                                     checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            m_checkPoint_prePoolTube.LocalPosition = new Vector2(785, 559);
            NearDynamicObjects.Add(m_checkPoint_prePoolTube);
            CheckPoint cp48 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                            checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp48.LocalPosition = new Vector2(920, 605);
            cp48.Visible = ghostCheckPointVisibility;
            NearestDynamicObjects.Add(cp48);
            CheckPoint cp50 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                            checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp50.LocalPosition = new Vector2(1111, 630);
            cp50.Visible = ghostCheckPointVisibility;
            NearestDynamicObjects.Add(cp50);
            CheckPoint cp51 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                            checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp51.LocalPosition = new Vector2(1131, 527);
            NearDynamicObjects.Add(cp51);
            m_checkPoint_watermill = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                                   checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            m_checkPoint_watermill.LocalPosition = new Vector2(970, 514);
            // This one closes that range. cp48, cp50 and cp51, created between them, also count as
            // pool checkpoints.
            m_checkPoint_watermill.Completion = new TempleDeathCompletionEnum(ECompletion.PoolDoor); 
            NearDynamicObjects.Add(m_checkPoint_watermill);
            CheckPoint cp52 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                            checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp52.LocalPosition = new Vector2(682, 488);
            cp52.Visible = ghostCheckPointVisibility;
            NearestDynamicObjects.Add(cp52);
            CheckPoint cp53 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                            checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp53.LocalPosition = new Vector2(682, 460);
            cp53.Visible = ghostCheckPointVisibility;
            NearestDynamicObjects.Add(cp53);
            CheckPoint cp55 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                            checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp55.LocalPosition = new Vector2(900, 410);
            cp55.Completion = new TempleDeathCompletionEnum(ECompletion.Platforms); 
            NearDynamicObjects.Add(cp55);
            CheckPoint cp57 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                            checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp57.LocalPosition = new Vector2(920, 445);
            cp57.Visible = ghostCheckPointVisibility;
            NearestDynamicObjects.Add(cp57);
            CheckPoint cp58 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                            checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp58.LocalPosition = new Vector2(1090, 440);
            cp58.Visible = ghostCheckPointVisibility;
            NearestDynamicObjects.Add(cp58);
            CheckPoint cp59 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                            checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp59.LocalPosition = new Vector2(1090, 390);
            cp59.Visible = ghostCheckPointVisibility;
            NearestDynamicObjects.Add(cp59);
            CheckPoint cp60 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                            checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp60.LocalPosition = new Vector2(870, 370);
            cp60.Completion = new TempleDeathCompletionEnum(ECompletion.Boulder); 
            NearDynamicObjects.Add(cp60);
            CheckPoint cp61 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                            checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp61.LocalPosition = new Vector2(870, 333);
            cp61.Visible = ghostCheckPointVisibility;
            NearestDynamicObjects.Add(cp61);
            m_checkPoint_circus = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                                checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            m_checkPoint_circus.LocalPosition = new Vector2(1106, 335);
            m_checkPoint_circus.Completion = new TempleDeathCompletionEnum(ECompletion.Circus);
            NearDynamicObjects.Add(m_checkPoint_circus);
            CheckPoint cp63 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                             checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp63.LocalPosition = new Vector2(1080, 290);
            cp63.Visible = ghostCheckPointVisibility;
            NearestDynamicObjects.Add(cp63);
            CheckPoint cp65 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                             checkpointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            // cp65 sits where the princess stands.
            cp65.LocalPosition = new Vector2(724, 229);
            cp65.Visible = ghostCheckPointVisibility;
            NearestDynamicObjects.Add(cp65);

            // cp14 is the checkpoint the manager treats as the marketplace one.
            levelCheckPointManager.MarketPlaceCheckPoint = cp14;

            // The first checkpoint becomes current, which also places the hero there at level
            // start.
            levelCheckPointManager.SetCurrentCheckpoint(cp1, m_hero);
        }

        /// <summary>
        /// Creates the return-journey checkpoints in reverse map order, from the circus back to the
        /// start. The three stored pool checkpoints are registered again rather than rebuilt.
        /// </summary>
        private void HandleCheckpointsFromActress(ContentManager content, CheckPointManager levelCheckPointManager)
        {
            string[] textureNames = new string[] {  "textures/sprites/CheckPoint/checkPoint_active01", 
                                                    "textures/sprites/CheckPoint/checkPoint_active02", 
                                                    "textures/sprites/CheckPoint/checkPoint_active03", 
                                                    "textures/sprites/CheckPoint/checkPoint_active02", 
                                                    "textures/sprites/CheckPoint/checkPoint_active01", 
                                                    "textures/sprites/CheckPoint/checkPoint_active03", 
                                                    "textures/sprites/CheckPoint/checkPoint_active02", 
                                                    "textures/sprites/CheckPoint/checkPoint_active03", 
                                                    "textures/sprites/CheckPoint/checkPoint_active01", 
                                                    "textures/sprites/CheckPoint/checkPoint_active03", 
                                                    "textures/sprites/CheckPoint/checkPoint_active01", 
                                                    "textures/sprites/CheckPoint/checkPoint_active02"
            };

            // This is a separate animation instance, so the return checkpoints flicker
            // independently of the outbound ones.
            LinearTextureUpdater checkPointActiveTextureUpdater = new LinearTextureUpdater(content, textureNames, 100, 12);

            // Return cp65 sits at the circus spot, (1106, 335). Local names in this method do not
            // match the outbound checkpoints at the same spots.
            CheckPoint cp65 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                             checkPointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp65.LocalPosition = new Vector2(1106, 335);          
            NearDynamicObjects.Add(cp65);
            CheckPoint cp40 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                            checkPointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            // (870, 370) is where outbound cp60 was.
            cp40.LocalPosition = new Vector2(870, 370);
            NearDynamicObjects.Add(cp40);

            CheckPoint cp38 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                            checkPointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp38.LocalPosition = new Vector2(900, 410);
            NearDynamicObjects.Add(cp38);
            CheckPoint cp34 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                            checkPointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            // (970, 514) is the watermill spot.
            cp34.LocalPosition = new Vector2(970, 514);
            NearDynamicObjects.Add(cp34);
            CheckPoint cp33 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                            checkPointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp33.LocalPosition = new Vector2(1131, 527);
            NearDynamicObjects.Add(cp33);

            // Re-registering the stored pool checkpoints gives them new places in the return order
            // between the watermill and the mines.
            levelCheckPointManager.RegisterCheckPoint(m_checkPoint_prePoolTube);
            // The stored checkpoints are registered in reverse: tube, rotor, then pre-rotor.
            levelCheckPointManager.RegisterCheckPoint(m_checkPoint_poolRotor);
            levelCheckPointManager.RegisterCheckPoint(m_checkPoint_preRotor);
            
            CheckPoint cp30 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                             checkPointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            // (502, 354) is the outbound mines checkpoint spot.
            cp30.LocalPosition = new Vector2(502, 354);
            NearDynamicObjects.Add(cp30);
            CheckPoint cp28 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                             checkPointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp28.LocalPosition = new Vector2(551, 358);
            NearDynamicObjects.Add(cp28);
            CheckPoint cp47 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                             checkPointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp47.LocalPosition = new Vector2(682, 400);
            NearDynamicObjects.Add(cp47);
            CheckPoint cp49 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                             checkPointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            // (595, 258) repeats tomb2's spot.
            cp49.LocalPosition = new Vector2(595, 258);
            NearDynamicObjects.Add(cp49);
            CheckPoint cp8 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                            checkPointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            // (226, 155) is the tower checkpoint spot.
            cp8.LocalPosition = new Vector2(226, 155);
            NearDynamicObjects.Add(cp8);
            CheckPoint cp35 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                             checkPointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp35.LocalPosition = new Vector2(217, 560);
            NearDynamicObjects.Add(cp35);
            CheckPoint cp20 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                             checkPointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp20.LocalPosition = new Vector2(237, 454);
            NearDynamicObjects.Add(cp20);
            CheckPoint cp22 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                             checkPointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp22.LocalPosition = new Vector2(431, 625);
            NearDynamicObjects.Add(cp22);
            CheckPoint cp21 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                             checkPointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp21.LocalPosition = new Vector2(395, 408);
            NearDynamicObjects.Add(cp21);
            CheckPoint cp17 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                             checkPointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp17.LocalPosition = new Vector2(236, 408);
            NearDynamicObjects.Add(cp17);
            CheckPoint cp14 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                             checkPointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp14.LocalPosition = new Vector2(372, 317);
            NearDynamicObjects.Add(cp14);
            CheckPoint cp9 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                            checkPointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp9.LocalPosition = new Vector2(242, 290);
            NearDynamicObjects.Add(cp9);
            CheckPoint cp6 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                            checkPointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp6.LocalPosition = new Vector2(249, 195);
            NearDynamicObjects.Add(cp6);
            CheckPoint cp4 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                            checkPointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp4.LocalPosition = new Vector2(326, 191);
            NearDynamicObjects.Add(cp4);
            CheckPoint cp3 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                            checkPointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            // cp3's spot, (1134, 118), also matches the speed trunk actor.
            cp3.LocalPosition = new Vector2(1134, 118);
            NearDynamicObjects.Add(cp3);
            CheckPoint cp2 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                            checkPointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            cp2.LocalPosition = new Vector2(933, 88);
            NearDynamicObjects.Add(cp2);
            CheckPoint cp1 = new CheckPoint(content, "textures/sprites/CheckPoint/checkPoint_nonActive", "textures/sprites/CheckPoint/checkPoint_COL", 
                                            checkPointActiveTextureUpdater, m_clusterSet, CurrentHero, levelCheckPointManager);
            // The chain ends at cp1's original spot. No return checkpoint here is hidden or given
            // a completion marker.
            cp1.LocalPosition = new Vector2(525, 105);
            NearDynamicObjects.Add(cp1);
        }
        /// <summary>
        /// Picks the value for the current difficulty. If the level matches none of the three, the
        /// value passed in is left unchanged, which is why callers always initialise it first.
        /// </summary>
        void AdaptInt(ref int res, int easyInt, int mediumInt, int hardCoreInt)
        {
            // All three branches test one field, so at most one assignment happens.
            if (m_gamerLevel == EGamerLevel.Easy)
            {
                res = easyInt;
            }
            else if (m_gamerLevel == EGamerLevel.Medium)
            {
                res = mediumInt;
            }
            else if (m_gamerLevel == EGamerLevel.HardCore)
            {
                res = hardCoreInt;
            }
        }
        /// <summary>
        /// Same rule as AdaptInt. The incoming value survives only when no difficulty branch
        /// matches.
        /// </summary>
        void AdaptFloat(ref float res, float easyFloat, float mediumFloat, float hardCoreFloat)
        {
            // All three branches test one field, so at most one assignment happens.
            if (m_gamerLevel == EGamerLevel.Easy)
            {
                res = easyFloat;
            }
            else if (m_gamerLevel == EGamerLevel.Medium)
            {
                res = mediumFloat;
            }
            else if (m_gamerLevel == EGamerLevel.HardCore)
            {
                res = hardCoreFloat;
            }
        }

        /// <summary>
        /// Reads the index through the hero's manager, the one attached in the constructor.
        /// </summary>
        public bool CurrentCheckpointIsAPoolOne()
        {
            // This relies on checkpoint indices following registration order. A current checkpoint
            // counts as a pool one from the pre-rotor checkpoint inclusive up to the watermill
            // checkpoint exclusive.
            if (CurrentHero.CurrentCheckPointManager.CurrentCheckPointIndex >= m_checkPoint_preRotor.Index &&
                CurrentHero.CurrentCheckPointManager.CurrentCheckPointIndex < m_checkPoint_watermill.Index)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true only when the index equals the circus checkpoint's. Any other index,
        /// including later ones, gives false.
        /// </summary>
        public bool CurrentCheckpointIsTheLastOne()
        {
            // Only the circus checkpoint counts. Return-path checkpoints placed at the same spot
            // are separate objects with their own indices.
            if (CurrentHero.CurrentCheckPointManager.CurrentCheckPointIndex == m_checkPoint_circus.Index)
            {
                return true;
            }
            return false;
        }


        // Handle logic if we touch the relative surface. Only handle 'gravity'
        public override bool HandleContact(Collider a_collider, ref CollisionStruct collisionStruct)
        {
            // The base handling runs first. This override only adds the downward case.
            base.HandleContact(a_collider, ref collisionStruct);

            // These result fields are what HandleCollision combines. ToParent keeps the hero's
            // parent, and a false HandleGravity turns gravity off for the frame.
            if (collisionStruct.Direction == ECollisionDirection.Down)
            {
                a_collider.Parent = this;
                collisionStruct.ToParent = true;
                collisionStruct.HandleGravity = false;
            }
            // Always reports true, whatever the direction.
            return true;
        }

        /// <summary>
        /// Resolves every collision for the hero in one frame. The level surface is tested first,
        /// then every clusterizable object in the grid cells the hero's sprite rectangle overlaps.
        /// </summary>
        public void HandleCollision(Hero hero)
        {
            // Runs before any Collide call in this frame.
            hero.ClearCollisionStructList();
            // Stays false unless some contact asks to keep the hero parented.
            bool toParent = false;
            bool handleGravity = true;
            // This starts as the default gravity. Colliding objects replace it only while every
            // contact so far still wants gravity handled.
            Vector2 gravity = new Vector2(CollisionStruct.DefaultGravity.X, CollisionStruct.DefaultGravity.Y);

            // The level's own result is merged without checking res.Collide, and its gravity
            // vector is never used.
            CollisionStruct res = Collide(hero);
            toParent |= res.ToParent;
            // The ToParent results are ORed together and the HandleGravity results are ANDed. Once
            // any contact turns gravity off, no later contact can turn it back on for this frame.
            handleGravity &= res.HandleGravity;

            List<Point> pts;
            // pts receives the grid cells that the hero's sprite rectangle touches.
            GlobalClusterSet.GetCellsFromRectangle(hero.SpriteRectangle, out pts);
            foreach (Point pt in pts)
            {
                // Cell lists are stored row by row, so the flat index is row times grid width plus
                // column.
                List<Clusterizable> objects = GlobalClusterSet.ClusterizablesListArray[pt.Y * GlobalClusterSet.Width + pt.X];
                for (int objectIndex = 0; objectIndex < objects.Count; ++objectIndex)
                {
                    Clusterizable clusterizable = objects[objectIndex];
                    // Each object is tested in its cell's list order.
                    res = clusterizable.Collide(hero);
                    if (res.Collide)
                    {
                        toParent |= res.ToParent;
                        handleGravity &= res.HandleGravity;
                        // Gravity comes from the last colliding object processed while gravity is
                        // still handled, so the order of objects in a cell decides which one wins.
                        if (handleGravity)
                        {
                            gravity = res.Gravity;
                        }
                    }
                }
            }
            
            // The hero is detached only when no contact claimed it this frame. An object that
            // still carries the hero keeps it as parent.
            if (!toParent)
            {
                hero.Parent = null;
            }


            // The hero's position updater must be a GravityPositionUpdater. The "as" cast yields
            // null for any other type, and the next line would then throw.
            GravityPositionUpdater gravityPositionUpdater = hero.PositionUpdater as GravityPositionUpdater;
            // Set on every call, so gravity comes back in any frame where no contact turns it off.
            // If the level reports false, the flag stays false and the old Gravity value is kept.
            gravityPositionUpdater.HandleGravity = handleGravity;
            if (handleGravity)
            {
                gravityPositionUpdater.Gravity = gravity;
            }
        }

        #region Properties
        // Properties for managing the texture from outside the class;
        public Texture2D backgroundTex
        {
            get { return (m_backgroundTex); }
            set { m_backgroundTex = value; }
        }
        public Texture2D collisionTex
        {
            get { return (m_collisionTex); }
            set { m_collisionTex = value; }
        }
        public Color CollisionColor
        {
            get { return (m_collisionColor); }
            set { m_collisionColor = value; }
        }
        public Color[] collisionTextureData
        {
            get { return (m_collisionTextureData); }
            set { m_collisionTextureData = value; }
        }
        /// <summary>
        /// Returns the shared default, so Gravity / 5 in the constructor is a fifth of it.
        /// </summary>
        public Vector2 Gravity { get { return CollisionStruct.DefaultGravity; } }


        public ClusterSet GlobalClusterSet
        {
            get { return m_clusterSet; }
            set { m_clusterSet = value; }
        }
        /// <summary>
        /// The list setters swap the whole list. Triggers that add objects later read these
        /// properties when they fire, so they use whichever list is set at that moment.
        /// </summary>
        public List<Drawable> FrontEndDynamicObjects { get { return m_frontEndDynamicObjects; } set { m_frontEndDynamicObjects= value; } } 
        public Drawable NearBackground { get { return m_nearBackground; } set { m_nearBackground = value; } }
        public Drawable NearestBackground { get { return m_nearestBackground; } set { m_nearestBackground = value; } }
        public List<Drawable> NearestDynamicObjects { get { return m_nearestDynamicObjects; } set { m_nearestDynamicObjects = value; } }
        public List<Drawable> NearDynamicObjects { get { return m_nearDynamicObjects; } set { m_nearDynamicObjects = value; } }
        public List<Drawable> FarDynamicObjects { get { return m_farDynamicObjects; } set { m_farDynamicObjects = value; } }
        public List<Drawable> FarestDynamicObjects { get { return m_farestDynamicObjects; } set { m_farestDynamicObjects = value; } }

        /// <summary>
        /// Read-only, so the hero cannot be replaced after construction.
        /// </summary>
        public Hero CurrentHero { get { return m_hero; } }

        #endregion

        #region Renderers

        // This function is called from class gameplayscreen's Draw
        public override void Draw(SpriteBatch spriteBatch, DisplayWindow a_displayWindow)
        {
            // The level picture from the base class is drawn first, under every list.
            base.Draw(spriteBatch, a_displayWindow);

            foreach (Drawable drawable in FarestDynamicObjects)
            {
                drawable.Draw(spriteBatch, a_displayWindow);
            }

            foreach (Drawable drawable in FarDynamicObjects)
            {
                drawable.Draw(spriteBatch, a_displayWindow);
            }

            // The near background sits between the far and near lists, so it can hide far objects.
            m_nearBackground.Draw(spriteBatch, a_displayWindow);

            foreach (Drawable drawable in NearDynamicObjects)
            {
                drawable.Draw(spriteBatch, a_displayWindow);
            }
        }

        /// <summary>
        /// Draws after the hero. Nearest objects go under the nearest background, and front-end
        /// objects such as the start arrow go on top of everything.
        /// </summary>
        public void DrawNearest(SpriteBatch spriteBatch, DisplayWindow a_displayWindow)
        {
            foreach (Drawable drawable in NearestDynamicObjects)
            {
                drawable.Draw(spriteBatch, a_displayWindow);
            }
            m_nearestBackground.Draw(spriteBatch, a_displayWindow);
            foreach (Drawable drawable in FrontEndDynamicObjects)
            {
                drawable.Draw(spriteBatch, a_displayWindow);
            }
        }
        #endregion

        #region Update
        /// <summary>
        /// Updates layers in the same back-to-front order they are drawn.
        /// </summary>
        public override bool Update(GameTime gameTime)
        {
            // The base update runs before any list.
            base.Update(gameTime);

            foreach (Drawable drawable in FarestDynamicObjects)
            {
                drawable.Update(gameTime);
            }
            foreach (Drawable drawable in FarDynamicObjects)
            {
                drawable.Update(gameTime);
            }
            foreach (Drawable drawable in NearDynamicObjects)
            {
                drawable.Update(gameTime);
            }
            foreach (Drawable drawable in NearestDynamicObjects)
            {
                drawable.Update(gameTime);
            }
            foreach (Drawable drawable in FrontEndDynamicObjects)
            {
                drawable.Update(gameTime);
            }

            // Always returns true.
            return true;
        }
#endregion


        public virtual void HandleAPressed(Collider a_collider, CollisionStruct collisionStruct)
        {
            // A jump is accepted only while standing on something (down contact). The jump sound
            // plays whatever TestAndHandleJump decides.
            if (collisionStruct.Direction == ECollisionDirection.Down)
            {
                // Plays the jump sound after the test.
                a_collider.TestAndHandleJump();
                PlatformBaseAudio.Instance.PlaySoundEffect((int)PlatformBaseSounds.Jump);
            }
        }
        /// <summary>
        /// This overload with a value does nothing.
        /// </summary>
        public virtual void HandleAPressed(Collider a_collider, CollisionStruct collisionStruct, float a_value) { }
        /// <summary>
        /// The A button must be released before it counts again, so holding it does not chain
        /// jumps.
        /// </summary>
        public virtual bool OnlyResolveAButtonIfHasBeenReleased() { return true; }
        public void ExtractTextureCollisionData()
        {
            // The collision texture must be set first. The buffer holds one colour per texel in
            // row order.
            m_collisionTextureData = new Color[m_collisionTex.Width * m_collisionTex.Height];
            // GetData copies every texel into the array, which is sized to hold them all.
            m_collisionTex.GetData(m_collisionTextureData);
        }

    }
}
