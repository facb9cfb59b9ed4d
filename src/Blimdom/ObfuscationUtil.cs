using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Game
{
    class ObfuscationUtil
    {
        //Squeezes a line of player data into unreadable Base64, keeping its line break; Expand undoes it
        public static string Collapse(string line)
        {
            if (!ProgramState.playerDataObfuscated)
            {
                return line;
            }
            // The trailing newline is kept outside the Base64, so each collapsed entry still
            // occupies a line of its own.
            string ending = line.EndsWith("\n") ? "\n" : "";
            byte[] bytes = Encoding.UTF8.GetBytes(line.Substring(0, line.Length - ending.Length));
            using (MemoryStream collapsed = new MemoryStream())
            {
                // The inner using closes the DeflateStream before ToArray runs, which flushes the
                // last compressed block into the MemoryStream.
                using (DeflateStream deflate = new DeflateStream(collapsed, CompressionLevel.Optimal))
                {
                    deflate.Write(bytes, 0, bytes.Length);
                }
                return Convert.ToBase64String(collapsed.ToArray()) + ending;
            }
        }

        /// <summary>
        /// Returns the original text without the line break that Collapse set aside; input that
        /// isn't Base64 throws.
        /// </summary>
        public static string Expand(string line)
        {
            using (MemoryStream collapsed = new MemoryStream(Convert.FromBase64String(line)))
            using (DeflateStream inflate = new DeflateStream(collapsed, CompressionMode.Decompress))
            using (StreamReader reader = new StreamReader(inflate, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
