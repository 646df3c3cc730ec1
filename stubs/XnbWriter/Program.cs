// Stand-in for the two content-pipeline steps that cannot run on these machines:
// MonoGame's effect compiler (mgfxc needs Windows' shader compiler) and xTile's map importer
// (xTile is not served). It writes the .xnb files that MonoGame's ContentManager reads.
//   XnbWriter effect SOURCE.glsl OUT.xnb
//     A GLSL pixel shader becomes an effect in MonoGame's compiled format for OpenGL (MGFX 10):
//     each "uniform vec4 NAME;" is a parameter, the one "uniform sampler2D NAME;" the texture.
//   XnbWriter map SOURCE OUT.xnb
//     The map's text, parsed at load time by xTile.MapReader in stubs/xTile.
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

string source = File.ReadAllText(args[1]);
if (args[0] == "effect")
{
    WriteXnb(args[2], "Microsoft.Xna.Framework.Content.EffectReader, MonoGame.Framework", Effect(source));
}
else
{
    MemoryStream text = new MemoryStream();
    new BinaryWriter(text).Write(source);
    WriteXnb(args[2], "xTile.MapReader, xTile", text.ToArray());
}

// An .xnb holds one object read by the named type reader: header, reader list, no shared resources.
static void WriteXnb(string path, string readerName, byte[] payload)
{
    MemoryStream body = new MemoryStream();
    BinaryWriter writer = new BinaryWriter(body);
    writer.Write7BitEncodedInt(1);
    writer.Write(readerName);
    writer.Write(0);
    writer.Write7BitEncodedInt(0);
    writer.Write7BitEncodedInt(1);
    writer.Write(payload);
    writer.Flush();

    Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
    using BinaryWriter file = new BinaryWriter(File.Create(path));
    file.Write(Encoding.ASCII.GetBytes("XNBd"));
    file.Write((byte)5);
    file.Write((byte)0);
    file.Write(10 + (int)body.Length);
    file.Write(body.ToArray());
}

// MonoGame's OpenGL effects hand a pixel shader's vec4 parameters to one uniform array,
// ps_uniforms_vec4, and its texture to the sampler ps_s0; the source's names become #defines.
static byte[] Effect(string source)
{
    string sampler = Regex.Match(source, @"uniform\s+sampler2D\s+(\w+)\s*;").Groups[1].Value;
    List<string> vectors = Regex.Matches(source, @"uniform\s+vec4\s+(\w+)\s*;").Select(m => m.Groups[1].Value).ToList();
    int index = 0;
    string glsl = Regex.Replace(source, @"uniform\s+(vec4|sampler2D)\s+(\w+)\s*;", m =>
        m.Groups[1].Value == "sampler2D"
            ? "uniform sampler2D ps_s0;\n#define " + m.Groups[2].Value + " ps_s0"
            : (index == 0 ? "uniform vec4 ps_uniforms_vec4[" + vectors.Count + "];\n" : "")
                + "#define " + m.Groups[2].Value + " ps_uniforms_vec4[" + index++ + "]");
    byte[] code = Encoding.ASCII.GetBytes(glsl);

    MemoryStream stream = new MemoryStream();
    BinaryWriter writer = new BinaryWriter(stream);
    writer.Write(Encoding.ASCII.GetBytes("MGFX"));
    writer.Write((byte)10);
    writer.Write((byte)0);
    writer.Write(BitConverter.ToInt32(SHA256.HashData(code)));

    // One constant buffer holding every vec4 parameter, 16 bytes apart.
    writer.Write(1);
    writer.Write("ps_uniforms_vec4");
    writer.Write((short)(16 * vectors.Count));
    writer.Write(vectors.Count);
    for (int i = 0; i < vectors.Count; i++)
    {
        writer.Write(i);
        writer.Write((ushort)(16 * i));
    }

    // One pixel shader: its GLSL, the sampler on texture slot 0 (the parameter after the vectors), the buffer.
    writer.Write(1);
    writer.Write(false);
    writer.Write(code.Length);
    writer.Write(code);
    writer.Write((byte)1);
    writer.Write((byte)0);
    writer.Write((byte)0);
    writer.Write((byte)0);
    writer.Write(false);
    writer.Write("ps_s0");
    writer.Write((byte)vectors.Count);
    writer.Write((byte)1);
    writer.Write((byte)0);
    writer.Write((byte)0);

    // Parameters: the vectors (class Vector, type Single, 1x4, zero), then the texture (Object, Texture2D).
    writer.Write(vectors.Count + 1);
    foreach (string name in vectors)
    {
        WriteParameter(writer, 1, 3, name, 1, 4);
        for (int j = 0; j < 4; j++)
        {
            writer.Write(0f);
        }
    }
    WriteParameter(writer, 3, 7, sampler, 0, 0);

    // One technique with one pass: no vertex shader of its own (SpriteBatch keeps its own), the pixel shader, no states.
    writer.Write(1);
    writer.Write("Technique1");
    writer.Write(0);
    writer.Write(1);
    writer.Write("Pass1");
    writer.Write(0);
    writer.Write(-1);
    writer.Write(0);
    writer.Write(false);
    writer.Write(false);
    writer.Write(false);
    writer.Write(Encoding.ASCII.GetBytes("MGFX"));
    writer.Flush();

    MemoryStream content = new MemoryStream();
    BinaryWriter effect = new BinaryWriter(content);
    effect.Write((int)stream.Length);
    effect.Write(stream.ToArray());
    effect.Flush();
    return content.ToArray();
}

// A parameter's header: class, type, name, no semantic or annotations, its size, no elements or members.
static void WriteParameter(BinaryWriter writer, byte parameterClass, byte type, string name, byte rows, byte columns)
{
    writer.Write(parameterClass);
    writer.Write(type);
    writer.Write(name);
    writer.Write("");
    writer.Write(0);
    writer.Write(rows);
    writer.Write(columns);
    writer.Write(0);
    writer.Write(0);
}
