/*
 * Applies the player's edits to the map while manipulate mode is on. Process reads the clock once
 * and hands it to ProcessManipulation, which moves an on-screen marker, cycles the build menu,
 * converts the marker to map coordinates and dispatches harvest, clear, build, collect and toggle
 * actions against GameState.onMap and GameState.groundMap. ProcessTimers then unfurls the marker
 * readout once the marker has rested. Actions report through the shared Beeper and the message or
 * warning line. Between frames the class keeps only the timestamps of the last marker move and
 * readout step, plus a counter reused by Collect; all other state lives in the static GameState.
 */
using System;

namespace Game {
    class ManipulationProcessor {
        /// <summary>
        /// One generator shared by all instances, created once in the static constructor; it drives
        /// the bonus-drop rolls in Harvest.
        /// </summary>
        private static readonly Random random;

        /// <summary>
        /// Running total for the flood fill in SearchYardForResource. Collect zeroes it before each
        /// search and reads it afterwards, so it only holds a meaningful value during one Collect
        /// call.
        /// </summary>
        private short resourceCount;

        /// <summary>
        /// Time of the last marker step; ProcessTimers waits 500 ms after it before showing the
        /// readout.
        /// </summary>
        private long lastMarkerMovementTime;
        /// <summary>
        /// Time of the last readout unfurl step, used to space the steps more than 50 ms apart.
        /// </summary>
        private long lastMarkerReadoutUnfurlTime;

        private Beeper beeper;
        private Input input;

        static ManipulationProcessor() {
            random = new Random();
        }

        /// <summary>
        /// Input is only read in ProcessManipulation; Beeper gives the audio feedback for the
        /// actions.
        /// </summary>
        public ManipulationProcessor(Input input, Beeper beeper) {
            this.input = input;
            this.beeper = beeper;
        }

        /// <summary>
        /// Does nothing unless manipulate mode is on, which the n key toggles in OverheadProcessor.
        /// The single timestamp keeps both steps on the same clock reading.
        /// </summary>
        public void Process() {
            if (GameState.manipulate) {
                long currentTime = ProgramUtil.GetMillis();
                ProcessManipulation(currentTime);
                ProcessTimers(currentTime);
            }
        }

        /// <summary>
        /// Marker coordinates are screen cells. Each arrow key moves one cell and stops at the
        /// screen edge. It also stamps the move time and hides the readout, so ProcessTimers
        /// restarts its wait. Several arrow flags in one frame are all applied, so a diagonal step
        /// is possible.
        /// </summary>
        private void ProcessManipulation(long currentTime) {
            if (input.leftKey) {
                if (GameState.markerX > 0) {
                    GameState.markerX--;
                    lastMarkerMovementTime = currentTime;
                    GameState.showMarkerReadout = false;
                }
            }
            if (input.rightKey) {
                if (GameState.markerX < ProgramState.screenWidth - 1) {
                    GameState.markerX++;
                    lastMarkerMovementTime = currentTime;
                    GameState.showMarkerReadout = false;
                }
            }
            if (input.upKey) {
                if (GameState.markerZ > 0) {
                    GameState.markerZ--;
                    lastMarkerMovementTime = currentTime;
                    GameState.showMarkerReadout = false;
                }
            }
            if (input.downKey) {
                if (GameState.markerZ < ProgramState.screenHeight - 1) {
                    GameState.markerZ++;
                    lastMarkerMovementTime = currentTime;
                    GameState.showMarkerReadout = false;
                }
            }

            // Ctrl+down and Ctrl+up cycle through BUILD_MENU with wrap-around: with five entries,
            // down from 4 gives 0 and up from 0 gives 4.
            if (input.ctrlDownKey) {
                if (GameState.buildOption < Constant.BUILD_MENU.Length - 1) {
                    GameState.buildOption++;
                }
                else {
                    GameState.buildOption = 0;
                }
            }
            if (input.ctrlUpKey) {
                if (GameState.buildOption > 0) {
                    GameState.buildOption--;
                }
                else {
                    GameState.buildOption = (short)(Constant.BUILD_MENU.Length - 1);
                }
            }

            // Screen-to-map conversion in which the screen centre maps to the player's tile. With
            // playerX 100, midScreenX 40 and markerX 43, markerRealX is 103. Near the map edges
            // the result can fall outside the map, which the range check below rules out.
            int markerRealX = GameState.playerX + GameState.markerX - ProgramState.midScreenX;
            int markerRealZ = GameState.playerZ + GameState.markerZ - ProgramState.midScreenY;
            // Recomputed every frame even when no action key is pressed. A value of -1 is taken
            // below as not over a town, and only then are harvest, clear, build and collect
            // allowed.
            GameState.markerOverTown = GameUtil.GetNearestTownIndex(markerRealX, markerRealZ);

            // The marker must lie on the map before any tile is read or changed.
            if (markerRealX >= 0 && markerRealX < Constant.MAP_WIDTH && markerRealZ >= 0 && markerRealZ < Constant.MAP_HEIGHT) {
                if (GameState.markerOverTown == -1) {
                    if (input.hKey) {
                        Harvest(markerRealX, markerRealZ);
                    }
                    if (input.cKey) {
                        Clear(markerRealX, markerRealZ);
                    }
                    if (input.spaceKey) {
                        Build(markerRealX, markerRealZ, Constant.BUILD_MENU[GameState.buildOption]);
                    }
                    if (input.lKey) {
                        // Collect only starts from yard ground; on other ground the key is
                        // ignored.
                        if (GameState.groundMap[markerRealX, markerRealZ] == Constant.GROUND_TYPE_YARD) {
                            Collect(markerRealX, markerRealZ);
                        }
                    }
                }
                // Toggling works over towns too, since it sits outside the town check.
                if (input.oKey) {
                    ToggleTile(markerRealX, markerRealZ);
                }
            }
        }

        /// <summary>
        /// Chooses by what stands on the tile. Each crop or tree case gives its produce and may
        /// roll a bonus seed or sappling. Trees and the woody sappling are then emptied, while
        /// plants drop back to their sprout stage and can be harvested again. Any other resource
        /// tile is picked up as one item. Anything else is refused with a warning and the tile is
        /// left as is.
        /// </summary>
        private void Harvest(int x, int z) {
            switch (GameState.onMap[x, z]) {
                case Constants.ON_SPRUCE_TREE:
                case Constants.ON_OAK_TREE: {
                    beeper.BeepAcknowledge();
                    ProgramUtil.SetMessage(ProgramState.text.GetText("harvested") + ProgramState.text.GetOnTileName(Constants.ON_STACK_OF_WOOD) + " (x2)");
                    InventoryUtil.Give(GameState.inventory, Constants.ON_STACK_OF_WOOD, 1);
                    // random.Next(6) returns 0 to 5, so a sappling comes one time in six; the same
                    // pattern gives one in sixteen and one in four in the cases below.
                    if (random.Next(6) == 0) {
                        ProgramUtil.SetMessage(ProgramState.text.GetText("harvested") + ProgramState.text.GetOnTileName(Constants.ON_TREE_SAPPLING));
                        InventoryUtil.Give(GameState.inventory, Constants.ON_TREE_SAPPLING, 1);
                    }
                    GameState.onMap[x, z] = Constant.ON_TYPE_NOTHING;
                    break;
                }
                case Constants.ON_YEW_TREE: {
                    beeper.BeepAcknowledge();
                    ProgramUtil.SetMessage(ProgramState.text.GetText("harvested") + ProgramState.text.GetOnTileName(Constants.ON_STACK_OF_WOOD) + " (x3)");
                    InventoryUtil.Give(GameState.inventory, Constants.ON_STACK_OF_WOOD, 2);
                    if (random.Next(6) == 0) {
                        ProgramUtil.SetMessage(ProgramState.text.GetText("harvested") + ProgramState.text.GetOnTileName(Constants.ON_TREE_SAPPLING));
                        InventoryUtil.Give(GameState.inventory, Constants.ON_TREE_SAPPLING, 2);
                    }
                    GameState.onMap[x, z] = Constant.ON_TYPE_NOTHING;
                    break;
                }
                case Constants.ON_WOODY_SAPPLING: {
                    beeper.BeepAcknowledge();
                    ProgramUtil.SetMessage(ProgramState.text.GetText("harvested") + ProgramState.text.GetOnTileName(Constants.ON_STACK_OF_WOOD));
                    InventoryUtil.Give(GameState.inventory, Constants.ON_STACK_OF_WOOD, 1);
                    if (random.Next(16) == 0) {
                        ProgramUtil.SetMessage(ProgramState.text.GetText("harvested") + ProgramState.text.GetOnTileName(Constants.ON_TREE_SAPPLING));
                        InventoryUtil.Give(GameState.inventory, Constants.ON_TREE_SAPPLING, 1);
                    }
                    GameState.onMap[x, z] = Constant.ON_TYPE_NOTHING;
                    break;
                }
                case Constants.ON_BUBBLE_PLANT: {
                    beeper.BeepAcknowledge();
                    ProgramUtil.SetMessage(ProgramState.text.GetText("harvested") + ProgramState.text.GetOnTileName(Constants.ON_BUBBLE_FRUIT));
                    InventoryUtil.Give(GameState.inventory, Constants.ON_BUBBLE_FRUIT, 1);
                    if (random.Next(4) == 0) {
                        ProgramUtil.SetMessage(ProgramState.text.GetText("harvested") + ProgramState.text.GetOnTileName(Constants.ON_BUBBLE_PLANT_SEED));
                        InventoryUtil.Give(GameState.inventory, Constants.ON_BUBBLE_PLANT_SEED, 1);
                    }
                    // The plant is not removed but reset to its sprout, which keeps the crop on
                    // the tile.
                    GameState.onMap[x, z] = Constants.ON_BUBBLE_PLANT_SPROUT;
                    break;
                }
                case Constants.ON_ORACOT_PLANT: {
                    beeper.BeepAcknowledge();
                    ProgramUtil.SetMessage(ProgramState.text.GetText("harvested") + ProgramState.text.GetOnTileName(Constants.ON_ORACOT_FRUIT));
                    InventoryUtil.Give(GameState.inventory, Constants.ON_ORACOT_FRUIT, 1);
                    if (random.Next(4) == 0) {
                        ProgramUtil.SetMessage(ProgramState.text.GetText("harvested") + ProgramState.text.GetOnTileName(Constants.ON_ORACOT_PLANT_SEED));
                        InventoryUtil.Give(GameState.inventory, Constants.ON_ORACOT_PLANT_SEED, 1);
                    }
                    GameState.onMap[x, z] = Constants.ON_ORACOT_PLANT_SPROUT;
                    break;
                }
                case Constants.ON_COTTON_PLANT: {
                    beeper.BeepAcknowledge();
                    ProgramUtil.SetMessage(ProgramState.text.GetText("harvested") + ProgramState.text.GetOnTileName(Constants.ON_QUILTING));
                    InventoryUtil.Give(GameState.inventory, Constants.ON_QUILTING, 1);
                    if (random.Next(4) == 0) {
                        ProgramUtil.SetMessage(ProgramState.text.GetText("harvested") + ProgramState.text.GetOnTileName(Constants.ON_COTTON_PLANT_SEED));
                        InventoryUtil.Give(GameState.inventory, Constants.ON_COTTON_PLANT_SEED, 1);
                    }
                    GameState.onMap[x, z] = Constants.ON_COTTON_PLANT_SPROUT;
                    break;
                }
                case Constants.ON_GARLIC_PLANT: {
                    beeper.BeepAcknowledge();
                    ProgramUtil.SetMessage(ProgramState.text.GetText("harvested") + ProgramState.text.GetOnTileName(Constants.ON_CLOVE_OF_GARLIC));
                    InventoryUtil.Give(GameState.inventory, Constants.ON_CLOVE_OF_GARLIC, 4);
                    if (random.Next(4) == 0) {
                        ProgramUtil.SetMessage(ProgramState.text.GetText("harvested") + ProgramState.text.GetOnTileName(Constants.ON_GARLIC_PLANT_SEED));
                        InventoryUtil.Give(GameState.inventory, Constants.ON_GARLIC_PLANT_SEED, 1);
                    }
                    GameState.onMap[x, z] = Constants.ON_GARLIC_PLANT_SPROUT;
                    break;
                }
                case Constants.ON_POISONOUS_TREE: {
                    beeper.BeepAcknowledge();
                    ProgramUtil.SetMessage(ProgramState.text.GetText("harvested") + ProgramState.text.GetOnTileName(Constants.ON_POISONOUS_SPORE) + " (x2)");
                    InventoryUtil.Give(GameState.inventory, Constants.ON_POISONOUS_SPORE, 5);
                    GameState.onMap[x, z] = Constant.ON_TYPE_NOTHING;
                    break;
                }
                default: {
                    // Loose resource tiles, as judged by TileTypeIsResource, go into the inventory
                    // one at a time under their own tile type.
                    if (GameUtil.TileTypeIsResource(GameState.onMap[x, z])) {
                        beeper.BeepAcknowledge();
                        ProgramUtil.SetMessage(ProgramState.text.GetText("pickedUp") + ProgramState.text.GetOnTileName(GameState.onMap[x, z]));
                        InventoryUtil.Give(GameState.inventory, GameState.onMap[x, z], 1);
                        GameState.onMap[x, z] = Constant.ON_TYPE_NOTHING;
                    }
                    else {
                        beeper.BeepError();
                        ProgramUtil.SetWarning(ProgramState.text.GetText("warnHarvest"));
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// With the tile empty, clearing changes the ground by one step, mostly depending on the
        /// four orthogonal neighbours. Ground types not listed, or a conditional case whose
        /// neighbour test fails, change nothing and give no beep. With something on the tile, that
        /// object is removed instead and the ground is kept.
        /// </summary>
        private void Clear(int x, int z) {
            if (GameState.onMap[x, z] == Constant.ON_TYPE_NOTHING) {
                switch (GameState.groundMap[x, z]) {
                    case Constants.GT_ROCKS_AND_BOULDERS: {
                        // Rocks become arable soil when they touch arable soil and plain land
                        // otherwise, so this case always succeeds.
                        if (GameUtil.GroundTileIsType(x - 1, z, Constants.GT_ARABLE_SOIL) || GameUtil.GroundTileIsType(x + 1, z, Constants.GT_ARABLE_SOIL) || GameUtil.GroundTileIsType(x, z - 1, Constants.GT_ARABLE_SOIL) || GameUtil.GroundTileIsType(x, z + 1, Constants.GT_ARABLE_SOIL)) {
                            beeper.BeepAcknowledge();
                            GameState.groundMap[x, z] = Constants.GT_ARABLE_SOIL;
                        }
                        else {
                            beeper.BeepAcknowledge();
                            GameState.groundMap[x, z] = Constant.GROUND_TYPE_LAND;
                        }
                        break;
                    }
                    case Constants.GT_SETTLED_SNOW: {
                        // Snow only clears when it is next to rocks and then turns into rocks;
                        // going further takes another clear.
                        if (GameUtil.GroundTileIsType(x - 1, z, Constants.GT_ROCKS_AND_BOULDERS) || GameUtil.GroundTileIsType(x + 1, z, Constants.GT_ROCKS_AND_BOULDERS) || GameUtil.GroundTileIsType(x, z - 1, Constants.GT_ROCKS_AND_BOULDERS) || GameUtil.GroundTileIsType(x, z + 1, Constants.GT_ROCKS_AND_BOULDERS)) {
                            beeper.BeepAcknowledge();
                            GameState.groundMap[x, z] = Constants.GT_ROCKS_AND_BOULDERS;
                        }
                        break;
                    }
                    case Constants.GT_ARABLE_SOIL: {
                        // Arable soil, land and water each change only when next to the type they
                        // become: soil and water need adjacent land, and land needs adjacent
                        // water. Edits therefore spread outward from existing ground.
                        if (GameUtil.GroundTileIsType(x - 1, z, Constant.GROUND_TYPE_LAND) || GameUtil.GroundTileIsType(x + 1, z, Constant.GROUND_TYPE_LAND) || GameUtil.GroundTileIsType(x, z - 1, Constant.GROUND_TYPE_LAND) || GameUtil.GroundTileIsType(x, z + 1, Constant.GROUND_TYPE_LAND)) {
                            beeper.BeepAcknowledge();
                            GameState.groundMap[x, z] = Constant.GROUND_TYPE_LAND;
                        }
                        break;
                    }
                    case Constant.GROUND_TYPE_LAND: {
                        if (GameUtil.GroundTileIsType(x - 1, z, Constant.GROUND_TYPE_WATER) || GameUtil.GroundTileIsType(x + 1, z, Constant.GROUND_TYPE_WATER) || GameUtil.GroundTileIsType(x, z - 1, Constant.GROUND_TYPE_WATER) || GameUtil.GroundTileIsType(x, z + 1, Constant.GROUND_TYPE_WATER)) {
                            beeper.BeepAcknowledge();
                            GameState.groundMap[x, z] = Constant.GROUND_TYPE_WATER;
                        }
                        break;
                    }
                    case Constant.GROUND_TYPE_WATER: {
                        if (GameUtil.GroundTileIsType(x - 1, z, Constant.GROUND_TYPE_LAND) || GameUtil.GroundTileIsType(x + 1, z, Constant.GROUND_TYPE_LAND) || GameUtil.GroundTileIsType(x, z - 1, Constant.GROUND_TYPE_LAND) || GameUtil.GroundTileIsType(x, z + 1, Constant.GROUND_TYPE_LAND)) {
                            beeper.BeepAcknowledge();
                            GameState.groundMap[x, z] = Constant.GROUND_TYPE_LAND;
                        }
                        break;
                    }
                    // Yard and boards turn back into arable soil with no neighbour condition.
                    case Constant.GROUND_TYPE_YARD: {
                        beeper.BeepAcknowledge();
                        GameState.groundMap[x, z] = Constants.GT_ARABLE_SOIL;
                        break;
                    }
                    case Constants.GT_BOARDS: {
                        beeper.BeepAcknowledge();
                        GameState.groundMap[x, z] = Constants.GT_ARABLE_SOIL;
                        break;
                    }
                }
            }
            else {
                // A marker also has an entity registered by Build, so that entity is removed
                // before the tile is emptied, keeping the map and entity list in step.
                switch (GameState.onMap[x, z]) {
                    case Constants.ON_MARKER: {
                        GameUtil.RemoveEntity(x, z);
                        break;
                    }
                }
                // Any other object is simply discarded; nothing is returned to the inventory.
                beeper.BeepAcknowledge();
                GameState.onMap[x, z] = Constant.ON_TYPE_NOTHING;
            }
        }

        /// <summary>
        /// All checks run before anything changes: resources first, then a clear tile, then ground
        /// suited to the template. Costs are taken and tiles placed only when every check passes,
        /// so a refused build leaves inventory and map untouched. In dev mode the resource check
        /// and the costs are both skipped.
        /// </summary>
        private void Build(int x, int z, BuildTemplate buildTemplate) {
            if (!ProgramState.devMode) {
                // resources is a table of rows holding an item type and an amount. Every row is
                // checked before any is taken, so a shortfall in a late row doesn't leave earlier
                // items removed.
                for (int i = 0; i < buildTemplate.resources.GetLength(0); i++) {
                    int currentResource = InventoryUtil.GetAmount(GameState.inventory, buildTemplate.resources[i, 0]);
                    int resourceWanted = buildTemplate.resources[i, 1];
                    if (currentResource < resourceWanted) {
                        beeper.BeepError();
                        ProgramUtil.SetWarning(ProgramState.text.GetText("warnResources"));
                        return;
                    }
                }
            }

            if (GameState.onMap[x, z] != Constant.ON_TYPE_NOTHING) {
                beeper.BeepError();
                ProgramUtil.SetWarning(ProgramState.text.GetText("warnGroundNotClear"));
                return;
            }
            else {
                // Two on-tile values carry their own ground rule: 35 needs water and 44 needs
                // lava. Every other template needs foundation ground.
                if (buildTemplate.onTile == 35) {
                    if (!(GameState.groundMap[x, z] == Constant.GROUND_TYPE_WATER)) {
                        beeper.BeepError();
                        ProgramUtil.SetWarning(ProgramState.text.GetText("warnNeedsWater"));
                        return;
                    }
                }
                else if (buildTemplate.onTile == 44) {
                    if (!(GameState.groundMap[x, z] == Constant.GROUND_TYPE_LAVA)) {
                        beeper.BeepError();
                        ProgramUtil.SetWarning(ProgramState.text.GetText("warnNeedsHeat"));
                        return;
                    }
                }
                else {
                    if (!GameUtil.TileTypeIsFoundation(GameState.groundMap[x, z])) {
                        beeper.BeepError();
                        ProgramUtil.SetWarning(ProgramState.text.GetText("warnGroundNotSuitable"));
                        return;
                    }
                }
            }

            if (!ProgramState.devMode) {
                for (int i = 0; i < buildTemplate.resources.GetLength(0); i++) {
                    InventoryUtil.Take(GameState.inventory, buildTemplate.resources[i, 0], buildTemplate.resources[i, 1]);
                }
            }

            // A value of -1 in groundTile or onTile means that layer is left alone; a template may
            // set either or both.
            if (buildTemplate.groundTile != -1) {
                beeper.BeepAcknowledge();
                ProgramUtil.SetMessage(ProgramState.text.GetText("placed") + ProgramState.text.GetGroundTileName(buildTemplate.groundTile));
                GameState.groundMap[x, z] = buildTemplate.groundTile;
            }
            if (buildTemplate.onTile != -1) {
                beeper.BeepAcknowledge();
                ProgramUtil.SetMessage(ProgramState.text.GetText("placed") + ProgramState.text.GetOnTileName(buildTemplate.onTile));
                GameState.onMap[x, z] = buildTemplate.onTile;
            }

            // A placed marker also gets a stone entity at the same spot, which Clear removes
            // again.
            switch (buildTemplate.onTile) {
                case Constants.ON_MARKER: {
                    GameUtil.AddEntity("Marker stone", x, z, Constant.ENTITY_TYPE_STONE);
                    break;
                }
            }
        }

        /// <summary>
        /// Gathers every item of the chosen type lying on the connected yard around the marker, not
        /// just the one tile. An empty starting tile is refused before any search.
        /// </summary>
        private void Collect(int x, int z) {
            short collectType = GameState.onMap[x, z];
            if (collectType == Constant.ON_TYPE_NOTHING) {
                beeper.BeepError();
                ProgramUtil.SetWarning(ProgramState.text.GetText("warnHarvest"));
                return;
            }

            // Resets the visited flags over a 1024 by 1024 range so tiles seen by an earlier
            // search are counted again.
            for (int j = 0; j < 1024; j++) {
                for (int k = 0; k < 1024; k++) {
                    GameState.floodFillMap[j, k] = false;
                }
            }

            // The count starts at zero and is raised by the recursive search. The marker tile is
            // yard and holds the item, so it is always included. Three matching items on one
            // connected yard give a message ending in (x3) and three items in the inventory.
            resourceCount = 0;
            SearchYardForResource(x, z, collectType);

            beeper.BeepAcknowledge();
            ProgramUtil.SetMessage(ProgramState.text.GetText("pickedUp") + ProgramState.text.GetOnTileName(collectType) + " (x" + resourceCount.ToString() + ")");
            InventoryUtil.Give(GameState.inventory, collectType, resourceCount);
        }

        /// <summary>
        /// Depth-first flood fill over orthogonally connected yard tiles. It stops at the map edge,
        /// at non-yard ground and at tiles already visited. Each tile is marked before recursing,
        /// which keeps it from being counted twice and the recursion from looping. Matching items
        /// are removed as they are counted.
        /// </summary>
        private void SearchYardForResource(int x, int z, short resource) {
            if (x < 0 || x >= Constant.MAP_WIDTH || z < 0 || z >= Constant.MAP_HEIGHT) {
                return;
            }
            if (GameState.groundMap[x, z] != Constant.GROUND_TYPE_YARD || GameState.floodFillMap[x, z]) {
                return;
            }

            GameState.floodFillMap[x, z] = true;
            if (GameState.onMap[x, z] == resource) {
                GameState.onMap[x, z] = Constant.ON_TYPE_NOTHING;
                resourceCount++;
            }

            SearchYardForResource(x, z + 1, resource);
            SearchYardForResource(x, z - 1, resource);
            SearchYardForResource(x - 1, z, resource);
            SearchYardForResource(x + 1, z, resource);
        }

        /// <summary>
        /// Each machine, and the marker, flips between two tile values, the marker alternating with
        /// 43. Going from the active form or the marker to its pair plays the message beep, and the
        /// way back plays the acknowledge beep. Other tiles are left alone without a beep.
        /// </summary>
        private void ToggleTile(int x, int z) {
            switch (GameState.onMap[x, z]) {
                case Constants.ON_WINDMILL_ACTIVE: {
                    beeper.BeepMessage();
                    GameState.onMap[x, z] = Constants.ON_WINDMILL_INACTIVE;
                    break;
                }
                case Constants.ON_WINDMILL_INACTIVE: {
                    beeper.BeepAcknowledge();
                    GameState.onMap[x, z] = Constants.ON_WINDMILL_ACTIVE;
                    break;
                }
                case Constants.ON_WATERMILL_ACTIVE: {
                    beeper.BeepMessage();
                    GameState.onMap[x, z] = Constants.ON_WATERMILL_INACTIVE;
                    break;
                }
                case Constants.ON_WATERMILL_INACTIVE: {
                    beeper.BeepAcknowledge();
                    GameState.onMap[x, z] = Constants.ON_WATERMILL_ACTIVE;
                    break;
                }
                case Constants.ON_MARKER: {
                    beeper.BeepMessage();
                    GameState.onMap[x, z] = 43;
                    break;
                }
                case 43: {
                    beeper.BeepAcknowledge();
                    GameState.onMap[x, z] = Constants.ON_MARKER;
                    break;
                }
                case Constants.ON_HEAT_PUMP_ACTIVE: {
                    beeper.BeepMessage();
                    GameState.onMap[x, z] = Constants.ON_HEAT_PUMP_INACTIVE;
                    break;
                }
                case Constants.ON_HEAT_PUMP_INACTIVE: {
                    beeper.BeepAcknowledge();
                    GameState.onMap[x, z] = Constants.ON_HEAT_PUMP_ACTIVE;
                    break;
                }
            }
        }

        /// <summary>
        /// The readout appears once the marker has rested 500 ms and the player isn't moving. It
        /// then unfurls one level per step, with steps more than 50 ms apart, up to 255; at 51 ms
        /// per step the full 255 levels take about 13 seconds. Any frame that fails the rest test
        /// resets the level to 0. showMarkerReadout itself is not cleared here; only a marker move
        /// or the n key clears it.
        /// </summary>
        private void ProcessTimers(long currentTime) {
            if (currentTime >= lastMarkerMovementTime + 500 && !GameUtil.PlayerIsMoving()) {
                GameState.showMarkerReadout = true;
                if (currentTime > lastMarkerReadoutUnfurlTime + 50) {
                    if (GameState.readoutUnfurlLevel < 255) {
                        GameState.readoutUnfurlLevel++;
                    }
                    lastMarkerReadoutUnfurlTime = currentTime;
                }
                return;
            }
            GameState.readoutUnfurlLevel = 0;
        }
    }
}
