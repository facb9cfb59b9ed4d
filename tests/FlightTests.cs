/*
 * Checks flight and the views around it by driving TestGame with key presses, typed text, single
 * Process steps, fixed Run frame counts and RunUntil waits whose result is asserted true. The
 * tests set GameState fields directly to stage a situation, such as components, ground tiles,
 * velocity or perspective. They then read back positions, velocities, maps, warnings and cells of
 * GeneralDrawUtil.screen. Airborne starts a new world and places the player at a given point
 * before a test steers.
 */
using System;
using Xunit;

namespace Game
{
    public class FlightTests
    {
        static void Airborne(int x, int y, int z)
        {
            TestGame.Start();
            TestGame.NewWorld();
            GameUtil.PositionPlayer(x, y, z);
        }

        [Fact]
        public void CharacterCreationEditsThePilotAndGoesOnWithTheName()
        {
            TestGame.Start();
            TestGame.NewWorld();
            // Perspective 0 plus one Process step opens character creation with the name being
            // typed.
            GameState.perspective = 0;
            TestGame.Process();
            Assert.True(ProgramState.typing);

            // The Backspaces clear the name field before the new name is typed.
            for (int i = 0; i < 5; i++)
            {
                TestGame.Press(ConsoleKey.Backspace);
            }
            TestGame.Type("Ada Ray");
            // While typing, C is taken as a letter rather than a command.
            TestGame.Press(ConsoleKey.C, 'c');
            Assert.Contains("Name: Ada Rayc", TestGame.Draw());
            TestGame.Press(ConsoleKey.Backspace);
            // Down leaves the name row, ends typing and stores the name.
            TestGame.Press(ConsoleKey.DownArrow);
            Assert.False(ProgramState.typing);
            Assert.Equal("Ada Ray", GameState.playerAvatar.name);

            // The rows run from the name at 0 to 7: Right on row 1 sets hair type 0, Left on row 3
            // sets mouth type 4, and Left on row 4 moves the skin colour to the last allowed one.
            TestGame.Press(ConsoleKey.RightArrow);
            Assert.Equal(0, GameState.playerAvatar.hairType);
            TestGame.Press(ConsoleKey.DownArrow);
            TestGame.Press(ConsoleKey.DownArrow);
            TestGame.Press(ConsoleKey.LeftArrow);
            Assert.Equal(4, GameState.playerAvatar.mouthType);
            TestGame.Press(ConsoleKey.DownArrow);
            TestGame.Press(ConsoleKey.LeftArrow);
            Assert.Equal(Constant.PERMITTED_FACE_COLOURS[Constant.PERMITTED_FACE_COLOURS.Length - 1], GameState.playerAvatar.skinColour);
            // Five Ups from row 4 pass row 0 and wrap to row 7, the last.
            TestGame.Press(ConsoleKey.UpArrow);
            TestGame.Press(ConsoleKey.UpArrow);
            TestGame.Press(ConsoleKey.UpArrow);
            TestGame.Press(ConsoleKey.UpArrow);
            TestGame.Press(ConsoleKey.UpArrow);
            Assert.Equal(7, GameState.characterCreationOption);
            TestGame.Press(ConsoleKey.RightArrow);
            Assert.Equal(Constant.PERMITTED_MOUTH_COLOURS[1], GameState.playerAvatar.mouthColour);

            // Once typing has ended, C finishes creation and flight begins in perspective 1 with
            // the name kept.
            TestGame.Press(ConsoleKey.C, 'c');

            Assert.Equal(1, GameState.perspective);
            Assert.Equal("Ada Ray", GameState.playerAvatar.name);
        }

        [Fact]
        public void EngineAndPropellerSteerWithinTheBlimpsSpeedAndTheMapWrapsEastToWest()
        {
            // Four columns from the east edge; column 1023 at row 520 starts in fog.
            Airborne(1020, 10, 500);
            Assert.False(GameState.fogMap[1023, 520]);

            // Extra Right presses stop at the dart's top speed across; S and two Downs bring the
            // speed along to its top as well, compared to 3 decimal places.
            for (int i = 0; i < 6; i++)
            {
                TestGame.Press(ConsoleKey.RightArrow);
            }
            TestGame.Press(ConsoleKey.S, 's');
            TestGame.Press(ConsoleKey.DownArrow);
            TestGame.Press(ConsoleKey.DownArrow);

            Assert.Equal(Constant.MAX_HORIZONTAL_VELOCITIES[BlimpType.DART], GameState.playerVelocityX);
            Assert.Equal(Constant.MAX_LONGITUDINAL_VELOCITIES[BlimpType.DART], GameState.playerVelocityZ, 3);
            //The blimp's tile stays on the map as it crosses the edge
            Assert.True(TestGame.RunUntil(() => GameState.playerX < 100 || GameState.playerX >= Constant.MAP_WIDTH, 5000));
            // An x below 100 with z past 500 shows the blimp came out on the west side while
            // moving to higher z.
            Assert.True(GameState.playerX < 100);
            Assert.True(GameState.playerZ > 500);
            // Fog clears around the new position and, across the edge, at column 1023 on the same
            // row.
            Assert.True(GameState.fogMap[GameState.playerX, GameState.playerZ]);
            Assert.True(GameState.fogMap[1023, GameState.playerZ]);
        }

        [Fact]
        public void BalloonClimbsToACeilingThatASecondBalloonRaises()
        {
            // From height 19, one + climbs to 20 and stops there; a further + at 20 leaves the
            // vertical speed at 0.
            Airborne(496, 19, 500);
            TestGame.Press(ConsoleKey.Add, '+');
            Assert.True(TestGame.RunUntil(() => GameState.playerY == 20, 3000));
            GameState.playerVelocityY = 0;
            TestGame.Press(ConsoleKey.Add, '+');
            Assert.Equal(0, GameState.playerVelocityY);

            // A balloon in derigible slot 3 lifts the ceiling to 22, and two − presses bring the
            // blimp back down to 20.
            GameState.playerBlimp = BlimpType.DERIGIBLE;
            GameState.components[3] = Constants.C_BALLOON;
            TestGame.Press(ConsoleKey.Add, '+');
            Assert.True(TestGame.RunUntil(() => GameState.playerY == 22, 3000));

            TestGame.Press(ConsoleKey.Subtract, '-');
            TestGame.Press(ConsoleKey.Subtract, '-');
            Assert.True(TestGame.RunUntil(() => GameState.playerY == 20, 3000));
        }

        [Fact]
        public void WithoutEngineOrPropellerTheBlimpDriftsAndWithoutABalloonItSinks()
        {
            Airborne(496, 10, 500);
            // With slot 1 empty the dart has no propeller, so Right gives a drift of −0.1 across;
            // with an anchor there the speed is 0.
            GameState.components[1] = 0;

            TestGame.Press(ConsoleKey.RightArrow);
            Assert.Equal(-0.1f, GameState.playerVelocityX);

            GameState.components[1] = Constants.C_ANCHOR;
            TestGame.Press(ConsoleKey.RightArrow);
            Assert.Equal(0, GameState.playerVelocityX, 3);

            // Emptying slot 2 sets a vertical speed of −0.1 on the next step, and the blimp sinks
            // from 10 to 8.
            GameState.components[2] = 0;
            TestGame.Process();
            Assert.Equal(-0.1f, GameState.playerVelocityY);
            Assert.True(TestGame.RunUntil(() => GameState.playerY == 8, 3000));
        }

        [Fact]
        public void LandedOnBoardsUChangesBlimpAndTheComponentsThatDoNotFitGoToTheInventory()
        {
            TestGame.Start();
            TestGame.NewWorld();
            // U does nothing off the boards or while the blimp still moves vertically.
            TestGame.Press(ConsoleKey.U, 'u');
            Assert.Equal(BlimpType.DART, GameState.playerBlimp);

            GameState.groundMap[GameState.playerX, GameState.playerZ] = Constants.GT_BOARDS;
            GameState.playerVelocityY = 0.1f;
            TestGame.Press(ConsoleKey.U, 'u');
            Assert.Equal(BlimpType.DART, GameState.playerBlimp);

            // Landed on boards, each U steps from dart to derigible, then commercial, and back to
            // dart.
            GameState.playerVelocityY = 0;
            TestGame.Press(ConsoleKey.U, 'u');
            Assert.Equal(BlimpType.DERIGIBLE, GameState.playerBlimp);
            TestGame.Press(ConsoleKey.U, 'u');
            Assert.Equal(BlimpType.COMMERCIAL, GameState.playerBlimp);
            // Slot 8 does not fit the dart, so stepping back moves its furnace into the inventory
            // while the engine in slot 0 stays.
            GameState.components[8] = Constants.C_FURNACE;

            TestGame.Press(ConsoleKey.U, 'u');

            Assert.Equal(BlimpType.DART, GameState.playerBlimp);
            Assert.Equal(0, GameState.components[8]);
            Assert.Equal(1, InventoryUtil.GetAmount(GameState.inventory, Constants.ON_FURNACE));
            Assert.Equal(Constants.C_ENGINE, GameState.components[0]);
        }

        [Fact]
        public void OverheadViewShowsTheWorldTheSettlementBelowAndOffScreenMarkers()
        {
            TestGame.Start();
            TestGame.NewWorld();
            // The player sits at height 1 near the new world's settlement, with a marker stone far
            // to the east and off screen; 150 frames run before the screen is drawn.
            GameUtil.PositionPlayer(510, 1, 511);
            GameState.onMap[900, 511] = Constants.ON_MARKER;
            GameUtil.AddEntity("Marker stone", 900, 511, Constant.ENTITY_TYPE_STONE);
            TestGame.Run(150);

            string screen = TestGame.Draw();

            Assert.Equal(0, GameState.hoveringOverTown);
            Assert.Contains("Testby", screen);
            Assert.Contains("◄≡►", screen);
            // Column 79 on row 20, at the screen's right edge, shows ► toward the off-screen
            // marker, and column 30 carries arable soil's back colour.
            Assert.Equal('►', GeneralDrawUtil.screen[79, 20].Character);
            Assert.Equal(Constant.GROUND_BACK_COLOURS[Constants.GT_ARABLE_SOIL], GeneralDrawUtil.screen[30, 20].BackColour);
            //Beyond the fog nothing is drawn
            Assert.Equal(' ', GeneralDrawUtil.screen[0, 0].Character);
            Assert.Equal(0, GeneralDrawUtil.screen[0, 0].BackColour);
        }

        [Fact]
        public void ShoresAndLavaGetWaves()
        {
            TestGame.Start();
            TestGame.NewWorld();
            // Two columns of shallow water at x 476 and 477 and two of lava at 500 and 501, across
            // rows 480 to 539.
            for (int z = 480; z < 540; z++)
            {
                GameState.groundMap[477, z] = Constants.GT_SHALLOW_WATER;
                GameState.groundMap[476, z] = Constants.GT_SHALLOW_WATER;
                GameState.groundMap[500, z] = Constants.GT_BUBBLING_LAVA;
                GameState.groundMap[501, z] = Constants.GT_BUBBLING_LAVA;
            }

            //A wave can start on any screen row of columns x and x + 1
            bool WaveOnRows(int x)
            {
                for (int z = 480; z < 520; z++)
                {
                    if (GameState.waveMap[x, z] + GameState.waveMap[x + 1, z] > 0)
                    {
                        return true;
                    }
                }
                return false;
            }

            // Each wait allows up to 10000 for a wave to appear in the checked rows of either pair
            // of columns.
            Assert.True(TestGame.RunUntil(() => WaveOnRows(476), 10000));
            Assert.True(TestGame.RunUntil(() => WaveOnRows(500), 10000));
        }

        [Fact]
        public void MapShowsTheExploredWorldTheBlimpAndMarkersAndLeadsBack()
        {
            TestGame.Start();
            TestGame.NewWorld();
            // A marker stone at x 900 on the player's row, z 500.
            GameState.onMap[900, 500] = Constants.ON_MARKER;
            GameUtil.AddEntity("Marker stone", 900, 500, Constant.ENTITY_TYPE_STONE);
            TestGame.Press(ConsoleKey.P, 'p');
            Assert.Equal(4, GameState.perspective);

            ProgramState.flash = true;
            TestGame.Draw();
            // The map divides x by 12 and z by 25: the player at 496, 500 falls in column 41, row
            // 20, and the marker at 900 in column 75. With flash on, that cell shows ☻ and
            // unexplored cells stay blank; devMode then draws unexplored ground too.
            Assert.Equal('☻', GeneralDrawUtil.screen[496 / 12, 500 / 25].Character);
            Assert.Equal(' ', GeneralDrawUtil.screen[0, 0].Character);
            ProgramState.flash = false;
            TestGame.Draw();
            Assert.Equal(Constant.ON_CHARACTERS[Constants.ON_MARKER], GeneralDrawUtil.screen[900 / 12, 500 / 25].Character);
            ProgramState.devMode = true;
            TestGame.Draw();
            Assert.Equal(Constant.GROUND_CHARACTERS[Constants.GT_DEEP_SEA], GeneralDrawUtil.screen[0, 0].Character);

            // E from the map goes to the dirigible; P then O returns to flight.
            TestGame.Press(ConsoleKey.E, 'e');
            Assert.Equal(2, GameState.perspective);
            TestGame.Press(ConsoleKey.P, 'p');
            TestGame.Press(ConsoleKey.O, 'o');
            Assert.Equal(1, GameState.perspective);
        }

        [Fact]
        public void FunctionKeysShowTheDebugOverlayAndHideTheInterface()
        {
            TestGame.Start();
            TestGame.NewWorld();
            ProgramState.showDebug = false;
            ProgramState.showUi = true;

            TestGame.Press(ConsoleKey.F1);
            // F1 shows the debug line with the new world's start position 496, 1, 500; F3 hides
            // the interface, and pressing both again restores it.
            Assert.Contains("BP: 496,1,500", TestGame.Draw());
            TestGame.Press(ConsoleKey.F3);
            Assert.DoesNotContain("Dirigible", TestGame.Draw());
            TestGame.Press(ConsoleKey.F1);
            TestGame.Press(ConsoleKey.F3);
            Assert.Contains("Dirigible", TestGame.Draw());
        }
    }
}
