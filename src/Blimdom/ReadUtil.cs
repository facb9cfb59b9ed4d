/*
 * Reads the game's files from ProgramState.resourcePath: the blimdom.cfg settings, comma-separated
 * colour images and the blimdom.sav world. Bad images and save files are reported through
 * ProgramUtil.SetWarning, with LoadImage returning null and LoadWorld returning false. LoadWorld
 * gathers every saved value into locals and copies them into GameState only after the whole file
 * has parsed and the required entries are present. DeserialiseMap expands each run-length-encoded
 * 1024 by 1024 map.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Game
{
    class ReadUtil
    {
        /// <summary>
        /// Each line is key:value, split at the first colon with both sides trimmed; unknown keys
        /// and unrecognised values are ignored, so those settings keep whatever they held before.
        /// </summary>
        public static void LoadConfig()
        {
            string path = ProgramState.resourcePath + "blimdom.cfg";
            if (!File.Exists(path))
            {
                ProgramUtil.SetMessage(ProgramState.text.GetText("noConfigFileLoaded"));
                return;
            }
            // Set before parsing, so a bad line's warning replaces it; each call overwrites the
            // status line, so only the last warning survives.
            ProgramUtil.SetMessage(ProgramState.text.GetText("configFileLoaded"));
            foreach (string line in File.ReadAllLines(path))
            {
                int split = line.IndexOf(':');
                if (split < 0)
                {
                    // Blank lines are skipped silently; any other line without a colon is warned
                    // about, with the line appended to the text.
                    if (line.Trim().Length > 0)
                    {
                        ProgramUtil.SetWarning(ProgramState.text.GetText("invalidDelimiter") + line);
                    }
                    continue;
                }
                string value = line.Substring(split + 1).Trim();
                int number;
                switch (line.Substring(0, split).Trim())
                {
                    case "language":
                        // Only en-gb and en-us are accepted; any other language leaves the current
                        // text in place.
                        if (value == "en-gb")
                        {
                            ProgramState.language = value;
                            ProgramState.text = new TextEnGb();
                        }
                        else if (value == "en-us")
                        {
                            ProgramState.language = value;
                            ProgramState.text = new TextEnUs();
                        }
                        break;
                    case "refreshLinuxWindowOnDraw":
                        // Any value other than exactly on turns this off, for example On or yes.
                        ProgramState.refreshLinuxTerminalOnDraw = value == "on";
                        break;
                    case "windowX":
                        // A value that isn't a whole number leaves the window position unchanged.
                        if (int.TryParse(value, out number)) ProgramState.windowX = number;
                        break;
                    case "windowY":
                        if (int.TryParse(value, out number)) ProgramState.windowY = number;
                        break;
                    case "beeper":
                        ProgramState.beeperOn = value == "on";
                        break;
                }
            }
        }

        //An image is one row of colour numbers a line, each followed by a comma, 16 being transparent
        public static short[,] LoadImage(string path)
        {
            try
            {
                List<short[]> rows = new List<short[]>();
                int width = 0;
                foreach (string line in File.ReadAllLines(ProgramState.resourcePath + path))
                {
                    if (line.Trim().Length == 0)
                    {
                        continue;
                    }
                    // Empty entries are dropped, so the trailing comma on each row adds no value;
                    // a non-number makes short.Parse throw into the catch below.
                    string[] values = line.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                    short[] row = new short[values.Length];
                    for (int i = 0; i < values.Length; i++)
                    {
                        row[i] = short.Parse(values[i]);
                    }
                    rows.Add(row);
                    // Rows may differ in length; the image takes the widest row, and shorter rows
                    // are padded with 16 below.
                    width = Math.Max(width, row.Length);
                }

                //Each character holds two rows, so an odd last row is padded with a transparent one
                short[,] image = new short[width, rows.Count + rows.Count % 2];
                for (int y = 0; y < image.GetLength(1); y++)
                {
                    for (int x = 0; x < width; x++)
                    {
                        // Example: rows of 3, 2 and 3 values give a 3 by 4 image, in which the
                        // second row's third cell and the whole fourth row are 16.
                        image[x, y] = y < rows.Count && x < rows[y].Length ? rows[y][x] : (short)16;
                    }
                }
                return image;
            }
            catch (Exception)
            {
                // Any failure, a missing file included, becomes a warning naming the path and a
                // null image, so callers must handle null.
                ProgramUtil.SetWarning(ProgramState.text.GetText("errorLoadingImage") + path);
                return null;
            }
        }

        public static void CheckForSaveFile()
        {
            // Both flags are set from whether blimdom.sav exists in the resource folder.
            ProgramState.worldExists = ProgramState.saveDataAvailable = File.Exists(ProgramState.resourcePath + "blimdom.sav");
        }

        //Reads back everything WriteUtil.SaveWorld writes, changing the game only when the whole file reads
        public static bool LoadWorld()
        {
            try
            {
                // Maps, avatar, components and inventory stay null until read, so the check after
                // the loop can tell which are missing; inSettlement and inObject default to -1.
                short[,] groundMap = null;
                short[,] onMap = null;
                short[,] airMap = null;
                bool[,] fogMap = null;
                byte perspective = 0;
                int playerX = 0;
                int playerY = 0;
                int playerZ = 0;
                byte playerBlimp = 0;
                short inSettlement = -1;
                int inObject = -1;
                short glint = 0;
                Avatar avatar = null;
                byte[] components = null;
                short[,] inventory = null;
                // Holds 256 entities; a 257th entity line overflows the array, and the catch turns
                // that into a failed load.
                Entity[] entities = new Entity[256];
                int entityCount = 0;

                foreach (string savedLine in File.ReadLines(ProgramState.resourcePath + "blimdom.sav"))
                {
                    if (savedLine.Length == 0)
                    {
                        continue;
                    }
                    // Base64 has no colon, so a line with one is plain text and any other line is
                    // treated as a collapsed line; either form loads, whatever the setting was
                    // when the file was written.
                    string line = savedLine.Contains(':') ? savedLine : ObfuscationUtil.Expand(savedLine);
                    int split = line.IndexOf(':');
                    // The key and value are split at the first colon and, unlike in the config,
                    // not trimmed.
                    string value = line.Substring(split + 1);
                    switch (line.Substring(0, split))
                    {
                        case "version":
                            // The version value is read past without being checked.
                            break;
                        case "ground":
                            groundMap = DeserialiseMap(value);
                            break;
                        case "on":
                            onMap = DeserialiseMap(value);
                            break;
                        case "air":
                            airMap = DeserialiseMap(value);
                            break;
                        case "fog":
                            // Fog is saved as a number map; only 1 counts as fogged, and any other
                            // value as clear.
                            short[,] fog = DeserialiseMap(value);
                            fogMap = new bool[1024, 1024];
                            for (int x = 0; x < 1024; x++)
                            {
                                for (int z = 0; z < 1024; z++)
                                {
                                    fogMap[x, z] = fog[x, z] == 1;
                                }
                            }
                            break;
                        case "perspective":
                            perspective = byte.Parse(value);
                            break;
                        case "playerX":
                            playerX = int.Parse(value);
                            break;
                        case "playerY":
                            playerY = int.Parse(value);
                            break;
                        case "playerZ":
                            playerZ = int.Parse(value);
                            break;
                        case "playerBlimp":
                            playerBlimp = byte.Parse(value);
                            break;
                        case "inSettlement":
                            inSettlement = short.Parse(value);
                            break;
                        case "inObject":
                            inObject = int.Parse(value);
                            break;
                        case "glint":
                            glint = short.Parse(value);
                            break;
                        case "avatar":
                            // The first eight comma-separated fields are used; fewer throw.
                            string[] parts = value.Split(',');
                            avatar = new Avatar(parts[0], parts[1], parts[2], parts[3], parts[4], parts[5], parts[6], parts[7]);
                            break;
                        case "components":
                            // Nine semicolon-separated slots; any beyond nine are ignored.
                            string[] slots = value.Split(';');
                            components = new byte[9];
                            for (int c = 0; c < 9; c++)
                            {
                                components[c] = byte.Parse(slots[c]);
                            }
                            break;
                        case "inventory":
                            // Sixteen semicolon-separated entries, each a comma-separated pair of
                            // numbers filling the two columns of one row.
                            string[] items = value.Split(';');
                            inventory = new short[16, 2];
                            for (int c = 0; c < 16; c++)
                            {
                                string[] item = items[c].Split(',');
                                inventory[c, 0] = short.Parse(item[0]);
                                inventory[c, 1] = short.Parse(item[1]);
                            }
                            break;
                        case "entity":
                            entities[entityCount] = new Entity(value);
                            entityCount++;
                            break;
                        default:
                            // An unknown key fails the whole load rather than being skipped.
                            throw new FormatException(line);
                    }
                }

                // These seven entries are required; perspective, player position, blimp, glint and
                // entities may be absent and keep their defaults.
                if (groundMap == null || onMap == null || airMap == null || fogMap == null || avatar == null || components == null || inventory == null)
                {
                    throw new FormatException();
                }

                // Reached only when everything has parsed, so a failed load leaves GameState as it
                // was.
                GameState.groundMap = groundMap;
                GameState.onMap = onMap;
                GameState.airMap = airMap;
                GameState.fogMap = fogMap;
                GameState.perspective = perspective;
                GameState.playerX = playerX;
                GameState.playerY = playerY;
                GameState.playerZ = playerZ;
                GameState.playerBlimp = playerBlimp;
                GameState.inSettlement = inSettlement;
                GameState.inObject = inObject;
                GameState.glint = glint;
                GameState.playerAvatar = avatar;
                GameState.components = components;
                GameState.inventory = inventory;
                GameState.entities = entities;
                GameState.entityCount = entityCount;
                return true;
            }
            catch (Exception)
            {
                // Any exception, such as a missing file, a bad number, a short field list or an
                // unknown key, ends here with a warning and false.
                ProgramUtil.SetWarning(ProgramState.text.GetText("errorLoadingMap"));
                return false;
            }
        }

        //A map is saved as "value,run," pairs, row after row
        static short[,] DeserialiseMap(string line)
        {
            string[] values = line.Split(',');
            short[,] map = new short[1024, 1024];
            int index = 0;
            // The empty entry after the final comma has no partner, so the i + 1 bound skips it.
            for (int i = 0; i + 1 < values.Length; i += 2)
            {
                short value = short.Parse(values[i]);
                int runLength = int.Parse(values[i + 1]);
                for (int r = 0; r < runLength; r++)
                {
                    // Cells fill along x first, so index 1025 lands at (1, 1); for example
                    // "5,1024,7,1047552," fills row 0 with 5 and every other cell with 7.
                    map[index % 1024, index / 1024] = value;
                    index++;
                }
            }
            // A run total short of 1048576 cells throws here; a total past it has already thrown
            // at the write above.
            if (index != 1024 * 1024)
            {
                throw new FormatException();
            }
            return map;
        }
    }
}
