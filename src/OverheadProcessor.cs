/*
 * Runs the overhead view each frame: key commands for manipulate mode and the map perspective,
 * then three clocks that move the player, spawn waves and advance waves. Waves live in
 * GameState.waveMap as direction codes 1 to 4. SpawnWave writes them along straight shorelines and
 * on lava, and ProcessWaves moves each one cell per tick across the visible part of the map,
 * erasing any that leave water or lava. Player motion turns the float velocities in GameState into
 * new real and tile coordinates and uncovers fog when the tile changes.
 */
using System;

namespace Game {
    class OverheadProcessor {
        /// <summary>
        /// Shared by all instances; picks wave spawn spots and lava wave directions.
        /// </summary>
        private static readonly Random random;

        /// <summary>
        /// Time of the last step of each clock, compared against intervals of 100, 100 and 250 ms
        /// in ProcessTimers.
        /// </summary>
        private long lastPlayerMovementTime;
        private long lastWaveCheckTime;
        private long lastWaveProcessTime;

        private Beeper beeper;
        private Input input;

        static OverheadProcessor() {
            random = new Random();
        }

        public OverheadProcessor(Input input, Beeper beeper) {
            this.input = input;
            this.beeper = beeper;
        }

        public void Process() {
            long currentTime = ProgramUtil.GetMillis();
            ProcessGeneral();
            ProcessTimers(currentTime);
        }

        private void ProcessGeneral() {
            // n toggles manipulate mode. The beep is chosen from the old state: acknowledge when
            // leaving, message when entering. Either way the marker is recentred and its readout
            // hidden, so ManipulationProcessor starts from the screen centre.
            if (input.nKey) {
                if (GameState.manipulate) {
                    beeper.BeepAcknowledge();
                }
                else {
                    beeper.BeepMessage();
                }
                GameState.manipulate = !GameState.manipulate;
                GameState.showMarkerReadout = false;
                GameState.markerX = ProgramState.midScreenX;
                GameState.markerZ = ProgramState.midScreenY;
            }

            if (input.oKey) {
                beeper.BeepAcknowledge();
                GameUtil.SetPerspective(Constant.MAP_TYPE_OUTWARD);
            }
            if (input.eKey) {
                beeper.BeepAcknowledge();
                GameUtil.SetPerspective(Constant.MAP_TYPE_INWARD);
            }
            if (input.pKey) {
                beeper.BeepAcknowledge();
                GameUtil.SetPerspective(Constant.MAP_TYPE_PARTIAL);
            }
        }

        /// <summary>
        /// Each clock fires at most once per call and stores the current time rather than adding
        /// its interval, so a long frame delays later ticks instead of catching up.
        /// </summary>
        private void ProcessTimers(long currentTime) {
            ProcessMovementTimer(currentTime);

            if (currentTime >= lastWaveCheckTime + 100) {
                // Sixteen random screen cells are tried per check; a cell that matches no rule
                // leaves waveMap unchanged.
                for (int j = 0; j < 16; j++) {
                    int waveSpawnX = random.Next(ProgramState.screenWidth);
                    int waveSpawnZ = random.Next(ProgramState.screenHeight);
                    SpawnWave(waveSpawnX, waveSpawnZ);
                }
                lastWaveCheckTime = currentTime;
            }
            if (currentTime >= lastWaveProcessTime + 250) {
                ProcessWaves();
                lastWaveProcessTime = currentTime;
            }
        }

        /// <summary>
        /// One movement step runs per 100 ms, so velocities are in tiles per step.
        /// </summary>
        public void ProcessMovementTimer(long currentTime) {
            if (currentTime >= lastPlayerMovementTime + 100) {
                ProcessPlayerMovement();
                lastPlayerMovementTime = currentTime;
                return;
            }
        }

        /// <summary>
        /// x and z are screen cells, turned into map coordinates the same way as the marker. Cells
        /// on the map border are skipped, which keeps every one-cell neighbour lookup below inside
        /// the array.
        /// </summary>
        private void SpawnWave(int x, int z) {
            int realX = GameState.playerX + x - ProgramState.midScreenX;
            int realZ = GameState.playerZ + z - ProgramState.midScreenY;
            if (realX <= 0 || realX >= Constant.MAP_WIDTH - 1.0 || realZ <= 0 || realZ >= Constant.MAP_HEIGHT - 1) {
                return;
            }
            // A vertical run of water (the tile plus the cells above and below) with a full column
            // of land to the right gets code 3, and the spawn repeats one cell up. With land to
            // the left it gets 4 and repeats one cell down. The horizontal case works the same
            // way, with code 1 stepping right and 2 stepping left. Each chain stops at the first
            // cell that breaks the pattern or reaches the border, so one spawn can mark a whole
            // straight shoreline.
            if (GameState.groundMap[realX, realZ] == Constant.GROUND_TYPE_WATER && GameState.groundMap[realX, realZ - 1] == Constant.GROUND_TYPE_WATER && GameState.groundMap[realX, realZ + 1] == Constant.GROUND_TYPE_WATER) {
                if (GameState.groundMap[realX + 1, realZ] == Constant.GROUND_TYPE_LAND && GameState.groundMap[realX + 1, realZ - 1] == Constant.GROUND_TYPE_LAND && GameState.groundMap[realX + 1, realZ + 1] == Constant.GROUND_TYPE_LAND) {
                    GameState.waveMap[realX, realZ] = 3;
                    SpawnWave(x, z - 1);
                    return;
                }
                else if (GameState.groundMap[realX - 1, realZ] == Constant.GROUND_TYPE_LAND && GameState.groundMap[realX - 1, realZ - 1] == Constant.GROUND_TYPE_LAND && GameState.groundMap[realX - 1, realZ + 1] == Constant.GROUND_TYPE_LAND) {
                    GameState.waveMap[realX, realZ] = 4;
                    SpawnWave(x, z + 1);
                    return;
                }
            }
            else if (GameState.groundMap[realX, realZ] == Constant.GROUND_TYPE_WATER && GameState.groundMap[realX - 1, realZ] == Constant.GROUND_TYPE_WATER && GameState.groundMap[realX + 1, realZ] == Constant.GROUND_TYPE_WATER) {
                if (GameState.groundMap[realX, realZ + 1] == Constant.GROUND_TYPE_LAND && GameState.groundMap[realX - 1, realZ + 1] == Constant.GROUND_TYPE_LAND && GameState.groundMap[realX + 1, realZ + 1] == Constant.GROUND_TYPE_LAND) {
                    GameState.waveMap[realX, realZ] = 1;
                    SpawnWave(x + 1, z);
                    return;
                }
                else if (GameState.groundMap[realX, realZ - 1] == Constant.GROUND_TYPE_LAND && GameState.groundMap[realX - 1, realZ - 1] == Constant.GROUND_TYPE_LAND && GameState.groundMap[realX + 1, realZ - 1] == Constant.GROUND_TYPE_LAND) {
                    GameState.waveMap[realX, realZ] = 2;
                    SpawnWave(x - 1, z);
                    return;
                }
            }

            // On lava a direction is picked by up to four one-in-four rolls, each also needing
            // lava on that side. The first success wins, so earlier directions are favoured, and
            // if all four fail no wave is set.
            if (GameState.groundMap[realX, realZ] == Constant.GROUND_TYPE_LAVA) {
                if (random.Next(4) == 0 && GameState.groundMap[realX + 1, realZ] == Constant.GROUND_TYPE_LAVA) {
                    GameState.waveMap[realX, realZ] = 4;
                    return;
                }

                if (random.Next(4) == 0 && GameState.groundMap[realX - 1, realZ] == Constant.GROUND_TYPE_LAVA) {
                    GameState.waveMap[realX, realZ] = 3;
                    return;
                }

                if (random.Next(4) == 0 && GameState.groundMap[realX, realZ + 1] == Constant.GROUND_TYPE_LAVA) {
                    GameState.waveMap[realX, realZ] = 2;
                    return;
                }

                if (random.Next(4) == 0 && GameState.groundMap[realX, realZ - 1] == Constant.GROUND_TYPE_LAVA) {
                    GameState.waveMap[realX, realZ] = 1;
                }
            }
        }

        /// <summary>
        /// The first pass walks cells in increasing order and moves codes 1 (to lower z) and 3 (to
        /// lower x). A moved wave lands on a cell already visited, so it moves only one step per
        /// call. The second pass walks in decreasing order for codes 2 and 4 for the same reason.
        /// </summary>
        private void ProcessWaves() {
            for (int j = 0; j < ProgramState.screenWidth; j++) {
                for (int k = 0; k < ProgramState.screenHeight; k++) {
                    int realX = GameState.playerX + j - ProgramState.midScreenX;
                    int realZ = GameState.playerZ + k - ProgramState.midScreenY;
                    if (!(realX < 0 || realX >= Constant.MAP_WIDTH || realZ < 0 || realZ >= Constant.MAP_HEIGHT)) {
                        if (GameState.groundMap[realX, realZ] == Constant.GROUND_TYPE_WATER || GameState.groundMap[realX, realZ] == Constant.GROUND_TYPE_LAVA) {
                            switch (GameState.waveMap[realX, realZ]) {
                                case 1: {
                                    if (realZ > 0) {
                                        // A wave at row 0 or column 0 is dropped, and a wave moved
                                        // onto a cell that already holds one overwrites it.
                                        GameState.waveMap[realX, realZ - 1] = GameState.waveMap[realX, realZ];
                                    }
                                    GameState.waveMap[realX, realZ] = Constant.WAVE_TYPE_NONE;
                                    continue;
                                }
                                case 3: {
                                    if (realX > 0) {
                                        GameState.waveMap[realX - 1, realZ] = GameState.waveMap[realX, realZ];
                                    }
                                    GameState.waveMap[realX, realZ] = Constant.WAVE_TYPE_NONE;
                                    continue;
                                }
                            }
                            continue;
                        }
                        // Any wave left on ground that is neither water nor lava is erased. In the
                        // second pass this also clears waves that were moved onto land earlier in
                        // the same call.
                        GameState.waveMap[realX, realZ] = Constant.WAVE_TYPE_NONE;
                    }
                }
            }
            // Here k walks x and j walks z, the reverse of the first pass.
            for (int k = ProgramState.screenWidth - 1; k >= 0; k--) {
                for (int j = ProgramState.screenHeight - 1; j >= 0; j--) {
                    int realX = GameState.playerX + k - ProgramState.midScreenX;
                    int realZ = GameState.playerZ + j - ProgramState.midScreenY;

                    if (realX >= 0 && realX < Constant.MAP_WIDTH && realZ >= 0 && realZ < Constant.MAP_HEIGHT) {
                        if (GameState.groundMap[realX, realZ] == Constant.GROUND_TYPE_WATER || GameState.groundMap[realX, realZ] == Constant.GROUND_TYPE_LAVA) {
                            switch (GameState.waveMap[realX, realZ]) {
                                case 2: {
                                    if (realZ < Constant.MAP_HEIGHT - 1) {
                                        GameState.waveMap[realX, realZ + 1] = GameState.waveMap[realX, realZ];
                                    }
                                    GameState.waveMap[realX, realZ] = Constant.WAVE_TYPE_NONE;

                                    break;
                                }
                                case 4: {
                                    if (realX < Constant.MAP_WIDTH - 1) {
                                        GameState.waveMap[realX + 1, realZ] = GameState.waveMap[realX, realZ];
                                    }
                                    GameState.waveMap[realX, realZ] = Constant.WAVE_TYPE_NONE;

                                    break;
                                }
                            }
                        }
                        else {
                            GameState.waveMap[realX, realZ] = Constant.WAVE_TYPE_NONE;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Advances the player one step. Velocities smaller than 0.1 in size snap to zero. Vertical
        /// velocity always applies, while X and Z velocity only apply once playerY is 2 or more.
        /// </summary>
        private void ProcessPlayerMovement() {
            int playerXOld = GameState.playerX;
            int playerYOld = GameState.playerY;
            int playerZOld = GameState.playerZ;

            if (GameState.playerVelocityX > -0.1f && GameState.playerVelocityX < 0.1f) {
                GameState.playerVelocityX = 0;
            }
            if (GameState.playerVelocityY > -0.1f && GameState.playerVelocityY < 0.1f) {
                GameState.playerVelocityY = 0;
            }
            if (GameState.playerVelocityZ > -0.1f && GameState.playerVelocityZ < 0.1f) {
                GameState.playerVelocityZ = 0;
            }

            float tempRealX = GameState.playerRealX;
            float tempRealY = GameState.playerRealY + GameState.playerVelocityY;
            float tempRealZ = GameState.playerRealZ;

            if (GameState.playerY >= 2) {
                tempRealX += GameState.playerVelocityX;
                tempRealZ += GameState.playerVelocityZ;
            }

            // The casts truncate toward zero, so a tempRealX of -0.5 gives x = 0, is not wrapped
            // and yields playerX 0. From -1 downward the X position wraps by MAP_WIDTH.
            int x = (int)tempRealX;
            int y = (int)tempRealY;
            int z = (int)tempRealZ;

            if (x < 0) {
                tempRealX += Constant.MAP_WIDTH;
            }
            if (x >= Constant.MAP_WIDTH) {
                tempRealX -= Constant.MAP_WIDTH;
            }

            GameState.playerRealX = tempRealX;
            GameState.playerX = (int)tempRealX;

            // Height is kept within 0 to 29; a step outside that range is refused and the vertical
            // velocity zeroed.
            if (y >= 0 && y < 30) {
                GameState.playerRealY = tempRealY;
                GameState.playerY = y;
            }
            else {
                GameState.playerVelocityY = 0.0f;
            }

            // Two or more balloon components raise the ceiling from 20 to 30. Above the ceiling
            // the player is pushed down at 0.1 per step.
            int maxPlayerHeight = GameUtil.CountComponents(Constants.C_BALLOON) >= 2 ? 30 : 20;
            if (GameState.playerY > maxPlayerHeight) {
                GameState.playerVelocityY = -0.1f;
                GameState.playerRealY = tempRealY;
                GameState.playerY = y;
            }

            // Z does not wrap: a step off the map is refused and the Z velocity cancelled.
            if (z >= 0 && z < Constant.MAP_HEIGHT) {
                GameState.playerRealZ = tempRealZ;
                GameState.playerZ = z;
            }
            else {
                GameState.playerVelocityZ = 0.0f;
            }

            // lastMovementX keeps its old value while the X velocity is near zero.
            if (GameState.playerVelocityX >= 0.1f) {
                GameState.lastMovementX = Constant.DIRECTION_TYPE_POSITIVE;
            }
            if (GameState.playerVelocityX <= -0.1f) {
                GameState.lastMovementX = Constant.DIRECTION_TYPE_NEGATIVE;
            }

            // Fog is uncovered whenever the tile X, Y or Z has changed.
            if (!(playerXOld == GameState.playerX && playerYOld == GameState.playerY) || playerZOld != GameState.playerZ) {
                GameUtil.UncoverFog(GameState.playerX, GameState.playerZ);
            }
        }
    }
}
