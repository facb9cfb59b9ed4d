/*
 * Builds a new 1024 by 1024 world into the shared GameState layers (ground tiles, objects on the
 * ground, air) and then starts saving it. Start clears the progress messages, runs Generate, and
 * only then launches the save thread. Generate resets every static counter and flag, fills the
 * ground with tile 1, and runs its stages in a fixed order: islands, settlements, rocks, clouds,
 * poles, scenery, rigs, then player placement. Later stages read tiles written by earlier ones, so
 * reordering them changes or breaks placement. Each stage pushes a localized progress line into an
 * eight-slot message list that callers read through GetMessages.
 */
using System;

namespace Game
{
    class WorldGenerator
    {
        /// <summary>
        /// Each flag is set once its special object is written to onMap. Generate resets all three,
        /// and the red and purple searches in GenerateScenery loop until their flag turns true.
        /// </summary>
        static bool blueOrbPlaced = false;
        static bool redOrbPlaced = false;
        static bool purpleOrbPlaced = false;

        /// <summary>
        /// Counts of islands made so far, in total and per kind. nextIsland is also the write index
        /// into islandReferences, and nextTropicalIsland the write index into tropicalIslands;
        /// Generate zeroes them before every run.
        /// </summary>
        static int nextIsland = 0;
        static int nextTropicalIsland = 0;
        static int nextToxicIsland = 0;
        static int nextVolcanicIsland = 0;
        static int nextRockyIsland = 0;
        /// <summary>
        /// Rig count; only the rig made while it is 0 receives onMap object 63.
        /// </summary>
        static int nextRig = 0;

        /// <summary>
        /// One random shrink amount from 0 to 4 per whole degree, used by every varied blob in the
        /// world.
        /// </summary>
        static int[] radiusVariance;

        /// <summary>
        /// Indexes into islandReferences of the islands that came out tropical, filled from slot 0
        /// up to nextTropicalIsland.
        /// </summary>
        static int[] tropicalIslands;

        /// <summary>
        /// Centre of each island in creation order: column 0 holds x and column 1 holds z. It has
        /// 64 rows to match the 64 islands GenerateIslands creates.
        /// </summary>
        static int[,] islandReferences;

        /// <summary>
        /// Eight progress lines, newest at index 0; null until ClearMessages runs, and AddMessage
        /// needs it allocated.
        /// </summary>
        static string[] messages;

        /// <summary>
        /// One unseeded generator shared by every stage, so each run gives a different world and
        /// each stage's draws shift the values every later stage gets.
        /// </summary>
        static readonly Random random = new Random();

        /// <summary>
        /// ClearMessages must come first because AddMessage writes into the array it allocates.
        /// </summary>
        static public void Start()
        {
            ClearMessages();
            ProgramState.savingTick = ProgramUtil.isWindows ? 15 : 40;
            Generate();
            AddMessage(ProgramState.text.GetText("generateSaving"));
            // The save thread is built and started only after Generate returns, so on this path it
            // does not start on a half-built map.
            WriteUtil.saveThread = WriteUtil.GetNewSaveThread();
            WriteUtil.saveThread.Start();
        }

        /// <summary>
        /// Allocates fresh layers and resets all shared state, so calling it again replaces the
        /// previous world rather than adding to it.
        /// </summary>
        static private void Generate()
        {
            AddMessage(ProgramState.text.GetText("generateWorld"));

            GameState.groundMap = new short[1024, 1024];
            GameState.onMap = new short[1024, 1024];
            GameState.airMap = new short[1024, 1024];
            // Room for 256 entities; settlements and rigs are added through GameUtil.AddEntity,
            // and entityCount is reset to 0 below.
            GameState.entities = new Entity[256];

            // Exactly 64 slots, matching the 64 GenerateIsland calls, since both arrays are
            // indexed by island counters.
            islandReferences = new int[64, 2];
            tropicalIslands = new int[64];

            blueOrbPlaced = false;
            redOrbPlaced = false;
            purpleOrbPlaced = false;

            GameState.entityCount = nextRig = nextRockyIsland = nextVolcanicIsland = nextToxicIsland = nextTropicalIsland = nextIsland = 0;

            // Ground tile 1 everywhere is the base that island layers build on and that the rig
            // search looks for; onMap and airMap start at 0.
            for (int i = 0; i < 1024; i++)
            {
                for (int k = 0; k < 1024; k++)
                {
                    GameState.groundMap[i, k] = 1;
                    GameState.onMap[i, k] = 0;
                    GameState.airMap[i, k] = 0;
                }
            }

            // Filled once per world before any blob is drawn, so every varied blob in this world
            // shares the same jagged outline.
            radiusVariance = new int[360];

            for (int i = 0; i < 360; i++)
            {
                radiusVariance[i] = random.Next(5);
            }

            // Stage order matters: settlements need tile 4 from islands, rocks need tiles 1 to 3,
            // scenery needs the island onMap codes and the tile 5 next to tile 7 left by
            // volcanoes, and rigs need open tile 1.
            GenerateIslands();

            GenerateSettlements();

            GenerateRocks();

            GenerateClouds();

            GeneratePoles();

            GenerateScenery();

            GenerateRigs();

            // Puts the player at the recorded centre of a random tropical island. With no tropical
            // island, Next(0) returns 0 and slot 0 of the fresh array holds 0, so the player goes
            // to the centre of island 0.
            int playerLocationIndex = random.Next(nextTropicalIsland);
            GameUtil.PositionPlayer(islandReferences[tropicalIslands[playerLocationIndex], 0], islandReferences[tropicalIslands[playerLocationIndex], 1]);

            // A world lacking toxic or volcanic islands still finishes, but each missing kind
            // raises a warning through ProgramUtil.
            if (nextToxicIsland <= 0)
            {
                ProgramUtil.SetWarning(ProgramState.text.GetText("warnToxicIslands"));
            }

            if (nextVolcanicIsland <= 0)
            {
                ProgramUtil.SetWarning(ProgramState.text.GetText("warnVolcanicIslands"));
            }
        }

        /// <summary>
        /// Draws 64 islands, then runs two map-wide passes that depend on the markers and layers
        /// the island builders leave behind.
        /// </summary>
        static private void GenerateIslands()
        {
            AddMessage(ProgramState.text.GetText("generateIslands"));
            for (int i = 0; i < 64; i++)
            {
                // Centres fall in x 64..959 and z 32..991, widths in 8..63 and depths in 4..31;
                // circles can reach up to 41 cells past that spread, and GenerateBlob drops cells
                // that fall off the map.
                GenerateIsland(64 + random.Next(896), 32 + random.Next(960), 8 + random.Next(56), 4 + random.Next(28));
            }

            // onMap codes 256, 257 and 258 are placeholders painted over the tile 5, 6 and 7
            // cores. Because a blob only raises values, they win over the vegetation codes drawn
            // earlier, and setting them to 0 here leaves those cores empty except where the
            // scatter loops wrote an object on top.
            for (int i = 0; i < 1024; i++)
            {
                for (int k = 0; k < 1024; k++)
                {
                    if (GameState.onMap[i, k] == 256 || GameState.onMap[i, k] == 257 || GameState.onMap[i, k] == 258)
                    {
                        GameState.onMap[i, k] = 0;
                    }
                }
            }

            // Skips the outer ring so the four neighbour reads stay on the map. The pass updates
            // the map in place, so a cell already changed earlier in the scan counts as a
            // neighbour for later cells.
            for (int i = 1; i < 1023; i++)
            {
                for (int k = 1; k < 1023; k++)
                {
                    // A single tile 1 cell with tile 2 on all four sides becomes 2, closing
                    // one-cell holes; e.g. cell (10,10) = 1 with (9,10), (11,10), (10,9) and
                    // (10,11) all 2 turns into 2.
                    if (GameState.groundMap[i, k] == 1)
                    {
                        if ((GameState.groundMap[i - 1, k] == 2) && (GameState.groundMap[i + 1, k] == 2) && (GameState.groundMap[i, k - 1] == 2) && (GameState.groundMap[i, k + 1] == 2))
                        {
                            GameState.groundMap[i, k] = 2;
                        }
                    }

                    // Same rule one level up: a tile 2 cell fully surrounded by tile 6 becomes 6.
                    if (GameState.groundMap[i, k] == 2)
                    {
                        if ((GameState.groundMap[i - 1, k] == 6) && (GameState.groundMap[i + 1, k] == 6) && (GameState.groundMap[i, k - 1] == 6) && (GameState.groundMap[i, k + 1] == 6))
                        {
                            GameState.groundMap[i, k] = 6;
                        }
                    }

                    // Ground 2 and 7 cells lose any onMap object at this point.
                    if (GameState.groundMap[i, k] == 2 || GameState.groundMap[i, k] == 7)
                    {
                        GameState.onMap[i, k] = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Records the centre, then chooses a kind from Next(10): 0 to 4 tropical (50%), 5 and 6
        /// toxic (20%), 7 and 8 volcanic (20%), 9 rocky (10%).
        /// </summary>
        static private void GenerateIsland(int x, int z, int width, int depth)
        {
            islandReferences[nextIsland, 0] = x;
            islandReferences[nextIsland, 1] = z;

            int type = random.Next(10);

            if (type <= 4)
            {
                GenerateTropicalIsland(x, z, width, depth);
                // Stores the island's index rather than its coordinates, so player placement reads
                // the centre back through islandReferences.
                tropicalIslands[nextTropicalIsland] = nextIsland;
                nextTropicalIsland++;
            }
            else if (type <= 6)
            {
                GenerateToxicIsland(x, z, width, depth);
                nextToxicIsland++;
            }
            else if (type <= 8)
            {
                GenerateVolcanicIsland(x, z, width, depth);
                nextVolcanicIsland++;
            }
            else
            {
                // Rocky islands get half the spread, e.g. width 40 and depth 20 become 20 by 10,
                // so their circles cluster more tightly; circle radii are unchanged.
                GenerateRockyIsland(x, z, width / 2, depth / 2);
                nextRockyIsland++;
            }

            // Incremented last, so islandReferences and tropicalIslands above both use the same
            // index for this island.
            nextIsland++;
        }

        /// <summary>
        /// Builds the island from overlapping circles drawn in layers of rising tile value, each
        /// layer at a smaller radius, so each circle shows rings: tile 2 outermost, then 3 and 4,
        /// and for large circles 5 and 6. A random scatter then adds objects.
        /// </summary>
        static private void GenerateTropicalIsland(int x, int z, int width, int depth)
        {
            int halfWidth = width / 2;
            int halfDepth = depth / 2;

            // 16 to 127 circles, each centred inside the width by depth box around (x, z), each
            // with a radius of 14 to 41.
            int areaCount = 16 + random.Next(112);
            int[,] areaList = new int[areaCount, 3];

            for (int i = 0; i < areaCount; i++)
            {
                // Next(width) - halfWidth spans x - halfWidth to x + width - 1 - halfWidth; for
                // width 20 that is x - 10 .. x + 9.
                areaList[i, 0] = x + random.Next(width) - halfWidth;
                areaList[i, 1] = z + random.Next(depth) - halfDepth;
                areaList[i, 2] = 14 + random.Next(28);
            }

            // Each layer runs over every circle before the next begins, and a blob never lowers a
            // cell except at its centre, so this order decides which tile wins where circles
            // overlap. The onMap blobs with tile 0 change only their centre cell, since every code
            // written here is at least 0.
            for (int i = 0; i < areaCount; i++)
            {
                GenerateBlob(GameState.groundMap, 2, areaList[i, 0], areaList[i, 1], areaList[i, 2], false);
                GenerateBlob(GameState.onMap, 0, areaList[i, 0], areaList[i, 1], areaList[i, 2], false);
            }

            for (int i = 0; i < areaCount; i++)
            {
                GenerateBlob(GameState.groundMap, 3, areaList[i, 0], areaList[i, 1], areaList[i, 2] - 10, false);
                GenerateBlob(GameState.onMap, 0, areaList[i, 0], areaList[i, 1], areaList[i, 2] - 10, false);
            }

            // For r = 20: tile 2 is drawn out to distance 19, tile 3 out to 9, and this varied
            // tile 4 blob out to 6, plus 7 on angles whose variance is 0. That leaves a tile 3
            // band two or three cells wide.
            for (int i = 0; i < areaCount; i++)
            {
                GenerateBlob(GameState.groundMap, 4, areaList[i, 0], areaList[i, 1], areaList[i, 2] - 12, true);
                GenerateBlob(GameState.onMap, 0, areaList[i, 0], areaList[i, 1], areaList[i, 2] - 12, true);
            }

            // Vegetation code per circle: 3 with 90% chance, 4 with 9% (1/10 then 9/10), 5 with 1%
            // (1/10 then 1/10).
            for (int i = 0; i < areaCount; i++)
            {
                short type = 3;

                if (random.Next(10) == 0)
                {
                    type = 4;

                    if (random.Next(10) == 0)
                    {
                        type = 5;
                    }
                }

                // Drawn at radius minus 14, inside the tile 4 area; for radius 14 this is only the
                // centre cell.
                GenerateBlob(GameState.onMap, type, areaList[i, 0], areaList[i, 1], areaList[i, 2] - 14, true);
            }

            for (int i = 0; i < areaCount; i++)
            {
                // Only circles with radius 31 to 41 get a tile 5 core of radius 1 to 11; the 256
                // marker over it is cleared later in GenerateIslands.
                if (areaList[i, 2] > 30)
                {
                    GenerateBlob(GameState.groundMap, 5, areaList[i, 0], areaList[i, 1], areaList[i, 2] - 30, true);
                    GenerateBlob(GameState.onMap, 256, areaList[i, 0], areaList[i, 1], areaList[i, 2] - 30, true);
                }
            }

            for (int i = 0; i < areaCount; i++)
            {
                // Radius 37 to 41 adds a tile 6 core of radius 1 to 5, and each circle among these
                // whose index is a multiple of 5 also gets a stream.
                if (areaList[i, 2] > 36)
                {
                    GenerateBlob(GameState.groundMap, 6, areaList[i, 0], areaList[i, 1], areaList[i, 2] - 36, true);
                    GenerateBlob(GameState.onMap, 257, areaList[i, 0], areaList[i, 1], areaList[i, 2] - 36, true);

                    if (i % 5 == 0)
                    {
                        // The tile 2 stream runs inward from radius + 2 and skips cells of tile 6,
                        // 2 and 1, so it cuts a tile 2 line through the 3, 4 and 5 rings only.
                        GenerateStream(2, areaList[i, 0], areaList[i, 1], areaList[i, 2], true);
                    }
                }
            }

            // 512 samples from the island box widened by 21 on each side; only samples landing on
            // tile 5 or tile 4 can receive objects.
            for (int i = 0; i < 512; i++)
            {
                int tx = x + random.Next(width + 42) - halfWidth - 21;
                int tz = z + random.Next(depth + 42) - halfDepth - 21;

                if ((tx >= 0) && (tx < 1024) && (tz > 0) && (tz < 1023))
                {
                    // On tile 5: a 1 in 256 chance of object 55, otherwise 1 in 64 of 53.
                    if (GameState.groundMap[tx, tz] == 5)
                    {
                        if (random.Next(256) == 0)
                        {
                            GameState.onMap[tx, tz] = 55;
                        }
                        else if (random.Next(64) == 0)
                        {
                            GameState.onMap[tx, tz] = 53;
                        }
                    }
                    else if (GameState.groundMap[tx, tz] == 4)
                    {
                        // Only vegetated tile 4 cells (onMap 3, 4 or 5) change: 1/32 gives 12,
                        // then 1/32 of the rest gives 9, then 1/48 gives 15, about 3.1%, 3.0% and
                        // 2.0%.
                        if ((GameState.onMap[tx, tz] == 4) || (GameState.onMap[tx, tz] == 3) || (GameState.onMap[tx, tz] == 5))
                        {
                            if (random.Next(32) == 0)
                            {
                                GameState.onMap[tx, tz] = 12;
                            }
                            else if (random.Next(32) == 0)
                            {
                                GameState.onMap[tx, tz] = 9;
                            }
                            else if (random.Next(48) == 0)
                            {
                                GameState.onMap[tx, tz] = 15;
                            }
                        }

                        // A tile 4 cell touching tile 3 on any side gets object 18 one time in
                        // six, even if a code was just set above.
                        if ((GameState.groundMap[tx - 1, tz] == 3) || (GameState.groundMap[tx + 1, tz] == 3) || (GameState.groundMap[tx, tz - 1] == 3) || (GameState.groundMap[tx, tz + 1] == 3))
                        {
                            if (random.Next(6) == 0)
                            {
                                GameState.onMap[tx, tz] = 18;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same circle layers as the tropical builder up to tile 4, but every circle's
        /// inner area gets onMap 6 instead of vegetation, and there are no tile 6 cores or streams.
        /// Tile 5 cores still get the 256 marker, and the scatter only places 55 or 53 on tile 5.
        /// </summary>
        static private void GenerateToxicIsland(int x, int z, int width, int depth)
        {
            int halfWidth = width / 2;
            int halfDepth = depth / 2;

            int areaCount = 16 + random.Next(112);
            int[,] areaList = new int[areaCount, 3];

            for (int i = 0; i < areaCount; i++)
            {
                areaList[i, 0] = x + random.Next(width) - halfWidth;
                areaList[i, 1] = z + random.Next(depth) - halfDepth;
                areaList[i, 2] = 14 + random.Next(28);
            }

            for (int i = 0; i < areaCount; i++)
            {
                GenerateBlob(GameState.groundMap, 2, areaList[i, 0], areaList[i, 1], areaList[i, 2], false);
                GenerateBlob(GameState.onMap, 0, areaList[i, 0], areaList[i, 1], areaList[i, 2], false);
            }

            for (int i = 0; i < areaCount; i++)
            {
                GenerateBlob(GameState.groundMap, 3, areaList[i, 0], areaList[i, 1], areaList[i, 2] - 10, false);
                GenerateBlob(GameState.onMap, 0, areaList[i, 0], areaList[i, 1], areaList[i, 2] - 10, false);
            }

            for (int i = 0; i < areaCount; i++)
            {
                GenerateBlob(GameState.groundMap, 4, areaList[i, 0], areaList[i, 1], areaList[i, 2] - 12, true);
                GenerateBlob(GameState.onMap, 0, areaList[i, 0], areaList[i, 1], areaList[i, 2] - 12, true);
            }

            for (int i = 0; i < areaCount; i++)
            {
                // onMap 6 is what GenerateSettlement treats as wild land and what GenerateScenery
                // looks for when placing 251 and the purple object.
                GenerateBlob(GameState.onMap, 6, areaList[i, 0], areaList[i, 1], areaList[i, 2] - 14, true);
            }

            for (int i = 0; i < areaCount; i++)
            {
                if (areaList[i, 2] > 30)
                {
                    GenerateBlob(GameState.groundMap, 5, areaList[i, 0], areaList[i, 1], areaList[i, 2] - 30, true);
                    GenerateBlob(GameState.onMap, 256, areaList[i, 0], areaList[i, 1], areaList[i, 2] - 30, true);
                }
            }

            for (int i = 0; i < 512; i++)
            {
                int tx = x + random.Next(width + 42) - halfWidth - 21;
                int tz = z + random.Next(depth + 42) - halfDepth - 21;

                if ((tx >= 0) && (tx < 1024) && (tz >= 0) && (tz < 1024))
                {
                    if (GameState.groundMap[tx, tz] == 5)
                    {
                        if (random.Next(256) == 0)
                        {
                            GameState.onMap[tx, tz] = 55;
                        }
                        else if (random.Next(64) == 0)
                        {
                            GameState.onMap[tx, tz] = 53;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same as the tropical builder except the core layer: circles of radius 33 to 41 get a
        /// tile 7 core with marker 258, and each of those whose index is a multiple of 5 gets an
        /// outward tile 7 stream. The scatter on tile 5 favours 55 and 54.
        /// </summary>
        static private void GenerateVolcanicIsland(int x, int z, int width, int depth)
        {
            int halfWidth = width / 2;
            int halfDepth = depth / 2;

            int areaCount = 16 + random.Next(112);
            int[,] areaList = new int[areaCount, 3];

            for (int i = 0; i < areaCount; i++)
            {
                areaList[i, 0] = x + random.Next(width) - halfWidth;
                areaList[i, 1] = z + random.Next(depth) - halfDepth;
                areaList[i, 2] = 14 + random.Next(28);
            }

            for (int i = 0; i < areaCount; i++)
            {
                GenerateBlob(GameState.groundMap, 2, areaList[i, 0], areaList[i, 1], areaList[i, 2], false);
                GenerateBlob(GameState.onMap, 0, areaList[i, 0], areaList[i, 1], areaList[i, 2], false);
            }

            for (int i = 0; i < areaCount; i++)
            {
                GenerateBlob(GameState.groundMap, 3, areaList[i, 0], areaList[i, 1], areaList[i, 2] - 10, false);
                GenerateBlob(GameState.onMap, 0, areaList[i, 0], areaList[i, 1], areaList[i, 2] - 10, false);
            }

            for (int i = 0; i < areaCount; i++)
            {
                GenerateBlob(GameState.groundMap, 4, areaList[i, 0], areaList[i, 1], areaList[i, 2] - 12, true);
                GenerateBlob(GameState.onMap, 0, areaList[i, 0], areaList[i, 1], areaList[i, 2] - 12, true);
            }

            for (int i = 0; i < areaCount; i++)
            {
                short type = 3;

                if (random.Next(10) == 0)
                {
                    type = 4;

                    if (random.Next(10) == 0)
                    {
                        type = 5;
                    }
                }

                GenerateBlob(GameState.onMap, type, areaList[i, 0], areaList[i, 1], areaList[i, 2] - 14, true);
            }

            for (int i = 0; i < areaCount; i++)
            {
                if (areaList[i, 2] > 30)
                {
                    GenerateBlob(GameState.groundMap, 5, areaList[i, 0], areaList[i, 1], areaList[i, 2] - 30, true);
                    GenerateBlob(GameState.onMap, 256, areaList[i, 0], areaList[i, 1], areaList[i, 2] - 30, true);
                }
            }

            for (int i = 0; i < areaCount; i++)
            {
                // Radius 33 to 41 gives a tile 7 core of radius 1 to 9, drawn after tile 5 so it
                // replaces the middle of that core.
                if (areaList[i, 2] > 32)
                {
                    GenerateBlob(GameState.groundMap, 7, areaList[i, 0], areaList[i, 1], areaList[i, 2] - 32, true);
                    GenerateBlob(GameState.onMap, 258, areaList[i, 0], areaList[i, 1], areaList[i, 2] - 32, true);

                    if (i % 5 == 0)
                    {
                        // With up false the stream runs outward from distance 4 to below the
                        // radius, also skipping tiles 6, 2 and 1, so it paints tile 7 across the
                        // 3, 4 and 5 rings.
                        GenerateStream(7, areaList[i, 0], areaList[i, 1], areaList[i, 2], false);
                    }
                }
            }

            for (int i = 0; i < 512; i++)
            {
                int tx = x + random.Next(width + 42) - halfWidth - 21;
                int tz = z + random.Next(depth + 42) - halfDepth - 21;

                if ((tx >= 0) && (tx < 1024) && (tz > 0) && (tz < 1023))
                {
                    if (GameState.groundMap[tx, tz] == 5)
                    {
                        // On tile 5: 1 in 64 gives 55, otherwise 1 in 32 gives 54.
                        if (random.Next(64) == 0)
                        {
                            GameState.onMap[tx, tz] = 55;
                        }
                        else if (random.Next(32) == 0)
                        {
                            GameState.onMap[tx, tz] = 54;
                        }
                    }
                    else if (GameState.groundMap[tx, tz] == 4)
                    {
                        if ((GameState.onMap[tx, tz] == 4) || (GameState.onMap[tx, tz] == 3) || (GameState.onMap[tx, tz] == 5))
                        {
                            if (random.Next(32) == 0)
                            {
                                GameState.onMap[tx, tz] = 12;
                            }
                            else if (random.Next(32) == 0)
                            {
                                GameState.onMap[tx, tz] = 9;
                            }
                            else if (random.Next(48) == 0)
                            {
                                GameState.onMap[tx, tz] = 15;
                            }
                        }

                        if ((GameState.groundMap[tx - 1, tz] == 3) || (GameState.groundMap[tx + 1, tz] == 3) || (GameState.groundMap[tx, tz - 1] == 3) || (GameState.groundMap[tx, tz + 1] == 3))
                        {
                            if (random.Next(6) == 0)
                            {
                                GameState.onMap[tx, tz] = 18;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses only three layers: tile 2, tile 3, then a varied tile 5 core at radius minus 12 in
        /// place of tile 4. Rocky islands therefore have no tile 4 land for settlements or
        /// vegetation. The 256 marker empties that core, and the scatter then puts object 53 on
        /// about 1 in 64 samples that land on tile 5.
        /// </summary>
        static private void GenerateRockyIsland(int x, int z, int width, int depth)
        {
            int halfWidth = width / 2;
            int halfDepth = depth / 2;

            int areaCount = 16 + random.Next(112);
            int[,] areaList = new int[areaCount, 3];

            for (int i = 0; i < areaCount; i++)
            {
                areaList[i, 0] = x + random.Next(width) - halfWidth;
                areaList[i, 1] = z + random.Next(depth) - halfDepth;
                areaList[i, 2] = 14 + random.Next(28);
            }
            
            for (int i = 0; i < areaCount; i++)
            {
                GenerateBlob(GameState.groundMap, 2, areaList[i, 0], areaList[i, 1], areaList[i, 2], false);
                GenerateBlob(GameState.onMap, 0, areaList[i, 0], areaList[i, 1], areaList[i, 2], false);
            }

            for (int i = 0; i < areaCount; i++)
            {
                GenerateBlob(GameState.groundMap, 3, areaList[i, 0], areaList[i, 1], areaList[i, 2] - 10, false);
                GenerateBlob(GameState.onMap, 0, areaList[i, 0], areaList[i, 1], areaList[i, 2] - 10, false);
            }

            for (int i = 0; i < areaCount; i++)
            {
                GenerateBlob(GameState.groundMap, 5, areaList[i, 0], areaList[i, 1], areaList[i, 2] - 12, true);
                GenerateBlob(GameState.onMap, 256, areaList[i, 0], areaList[i, 1], areaList[i, 2] - 12, true);
            }

            for (int i = 0; i < 512; i++)
            {
                int tx = x + random.Next(width + 42) - halfWidth - 21;
                int tz = z + random.Next(depth + 42) - halfDepth - 21;

                if ((tx >= 0) && (tx < 1024) && (tz >= 0) && (tz < 1024))
                {
                    if (GameState.groundMap[tx, tz] == 5)
                    {
                        if (random.Next(64) == 0)
                        {
                            GameState.onMap[tx, tz] = 53;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Paints a filled disc by stepping through each whole degree and each integer distance
        /// from 1 to radius - 1, raising a cell to tile only when its value is lower; the centre is
        /// set outright. If the centre is off the map the whole blob is skipped, even parts that
        /// would be on it, and a radius of 1 or less paints only the centre.
        /// </summary>
        static private void GenerateBlob(short[,] map, short tile, int x, int z, int radius, bool variance)
        {
            if ((x >= 0) && (x < 1024) && (z >= 0) && (z < 1024))
            {
                int varianceThreshold = 6;

                map[x, z] = tile;

                for (int i = 0; i < 360; i++)
                {
                    for (int k = 1; k < radius; k++)
                    {
                        int radiusK = k;

                        // With variance on, steps beyond distance 6 are pulled in by that degree's
                        // shared amount; e.g. k = 10 at 90 degrees with variance 3 lands at
                        // distance 7, giving cell (x, z + 7), since cos times 7 truncates to 0.
                        if (variance && (radiusK > varianceThreshold))
                        {
                            radiusK -= radiusVariance[i];
                        }

                        // The int cast truncates toward zero, so negative offsets round toward the
                        // centre, e.g. -4.9 becomes -4.
                        int localX = x + (int)(Math.Cos(i * (Math.PI / 180)) * radiusK);
                        int localZ = z + (int)(Math.Sin(i * (Math.PI / 180)) * radiusK);

                        if ((localX >= 0) && (localX < 1024) && (localZ >= 0) && (localZ < 1024))
                        {
                            // Only raising values keeps the higher layers intact when the lower
                            // layers of later circles overlap them.
                            if (map[localX, localZ] < tile)
                            {
                                map[localX, localZ] = tile;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws a one-cell-wide path from a circle centre along a slowly drifting angle in
        /// half-cell steps, writing tile to ground and clearing onMap. Cells of ground 6, 2 or 1
        /// are skipped individually, and the rest of the path continues.
        /// </summary>
        static private void GenerateStream(short tile, int x, int z, int radius, bool up)
        {
            if ((x >= 0) && (x < 1024) && (z >= 0) && (z < 1024))
            {
                int start = random.Next(360);
                int offset = 0;

                if (up)
                {
                    // Inward variant: the distance falls from radius + 2 to 4 in steps of 0.5, 77
                    // points for radius 40. The offset is redrawn as -1, 0 or +1 one time in five.
                    for (float i = radius + 2; i >= 4; i -= 0.5f)
                    {
                        // The offset is applied before any redraw, so the first point sits at the
                        // start angle and the angle moves at most one degree per step.
                        start += offset;

                        if (random.Next(5) == 0)
                        {
                            offset = random.Next(3) - 1;
                        }

                        int localX = x + (int)(Math.Cos(start * (Math.PI / 180)) * i);
                        int localZ = z + (int)(Math.Sin(start * (Math.PI / 180)) * i);

                        if ((localX >= 0) && (localX < 1024) && (localZ >= 0) && (localZ < 1024))
                        {
                            if ((GameState.groundMap[localX, localZ] != 6) && (GameState.groundMap[localX, localZ] != 2) && (GameState.groundMap[localX, localZ] != 1))
                            {
                                GameState.groundMap[localX, localZ] = tile;
                                GameState.onMap[localX, localZ] = 0;
                            }
                        }
                    }
                }
                else
                {
                    // Outward variant: the distance rises from 4 to below the radius, with a
                    // redraw chance of one in ten so the path bends less; radius 40 gives 72
                    // points.
                    for (float i = 4; i < radius; i += 0.5f)
                    {
                        start += offset;

                        if (random.Next(10) == 0)
                        {
                            offset = random.Next(3) - 1;
                        }

                        int localX = x + (int)(Math.Cos(start * (Math.PI / 180)) * i);
                        int localZ = z + (int)(Math.Sin(start * (Math.PI / 180)) * i);

                        if ((localX >= 0) && (localX < 1024) && (localZ >= 0) && (localZ < 1024))
                        {
                            if ((GameState.groundMap[localX, localZ] != 6) && (GameState.groundMap[localX, localZ] != 2) && (GameState.groundMap[localX, localZ] != 1))
                            {
                                GameState.groundMap[localX, localZ] = tile;
                                GameState.onMap[localX, localZ] = 0;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 256 attempts, each at a random point that must already be tile 4. Coordinates stay in
        /// 8..1015, so the two-cell writes in GenerateSettlement stay on the map.
        /// </summary>
        static private void GenerateSettlements()
        {
            AddMessage(ProgramState.text.GetText("generateSettlements"));
            for (int i = 0; i < 256; i++)
            {
                short localX = (short)random.Next(8, 1016);
                short localZ = (short)random.Next(8, 1016);

                if (GameState.groundMap[localX, localZ] == 4)
                {
                    GenerateSettlement(localX, localZ);
                }
            }
        }

        /// <summary>
        /// Lays out a settlement around (x, z). Tame ones get a patchy 5 by 5 area of ground 9;
        /// both kinds get five onMap 32 objects on ground 9 and an entity.
        /// </summary>
        static private void GenerateSettlement(short x, short z)
        {
            bool wild = false;

            // Wild when onMap 6 sits at the centre or two cells away in a cardinal direction; wild
            // ones keep the surrounding ground and get only the fixed objects below.
            if ((GameState.onMap[x, z] == 6) || (GameState.onMap[x - 2, z] == 6) || (GameState.onMap[x + 2, z] == 6) || (GameState.onMap[x, z - 2] == 6) || (GameState.onMap[x, z + 2] == 6))
            {
                wild = true;
            }

            if (!wild)
            {
                GameState.groundMap[x, z] = 9;
                GameState.onMap[x, z] = 0;

                for (int localX = x - 2; localX <= x + 2; localX++)
                {
                    for (int localZ = z - 2; localZ <= z + 2; localZ++)
                    {
                        // Each of the 25 cells turns to ground 9 with onMap cleared at 50%; the
                        // corners are then set back to tile 4, rounding the shape.
                        if (random.Next(2) == 0)
                        {
                            GameState.groundMap[localX, localZ] = 9;
                            GameState.onMap[localX, localZ] = 0;
                        }
                    }
                }

                GameState.groundMap[x - 2, z - 2] = 4;
                GameState.groundMap[x + 2, z - 2] = 4;
                GameState.groundMap[x - 2, z + 2] = 4;
                GameState.groundMap[x + 2, z + 2] = 4;
            }

            // The five object cells are fixed offsets, e.g. (x - 2, z - 1) and (x, z + 2); ground
            // is forced to 9 under them, so they sit on ground 9 whatever the patch roll gave.
            GameState.onMap[x - 2, z - 1] = 32;
            GameState.onMap[x - 1, z - 2] = 32;
            GameState.onMap[x + 1, z - 2] = 32;
            GameState.onMap[x + 1, z + 1] = 32;
            GameState.onMap[x, z + 2] = 32;

            GameState.groundMap[x - 2, z - 1] = 9;
            GameState.groundMap[x - 1, z - 2] = 9;
            GameState.groundMap[x + 1, z - 2] = 9;
            GameState.groundMap[x + 1, z + 1] = 9;
            GameState.groundMap[x, z + 2] = 9;

            // Entity kind 1 marks a wild settlement and 0 a tame one; rigs use 3.
            GameUtil.AddEntity(GenerateSettlementName(), x, z, wild ? (byte)1 : (byte)0);
        }

        static private string GenerateSettlementName()
        {
            // Joins one random prefix with one or two random suffixes, since Next(1, 3) returns 1
            // or 2; two settlements can draw the same name.
            string name = Constant.SETTLEMENT_NAME_PREFIXES[random.Next(Constant.SETTLEMENT_NAME_PREFIXES.Length)];
            int length = random.Next(1, 3);

            for (int i = 0; i < length; i++)
            {
                name += Constant.SETTLEMENT_NAME_SUFFIXES[random.Next(Constant.SETTLEMENT_NAME_SUFFIXES.Length)];
            }

            return name;
        }

        /// <summary>
        /// Scatters 256 clusters of single-cell tile 5 rocks on tiles 1 to 3. Each rock needs all
        /// eight neighbours in tiles 1 to 3, so rocks never form next to island land of tile 4 or
        /// higher, or next to an earlier rock, whose tile 5 fails the test.
        /// </summary>
        static private void GenerateRocks()
        {
            AddMessage(ProgramState.text.GetText("generateRocks"));
            for (int i = 0; i < 256; i++)
            {
                int x = random.Next(8, 1015);
                int z = random.Next(8, 1015);

                // The bound 1 + Next(7) is drawn again at every check, so the loop ends the first
                // time k is not below the new draw, not after a fixed count.
                for (int k = 0; k < (1 + random.Next(7)); k++)
                {
                    // Offsets run from -4 to +3 around the cluster centre; with the centre in
                    // 8..1014, the neighbour reads stay within 3..1018.
                    int localX = x + random.Next(8) - 4;
                    int localZ = z + random.Next(8) - 4;

                    if ((GameState.groundMap[localX, localZ] == 1) || (GameState.groundMap[localX, localZ] == 2) || (GameState.groundMap[localX, localZ] == 3))
                    {
                        if (GameState.onMap[localX, localZ] == 0)
                        {
                            if (((GameState.groundMap[localX - 1, localZ] == 1) || (GameState.groundMap[localX - 1, localZ] == 2) || (GameState.groundMap[localX - 1, localZ] == 3)) && ((GameState.groundMap[localX + 1, localZ] == 1) || (GameState.groundMap[localX + 1, localZ] == 2) || (GameState.groundMap[localX + 1, localZ] == 3)) && ((GameState.groundMap[localX, localZ - 1] == 1) || (GameState.groundMap[localX, localZ - 1] == 2) || (GameState.groundMap[localX, localZ - 1] == 3)) && ((GameState.groundMap[localX, localZ + 1] == 1) || (GameState.groundMap[localX, localZ + 1] == 2) || (GameState.groundMap[localX, localZ + 1] == 3)) && ((GameState.groundMap[localX - 1, localZ - 1] == 1) || (GameState.groundMap[localX - 1, localZ - 1] == 2) || (GameState.groundMap[localX - 1, localZ - 1] == 3)) && ((GameState.groundMap[localX + 1, localZ - 1] == 1) || (GameState.groundMap[localX + 1, localZ - 1] == 2) || (GameState.groundMap[localX + 1, localZ - 1] == 3)) && ((GameState.groundMap[localX - 1, localZ + 1] == 1) || (GameState.groundMap[localX - 1, localZ + 1] == 2) || (GameState.groundMap[localX - 1, localZ + 1] == 3)) && ((GameState.groundMap[localX + 1, localZ + 1] == 1) || (GameState.groundMap[localX + 1, localZ + 1] == 2) || (GameState.groundMap[localX + 1, localZ + 1] == 3)))
                            {
                                GameState.groundMap[localX, localZ] = 5;

                                // 1 in 100 rocks get object 55; the first qualifying rock of the
                                // world carries object 62 instead, overwriting any 55, and sets
                                // the blue flag.
                                if (random.Next(100) == 0)
                                {
                                    GameState.onMap[localX, localZ] = 55;
                                }

                                if (!blueOrbPlaced)
                                {
                                    GameState.onMap[localX, localZ] = 62;
                                    blueOrbPlaced = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 512 random walks of 128 steps each set airMap to 1. Of 20 outcomes, 10 step +x, 8 step
        /// -x, and one each step +z and -z, so each walk drifts about 0.1 cell in +x per step,
        /// around 13 cells per walk. Both axes wrap at 1024, so a cloud crossing an edge continues
        /// on the opposite side.
        /// </summary>
        static private void GenerateClouds()
        {
            AddMessage(ProgramState.text.GetText("generateClouds"));
            for (int i = 0; i < 512; i++)
            {
                int x = random.Next(0, 1024);
                int z = random.Next(0, 1024);

                for (int k = 0; k < 128; k++)
                {
                    int m = random.Next(0, 20);

                    if (m < 10)
                    {
                        x++;
                    }

                    if (m == 10)
                    {
                        z++;
                    }

                    if (m == 11)
                    {
                        z--;
                    }

                    if (m > 11)
                    {
                        x--;
                    }

                    if (x >= 1024)
                    {
                        x -= 1024;
                    }

                    if (x < 0)
                    {
                        x += 1024;
                    }

                    if (z >= 1024)
                    {
                        z -= 1024;
                    }

                    if (z < 0)
                    {
                        z += 1024;
                    }

                    GameState.airMap[x, z] = 1;
                }
            }
        }

        /// <summary>
        /// Rows z = 0 and z = 1023 become tile 6 at every x; each cell of rows 1 and 1022 becomes 6
        /// nine times in ten, leaving a ragged inner edge. This runs after islands, settlements and
        /// rocks, overwriting their ground in those rows, and after the GenerateIslands pass, so
        /// their onMap values are left as they are.
        /// </summary>
        static private void GeneratePoles()
        {
            AddMessage(ProgramState.text.GetText("generatePoles"));
            for (int i = 0; i < 1024; i++)
            {
                GameState.groundMap[i, 0] = 6;

                if (random.Next(10) != 0)
                {
                    GameState.groundMap[i, 1] = 6;
                }

                if (random.Next(10) != 0)
                {
                    GameState.groundMap[i, 1022] = 6;
                }

                GameState.groundMap[i, 1023] = 6;
            }
        }

        /// <summary>
        /// Makes two independent draws per cell: 1 in 8192 turns vegetated tile 4 into object 252,
        /// and 1 in 4096 picks an object by ground tile: 254 on empty 3, 253 on empty 5, 255 on
        /// empty 6, and 251 on tile 4 carrying onMap 6. Over 1,048,576 cells that averages about
        /// 128 and 256 hits.
        /// </summary>
        static private void GenerateScenery()
        {
            AddMessage(ProgramState.text.GetText("generateScenery"));
            for (int i = 0; i < 1024; i++)
            {
                for (int k = 0; k < 1024; k++)
                {
                    if (random.Next(8192) == 0)
                    {
                        if (GameState.groundMap[i, k] == 4)
                        {
                            if ((GameState.onMap[i, k] == 4) || (GameState.onMap[i, k] == 3) || (GameState.onMap[i, k] == 5))
                            {
                                GameState.onMap[i, k] = 252;
                            }
                        }
                    }

                    if (random.Next(4096) == 0)
                    {
                        switch (GameState.groundMap[i, k])
                        {
                            case 3:
                                if (GameState.onMap[i, k] == 0)
                                {
                                    GameState.onMap[i, k] = 254;
                                }
                                break;
                            case 5:
                                if (GameState.onMap[i, k] == 0)
                                {
                                    GameState.onMap[i, k] = 253;
                                }
                                break;
                            case 6:
                                if (GameState.onMap[i, k] == 0)
                                {
                                    GameState.onMap[i, k] = 255;
                                }
                                break;
                            case 4:
                                if (GameState.onMap[i, k] == 6)
                                {
                                    GameState.onMap[i, k] = 251;
                                }
                                break;
                        }
                    }
                }
            }

            // Samples until a tile 5 cell touches tile 7 on a cardinal side and puts object 61
            // there; tile 7 comes only from volcanic cores and streams. The loop has no other
            // exit, so it relies on such a cell existing, and drawing 1..1022 keeps the neighbour
            // reads on the map.
            while (!redOrbPlaced)
            {
                int x = 1 + random.Next(1022);
                int z = 1 + random.Next(1022);

                if ((GameState.groundMap[x, z] == 5) && ((GameState.groundMap[x - 1, z] == 7) || (GameState.groundMap[x + 1, z] == 7) || (GameState.groundMap[x, z - 1] == 7) || (GameState.groundMap[x, z + 1] == 7)))
                {
                    GameState.onMap[x, z] = 61;
                    redOrbPlaced = true;
                }
            }

            // Same pattern for object 60 on any cell with onMap 6, which toxic islands create; the
            // 251 codes placed above take a few of those cells first.
            while (!purpleOrbPlaced)
            {
                int x = random.Next(1024);
                int z = random.Next(1024);

                if (GameState.onMap[x, z] == 6)
                {
                    GameState.onMap[x, z] = 60;
                    purpleOrbPlaced = true;
                }
            }
        }

        static private void GenerateRigs()
        {
            AddMessage(ProgramState.text.GetText("generateRigs"));
            for (int i = 0; i < 3; i++)
            {
                GenerateRig();
            }
        }

        /// <summary>
        /// Retries random cells until one is tile 1 with 32 cells of margin in x and 16 in z, then
        /// stamps a fixed pattern. This is a 9 by 5 tile 11 deck over x - 4..x + 4 and z - 2..z +
        /// 2, a tile 13 row at z + 3, and tile 12 at x ± 5 on rows z - 2 and z + 2. Tile 13 goes at
        /// x ± 5 on rows z - 1 and z + 3, plus seven tile 12 cells in the middle.
        /// </summary>
        static private void GenerateRig()
        {
            int x = -1;
            int z = -1;

            bool located = false;

            while (!located)
            {
                x = random.Next(1024);
                z = random.Next(1024);

                // Only the chosen centre is tested; the stamp overwrites whatever ground lies
                // around it.
                if ((GameState.groundMap[x, z] == 1) && (x - 32 >= 0) && (x + 32 < 1024) && (z - 16 >= 0) && (z + 16 < 1024))
                {
                    located = true;
                }
            }

            for (int i = x - 4; i <= x + 4; i++)
            {
                for (int k = z - 2; k <= z + 2; k++)
                {
                    GameState.groundMap[i, k] = 11;
                }

                GameState.groundMap[i, z + 2 + 1] = 13;
            }

            GameState.groundMap[x - 4 - 1, z - 2] = 12;
            GameState.groundMap[x + 4 + 1, z - 2] = 12;
            GameState.groundMap[x - 4 - 1, z + 2] = 12;
            GameState.groundMap[x + 4 + 1, z + 2] = 12;

            GameState.groundMap[x - 4 - 1, z + 0 + 1 - 2] = 13;
            GameState.groundMap[x + 4 + 1, z + 0 + 1 - 2] = 13;
            GameState.groundMap[x - 4 - 1, z + 2 + 1] = 13;
            GameState.groundMap[x + 4 + 1, z + 2 + 1] = 13;

            // The middle cells are the x - 1 and x + 1 columns over z - 1..z + 1 plus (x, z),
            // leaving (x, z - 1) and (x, z + 1) as deck.
            GameState.groundMap[x - 1, z - 1] = 12;
            GameState.groundMap[x - 1, z] = 12;
            GameState.groundMap[x - 1, z + 1] = 12;
            GameState.groundMap[x, z] = 12;
            GameState.groundMap[x + 1, z - 1] = 12;
            GameState.groundMap[x + 1, z] = 12;
            GameState.groundMap[x + 1, z + 1] = 12;

            // Only the first rig gets object 63, at (x - 3, z - 1) on its deck.
            if (nextRig == 0)
            {
                GameState.onMap[x - 3, z - 1] = 63;
            }

            // Named Platform plus a number from 100 to 998, stored as entity kind 3.
            GameUtil.AddEntity("Platform" + (100 + random.Next(899)), x, z, 3);
            nextRig++;
        }

        /// <summary>
        /// Allocates a new, empty eight-slot list; it must run before AddMessage, which writes into
        /// it.
        /// </summary>
        public static void ClearMessages()
        {
            messages = new string[8];
        }

        /// <summary>
        /// Shifts each line one slot toward the end, dropping the entry at index 7, and puts the
        /// new line at 0; e.g. after lines A then B the list reads B, A, then nulls.
        /// </summary>
        private static void AddMessage(string message)
        {
            for (int i = 7; i > 0; i--)
            {
                messages[i] = messages[i - 1];
            }

            messages[0] = message;
        }

        /// <summary>
        /// Returns the array itself, not a copy, so a caller holding it sees later AddMessage
        /// calls, while ClearMessages swaps in a new array that caller won't see.
        /// </summary>
        public static string[] GetMessages()
        {
            return messages;
        }
    }
}
