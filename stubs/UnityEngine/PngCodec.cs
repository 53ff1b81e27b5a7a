// Stand-in helper for Unity's PNG support (Texture2D.EncodeToPNG / LoadImage): a small PNG encoder (8-bit RGB/RGBA, no filter) and decoder (8-bit gray, gray+alpha, RGB, RGBA; non-interlaced; all five filters) over System.IO.Compression.ZLibStream.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    internal static class PngCodec
    {
        static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
        static uint[] s_CrcTable;

        // data: rows top to bottom, 3 or 4 bytes a pixel.
        internal static byte[] Encode(int width, int height, bool alpha, byte[] data)
        {
            int channels = alpha ? 4 : 3;
            int stride = width * channels;
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                for (int y = 0; y < height; y++)
                {
                    z.WriteByte(0);
                    z.Write(data, y * stride, stride);
                }
            }

            MemoryStream png = new MemoryStream();
            png.Write(Signature, 0, Signature.Length);
            byte[] ihdr = new byte[13];
            PutInt(ihdr, 0, (uint)width);
            PutInt(ihdr, 4, (uint)height);
            ihdr[8] = 8;
            ihdr[9] = (byte)(alpha ? 6 : 2);
            WriteChunk(png, "IHDR", ihdr);
            WriteChunk(png, "IDAT", raw.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        // Returns RGBA bytes, rows top to bottom, or null if the data is not a PNG this decoder reads.
        internal static byte[] Decode(byte[] png, out int width, out int height, out bool alpha)
        {
            width = height = 0;
            alpha = false;
            if (png == null || png.Length < 8) return null;
            // Only the PNG signature is accepted, so JPEG bytes give null here, whereas Unity's
            // Texture2D.LoadImage also reads JPEG.
            for (int i = 0; i < 8; i++) if (png[i] != Signature[i]) return null;
            try
            {
                int colorType = -1, bitDepth = 0, interlace = 0;
                MemoryStream idat = new MemoryStream();
                int pos = 8;
                while (pos + 8 <= png.Length)
                {
                    int len = (int)GetInt(png, pos);
                    string type = Encoding.ASCII.GetString(png, pos + 4, 4);
                    int body = pos + 8;
                    if (len < 0 || body + len > png.Length) return null;
                    if (type == "IHDR")
                    {
                        width = (int)GetInt(png, body);
                        height = (int)GetInt(png, body + 4);
                        bitDepth = png[body + 8];
                        colorType = png[body + 9];
                        interlace = png[body + 12];
                    }
                    else if (type == "IDAT")
                    {
                        idat.Write(png, body, len);
                    }
                    else if (type == "IEND")
                    {
                        break;
                    }
                    pos = body + len + 4;
                }
                // Sixteen-bit, palette and interlaced images stop here with null, unlike Unity's
                // Texture2D.LoadImage, which decodes them.
                if (bitDepth != 8 || interlace != 0 || width <= 0 || height <= 0) return null;
                int channels;
                switch (colorType)
                {
                    case 0: channels = 1; break;
                    case 2: channels = 3; break;
                    case 4: channels = 2; break;
                    case 6: channels = 4; break;
                    default: return null;
                }
                alpha = colorType == 4 || colorType == 6;

                int stride = width * channels;
                byte[] raw = new byte[(stride + 1) * height];
                idat.Position = 0;
                using (ZLibStream z = new ZLibStream(idat, CompressionMode.Decompress))
                {
                    int read = 0;
                    while (read < raw.Length)
                    {
                        int n = z.Read(raw, read, raw.Length - read);
                        if (n <= 0) return null;
                        read += n;
                    }
                }

                byte[] cur = new byte[stride];
                byte[] prev = new byte[stride];
                byte[] rgba = new byte[width * height * 4];
                for (int y = 0; y < height; y++)
                {
                    int row = y * (stride + 1);
                    int filter = raw[row];
                    for (int i = 0; i < stride; i++)
                    {
                        int x = raw[row + 1 + i];
                        int a = i >= channels ? cur[i - channels] : 0;
                        int b = prev[i];
                        int c = i >= channels ? prev[i - channels] : 0;
                        switch (filter)
                        {
                            case 0: break;
                            case 1: x += a; break;
                            case 2: x += b; break;
                            case 3: x += (a + b) >> 1; break;
                            case 4: x += Paeth(a, b, c); break;
                            default: return null;
                        }
                        cur[i] = (byte)x;
                    }
                    for (int px = 0; px < width; px++)
                    {
                        int o = (y * width + px) * 4;
                        int s = px * channels;
                        switch (channels)
                        {
                            case 1: rgba[o] = rgba[o + 1] = rgba[o + 2] = cur[s]; rgba[o + 3] = 255; break;
                            case 2: rgba[o] = rgba[o + 1] = rgba[o + 2] = cur[s]; rgba[o + 3] = cur[s + 1]; break;
                            case 3: rgba[o] = cur[s]; rgba[o + 1] = cur[s + 1]; rgba[o + 2] = cur[s + 2]; rgba[o + 3] = 255; break;
                            default: rgba[o] = cur[s]; rgba[o + 1] = cur[s + 1]; rgba[o + 2] = cur[s + 2]; rgba[o + 3] = cur[s + 3]; break;
                        }
                    }
                    byte[] t = prev; prev = cur; cur = t;
                }
                return rgba;
            }
            catch (Exception e) when (e is InvalidDataException || e is IndexOutOfRangeException)
            {
                return null;
            }
        }

        static int Paeth(int a, int b, int c)
        {
            int p = a + b - c;
            int pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
            if (pa <= pb && pa <= pc) return a;
            if (pb <= pc) return b;
            return c;
        }

        static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            PutInt(head, 0, (uint)data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = Crc(Crc(0xFFFFFFFFu, head, 4, 4), data, 0, data.Length) ^ 0xFFFFFFFFu;
            byte[] tail = new byte[4];
            PutInt(tail, 0, crc);
            s.Write(tail, 0, 4);
        }

        static uint Crc(uint crc, byte[] buf, int offset, int count)
        {
            if (s_CrcTable == null)
            {
                uint[] table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    table[n] = c;
                }
                s_CrcTable = table;
            }
            for (int i = offset; i < offset + count; i++) crc = s_CrcTable[(crc ^ buf[i]) & 0xFF] ^ (crc >> 8);
            return crc;
        }

        static void PutInt(byte[] b, int o, uint v)
        {
            b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v;
        }

        static uint GetInt(byte[] b, int o)
        {
            return ((uint)b[o] << 24) | ((uint)b[o + 1] << 16) | ((uint)b[o + 2] << 8) | b[o + 3];
        }
    }
}
