/*
 * Loads every texture the game draws from the content pipeline into static fields and hands them
 * out through read-only static properties, so drawing code anywhere can reach them without holding
 * a ContentManager. Initialize must run once before any property is read; until then each property
 * returns null. Initialize also builds the two looping animations from the fish and jelly frames
 * it has just loaded, so those frame loads have to come before the AnimatedTexture constructors.
 * The underscore-prefixed public fields can still be assigned from outside, while the private ones
 * are set only by Initialize.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

//Microsoft also provided a number of useful utilities as C# Classes.
using System.Collections.Generic;

namespace GraveyardGraph
{
    public static class ArtFetcher
    {
        private static Dictionary<string, Texture2D> nameToTexture = new Dictionary<string, Texture2D>();

        //DO NOT MAKE THESE PROPERTIES; C# DOESN'T SUPPORT STORAGE CLASS SPEC-THINGS.
        //common- functions can use these to quickly find things
        public static Texture2D _dot;
        /// <summary>
        /// Seaweed pieces for wall tiles; TileWall.Draw builds each wall from the I, TCap and BCap
        /// pieces, turning them a quarter turn for horizontal arms.
        /// </summary>
        public static Texture2D _seaweedTCap;
        public static Texture2D _seaweedBCap;
        public static Texture2D _seaweedI;
        public static Texture2D _seaweedL;
        public static Texture2D _seaweedT;
        public static Texture2D _seaweedX;
        /// <summary>
        /// Frames of AnimatedFish, in the order Initialize passes them: seven frames at 0.1 s each
        /// give a 0.7 s loop.
        /// </summary>
        public static Texture2D _fish01;
        public static Texture2D _fish02;
        public static Texture2D _fish03;
        public static Texture2D _fish04;
        public static Texture2D _fish05;
        public static Texture2D _fish06;
        public static Texture2D _fish07;
        /// <summary>
        /// Frames of AnimatedJelly: six frames at 0.1 s each give a 0.6 s loop.
        /// </summary>
        public static Texture2D _jelly01;
        public static Texture2D _jelly02;
        public static Texture2D _jelly03;
        public static Texture2D _jelly04;
        public static Texture2D _jelly05;
        public static Texture2D _jelly06;
        public static Texture2D _circle;
        /// <summary>
        /// Map.LoadMap gives the plain art to the top-left generator, P to top-right, Z to
        /// bottom-left and M to bottom-right.
        /// </summary>
        public static Texture2D _waveGenerator;
        public static Texture2D _waveGeneratorP;
        public static Texture2D _waveGeneratorM;
        public static Texture2D _waveGeneratorZ;
        public static Texture2D _pmenuScreen; //the p menu screen. not just a p menu screen
        public static Texture2D _preturnScreen;

        //not written directly.
        private static AnimatedTexture _fish;
        private static AnimatedTexture _jelly;
        private static Texture2D _floor;
        private static Texture2D _bg;
        private static Texture2D _overlay;
        private static Texture2D _win;
        private static Texture2D _lose;
        private static Texture2D _vignette;


        /// <summary>
        /// Each getter below only returns its backing field, so it yields null before Initialize
        /// and reflects any later assignment to a public field.
        /// </summary>
        public static Texture2D Dot
        {
            get { return _dot; }
        }

        public static Texture2D SeaweedTCap
        {
            get { return _seaweedTCap; }
        }

        public static Texture2D SeaweedBCap
        {
            get { return _seaweedBCap; }
        }

        public static Texture2D SeaweedI
        {
            get { return _seaweedI; }
        }

        public static Texture2D SeaweedL
        {
            get { return _seaweedL; }
        }

        public static Texture2D SeaweedT
        {
            get { return _seaweedT; }
        }

        public static Texture2D SeaweedX
        {
            get { return _seaweedX; }
        }

        public static Texture2D Fish01
        {
            get { return _fish01; }
        }

        public static Texture2D Fish02
        {
            get { return _fish02; }
        }

        public static Texture2D Fish03
        {
            get { return _fish03; }
        }

        public static Texture2D Fish04
        {
            get { return _fish04; }
        }

        public static Texture2D Fish05
        {
            get { return _fish05; }
        }

        public static Texture2D Fish06
        {
            get { return _fish06; }
        }

        public static Texture2D Fish07
        {
            get { return _fish07; }
        }

        public static Texture2D Jelly01
        {
            get { return _jelly01; }
        }

        public static Texture2D Jelly02
        {
            get { return _jelly02; }
        }

        public static Texture2D Jelly03
        {
            get { return _jelly03; }
        }

        public static Texture2D Jelly04
        {
            get { return _jelly04; }
        }

        public static Texture2D Jelly05
        {
            get { return _jelly05; }
        }

        public static Texture2D Jelly06
        {
            get { return _jelly06; }
        }

        public static Texture2D Circle
        {
            get { return _circle; }
        }

        public static Texture2D WaveGenerator
        {
            get { return _waveGenerator; }
        }
        public static Texture2D WaveGeneratorP
        {
            get { return _waveGeneratorP; }
        }
        
        public static Texture2D WaveGeneratorM
        {
            get { return _waveGeneratorM; }
        }

        public static Texture2D WaveGeneratorZ
        {
            get { return _waveGeneratorZ; }
        }

        public static Texture2D pMenuScreen
        {
            get { return _pmenuScreen; }
        }

        public static Texture2D pReturnScreen
        {
            get { return _preturnScreen; }
        }

        //Actual sprites.

        public static AnimatedTexture AnimatedFish
        {
            // Every caller shares this one instance, and its frame depends only on total game
            // time, so all fish drawn in the same game frame show the same image.
            get { return _fish; }
        }

        public static AnimatedTexture AnimatedJelly
        {
            get { return _jelly; }
        }

        public static Texture2D Floor
        {
            get { return _floor; }
        }

        public static Texture2D BG
        {
            get { return _bg; }
        }

        public static Texture2D Overlay
        {
            get { return _overlay; }
        }

        public static Texture2D Win
        {
            get { return _win; }
        }

        public static Texture2D Lose
        {
            get { return _lose; }
        }

        public static Texture2D Vignette
        {
            get { return _vignette; }
        }

        /// <summary>
        /// Loads by asset name relative to the ContentManager's root directory; a missing asset
        /// makes Content.Load throw, which leaves the fields assigned before it loaded and the rest
        /// null.
        /// </summary>
        public static void Initialize(ContentManager Content)
        {
            _dot = Content.Load<Texture2D>("dot");
            _seaweedI = Content.Load<Texture2D>("seaweedI");
            _seaweedTCap = Content.Load<Texture2D>("seaweedTCap");
            _seaweedBCap = Content.Load<Texture2D>("seaweedBCap");
            _seaweedL = Content.Load<Texture2D>("seaweedL");
            // The field is _seaweedT, but the asset loaded into it is "seaweedTile".
            _seaweedT = Content.Load<Texture2D>("seaweedTile");
            _seaweedX = Content.Load<Texture2D>("seaweedX");

            _fish01 = Content.Load<Texture2D>("chumblyFish0001");
            _fish02 = Content.Load<Texture2D>("chumblyFish0002");
            _fish03 = Content.Load<Texture2D>("chumblyFish0003");
            _fish04 = Content.Load<Texture2D>("chumblyFish0004");
            _fish05 = Content.Load<Texture2D>("chumblyFish0005");
            _fish06 = Content.Load<Texture2D>("chumblyFish0006");
            _fish07 = Content.Load<Texture2D>("chumblyFish0007");

            _jelly01 = Content.Load<Texture2D>("jellyjellySmall0001");
            _jelly02 = Content.Load<Texture2D>("jellyjellySmall0002");
            _jelly03 = Content.Load<Texture2D>("jellyjellySmall0003");
            _jelly04 = Content.Load<Texture2D>("jellyjellySmall0004");
            _jelly05 = Content.Load<Texture2D>("jellyjellySmall0005");
            _jelly06 = Content.Load<Texture2D>("jellyjellySmall0006");

            _circle = Content.Load<Texture2D>("circle");
            _waveGenerator = Content.Load<Texture2D>("waveGenerator");
            _waveGeneratorP = Content.Load<Texture2D>("waveGeneratorP");
            _waveGeneratorM = Content.Load<Texture2D>("waveGeneratorM");
            _waveGeneratorZ = Content.Load<Texture2D>("waveGeneratorZ");
            // Floor and BG both come from background tile assets, "bgTile" and "bgTile2"
            // respectively.
            _floor = Content.Load<Texture2D>("bgTile");
            _bg = Content.Load<Texture2D>("bgTile2");
            _pmenuScreen = Content.Load<Texture2D>("pmenuScreen");
            _preturnScreen = Content.Load<Texture2D>("preturnScreen");

            // Must stay after the frame loads above, or the animations would hold null frames.
            // Worked example for the fish: at 1.25 s of game time, 1.25 % 0.7 = 0.55 and 0.55 /
            // 0.1 = 5.5, which truncates to index 5, so _fish06 is shown.
            _fish = new AnimatedTexture(0.1f, _fish01, _fish02, _fish03, _fish04, _fish05, _fish06, _fish07);
            _jelly = new AnimatedTexture(0.1f, _jelly01, _jelly02, _jelly03, _jelly04, _jelly05, _jelly06);

            // These loads are independent of the animations, so their position after them is not
            // significant.
            _overlay = Content.Load<Texture2D>("overlay");
            _lose = Content.Load<Texture2D>("lose");
            _win = Content.Load<Texture2D>("win");
            _vignette = Content.Load<Texture2D>("vignette");
        }
    }
}
