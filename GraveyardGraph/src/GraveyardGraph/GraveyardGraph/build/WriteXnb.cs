// Build step: wraps each sound (.wav) into a SoundEffect .xnb and the effect's GLSL source into an
// Effect .xnb (an MGFX block with one pixel shader), the forms MonoGame 3.8 DesktopGL loads.
using System.IO;
using System.Text;
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;

public class WriteXnb : Task
{
    [Required]
    public ITaskItem[] Sources { get; set; }

    [Required]
    public string OutputDirectory { get; set; }

    /// <summary>
    /// Each source's body is built in memory before the file is opened, because the header below
    /// must hold the total file size first. A .wav becomes a sound and any other extension is read
    /// as GLSL for an effect.
    /// </summary>
    public override bool Execute()
    {
        foreach (ITaskItem source in Sources)
        {
            string path = source.GetMetadata("FullPath");
            MemoryStream content = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(content);
            bool sound = source.GetMetadata("Extension") == ".wav";
            // The type-reader list is the reader's name as a length-prefixed string, followed by
            // its version 0.
            writer.Write(sound ? "Microsoft.Xna.Framework.Content.SoundEffectReader" : "Microsoft.Xna.Framework.Content.EffectReader");
            writer.Write(0);
            writer.Write((byte)0); // shared resources
            writer.Write((byte)1); // the object uses reader 1
            if (sound)
            {
                WriteSound(writer, File.ReadAllBytes(path));
            }
            else
            {
                byte[] effect = MakeEffect(File.ReadAllText(path));
                writer.Write(effect.Length);
                writer.Write(effect);
            }

            // RecursiveDir keeps the source's subfolder under OutputDirectory, and Filename drops
            // the extension, so Sounds/a.wav is written as Sounds/a.xnb.
            string target = Path.Combine(OutputDirectory, source.GetMetadata("RecursiveDir"), source.GetMetadata("Filename") + ".xnb");
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            using (BinaryWriter file = new BinaryWriter(File.Create(target)))
            {
                file.Write(Encoding.ASCII.GetBytes("XNBd"));
                file.Write((byte)5);
                file.Write((byte)0);
                // The size covers the whole file: 10 header bytes (tag, version, flags and this
                // field), the reader-count byte and the body. For example, a 500-byte body gives
                // 511.
                file.Write((uint)(10 + 1 + content.Length));
                file.Write((byte)1); // one type reader
                file.Write(content.ToArray());
            }
        }
        return true;
    }

    // the WAVEFORMATEX and samples of a PCM .wav, then the loop and the duration
    static void WriteSound(BinaryWriter writer, byte[] wav)
    {
        // Skips the 12-byte RIFF header and walks the chunks. Each chunk is an id, a 4-byte size
        // and a body padded to even length, hence the size & 1. Both fmt and data must be present,
        // or the reads after the loop throw.
        int position = 12;
        byte[] format = null;
        byte[] data = null;
        while (position + 8 <= wav.Length)
        {
            string chunk = Encoding.ASCII.GetString(wav, position, 4);
            int size = System.BitConverter.ToInt32(wav, position + 4);
            if (chunk == "fmt ")
            {
                // Only the 16-byte PCM format is copied, so the two trailing bytes of the 18-byte
                // WAVEFORMATEX stay zero.
                format = new byte[18];
                System.Array.Copy(wav, position + 8, format, 0, 16);
            }
            else if (chunk == "data")
            {
                data = new byte[size];
                System.Array.Copy(wav, position + 8, data, 0, size);
            }
            position += 8 + size + (size & 1);
        }

        int samplesPerSecond = System.BitConverter.ToInt32(format, 4);
        int blockAlign = System.BitConverter.ToInt16(format, 12);
        // 88200 data bytes with block align 4 are 22050 frames, which at 22050 Hz gives 1000 ms
        // below. The long product keeps frames * 1000 from overflowing.
        int frames = data.Length / blockAlign;
        writer.Write(format.Length);
        writer.Write(format);
        writer.Write(data.Length);
        writer.Write(data);
        // The loop starts at frame 0 and spans every frame.
        writer.Write(0);
        writer.Write(frames);
        writer.Write((int)(frames * 1000L / samplesPerSecond));
    }

    // an effect whose one pass is the given pixel shader, reading the Texture2D parameters
    // InputTexture (slot 0) and LastTexture (slot 1); SpriteBatch's vertex shader stays
    static byte[] MakeEffect(string glsl)
    {
        string[] textures = { "InputTexture", "LastTexture" };
        MemoryStream effect = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(effect);
        writer.Write(Encoding.ASCII.GetBytes("MGFX"));
        writer.Write((byte)10);
        writer.Write((byte)0);
        writer.Write(glsl.GetHashCode());
        writer.Write(0); // constant buffers

        writer.Write(1); // shaders
        writer.Write(false);
        byte[] source = Encoding.ASCII.GetBytes(glsl);
        writer.Write(source.Length);
        writer.Write(source);
        writer.Write((byte)textures.Length);
        for (int i = 0; i < textures.Length; i++)
        {
            // Texture i takes texture slot i, sampler slot i and, as its last byte, parameter
            // index i, tying each sampler to the matching entry of the parameter list below. No
            // sampler state is stored.
            writer.Write((byte)0);
            writer.Write((byte)i);
            writer.Write((byte)i);
            writer.Write(false);
            writer.Write(textures[i]);
            writer.Write((byte)i);
        }
        writer.Write((byte)0);
        writer.Write((byte)0);

        writer.Write(textures.Length); // parameters
        foreach (string name in textures)
        {
            // Each parameter gets an empty semantic and zero counts for every remaining field.
            writer.Write((byte)3);
            writer.Write((byte)7);
            writer.Write(name);
            writer.Write("");
            writer.Write(0);
            writer.Write((byte)0);
            writer.Write((byte)0);
            writer.Write(0);
            writer.Write(0);
        }

        writer.Write(1); // techniques
        writer.Write("Distort");
        writer.Write(0);
        writer.Write(1);
        writer.Write("Pass1");
        writer.Write(0);
        // The pass has no vertex shader (-1) and uses shader 0 as its pixel shader. The three
        // false flags store no render states.
        writer.Write(-1);
        writer.Write(0);
        writer.Write(false);
        writer.Write(false);
        writer.Write(false);
        writer.Write(Encoding.ASCII.GetBytes("MGFX"));
        return effect.ToArray();
    }
}
