using System;

namespace Game {
    class ManipulationProcessor {
        private static readonly Random random;

        private short resourceCount;

        private long lastMarkerMovementTime;
        private long lastMarkerReadoutUnfurlTime;

        private Beeper beeper;
        private Input input;

        static ManipulationProcessor() {
            random = new Random();
        }

        public ManipulationProcessor(Input input, Beeper beeper) {
            this.input = input;
            this.beeper = beeper;
        }

        public void Process() {
            if (GameState.manipulate) {
                long currentTime = ProgramUtil.GetMillis();
                ProcessManipulation(currentTime);
                ProcessTimers(currentTime);
            }
        }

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

            int markerRealX = GameState.playerX + GameState.markerX - ProgramState.midScreenX;
            int markerRealZ = GameState.playerZ + GameState.markerZ - ProgramState.midScreenY;
            GameState.markerOverTown = GameUtil.GetNearestTownIndex(markerRealX, markerRealZ);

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
                        if (GameState.groundMap[markerRealX, markerRealZ] == Constant.GROUND_TYPE_YARD) {
                            Collect(markerRealX, markerRealZ);
                        }
                    }
                }
                if (input.oKey) {
                    ToggleTile(markerRealX, markerRealZ);
                }
            }
        }

        private void Harvest(int x, int z) {
            switch (GameState.onMap[x, z]) {
                case Constant.ON_TYPE_TREE_APPLE:
                case Constant.ON_TYPE_TREE_PEACH: {
                    beeper.BeepAcknowledge();
                    ProgramUtil.SetMessage(ProgramState.text.GetText("harvested") + ProgramState.text.GetOnTileName(Constant.ON_TYPE_FRUIT_APPLE) + " (x2)");
                    InventoryUtil.Give(GameState.inventory, Constant.ON_TYPE_FRUIT_APPLE, 1);
                    if (random.Next(6) == 0) {
                        ProgramUtil.SetMessage(ProgramState.text.GetText("harvested") + ProgramState.text.GetOnTileName(Constant.ON_TYPE_WOOD));
                        InventoryUtil.Give(GameState.inventory, Constant.ON_TYPE_WOOD, 1);
                    }
                    GameState.onMap[x, z] = Constant.ON_TYPE_NOTHING;
                    break;
                }
                case 5: {
                    beeper.BeepAcknowledge();
                    ProgramUtil.SetMessage(ProgramState.text.GetText("harvested") + ProgramState.text.GetOnTileName(Constant.ON_TYPE_FRUIT_APPLE) + " (x3)");
                    InventoryUtil.Give(GameState.inventory, Constant.ON_TYPE_FRUIT_APPLE, 2);
                    if (random.Next(6) == 0) {
                        ProgramUtil.SetMessage(ProgramState.text.GetText("harvested") + ProgramState.text.GetOnTileName(Constant.ON_TYPE_WOOD));
                        InventoryUtil.Give(GameState.inventory, Constant.ON_TYPE_WOOD, 2);
                    }
                    GameState.onMap[x, z] = Constant.ON_TYPE_NOTHING;
                    break;
                }
                case Constant.ON_TYPE_BUSH_BERRY: {
                    beeper.BeepAcknowledge();
                    ProgramUtil.SetMessage(ProgramState.text.GetText("harvested") + ProgramState.text.GetOnTileName(Constant.ON_TYPE_FRUIT_APPLE));
                    InventoryUtil.Give(GameState.inventory, Constant.ON_TYPE_FRUIT_APPLE, 1);
                    if (random.Next(16) == 0) {
                        ProgramUtil.SetMessage(ProgramState.text.GetText("harvested") + ProgramState.text.GetOnTileName(Constant.ON_TYPE_SEED_APPLE));
                        InventoryUtil.Give(GameState.inventory, Constant.ON_TYPE_SEED_APPLE, 1);
                    }
                    GameState.onMap[x, z] = Constant.ON_TYPE_NOTHING;
                    break;
                }
                case Constant.ON_TYPE_BUSH_BERRY_MATURE: {
                    beeper.BeepAcknowledge();
                    ProgramUtil.SetMessage(ProgramState.text.GetText("harvested") + ProgramState.text.GetOnTileName(Constant.ON_TYPE_FRUIT_STRAWBERRY));
                    InventoryUtil.Give(GameState.inventory, Constant.ON_TYPE_FRUIT_STRAWBERRY, 1);
                    if (random.Next(4) == 0) {
                        ProgramUtil.SetMessage(ProgramState.text.GetText("harvested") + ProgramState.text.GetOnTileName(Constant.ON_TYPE_SEED_STRAWBERRY));
                        InventoryUtil.Give(GameState.inventory, Constant.ON_TYPE_SEED_STRAWBERRY, 1);
                    }
                    GameState.onMap[x, z] = Constant.ON_TYPE_NOTHING_BARE;
                    break;
                }
                case Constant.ON_TYPE_BUSH_SHRUB_MATURE: {
                    beeper.BeepAcknowledge();
                    ProgramUtil.SetMessage(ProgramState.text.GetText("harvested") + ProgramState.text.GetOnTileName(Constant.ON_TYPE_FRUIT_GRAPE));
                    InventoryUtil.Give(GameState.inventory, Constant.ON_TYPE_FRUIT_GRAPE, 1);
                    if (random.Next(4) == 0) {
                        ProgramUtil.SetMessage(ProgramState.text.GetText("harvested") + ProgramState.text.GetOnTileName(Constant.ON_TYPE_SEED_GRAPE));
                        InventoryUtil.Give(GameState.inventory, Constant.ON_TYPE_SEED_GRAPE, 1);
                    }
                    GameState.onMap[x, z] = Constant.ON_TYPE_NOTHING_SHRUB;
                    break;
                }
                case Constant.ON_TYPE_FLOWER_ROSE_MATURE: {
                    beeper.BeepAcknowledge();
                    ProgramUtil.SetMessage(ProgramState.text.GetText("harvested") + ProgramState.text.GetOnTileName(Constant.ON_TYPE_FRUIT_ROSE));
                    InventoryUtil.Give(GameState.inventory, Constant.ON_TYPE_FRUIT_ROSE, 1);
                    if (random.Next(4) == 0) {
                        ProgramUtil.SetMessage(ProgramState.text.GetText("harvested") + ProgramState.text.GetOnTileName(Constant.ON_TYPE_SEED_ROSE));
                        InventoryUtil.Give(GameState.inventory, Constant.ON_TYPE_SEED_ROSE, 1);
                    }
                    GameState.onMap[x, z] = Constant.ON_TYPE_NOTHING_FLOWER;
                    break;
                }
                case Constant.ON_TYPE_MELON_VINE_MATURE: {
                    beeper.BeepAcknowledge();
                    ProgramUtil.SetMessage(ProgramState.text.GetText("harvested") + ProgramState.text.GetOnTileName(Constant.ON_TYPE_FRUIT_MELON));
                    InventoryUtil.Give(GameState.inventory, Constant.ON_TYPE_FRUIT_MELON, 4);
                    if (random.Next(4) == 0) {
                        ProgramUtil.SetMessage(ProgramState.text.GetText("harvested") + ProgramState.text.GetOnTileName(Constant.ON_TYPE_SEED_MELON));
                        InventoryUtil.Give(GameState.inventory, Constant.ON_TYPE_SEED_MELON, 1);
                    }
                    GameState.onMap[x, z] = Constant.ON_TYPE_NOTHING_SPROUT;
                    break;
                }
                case Constant.ON_TYPE_TREE_RUBBER_MATURE: {
                    beeper.BeepAcknowledge();
                    ProgramUtil.SetMessage(ProgramState.text.GetText("harvested") + ProgramState.text.GetOnTileName(Constant.ON_TYPE_LATEX) + " (x2)");
                    InventoryUtil.Give(GameState.inventory, Constant.ON_TYPE_LATEX, 5);
                    GameState.onMap[x, z] = Constant.ON_TYPE_NOTHING;
                    break;
                }
                default: {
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

        private void Clear(int x, int z) {
            if (GameState.onMap[x, z] == Constant.ON_TYPE_NOTHING) {
                switch (GameState.groundMap[x, z]) {
                    case 5: {
                        if (GameUtil.GroundTileIsType(x - 1, z, 4) || GameUtil.GroundTileIsType(x + 1, z, 4) || GameUtil.GroundTileIsType(x, z - 1, 4) || GameUtil.GroundTileIsType(x, z + 1, 4)) {
                            beeper.BeepAcknowledge();
                            GameState.groundMap[x, z] = 4;
                        }
                        else {
                            beeper.BeepAcknowledge();
                            GameState.groundMap[x, z] = 3;
                        }
                        break;
                    }
                    case 6: {
                        if (GameUtil.GroundTileIsType(x - 1, z, 5) || GameUtil.GroundTileIsType(x + 1, z, 5) || GameUtil.GroundTileIsType(x, z - 1, 5) || GameUtil.GroundTileIsType(x, z + 1, 5)) {
                            beeper.BeepAcknowledge();
                            GameState.groundMap[x, z] = 5;
                        }
                        break;
                    }
                    case 4: {
                        if (GameUtil.GroundTileIsType(x - 1, z, 3) || GameUtil.GroundTileIsType(x + 1, z, 3) || GameUtil.GroundTileIsType(x, z - 1, 3) || GameUtil.GroundTileIsType(x, z + 1, 3)) {
                            beeper.BeepAcknowledge();
                            GameState.groundMap[x, z] = 3;
                        }
                        break;
                    }
                    case 3: {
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
                    case Constant.GROUND_TYPE_YARD: {
                        beeper.BeepAcknowledge();
                        GameState.groundMap[x, z] = 4;
                        break;
                    }
                    case 9: {
                        beeper.BeepAcknowledge();
                        GameState.groundMap[x, z] = 4;
                        break;
                    }
                }
            }
            else {
                switch (GameState.onMap[x, z]) {
                    case 42: {
                        GameUtil.RemoveEntity(x, z);
                        break;
                    }
                }
                beeper.BeepAcknowledge();
                GameState.onMap[x, z] = Constant.ON_TYPE_NOTHING;
            }
        }

        private void Build(int x, int z, BuildTemplate buildTemplate) {
            if (!ProgramState.devMode) {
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

            switch (buildTemplate.onTile) {
                case 42: {
                    GameUtil.AddEntity("Marker stone", x, z, Constant.ENTITY_TYPE_STONE);
                    break;
                }
            }
        }

        private void Collect(int x, int z) {
            short collectType = GameState.onMap[x, z];
            if (collectType == Constant.ON_TYPE_NOTHING) {
                beeper.BeepError();
                ProgramUtil.SetWarning(ProgramState.text.GetText("warnHarvest"));
                return;
            }

            for (int j = 0; j < 1024; j++) {
                for (int k = 0; k < 1024; k++) {
                    GameState.floodFillMap[j, k] = false;
                }
            }

            resourceCount = 0;
            SearchYardForResource(x, z, collectType);

            beeper.BeepAcknowledge();
            ProgramUtil.SetMessage(ProgramState.text.GetText("pickedUp") + ProgramState.text.GetOnTileName(collectType) + " (x" + resourceCount.ToString() + ")");
            InventoryUtil.Give(GameState.inventory, collectType, resourceCount);
        }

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

        private void ToggleTile(int x, int z) {
            switch (GameState.onMap[x, z]) {
                case Constant.ON_TYPE_DOOR_CLOSED: {
                    beeper.BeepMessage();
                    GameState.onMap[x, z] = Constant.ON_TYPE_DOOR_OPEN;
                    break;
                }
                case Constant.ON_TYPE_DOOR_OPEN: {
                    beeper.BeepAcknowledge();
                    GameState.onMap[x, z] = Constant.ON_TYPE_DOOR_CLOSED;
                    break;
                }
                case 35: {
                    beeper.BeepMessage();
                    GameState.onMap[x, z] = 36;
                    break;
                }
                case 36: {
                    beeper.BeepAcknowledge();
                    GameState.onMap[x, z] = 35;
                    break;
                }
                case 42: {
                    beeper.BeepMessage();
                    GameState.onMap[x, z] = 43;
                    break;
                }
                case 43: {
                    beeper.BeepAcknowledge();
                    GameState.onMap[x, z] = 42;
                    break;
                }
                case 44: {
                    beeper.BeepMessage();
                    GameState.onMap[x, z] = 45;
                    break;
                }
                case 45: {
                    beeper.BeepAcknowledge();
                    GameState.onMap[x, z] = 44;
                    break;
                }
            }
        }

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
