/*
 * Implements the game rules that act on GameState. These cover resetting and placing the player,
 * clearing fog, fitting components to the current blimp, tracking entities and settlements,
 * classifying tiles, keeping the active-tile list and laying out the settlement scene. Positions
 * are map tiles [x, z]: fog wraps x around the map width, while the other tile checks clip at the
 * map edges. CheckWorldForActiveTiles marks every active-tile row free and rebuilds the list,
 * which AddActiveTile relies on; CheckScreenForActiveTiles only adds to that list. Settlement
 * objects are generated once and cached in static fields until another settlement is entered.
 */
using System;
using System.Collections.Generic;

namespace Game
{
    class GameUtil
    {
        /// <summary>
        /// The fog clearing reaches this many rows above and below the player, and twice as many
        /// columns to each side.
        /// </summary>
        const int FOG_RADIUS = 10;
        const short SPEECH_BUBBLE_TICKS = 50;

        //The settlement whose objects were last laid out, and those objects
        static Entity laidOutSettlement;
        static TownObject[] backgroundObjects;
        static TownObject[] foregroundObjects;

        //Player

        public static void ResetPlayer()
        {
            // Starts a new game with the pilot avatar, three components, one saw table and 10
            // glint, with the whole map covered by fog.
            GameState.playerAvatar = new Avatar("Pilot", 1, 0, 0, 14, 0, 6, 4);
            // Nine slots is the largest blimp's count. The DART set below uses only the first
            // three, exactly the ones filled here.
            GameState.components = new byte[9];
            GameState.components[0] = Constants.C_ENGINE;
            GameState.components[1] = Constants.C_PROPELLER;
            GameState.components[2] = Constants.C_BALLOON;
            GameState.inventory = new short[16, 2];
            InventoryUtil.Give(GameState.inventory, Constants.ON_SAW_TABLE);
            GameState.glint = 10;
            GameState.fogMap = new bool[1024, 1024];
            GameState.perspective = 0;
            GameState.playerBlimp = BlimpType.DART;
            GameState.playerX = GameState.playerY = GameState.playerZ = 0;
            GameState.playerRealX = GameState.playerRealY = GameState.playerRealZ = 0;
            GameState.playerVelocityX = GameState.playerVelocityY = GameState.playerVelocityZ = 0;
            GameState.lastMovementX = Constant.DIRECTION_TYPE_POSITIVE;
            GameState.characterCreationOption = 0;
            GameState.manipulate = false;
            GameState.buildOption = 0;
            // -1 means no settlement, which is also what GetNearestTownIndex returns when none is
            // near.
            GameState.hoveringOverTown = GameState.markerOverTown = -1;
            GameState.dirigibleView = (byte)DirigibleView.Info;
            GameState.componentMarker = 0;
            GameState.craftingMenu = null;
            GameState.currentInventorySlot = 0;
            // -1 here and in inObject: outside every settlement and every building.
            GameState.inSettlement = -1;
            GameState.inObject = -1;
            GameState.townX = 0;
            GameState.shopping = false;
            GameState.speechBubble = null;
            ProgramState.typedString = null;
            ProgramState.typing = false;
        }

        /// <summary>
        /// Moves the player straight to a tile by setting both the whole and the fractional
        /// position, then clears fog around it. Velocity is left unchanged.
        /// </summary>
        public static void PositionPlayer(int x, int z)
        {
            GameState.playerX = x;
            GameState.playerZ = z;
            GameState.playerRealX = x;
            GameState.playerRealZ = z;
            UncoverFog(x, z);
        }

        /// <summary>
        /// Sets the height first, then hands the x and z work to the two-argument overload.
        /// </summary>
        public static void PositionPlayer(int x, int y, int z)
        {
            GameState.playerY = y;
            GameState.playerRealY = y;
            PositionPlayer(x, z);
        }

        /// <summary>
        /// True if velocity on any axis is nonzero.
        /// </summary>
        public static bool PlayerIsMoving()
        {
            return GameState.playerVelocityX != 0 || GameState.playerVelocityY != 0 || GameState.playerVelocityZ != 0;
        }

        /// <summary>
        /// Switching to perspective 3 resets townX, inObject and shopping. The walk therefore
        /// starts at townX 0, outside any building, whatever state the last visit left.
        /// </summary>
        public static void SetPerspective(byte perspective)
        {
            GameState.perspective = perspective;
            if (perspective == 3)
            {
                GameState.townX = 0;
                GameState.inObject = -1;
                GameState.shopping = false;
            }
        }

        //Only letters and single spaces, as a name is saved between commas
        public static string SanitizeName(string name)
        {
            // Example: "  Ann  Lee!! " trims to "Ann  Lee!!". The second space and the marks are
            // dropped, giving "Ann Lee".
            string sanitized = "";
            foreach (char character in name.Trim())
            {
                // A space is kept only if the text so far doesn't end in one. Runs of spaces
                // therefore collapse to one, even when dropped characters separated them.
                if (char.IsLetter(character) || (character == ' ' && !sanitized.EndsWith(" ")))
                {
                    sanitized += character;
                }
            }
            // Cutting at 20 characters can leave a space at the end, which the second Trim
            // removes.
            return sanitized.Length > 20 ? sanitized.Substring(0, 20).Trim() : sanitized;
        }

        //Fog

        public static void UncoverFog(int x, int z)
        {
            // Visits a 41 by 21 box and keeps the cells where dx*dx + 4*dz*dz <= 400. At dz = 5,
            // |dx| reaches 17; at dz = 10, only dx = 0 qualifies.
            for (int dz = -FOG_RADIUS; dz <= FOG_RADIUS; dz++)
            {
                for (int dx = -FOG_RADIUS * 2; dx <= FOG_RADIUS * 2; dx++)
                {
                    //Characters are twice as tall as they are wide, so the clearing is twice as wide
                    if (dx * dx + dz * dz * 4 <= FOG_RADIUS * FOG_RADIUS * 4 && z + dz >= 0 && z + dz < Constant.MAP_HEIGHT)
                    {
                        // x wraps, so the clearing continues across the left and right map edges.
                        // Rows off the map were skipped by the check above.
                        GameState.fogMap[WrapX(x + dx), z + dz] = true;
                    }
                }
            }
        }

        /// <summary>
        /// Rows off the map count as covered. x wraps as in UncoverFog.
        /// </summary>
        public static bool FogVisible(int x, int z)
        {
            return z >= 0 && z < Constant.MAP_HEIGHT && GameState.fogMap[WrapX(x), z];
        }

        static int WrapX(int x)
        {
            // The added width and second modulo make negative x wrap as well: -1 becomes MAP_WIDTH
            // - 1, where a plain % would give -1.
            return (x % Constant.MAP_WIDTH + Constant.MAP_WIDTH) % Constant.MAP_WIDTH;
        }

        //Blimp and components

        public static void SetBlimp(byte blimp)
        {
            GameState.playerBlimp = blimp;
            byte slotCount = GetSlotCountForBlimp(blimp);
            //Components that don't fit the new blimp go to the inventory
            for (int slot = slotCount; slot < GameState.components.Length; slot++)
            {
                // Example: going from a 6-slot DERIGIBLE to a 3-slot DART returns any components
                // in slots 3 to 5 to the inventory as items.
                if (GameState.components[slot] > 0)
                {
                    InventoryUtil.Give(GameState.inventory, GetItemFromComponent(GameState.components[slot]));
                    GameState.components[slot] = 0;
                }
            }
            // Keeps the component cursor on a slot the new blimp has. With 3 slots, the cursor is
            // capped at 2.
            if (GameState.componentMarker >= slotCount)
            {
                GameState.componentMarker = (byte)(slotCount - 1);
            }
        }

        /// <summary>
        /// DART has 3 slots and DERIGIBLE has 6. Any other type gets 9, the length of the
        /// components array.
        /// </summary>
        public static byte GetSlotCountForBlimp(byte blimp)
        {
            switch (blimp)
            {
                case BlimpType.DART:
                    return 3;
                case BlimpType.DERIGIBLE:
                    return 6;
                default:
                    return 9;
            }
        }

        public static bool ComponentIsPresent(byte component)
        {
            return CountComponents(component) > 0;
        }

        public static int CountComponents(byte component)
        {
            int count = 0;
            // Slots beyond the current blimp's count are ignored, even when they hold a component.
            for (int slot = 0; slot < GetSlotCountForBlimp(GameState.playerBlimp); slot++)
            {
                if (GameState.components[slot] == component)
                {
                    count++;
                }
            }
            return count;
        }

        public static byte GetComponentFromItem(short item)
        {
            // Item numbers from ON_ENGINE and component numbers from C_ENGINE run in parallel, so
            // an offset converts one to the other. A non-component item gives 0, the empty-slot
            // value.
            return TileTypeIsComponent(item) ? (byte)(item - Constants.ON_ENGINE + Constants.C_ENGINE) : (byte)0;
        }

        public static short GetItemFromComponent(byte component)
        {
            // Inverse of GetComponentFromItem, with no range check, so it expects a real
            // component.
            return (short)(component - Constants.C_ENGINE + Constants.ON_ENGINE);
        }

        public static bool TileTypeIsComponent(short tile)
        {
            // The components are exactly the items from ON_ENGINE to ON_FURNACE inclusive.
            return tile >= Constants.ON_ENGINE && tile <= Constants.ON_FURNACE;
        }

        //Entities

        public static void AddEntity(string name, int x, int z, byte type)
        {
            // Searches only the used part of the array, looking for a hole left by RemoveEntity.
            int index = Array.IndexOf(GameState.entities, null, 0, GameState.entityCount);
            if (index < 0)
            {
                // With no hole and no room left, the entity is not added and nothing reports it.
                if (GameState.entityCount >= GameState.entities.Length)
                {
                    return;
                }
                index = GameState.entityCount;
                GameState.entityCount++;
            }
            // Coordinates are stored as short.
            GameState.entities[index] = new Entity(name, (short)x, (short)z, type);
        }

        /// <summary>
        /// Clears every entity on the tile, not just the first. It leaves null holes rather than
        /// shifting entries, so stored indexes such as inSettlement keep pointing at the same
        /// entities.
        /// </summary>
        public static void RemoveEntity(int x, int z)
        {
            for (int i = 0; i < GameState.entityCount; i++)
            {
                if (GameState.entities[i] != null && GameState.entities[i].x == x && GameState.entities[i].z == z)
                {
                    GameState.entities[i] = null;
                }
            }
        }

        public static void CheckSettlementsForNearest()
        {
            GameState.hoveringOverTown = GetNearestTownIndex(GameState.playerX, GameState.playerZ);
        }

        //The settlement (entity type 0, or 1 in the wild) whose grounds hold the tile, else -1
        public static short GetNearestTownIndex(int x, int z)
        {
            short nearest = -1;
            int nearestDistance = int.MaxValue;
            for (short i = 0; i < GameState.entityCount; i++)
            {
                Entity entity = GameState.entities[i];
                if (entity != null && entity.type <= 1)
                {
                    int dx = Math.Abs(entity.x - x);
                    int dz = Math.Abs(entity.z - z);
                    // A settlement's grounds are a box reaching 8 tiles in x and 4 in z. Among the
                    // settlements whose box holds the tile, the smallest dx + dz wins, and a tie
                    // keeps the lower index. For example, dx=3, dz=2 (sum 5) beats dx=6, dz=0 (sum
                    // 6). x is not wrapped here.
                    if (dx <= 8 && dz <= 4 && dx + dz < nearestDistance)
                    {
                        nearest = i;
                        nearestDistance = dx + dz;
                    }
                }
            }
            return nearest;
        }

        //Tiles

        public static bool GroundTileIsType(int x, int z, short type)
        {
            // An off-map tile never matches any type.
            return x >= 0 && x < Constant.MAP_WIDTH && z >= 0 && z < Constant.MAP_HEIGHT && GameState.groundMap[x, z] == type;
        }

        public static bool TileTypeIsFoundation(short groundTile)
        {
            switch (groundTile)
            {
                case Constants.GT_FINE_SAND:
                case Constants.GT_ARABLE_SOIL:
                case Constants.GT_ROCKS_AND_BOULDERS:
                case Constants.GT_SETTLED_SNOW:
                case Constants.GT_WORK_YARD_GROUND:
                case Constants.GT_BOARDS:
                case Constants.GT_SHINY_GROUND:
                case Constants.GT_DUSTY_GROUND:
                    return true;
                default:
                    return false;
            }
        }

        //What can be picked up into the inventory: sapplings, seeds, produce, materials and components
        public static bool TileTypeIsResource(short onTile)
        {
            switch (onTile)
            {
                case Constants.ON_TREE_SAPPLING:
                case Constants.ON_BUBBLE_PLANT_SEED:
                case Constants.ON_ORACOT_PLANT_SEED:
                case Constants.ON_COTTON_PLANT_SEED:
                case Constants.ON_GARLIC_PLANT_SEED:
                    return true;
                default:
                    // Besides the seed and sappling cases above, every tile from ON_BUBBLE_FRUIT
                    // to ON_PLANK counts, and so does every component.
                    return (onTile >= Constants.ON_BUBBLE_FRUIT && onTile <= Constants.ON_PLANK) || TileTypeIsComponent(onTile);
            }
        }

        public static bool TileTypeIsActive(short onTile)
        {
            // The activeTiles list tracks exactly these three types.
            return onTile == Constants.ON_WATER_LIFT || onTile == Constants.ON_PLANT_PICKER || onTile == Constants.ON_AUGER;
        }

        //Windmills and watermills power two tiles around them, heat pumps four
        public static bool TileIsPowered(int x, int z)
        {
            // Scans a 9 by 9 square. A heat pump anywhere in the square powers the tile, but a
            // windmill or watermill does so only within the inner 5 by 5. Only the _ACTIVE
            // variants count. The square is clipped at the map edges, with no x wrap.
            for (int dx = -4; dx <= 4; dx++)
            {
                for (int dz = -4; dz <= 4; dz++)
                {
                    if (x + dx >= 0 && x + dx < Constant.MAP_WIDTH && z + dz >= 0 && z + dz < Constant.MAP_HEIGHT)
                    {
                        short onTile = GameState.onMap[x + dx, z + dz];
                        bool nearby = Math.Abs(dx) <= 2 && Math.Abs(dz) <= 2;
                        if (onTile == Constants.ON_HEAT_PUMP_ACTIVE || (nearby && (onTile == Constants.ON_WINDMILL_ACTIVE || onTile == Constants.ON_WATERMILL_ACTIVE)))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public static bool TileIsWet(int x, int z)
        {
            // Only a pottable water tile on the map counts as wet.
            return x >= 0 && x < Constant.MAP_WIDTH && z >= 0 && z < Constant.MAP_HEIGHT && GameState.onMap[x, z] == Constants.ON_POTTABLE_WATER;
        }

        //Active tiles, kept in GameState.activeTiles

        public static void CheckScreenForActiveTiles()
        {
            //Tiles that stopped being active leave gaps, which are filled first
            GameState.firstUnusedActiveTile = 0;
            for (int screenX = 0; screenX < ProgramState.screenWidth; screenX++)
            {
                for (int screenZ = 0; screenZ < ProgramState.screenHeight; screenZ++)
                {
                    // The screen cell at (midScreenX, midScreenY) maps to the player's tile, and
                    // every other cell is offset from it.
                    int x = GameState.playerX + screenX - ProgramState.midScreenX;
                    int z = GameState.playerZ + screenZ - ProgramState.midScreenY;
                    if (x >= 0 && x < Constant.MAP_WIDTH && z >= 0 && z < Constant.MAP_HEIGHT && TileTypeIsActive(GameState.onMap[x, z]))
                    {
                        // AddActiveTile skips tiles already listed, so a rescan adds only new
                        // ones. This method never frees rows.
                        AddActiveTile(x, z);
                    }
                }
            }
        }

        public static void CheckWorldForActiveTiles()
        {
            // Marks every row free (-1), so AddActiveTile can treat any x above -1 as taken.
            for (int i = 0; i < GameState.activeTiles.GetLength(0); i++)
            {
                GameState.activeTiles[i, 0] = -1;
                GameState.activeTiles[i, 1] = -1;
            }
            GameState.firstUnusedActiveTile = 0;
            GameState.lastActiveTile = 0;
            // Scans the whole map, unlike the screen-only check.
            for (int x = 0; x < Constant.MAP_WIDTH; x++)
            {
                for (int z = 0; z < Constant.MAP_HEIGHT; z++)
                {
                    if (TileTypeIsActive(GameState.onMap[x, z]))
                    {
                        AddActiveTile(x, z);
                    }
                }
            }
        }

        static void AddActiveTile(int x, int z)
        {
            // The duplicate check stops at lastActiveTile, since no row past it has been filled
            // since the last rebuild.
            for (int t = 0; t < GameState.lastActiveTile; t++)
            {
                if (GameState.activeTiles[t, 0] == x && GameState.activeTiles[t, 1] == z)
                {
                    return;
                }
            }
            // Skips taken rows. Example: with rows [A, free, B], lastActiveTile 3 and search start
            // 0, a new tile C skips row 0 and goes into row 1. The search start then moves to 2,
            // and lastActiveTile stays 3.
            while (GameState.firstUnusedActiveTile < GameState.activeTiles.GetLength(0) && GameState.activeTiles[GameState.firstUnusedActiveTile, 0] > -1)
            {
                GameState.firstUnusedActiveTile++;
            }
            // When every row is taken, the tile is not tracked.
            if (GameState.firstUnusedActiveTile >= GameState.activeTiles.GetLength(0))
            {
                return;
            }
            GameState.activeTiles[GameState.firstUnusedActiveTile, 0] = (short)x;
            GameState.activeTiles[GameState.firstUnusedActiveTile, 1] = (short)z;
            GameState.firstUnusedActiveTile++;
            GameState.lastActiveTile = Math.Max(GameState.lastActiveTile, GameState.firstUnusedActiveTile);
        }

        //Settlements

        public static TownObject[] GetCurrentBackgroundObjects()
        {
            // Lays out or reuses the current settlement first, so the cached arrays belong to this
            // settlement. Inside a building, the scene is a single wall, built fresh on each call.
            LayOutSettlement();
            if (GameState.inObject > -1)
            {
                return new TownObject[] { new TownObject(Constant.OBJECT_TYPE_WALL, 0, -4, 1) };
            }
            // Outdoors, the cached array itself is returned, so every caller shares it.
            return backgroundObjects;
        }

        public static TownObject[] GetCurrentForegroundObjects()
        {
            LayOutSettlement();
            if (GameState.inObject > -1)
            {
                //Inside a hut someone lives behind a window; inside a shop the clerk stands behind the counter
                byte building = foregroundObjects[GameState.inObject].type;
                if (building == Constants.Y_HUT)
                {
                    return new TownObject[] { new TownObject(Constant.OBJECT_TYPE_WINDOW, -25, -10, 1), new TownObject(Constant.OBJECT_TYPE_PERSON, 25, 0, 1) };
                }
                // Any building other than a hut or a food shop gets the large clerk.
                byte clerk = building == Constants.Y_FOOD_SHOP ? Constants.Y_STORE_CLERK : Constants.Y_STORE_CLERK_LARGE;
                return new TownObject[] { new TownObject(Constant.OBJECT_TYPE_WINDOW, -25, -10, 1), new TownObject(clerk, 25, -2, 1), new TownObject(Constant.OBJECT_TYPE_COUNTER, 25, 0, 1) };
            }
            return foregroundObjects;
        }

        //Each settlement's objects come from a generator seeded by where it stands, so they are the same at every visit
        static void LayOutSettlement()
        {
            // Requires inSettlement to be a valid index. The layout is cached by entity reference,
            // so a settlement that is already laid out is not generated again.
            Entity settlement = GameState.entities[GameState.inSettlement];
            if (settlement == laidOutSettlement)
            {
                return;
            }
            // x * MAP_HEIGHT + z differs for every tile whose z lies in the map, so each
            // settlement gets its own seed.
            Random random = new Random(settlement.x * Constant.MAP_HEIGHT + settlement.z);
            bool wild = settlement.type == 1;

            List<TownObject> background = new List<TownObject>();
            // Each layer is a run of objects with random spacing: mountains every 50 to 99,
            // distant trees every 30 to 69 and near trees every 80 to 139.
            for (int x = -200; x <= 200; x += 50 + random.Next(50))
            {
                background.Add(new TownObject(Constant.OBJECT_TYPE_MOUNTAIN, x, -4, 0.2f));
            }
            for (int x = -180; x <= 180; x += 30 + random.Next(40))
            {
                // Wild settlements (type 1) use poison trees.
                background.Add(new TownObject(wild ? Constant.OBJECT_TYPE_DISTANT_POISON_TREE : Constant.OBJECT_TYPE_DISTANT_TREE, x, -6, 0.5f));
            }
            for (int x = -160; x <= 160; x += 80 + random.Next(60))
            {
                background.Add(new TownObject(wild ? Constant.OBJECT_TYPE_FOREGROUND_POISON_TREE : Constant.OBJECT_TYPE_FOREGROUND_TREE, x, -8, 0.8f));
            }

            //Buildings stand 50 apart, the smaller things between them
            List<byte> buildings = new List<byte> { Constants.Y_FOOD_SHOP, Constants.Y_SUPPLIES_SHOP, Constants.Y_HUT, Constants.Y_HUT, Constants.Y_HUT };
            List<byte> things = new List<byte> { Constants.Y_NOTICE_BOARD, Constants.Y_CAT, Constants.Y_PERSON, Constants.Y_PERSON, Constants.Y_BARREL, Constants.Y_BARREL };
            int[] buildingPlaces = { -150, -100, -50, 50, 100, 150 };
            int[] thingPlaces = { -125, -75, -25, 25, 75, 125 };
            List<TownObject> foreground = new List<TownObject>();
            // There are five buildings for six places. A place may be skipped, with a 1 in 3
            // chance, only while more places than buildings remain, so after one skip every
            // remaining place is filled. Every building is placed and exactly one place stays
            // empty; with no skip it is 150, because the buildings run out.
            for (int i = 0; i < buildingPlaces.Length && buildings.Count > 0; i++)
            {
                if (buildings.Count < buildingPlaces.Length - i && random.Next(3) == 0)
                {
                    continue;
                }
                // Picking at random and then removing gives a random order with no building placed
                // twice.
                int pick = random.Next(buildings.Count);
                foreground.Add(new TownObject(buildings[pick], buildingPlaces[i], 0, 1));
                buildings.RemoveAt(pick);
            }
            // There are six things for six places, so each thing is placed once, in random order.
            // A cat is placed at -5 rather than 0.
            foreach (int x in thingPlaces)
            {
                int pick = random.Next(things.Count);
                foreground.Add(new TownObject(things[pick], x, things[pick] == Constants.Y_CAT ? -5 : 0, 1));
                things.RemoveAt(pick);
            }

            backgroundObjects = background.ToArray();
            foregroundObjects = foreground.ToArray();
            // Set last, this marks the new arrays as belonging to this settlement.
            laidOutSettlement = settlement;
        }

        public static void SetSpeechBubble(string speech, Avatar avatar)
        {
            GameState.speechBubble = speech;
            GameState.speechBubbleAvatar = avatar;
            // Each new line restarts the count at 50 ticks, replacing any bubble already showing.
            GameState.speechBubbleTick = SPEECH_BUBBLE_TICKS;
        }
    }
}
