/*
 * Loads the game's sound effects from the content "sound" folder into private static fields and
 * exposes them through read-only static properties, so any code can play them without holding a
 * ContentManager. Initialize must run once before any property is read; until then each one
 * returns null. WaveGenerator.MakeWave, for example, plays SlowSwish and Water each time it
 * creates a wave.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

//Microsoft also provided a number of useful utilities as C# Classes.

namespace GraveyardGraph
{
    public static class SoundFetcher
    {

        private static SoundEffect _water;
        private static SoundEffect _nom;
        private static SoundEffect _slowjelly;
        private static SoundEffect _swishing;
        private static SoundEffect _slowswish;
        private static SoundEffect _fastswish;
        private static SoundEffect _mediswish;
        private static SoundEffect _flop;
        private static SoundEffect _fishbubbles;

        public static SoundEffect Water
        {
            get { return _water; }
        }

        public static SoundEffect Nom
        {
            get { return _nom; }
        }

        public static SoundEffect Slowjelly
        {
            get { return _slowjelly; }
        }

        public static SoundEffect Swishing
        {
            get { return _swishing; }
        }

        public static SoundEffect SlowSwish
        {
            get { return _slowswish; }
        }

        public static SoundEffect FastSwish
        {
            get { return _fastswish; }
        }

        public static SoundEffect MediSwish
        {
            get { return _mediswish; }
        }

        public static SoundEffect Flop
        {
            get { return _flop; }
        }

        public static SoundEffect FishBubbles
        {
            get { return _fishbubbles; }
        }

        /// <summary>
        /// Each asset name is "sound/" followed by the field name without its underscore. A missing
        /// asset makes Content.Load throw, which leaves the effects loaded before it assigned and
        /// the rest null.
        /// </summary>
        public static void Initialize(ContentManager Content)
        {
            _water = Content.Load<SoundEffect>("sound/water");
            _nom = Content.Load<SoundEffect>("sound/nom");
            _slowjelly = Content.Load<SoundEffect>("sound/slowjelly");
            _swishing = Content.Load<SoundEffect>("sound/swishing");
            _slowswish = Content.Load<SoundEffect>("sound/slowswish");
            _fastswish = Content.Load<SoundEffect>("sound/fastswish");
            _mediswish = Content.Load<SoundEffect>("sound/mediswish");
            _flop = Content.Load<SoundEffect>("sound/flop");
            _fishbubbles = Content.Load<SoundEffect>("sound/fishbubbles");
        }
    }
}
