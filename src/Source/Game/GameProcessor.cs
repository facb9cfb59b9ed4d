/*
 * Runs one game tick: global key handling first, then the sub-processors chosen by
 * GameState.perspective, then world simulation gated by times from ProgramUtil.GetMillis. The
 * simulation edits the shared GameState grids (onMap, groundMap, airMap, floodFillMap and the
 * activeTiles list), all indexed [x, z] over 1024 by 1024 squares. At least 100 ms apart it runs
 * GameUtil's screen and settlement checks and 512 random square updates for plant growth, spores
 * and polar snow. At least a second apart it works powered water lifts, plant pickers and augers,
 * which flood-fill a neighbouring work yard to drop what they produce, and it shifts the air layer
 * one column west. The picked-resource, picked-from and last-filled fields carry results from
 * PickResource and FindYard back to ProcessTile while a single machine square is handled.
 */
using System;

namespace Game
{
    /// <summary>
    /// Owns one instance of each perspective's sub-processor plus the timers and scratch state for
    /// the world simulation; all world data it touches lives in the static GameState.
    /// </summary>
    internal class GameProcessor
    {
        /// <summary>
        /// A single generator serves every random roll in this instance, so the order of calls
        /// decides which roll each rule receives.
        /// </summary>
        private Random random = new Random();
        /// <summary>
        /// Output of PickResource for the current machine: -1 means nothing (the reset value, also
        /// left when a picker's target square is off the grid), 0 means a picker found nothing
        /// ripe, and a positive value is the on-map code to drop; ProcessTile only drops values
        /// above 0.
        /// </summary>
        private short pickedResource = 0;
        /// <summary>
        /// Code that replaces the harvested plant at pickedFromX/pickedFromZ; it stays -1 for water
        /// lifts, augers and picker misses, so ProcessTile leaves the source square alone for them.
        /// </summary>
        private short pickedTileResult = 0;
        /// <summary>
        /// Yard square chosen by FindYard; ProcessTile sets both to -1 before searching, and a -1
        /// afterwards means no empty yard square was reached, so nothing is placed.
        /// </summary>
        private int lastFilledX = 0;
        private int lastFilledZ = 0;
        /// <summary>
        /// Square a plant picker tries to harvest; only written for pickers, and only read when
        /// pickedTileResult is above -1, which only the picker branch can cause.
        /// </summary>
        private int pickedFromX = 0;
        private int pickedFromZ = 0;
        /// <summary>
        /// Millisecond stamps from ProgramUtil.GetMillis of the last run of each job in
        /// ProcessTimers; a job reruns once the current time reaches its stamp plus its interval.
        /// </summary>
        private long lastScreenCheckTime = 0;
        private long lastActiveTileCheckTime = 0;
        private long lastAirMovementTime = 0;
        private long lastRandomTime = 0;
        private Beeper beeper;
        private Input input;
        private CharacterCreationProcessor characterCreationProcessor;
        /// <summary>
        /// One sub-processor per perspective group; Process decides which of them run on each tick.
        /// </summary>
        private OverheadProcessor overheadProcessor;
        private ManipulationProcessor manipulationProcessor;
        private FlyingProcessor flyingProcessor;
        private DirigibleProcessor dirigibleProcessor;
        private SettlementProcessor settlementProcessor;
        private ShopProcessor shopProcessor;
        private MapProcessor mapProcessor;

        /// <summary>
        /// Every sub-processor receives the same Input and Beeper objects as this class, so they
        /// all read the same key state.
        /// </summary>
        public GameProcessor(Input input, Beeper beeper)
        {
            this.input = input;
            this.beeper = beeper;
            
            characterCreationProcessor = new CharacterCreationProcessor(input, beeper);
            overheadProcessor = new OverheadProcessor(input, beeper);
            manipulationProcessor = new ManipulationProcessor(input, beeper);
            flyingProcessor = new FlyingProcessor(input, beeper);
            dirigibleProcessor = new DirigibleProcessor(input, beeper);
            settlementProcessor = new SettlementProcessor(input, beeper);
            shopProcessor = new ShopProcessor(input, beeper);
            mapProcessor = new MapProcessor(input, beeper);
        }

        /// <summary>
        /// ProcessGeneral runs before the perspective switch, so a quit requested this tick still
        /// lets the current perspective's processors run once; ProcessTimers runs afterwards in
        /// every perspective, character creation included, so the world keeps simulating whichever
        /// screen is shown. A perspective outside 0 to 4 runs only these two steps.
        /// </summary>
        public void Process()
        {
            ProcessGeneral();
            
            switch (GameState.perspective)
            {
                // Perspective 0 runs only character creation.
                case 0:
                    characterCreationProcessor.Process();
                    break;
                // Perspective 1 runs overhead, flying and manipulation in that order, so each one
                // sees any GameState changes made by the one before it this tick.
                case 1:
                    overheadProcessor.Process();
                    flyingProcessor.Process();
                    manipulationProcessor.Process();
                    break;
                // In perspectives 2 and 4 the overhead processor gets only its movement timer
                // called with the current time, not its full Process.
                case 2:
                    dirigibleProcessor.Process();
                    overheadProcessor.ProcessMovementTimer(ProgramUtil.GetMillis());
                    break;
                // Perspective 3 runs the shop before the settlement.
                case 3:
                    shopProcessor.Process();
                    settlementProcessor.Process();
                    break;
                case 4:
                    mapProcessor.Process();
                    overheadProcessor.ProcessMovementTimer(ProgramUtil.GetMillis());
                    break;
            }
            
            ProcessTimers();
        }

        /// <summary>
        /// Process events that can occur in any scene.
        /// </summary>
        private void ProcessGeneral()
        {
            // change graphics
            if (input.f1Key)
            {
                // F1 flips the debug display flag and F3 the UI flag; each flips once for every
                // Process call in which its input flag is true.
                ProgramState.showDebug = !ProgramState.showDebug;
            }
            if (input.f3Key)
            {
                ProgramState.showUi = !ProgramState.showUi;
            }

            // Q switches the program to save mode, clears the on-screen message and starts the
            // thread returned by WriteUtil.GetNewSaveThread, keeping a reference in
            // WriteUtil.saveThread.
            if (input.qKey)
            {
                // quit now
                ProgramState.mode = Constant.MODE_SAVE;
                // The starting saving tick differs between Windows and other platforms.
                ProgramState.savingTick = (ProgramUtil.isWindows) ? 15 : 40;
                ProgramState.worldExists = false; // to avoid re-writing the map file to give the impression of completion
                // clear any message so it doesn't linger onto the saving screen
                ProgramUtil.SetMessage(null);
                WriteUtil.saveThread = WriteUtil.GetNewSaveThread();
                WriteUtil.saveThread.Start();
            }
        }

        /// <summary>
        /// Process recurring events.
        /// </summary>
        private void ProcessTimers()
        {
            // One clock read serves all four checks, so jobs with the same interval stay in step
            // with each other.
            long currentTime = ProgramUtil.GetMillis();
            // Each stamp is set to the current time rather than to the old stamp plus the
            // interval, so a slow tick pushes later runs back instead of triggering catch-up runs.
            if (currentTime >= lastScreenCheckTime + 100)
            {
                GameUtil.CheckScreenForActiveTiles();
                GameUtil.CheckSettlementsForNearest();
                lastScreenCheckTime = currentTime;
            }
            // Active machines are worked at most once per second.
            if (currentTime >= lastActiveTileCheckTime + 1000)
            {
                CheckActiveTiles();
                lastActiveTileCheckTime = currentTime;
            }
            if (currentTime >= lastRandomTime + 100)
            {
                // 512 updates every 100 ms is about 5,120 a second; since the first square of each
                // update is drawn from 1022 by 1022 interior squares (1,044,484), any one square
                // is picked on average about once every 204 seconds.
                for (int r = 0; r < 512; r++)
                {
                    ProcessRandom();
                }
                lastRandomTime = currentTime;
            }
            // The air layer moves one column west at most once per second.
            if (currentTime >= lastAirMovementTime + 1000)
            {
                ProcessAir();
                lastAirMovementTime = currentTime;
            }
        }

        /// <summary>
        /// Check to see which tiles are active, then process them accordingly.
        /// </summary>
        private void CheckActiveTiles()
        {
            // reset flood fill map
            for (int x = 0; x < 1024; x++)
            {
                for (int z = 0; z < 1024; z++)
                {
                    GameState.floodFillMap[x, z] = false;
                }
            }

            // activeTiles holds (x, z) pairs in slots 0 up to lastActiveTile; a pair of -1 marks
            // an empty slot.
            short tileX;
            short tileZ;
            // process each tile
            for (int t = 0; t < GameState.lastActiveTile; t++)
            {
                tileX = GameState.activeTiles[t, 0];
                tileZ = GameState.activeTiles[t, 1];
                // Empty slots are skipped, and removed entries are blanked in place, never
                // compacted, so the loop length stays at lastActiveTile.
                if (tileX > -1 && tileZ > -1)
                {
                    // A square that no longer holds an active tile type is taken off the list;
                    // squares still active go to ProcessTile, which only acts on water lifts,
                    // plant pickers and augers.
                    if (GameUtil.TileTypeIsActive(GameState.onMap[tileX, tileZ]))
                    {
                        ProcessTile(tileX, tileZ);
                    }
                    else
                    {
                        // remove from list
                        GameState.activeTiles[t, 0] = -1;
                        GameState.activeTiles[t, 1] = -1;
                    }
                }
            }
        }

        /// <summary>
        /// Process an active tile.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="z"></param>
        private void ProcessTile(short x, short z)
        {
            // Resetting the fill result here lets the check after the search tell whether FindYard
            // found a square for this machine, rather than reusing the previous machine's result.
            lastFilledX = -1;
            lastFilledZ = -1;

            // For a machine on the grid edge, the neighbour reads at x - 1, x + 1, z - 1 or z + 1
            // throw IndexOutOfRangeException; the catch ends this machine's turn, and as onMap is
            // only written after the search finishes, the map is left unchanged.
            try
            {
                switch (GameState.onMap[x, z])
                {
                    case Constants.ON_WATER_LIFT:
                    case Constants.ON_PLANT_PICKER:
                    case Constants.ON_AUGER:
                        // A machine only works while GameUtil.TileIsPowered reports power for its
                        // square.
                        if (GameUtil.TileIsPowered(x, z))
                        {
                            // can we actually lift anything?
                            PickResource(x, z);
                            // For -1 or 0 nothing is dropped, so an auger's missed 1 in 20 roll or
                            // a picker's empty target uses up that machine's turn for this second.
                            if (pickedResource > 0)
                            {
                                // clear the marks of an earlier tile's fill so that tiles sharing a yard each find a square
                                System.Array.Clear(GameState.floodFillMap);
                                // could be anywhere in the flood fill - prefer the ground adjacent first or last if not available
                                if (GameState.groundMap[x, z - 1] == Constants.GT_WORK_YARD_GROUND && GameState.onMap[x, z - 1] == 0)
                                {
                                    // The first four branches start the fill from an empty yard
                                    // square beside the machine, tried north (z - 1), east, south,
                                    // then west; only when no such square exists do the last four
                                    // start from an occupied yard square.
                                    FindYard(x, z - 1, false);
                                }
                                else if (GameState.groundMap[x + 1, z] == Constants.GT_WORK_YARD_GROUND && GameState.onMap[x + 1, z] == 0)
                                {
                                    FindYard(x + 1, z, false);
                                }
                                else if (GameState.groundMap[x, z + 1] == Constants.GT_WORK_YARD_GROUND && GameState.onMap[x, z + 1] == 0)
                                {
                                    FindYard(x, z + 1, false);
                                }
                                else if (GameState.groundMap[x - 1, z] == Constants.GT_WORK_YARD_GROUND && GameState.onMap[x - 1, z] == 0)
                                {
                                    FindYard(x - 1, z, false);
                                }
                                else if (GameState.groundMap[x, z - 1] == Constants.GT_WORK_YARD_GROUND && GameState.onMap[x, z - 1] != 0)
                                {
                                    // With overlookResources true the fill crosses occupied yard
                                    // squares, so an empty square deeper in the yard can still be
                                    // found.
                                    FindYard(x, z - 1, true);
                                }
                                else if (GameState.groundMap[x + 1, z] == Constants.GT_WORK_YARD_GROUND && GameState.onMap[x + 1, z] != 0)
                                {
                                    FindYard(x + 1, z, true);
                                }
                                else if (GameState.groundMap[x, z + 1] == Constants.GT_WORK_YARD_GROUND && GameState.onMap[x, z + 1] != 0)
                                {
                                    FindYard(x, z + 1, true);
                                }
                                else if (GameState.groundMap[x - 1, z] == Constants.GT_WORK_YARD_GROUND && GameState.onMap[x - 1, z] != 0)
                                {
                                    FindYard(x - 1, z, true);
                                }

                                // The item lands on the last empty square the fill recorded, which
                                // is usually not the square beside the machine; for a picker the
                                // harvested plant is only reset to its sprout once the fruit has
                                // been placed.
                                if (lastFilledX > -1 && lastFilledZ > -1)
                                {
                                    GameState.onMap[lastFilledX, lastFilledZ] = pickedResource;
                                    if (pickedTileResult > -1)
                                    {
                                        GameState.onMap[pickedFromX, pickedFromZ] = pickedTileResult;
                                    }
                                }
                            }
                        }
                        break;
                }
            }
            catch (System.IndexOutOfRangeException)
            {
            }
        }

        /// <summary>
        /// Get the next work yard square recursively.
        /// If overlookResources is true, the work yard must either be free or must contain a resource that can be taken to put the item in the proper space
        /// </summary>
        /// <param name="x"></param>
        /// <param name="z"></param>
        private void FindYard(int x, int z, bool overlookResources)
        {
            // The fill stops at anything that is not yard ground, at squares already marked in
            // this search and, in strict mode, at occupied squares; the floodFillMap marks keep
            // the recursion from revisiting squares and looping forever.
            if (!(GameState.groundMap[x, z] == Constants.GT_WORK_YARD_GROUND && (overlookResources || GameState.onMap[x, z] == 0)) ||
                GameState.floodFillMap[x, z])
            {
                return;
            }
            
            // Marking before recursing means each square is entered at most once per search.
            GameState.floodFillMap[x, z] = true;
            // Both modes record only empty squares, and every empty square visited overwrites the
            // one before, so the result is the last empty square the fill reaches.
            if (overlookResources)
            {
                if (GameState.onMap[x, z] == 0)
                {
                    lastFilledX = x;
                    lastFilledZ = z;
                }
            }
            else
            {
                lastFilledX = x;
                lastFilledZ = z;
            }
            
            // The depth-first order south, north, west, east decides which empty square comes
            // last; e.g. for a machine at (10, 10) with a straight yard column (10, 9), (10, 8),
            // (10, 7), the fill records (10, 9), then (10, 8), then (10, 7), so the item goes to
            // (10, 7), the far end.
            FindYard(x, z + 1, overlookResources);
            FindYard(x, z - 1, overlookResources);
            FindYard(x - 1, z, overlookResources);
            FindYard(x + 1, z, overlookResources);
        }

        /// <summary>
        /// Determine what resource to pick up based on the water lift position.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="z"></param>
        private void PickResource(short x, short z)
        {
            // Both outputs start at -1 so any tile type or roll that sets nothing leaves
            // ProcessTile with nothing to drop and no source square to change.
            pickedResource = -1;
            pickedTileResult = -1;

            switch (GameState.onMap[x, z])
            {
                case Constants.ON_WATER_LIFT:
                    // determine what we're picking up based on what the land beneath is
                    if (GameUtil.GroundTileIsType(x, z, Constants.GT_ARABLE_SOIL))
                    {
                        // random.Next(100) returns 0 to 99, so on arable soil a water lift gives a
                        // gemstone 1 time in 100 and pottable water otherwise; on any other ground
                        // it gives nothing.
                        if (random.Next(100) == 0)
                        {
                            pickedResource = Constants.ON_GEMSTONE;
                        }
                        else
                        {
                            pickedResource = Constants.ON_POTTABLE_WATER;
                        }
                    }
                    break;
                case Constants.ON_PLANT_PICKER:
                    // take anything that's ready to pick from another tile
                    pickedFromX = x + random.Next(5) - 2;
                    // random.Next(5) - 2 gives an offset of -2 to 2 on each axis, so the picker
                    // tries one square of the 5 by 5 block centred on itself, its own square
                    // included; e.g. a picker at (0, 5) rolling 0 for x tries x = -2, which the
                    // bounds check rejects, leaving pickedResource at -1.
                    pickedFromZ = z + random.Next(5) - 2;
                    if (pickedFromX >= 0 && pickedFromX < 1024 && pickedFromZ >= 0 && pickedFromZ < 1024)
                    {
                        // Only mature plants are harvested, each going back to its sprout stage
                        // and giving its crop; anything else gives 0, which ProcessTile treats as
                        // nothing to drop.
                        switch (GameState.onMap[pickedFromX, pickedFromZ])
                        {
                            case Constants.ON_BUBBLE_PLANT:
                                pickedTileResult = Constants.ON_BUBBLE_PLANT_SPROUT;
                                pickedResource = Constants.ON_BUBBLE_FRUIT;
                                break;
                            case Constants.ON_ORACOT_PLANT:
                                pickedTileResult = Constants.ON_ORACOT_PLANT_SPROUT;
                                pickedResource = Constants.ON_ORACOT_FRUIT;
                                break;
                            case Constants.ON_COTTON_PLANT:
                                pickedTileResult = Constants.ON_COTTON_PLANT_SPROUT;
                                pickedResource = Constants.ON_QUILTING;
                                break;
                            case Constants.ON_GARLIC_PLANT:
                                pickedTileResult = Constants.ON_GARLIC_PLANT_SPROUT;
                                pickedResource = Constants.ON_CLOVE_OF_GARLIC;
                                break;
                            default:
                                pickedResource = 0;
                                break;
                        }
                    }
                    break;
                case Constants.ON_AUGER:
                    // The && short-circuits, so off arable soil no random number is drawn; on
                    // arable soil an auger makes ceramic 1 time in 20.
                    if (GameUtil.GroundTileIsType(x, z, Constants.GT_ARABLE_SOIL) && random.Next(20) == 0)
                    {
                        pickedResource = Constants.ON_CERAMIC;
                    }
                    break;
            }
        }

        /// <summary>
        /// Process tiles based on a random number.
        /// </summary>
        private void ProcessRandom()
        {
            // random.Next(1, 1023) returns 1 to 1022, so every neighbour read below at x ± 1 and z
            // ± 1 stays inside the 0 to 1023 grid.
            int x = random.Next(1, 1023);
            int z = random.Next(1, 1023);
            // The starting content is kept so the spore check further down judges the square by
            // what it held before this call changed it.
            short wasOn = GameState.onMap[x, z];

            switch (wasOn)
            {
                case Constants.ON_BUBBLE_PLANT_SEED: // grow, depending on ground
                case Constants.ON_BUBBLE_PLANT_SPROUT:
                case Constants.ON_ORACOT_PLANT_SEED:
                case Constants.ON_ORACOT_PLANT_SPROUT:
                case Constants.ON_COTTON_PLANT_SEED:
                case Constants.ON_COTTON_PLANT_SPROUT:
                    // Growth uses onMap[x, z]++, which moves to the next numeric tile code; a seed
                    // only becomes its sprout and a sprout its mature plant while each plant's
                    // three codes stay consecutive. Water is taken from the first wet neighbour
                    // found, checked west, east, north, south, and at most one stage is gained per
                    // call.
                    if (GameUtil.GroundTileIsType(x, z, Constants.GT_ARABLE_SOIL))
                    {
                        // can grow
                        if (GameUtil.TileIsWet(x - 1, z))
                        {
                            // grow plant
                            GameState.onMap[x, z]++;
                            // remove water
                            GameState.onMap[x - 1, z] = 0;
                        }
                        else if (GameUtil.TileIsWet(x + 1, z))
                        {
                            // grow plant
                            GameState.onMap[x, z]++;
                            // remove water
                            GameState.onMap[x + 1, z] = 0;
                        }
                        else if (GameUtil.TileIsWet(x, z - 1))
                        {
                            // grow plant
                            GameState.onMap[x, z]++;
                            // remove water
                            GameState.onMap[x, z - 1] = 0;
                        }
                        else if (GameUtil.TileIsWet(x, z + 1))
                        {
                            // grow plant
                            GameState.onMap[x, z]++;
                            // remove water
                            GameState.onMap[x, z + 1] = 0;
                        }
                    }
                    else
                    {
                        // can't grow
                        GameState.onMap[x, z] = 0;
                        // Off arable soil the seedling is removed, and fine sand beneath it turns
                        // to arable soil, so a later seed there can grow; the spore check below
                        // then sees arable soil under the old sprout value.
                        if (GameUtil.GroundTileIsType(x, z, Constants.GT_FINE_SAND))
                        {
                            GameState.groundMap[x, z] = Constants.GT_ARABLE_SOIL;
                        }
                    }
                    break;
                case Constants.ON_GARLIC_PLANT_SEED: // die or grow, depending on ground
                case Constants.ON_GARLIC_PLANT_SPROUT:
                    // Garlic on arable soil grows only when a fine sand square sits beside it and
                    // a wet square also does; without sand it simply waits, while on any other
                    // ground it is removed.
                    if (GameState.groundMap[x, z] == Constants.GT_ARABLE_SOIL)
                    {
                        if (GameUtil.GroundTileIsType(x - 1, z, Constants.GT_FINE_SAND) ||
                            GameUtil.GroundTileIsType(x + 1, z, Constants.GT_FINE_SAND) ||
                            GameUtil.GroundTileIsType(x, z - 1, Constants.GT_FINE_SAND) ||
                            GameUtil.GroundTileIsType(x, z + 1, Constants.GT_FINE_SAND))
                        {
                            // can grow
                            if (GameUtil.TileIsWet(x - 1, z))
                            {
                                // grow plant
                                GameState.onMap[x, z]++;
                                // remove water
                                GameState.onMap[x - 1, z] = 0;
                            }
                            else if (GameUtil.TileIsWet(x + 1, z))
                            {
                                // grow plant
                                GameState.onMap[x, z]++;
                                // remove water
                                GameState.onMap[x + 1, z] = 0;
                            }
                            else if (GameUtil.TileIsWet(x, z - 1))
                            {
                                // grow plant
                                GameState.onMap[x, z]++;
                                // remove water
                                GameState.onMap[x, z - 1] = 0;
                            }
                            else if (GameUtil.TileIsWet(x, z + 1))
                            {
                                // grow plant
                                GameState.onMap[x, z]++;
                                // remove water
                                GameState.onMap[x, z + 1] = 0;
                            }
                        }
                    }
                    else // ground not arable
                    {
                        GameState.onMap[x, z] = 0;
                    }
                    break;
                case Constants.ON_TREE_SAPPLING: // grow sappling
                    // A tree sapling on arable soil becomes a woody sapling the first time its
                    // square is picked; on other ground it is removed.
                    if (GameState.groundMap[x, z] == Constants.GT_ARABLE_SOIL)
                    {
                        GameState.onMap[x, z] = Constants.ON_WOODY_SAPPLING;
                    }
                    else
                    {
                        GameState.onMap[x, z] = 0;
                    }
                    break;
                case Constants.ON_WOODY_SAPPLING: // grow tree or die
                    if (GameState.groundMap[x, z] == Constants.GT_ARABLE_SOIL)
                    {
                        // random.Next(3) gives 0, 1 or 2, so spruce, oak and yew each have a
                        // one-in-three chance and every roll is handled.
                        switch (random.Next(3))
                        {
                            case 0: // spruce tree
                                GameState.onMap[x, z] = Constants.ON_SPRUCE_TREE;
                                break;
                            case 1: // oak tree
                                GameState.onMap[x, z] = Constants.ON_OAK_TREE;
                                break;
                            case 2: // yew tree
                                GameState.onMap[x, z] = Constants.ON_YEW_TREE;
                                break;
                        }
                    }
                    else
                    {
                        GameState.onMap[x, z] = 0;
                    }
                    break;
                case Constants.ON_SNOWMAN:
                    // A snowman on any ground other than settled snow becomes a clove of garlic.
                    if (GameState.groundMap[x, z] != Constants.GT_SETTLED_SNOW)
                    {
                        GameState.onMap[x, z] = Constants.ON_CLOVE_OF_GARLIC;
                    }
                    break;
            }
            
            // plants beside shallow water release spores
            switch (wasOn)
            {
                // This switch reads wasOn, so mature plants release spores even though the growth
                // switch ignores them, and a sprout that just grew still counts; seeds are not
                // included.
                case Constants.ON_BUBBLE_PLANT_SPROUT:
                case Constants.ON_BUBBLE_PLANT:
                case Constants.ON_ORACOT_PLANT_SPROUT:
                case Constants.ON_ORACOT_PLANT:
                case Constants.ON_COTTON_PLANT_SPROUT:
                case Constants.ON_COTTON_PLANT:
                    // see if on arable soil
                    if (GameUtil.GroundTileIsType(x, z, Constants.GT_ARABLE_SOIL))
                    {
                        // require at least one adjacent shallow water square
                        if (GameUtil.GroundTileIsType(x - 1, z, Constants.GT_SHALLOW_WATER) ||
                            GameUtil.GroundTileIsType(x + 1, z, Constants.GT_SHALLOW_WATER) ||
                            GameUtil.GroundTileIsType(x, z - 1, Constants.GT_SHALLOW_WATER) ||
                            GameUtil.GroundTileIsType(x, z + 1, Constants.GT_SHALLOW_WATER))
                        {
                            // put spores in the air above it
                            GameState.airMap[x, z] = Constants.AT_SPORES;
                        }
                    }
                    break;
            }

            // A second, independent square is drawn over the full 0 to 1023 range; only z values
            // 0, 1, 1022 and 1023 change anything, 4 of the 1024 possible, so about 2 of each
            // batch of 512 draws turn a square to settled snow.
            x = random.Next(0, 1024);
            z = random.Next(0, 1024);

            if (z >= 0 && z < 2)
            {
                // north - make ground settled snow
                if (GameState.groundMap[x, z] != Constants.GT_SETTLED_SNOW)
                {
                    GameState.groundMap[x, z] = Constants.GT_SETTLED_SNOW;
                }
            }
            if (z >= 1022 && z < 1024)
            {
                // south - make ground settled snow
                if (GameState.groundMap[x, z] != Constants.GT_SETTLED_SNOW)
                {
                    GameState.groundMap[x, z] = Constants.GT_SETTLED_SNOW;
                }
            }
        }

        /// <summary>
        /// Process air tiles.
        /// </summary>
        private void ProcessAir()
        {
            // first move everything to the west
            for (int z = 0; z < 1024; z++)
            {
                // Rows are walked west to east, and each cell first takes the air of its eastern
                // neighbour, so the bird and spore rules below act on air that has already moved
                // this pass.
                for (int x = 0; x < 1024; x++)
                {
                    if (x < 1023)
                    {
                        GameState.airMap[x, z] = GameState.airMap[x + 1, z];
                    }
                    else
                    {
                        GameState.airMap[1023, z] = GameState.airMap[0, z];
                    }

                    short onTile = GameState.onMap[x, z];
                    
                    // birds randomly appear to the west of trees
                    if (x > 0 && GameState.airMap[x, z] == 0 && random.Next(2048) == 0)
                    {
                        // A bird appears 1 time in 2048 for each empty air cell above a tree, in
                        // the air over the western square if that square holds nothing; the x > 0
                        // guard keeps x - 1 on the grid, and the western cell has already shifted
                        // this pass, so the bird waits there until the next pass moves it.
                        if (GameState.onMap[x - 1, z] == 0 && (onTile == Constants.ON_OAK_TREE || onTile == Constants.ON_SPRUCE_TREE || onTile == Constants.ON_YEW_TREE))
                        {
                            GameState.airMap[x - 1, z] = Constants.AT_BIRD;
                        }
                    }
                    // birds settle on trees
                    if (GameState.airMap[x, z] == Constants.AT_BIRD && (onTile == Constants.ON_OAK_TREE || onTile == Constants.ON_SPRUCE_TREE || onTile == Constants.ON_YEW_TREE))
                    {
                        // A bird over any tree leaves the air.
                        GameState.airMap[x, z] = 0;
                    }
                    // spores vanish over deep sea or poison trees
                    if (GameState.airMap[x, z] == Constants.AT_SPORES)
                    {
                        // Spores over deep sea vanish; spores over a tree turn it poisonous, are
                        // used up, and put one new spore in the air of a square chosen at random
                        // from the 3 by 3 block around it, which may be the same square.
                        if (GameState.groundMap[x, z] == Constants.GT_DEEP_SEA)
                        {
                            GameState.airMap[x, z] = 0;
                        }
                        else if (GameState.onMap[x, z] == Constants.ON_SPRUCE_TREE || GameState.onMap[x, z] == Constants.ON_OAK_TREE || GameState.onMap[x, z] == Constants.ON_YEW_TREE)
                        {
                            GameState.onMap[x, z] = Constants.ON_POISONOUS_TREE;
                            GameState.airMap[x, z] = 0;
                            // random.Next(3) - 1 gives -1, 0 or 1 on each axis; the bounds check
                            // drops a spore that would land off the grid, e.g. at x = 0 with an
                            // offset of -1.
                            int seedX = x + random.Next(3) - 1;
                            int seedZ = z + random.Next(3) - 1;
                            if (seedX >= 0 && seedX < 1024 && seedZ >= 0 && seedZ < 1024)
                            {
                                GameState.airMap[seedX, seedZ] = Constants.AT_SPORES;
                            }
                        }
                    }
                }
            }
        }
    }
}
