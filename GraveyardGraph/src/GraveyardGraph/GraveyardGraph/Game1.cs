/*
 * Runs the game as a four-state screen machine of menu, play, win and lose, with all game state
 * held in static fields that Update and Draw share. In play, Update turns each fresh press of Q,
 * Z, P or M into a new Wave from one of the map's four generators. It then grows and culls the
 * waves, lets any wave whose ring touches the player push it, moves the player against the map's
 * collider walls, and switches to Win when the player reaches the goal. Draw renders the scene
 * into one render target and the waves' offset maps into another, then blends them through the
 * DistortionMap effect onto the screen.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Library2D;

namespace GraveyardGraph
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Screens the game can show; Update and Draw each test currentScreen against these values
        /// in turn.
        /// </summary>
        public enum screen
        {
            Menu,
            Play,
            Win,
            Lose
        }

        /// <summary>
        /// Pixel size of one tile; the background and floor loops in Draw step by it, and
        /// Wave.getForce divides it by the wave radius.
        /// </summary>
        public const int TILE_SIZE = 64;

        GraphicsDeviceManager graphics;
        /// <summary>
        /// Offscreen target that receives the fully drawn play scene each frame; it is one of the
        /// two textures handed to the distortion effect.
        /// </summary>
        RenderTarget2D wholescene;
        /// <summary>
        /// Offscreen target holding the waves' blue/green offset maps over a gray background; it is
        /// drawn through the effect as the final full-screen pass.
        /// </summary>
        RenderTarget2D waveEffect;

        SpriteBatch spriteBatch;

        KeyboardState keyState;

        /// <summary>
        /// Live waves, kept static so they persist across frames; they are cleared whenever the
        /// menu starts a new round.
        /// </summary>
        static List<Wave> waves = new List<Wave>();
        static List<Wave> deadWaves = new List<Wave>();
        static Map map;
        /// <summary>
        /// Edge-detect flags, one per generator key: a flag is true only after its key has been
        /// seen released, so holding a key spawns one wave. They start false, so a key already held
        /// on the first play frame spawns nothing until it is released and pressed again.
        /// </summary>
        static bool IsQListening = false;
        static bool IsZListening = false;
        static bool IsPListening = false;
        static bool IsMListening = false;
        /// <summary>
        /// Starts in Play rather than Menu, which is why LoadContent loads a map up front.
        /// </summary>
        static private screen currentScreen = screen.Play;

        Effect m_Effect;

        #region Accessors
        static public screen CurrentScreen
        {
            get { return currentScreen; }
            set { currentScreen = value; }
        }
        #endregion

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            IsMouseVisible = false;
            base.Initialize();
            //set screen resolution
            graphics.PreferredBackBufferHeight = 768;
            graphics.PreferredBackBufferWidth = 1024;
            // ApplyChanges runs before the render targets are created so they take the 1024 by 768
            // back-buffer size from PresentationParameters.
            graphics.ApplyChanges();
            // The distortion shader; Draw sets its InputTexture and LastTexture parameters to the
            // two render targets.
            m_Effect = Content.Load<Effect>("DistortionMap");
            wholescene = new RenderTarget2D(GraphicsDevice,
                                                    GraphicsDevice.PresentationParameters.BackBufferWidth,
                                                    GraphicsDevice.PresentationParameters.BackBufferHeight,
                                                    false,
                                                    GraphicsDevice.PresentationParameters.BackBufferFormat,
                                                    DepthFormat.Depth24);
            waveEffect = new RenderTarget2D(GraphicsDevice,
                                                    GraphicsDevice.PresentationParameters.BackBufferWidth,
                                                    GraphicsDevice.PresentationParameters.BackBufferHeight,
                                                    false,
                                                    GraphicsDevice.PresentationParameters.BackBufferFormat,
                                                    DepthFormat.Depth24);
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            // Art and sound lookups are set up before the first map load and before Update or Draw
            // read them.
            ArtFetcher.Initialize(Content);
            SoundFetcher.Initialize(Content);
            map = Map.LoadMap("TestMap.txt");
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Allows the game to exit

            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed
                || Keyboard.GetState().IsKeyDown(Keys.Escape))
                this.Exit();

            // One snapshot per frame, so every screen check in this Update sees the same key
            // state.
            keyState = Keyboard.GetState();

            // The screen checks are separate ifs run in order, so pressing Space on the menu
            // switches to Play and the Play block below runs in the same frame.
            if (CurrentScreen == screen.Menu)
            {
                if (keyState.IsKeyDown(Keys.Space))
                {
                    currentScreen = screen.Play;
                    // Reloading the map and clearing the waves makes each round start from the map
                    // file with no leftover waves.
                    map = Map.LoadMap("TestMap.txt");
                    waves.Clear();
                }

            }

            // Win and Lose both return to the menu on G; from there Space starts a new round.
            if (CurrentScreen == screen.Win)
            {
                if (keyState.IsKeyDown(Keys.G))
                {
                    currentScreen = screen.Menu;
                }

            }

            if (CurrentScreen == screen.Lose)
            {
                if (keyState.IsKeyDown(Keys.G))
                {
                    currentScreen = screen.Menu;
                }
            }


            if (CurrentScreen == screen.Play)
            {

                //Top Left Generator
                if (IsQListening && keyState.IsKeyDown(Keys.Q))
                {
                    // Consume the press: the flag stays false until Q is seen released, when the
                    // else branch re-arms it.
                    IsQListening = false;
                    waves.Add(map.TopLWaveGen.MakeWave());
                }
                else if (!keyState.IsKeyDown(Keys.Q))
                {
                    IsQListening = true;
                }

                //Bottom Left Generator
                if (IsZListening && keyState.IsKeyDown(Keys.Z))
                {
                    IsZListening = false;
                    waves.Add(map.BotLWaveGen.MakeWave());
                }
                else if (!keyState.IsKeyDown(Keys.Z))
                {
                    IsZListening = true;
                }

                //Top Right Generator
                if (IsPListening && keyState.IsKeyDown(Keys.P))
                {
                    IsPListening = false;
                    waves.Add(map.TopRWaveGen.MakeWave());
                    // Only the two right-hand generators play the bubble sound.
                    SoundFetcher.FishBubbles.Play();
                }
                else if (!keyState.IsKeyDown(Keys.P))
                {
                    IsPListening = true;
                }

                //Bottom Right Generator
                if (IsMListening && keyState.IsKeyDown(Keys.M))
                {
                    IsMListening = false;
                    waves.Add(map.BotRWaveGen.MakeWave());
                    SoundFetcher.FishBubbles.Play();
                }
                else if (!keyState.IsKeyDown(Keys.M))
                {
                    IsMListening = true;
                }

                ////////////////////// Wave Calculations /////////////////
                foreach (Wave w in waves)
                {
                    //update the wave
                    w.update(gameTime);

                    //see if it's dead
                    if (w.dead)
                    {
                        // A dead wave is queued for removal and skipped for collision this frame;
                        // Wave.update marks it dead once its radius passes 800, which at 0.15 per
                        // millisecond takes a little over 5.3 seconds.
                        deadWaves.Add(w);
                        continue;
                    }

                    //if we collide with a wave, calculate new velocity
                    if (w.isCollidingWith(map.Player))
                    {
                        // Wave.isCollidingWith is true only while the distance between centres is
                        // within 15 of the two radii summed, so the ring pushes the player on each
                        // frame its band passes over. The push weakens as the wave grows: getForce
                        // is 64 divided by the radius, so 2 at radius 32 and 0.5 at radius 128.
                        map.Player.CalculateNewVel(w);
                    }
                }

                //remove all dead waves
                foreach (Wave w in deadWaves)
                {
                    // Removal happens outside the loop above because changing the waves list while
                    // its foreach is enumerating it would throw.
                    waves.Remove(w);
                }
                // Cleared so the next frame does not try to remove the same waves again.
                deadWaves.Clear();


                //////////////////// Player and Wall collisions //////////
                //set player for where to go
                map.Player.AttemptedMotion = new Vector2(map.Player.Velocity.X, map.Player.Velocity.Y);

                //move under motion, colliding with walls and sliding along them
                while (map.Player.MoveAStep<ColliderWall, CircleCollidable>(map.ColliderWalls, new List<CircleCollidable>()))
                {
                }


                ////////////// WIN CONDITION ////////////////
                //if we hit the fish, switch to win screen
                if (map.Player.isCollidingWith(map.Goal))
                {
                    // The goal is tested after movement, so the win uses the player's final
                    // position for this frame.
                    CurrentScreen = Game1.screen.Win;
                }

            }
            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            graphics.GraphicsDevice.Clear(Color.Orange);
            if (CurrentScreen == screen.Menu)
            {
                spriteBatch.Begin();
                graphics.GraphicsDevice.Clear(Color.Orange);
                spriteBatch.Draw(ArtFetcher.pMenuScreen, new Vector2(200, 100), Color.White);
                spriteBatch.End();
            }

            if (CurrentScreen == screen.Play)
            {

                // Everything in this pass goes to wholescene instead of the screen, and the Clear
                // below acts on this target.
                GraphicsDevice.SetRenderTarget(wholescene);
                spriteBatch.Begin();
                graphics.GraphicsDevice.Clear(Color.Blue);
                //draw background
                for (int i = 0; i < 1024; i += TILE_SIZE)
                {
                    // The background covers a fixed 1024 by 768 area in 64-pixel steps, 16 by 12 =
                    // 192 tiles, whatever the map size.
                    for (int j = 0; j < 768; j += TILE_SIZE)
                    {
                        spriteBatch.Draw(ArtFetcher.BG, new Vector2(i, j), Color.White);
                    }
                }

                //Draw Shallow Floor
                for (int i = 0; i < map.width / TILE_SIZE; i++)
                {
                    // Floor tile counts use integer division, so a map width of 700 gives 10
                    // columns and the last 60 pixels get no floor; each tile is offset by
                    // Map.MAP_START.
                    for (int j = 0; j < map.height / TILE_SIZE; j++)
                    {
                        spriteBatch.Draw(ArtFetcher.Floor, Map.MAP_START + new Vector2(i * Game1.TILE_SIZE, j * Game1.TILE_SIZE), Color.White);
                    }
                }

                //Draw Goal
                map.Goal.Draw(new Rectangle(0, 0, 0, 0), spriteBatch, gameTime);

                //Draw Player
                map.Player.Draw(new Rectangle(0, 0, 0, 0), spriteBatch, gameTime);

                //Draw Walls 
                foreach (TileWall t in map.TileWalls)
                {
                    t.Draw(spriteBatch);
                }

                foreach (ColliderWall w in map.ColliderWalls)
                {
                    // Collider walls are drawn as black lines, so the segments the player moves
                    // against show over the tile art.
                    DrawLine(spriteBatch, w.A, w.B, Color.Black);
                }

                //draw generators
                map.TopLWaveGen.Draw(spriteBatch);
                map.TopRWaveGen.Draw(spriteBatch);
                map.BotLWaveGen.Draw(spriteBatch);
                map.BotRWaveGen.Draw(spriteBatch);

                //Overlay
                spriteBatch.Draw(ArtFetcher.Overlay, Vector2.Zero, Color.White * 0.33f);

                //Vignette
                spriteBatch.Draw(ArtFetcher.Vignette, Vector2.Zero, Color.White * (float)(((Math.Abs((gameTime.TotalGameTime.TotalMilliseconds % 6000)-3000)) / 3750) + 0.1f));
                // The vignette drawn just above has opacity |t mod 6000 − 3000| / 3750 + 0.1, with
                // t in milliseconds: 0.9 at t = 0, falling to 0.1 at t = 3000 and back to 0.9 at
                // 6000, a six-second pulse.
                spriteBatch.End();

                // Second pass: the waves' offset maps go to waveEffect.
                GraphicsDevice.SetRenderTarget(waveEffect);
                // Gray gives about 0.5 in the blue and green channels, the same value Wave.makeMap
                // writes on a wave's centre line where its offset term is zero.
                graphics.GraphicsDevice.Clear(Color.Gray);

                //Wave effect
                spriteBatch.Begin();
                foreach (Wave w in waves)
                {
                    // makeMap builds a new square texture from the wave's current radius on every
                    // frame, so its size tracks the growing wave.
                    Texture2D waveTexture = w.makeMap(GraphicsDevice);
                    // The origin is half the texture width on both axes, so the square is centred
                    // on w.Center.
                    spriteBatch.Draw(waveTexture, w.Center, null, Color.White, 0.0f, new Vector2(waveTexture.Width / 2), 1.0f, SpriteEffects.None, 0);
                }
                spriteBatch.End();

                // Back to the back buffer for the final composite.
                GraphicsDevice.SetRenderTarget(null);

                //Regular Scene
                if (Keyboard.GetState().IsKeyDown(Keys.F1))
                {
                    // F1 shows the raw wave offset map on its own.
                    spriteBatch.Begin();
                    spriteBatch.Draw(waveEffect, new Vector2(0, 0), Color.White);
                    spriteBatch.End();
                }
                else if (Keyboard.GetState().IsKeyDown(Keys.F2))
                {
                    // F2 shows the scene without distortion.
                    spriteBatch.Begin();
                    spriteBatch.Draw(wholescene, new Vector2(0, 0), Color.White);
                    spriteBatch.End();
                }
                else
                {
                    // With neither key held, the effect samples both targets: waveEffect as
                    // InputTexture and wholescene as LastTexture.
                    m_Effect.Parameters["InputTexture"].SetValue(waveEffect);
                    m_Effect.Parameters["LastTexture"].SetValue(wholescene);

                    // The effect is applied to a full-screen draw of waveEffect with point
                    // sampling and clamping, so the shader covers the whole screen.
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullNone, m_Effect);
                    spriteBatch.Draw(waveEffect, new Vector2(0, 0), Color.White);
                    spriteBatch.End();
                }
            }

            if (CurrentScreen == screen.Win)
            {
                spriteBatch.Begin();
                graphics.GraphicsDevice.Clear(Color.Red);
                spriteBatch.Draw(ArtFetcher.pReturnScreen, new Vector2(200, 100), Color.White);
                spriteBatch.Draw(ArtFetcher.Win, new Vector2(200, 200), Color.White);
                spriteBatch.End();
            }

            if (CurrentScreen == screen.Lose)
            {
                spriteBatch.Begin();
                graphics.GraphicsDevice.Clear(Color.Wheat);
                spriteBatch.Draw(ArtFetcher.pReturnScreen, new Vector2(200, 100), Color.White);
                spriteBatch.End();
            }
            

            base.Draw(gameTime);
        }

        /// <summary>
        /// Converts a sprite's centre to the top-left of a 64 by 64 box around it, so (100, 100)
        /// becomes (68, 68); Player and Wave draw their 64-pixel sprites with it.
        /// </summary>
        public static Vector2 CenterToUpperLeft(Vector2 Center)
        {
            return new Vector2(Center.X - 32, Center.Y - 32);
        }

        /// <summary>
        /// Draws a one-pixel-thick line by stretching ArtFetcher.Dot to the segment length and
        /// rotating it about start by the segment angle. From (0, 0) to (0, 10): edge is (0, 10),
        /// the angle is atan2(10, 0) = π/2 and the width is 10, so the strip points straight down.
        /// The length is truncated to a whole pixel.
        /// </summary>
        public static void DrawLine(SpriteBatch sb, Vector2 start, Vector2 end, Color color)
        {
            Vector2 edge = end - start;
            float angle = (float)Math.Atan2(edge.Y, edge.X);

            sb.Draw(ArtFetcher.Dot,
                new Rectangle((int)start.X, (int)start.Y, (int)edge.Length(), 1),
                null,
                color,
                angle,
                new Vector2(0, 0),
                SpriteEffects.None,
                0);
        }
    }
}
