/*
 * Checks manipulation mode on the small test island: moving the marker, building, harvesting,
 * clearing, collecting and switching things on and off. It also checks what the world does over
 * time with water lifts, seeds, saplings, spores and snow. Each test starts fresh through
 * TestGame, edits GameState's maps directly, aims the marker with Mark, and then presses keys or
 * lets the processor run in real time. Mark uses the player's position, so it aims correctly only
 * after NewWorld has put the player at (496, 500)
 */
using System;
using Xunit;

namespace Game
{
    public class ManipulationTests
    {
        //A world in manipulation mode, landed on the island
        static void Manipulating()
        {
            TestGame.Start();
            TestGame.NewWorld();
            // N switches manipulation mode on; the first test shows that a second press switches
            // it off again
            TestGame.Press(ConsoleKey.N, 'n');
        }

        /// <summary>
        /// Places the marker over world tile (x, z) by taking the tile's offset from the player and
        /// adding the screen's middle. With the player at (496, 500), Mark(490, 500) gives markerX
        /// = midScreenX - 6 and markerZ = midScreenY
        /// </summary>
        static void Mark(int x, int z)
        {
            GameState.markerX = x - GameState.playerX + ProgramState.midScreenX;
            GameState.markerZ = z - GameState.playerZ + ProgramState.midScreenY;
        }

        [Fact]
        public void ArrowsMoveTheMarkerAndAfterAPauseTheReadoutNamesTheTile()
        {
            TestGame.Start();
            TestGame.NewWorld();
            // The oak sits one tile right of and one tile up from the player, which is where the
            // two arrow presses below leave the marker
            GameState.onMap[497, 499] = Constants.ON_OAK_TREE;

            TestGame.Press(ConsoleKey.N, 'n');
            TestGame.Press(ConsoleKey.RightArrow);
            TestGame.Press(ConsoleKey.UpArrow);
            // The player stays put, so the arrows move only the marker
            Assert.Equal(496, GameState.playerX);
            Assert.Equal((41, 19), (GameState.markerX, GameState.markerZ));
            // The readout is hidden just after a move and shows only once the game has ticked for
            // a while
            Assert.False(GameState.showMarkerReadout);

            TestGame.Run(1200);
            Assert.Contains("Oak tree", TestGame.Draw());

            TestGame.Press(ConsoleKey.N, 'n');
            Assert.False(GameState.manipulate);
        }

        [Fact]
        public void BuildMenuListsTheResourcesAndBuildingTakesThem()
        {
            Manipulating();
            InventoryUtil.Give(GameState.inventory, Constants.ON_PLANK, 3);
            // Down with control held steps the build choice to 1
            TestGame.Press(ConsoleKey.DownArrow, '\0', true);
            Assert.Equal(1, GameState.buildOption);
            string screen = TestGame.Draw();
            Assert.Contains("Build boards", screen);
            // The listing shows what is held against what is needed: 3 planks held and 2 needed,
            // so building leaves 3 - 2 = 1
            Assert.Contains("Plank (3/2)", screen);

            // The marker has not moved since N, so the boards land on the player's own tile, (496,
            // 500)
            TestGame.Press(ConsoleKey.Spacebar, ' ');

            Assert.Equal(Constants.GT_BOARDS, GameState.groundMap[496, 500]);
            Assert.Equal(1, InventoryUtil.GetAmount(GameState.inventory, Constants.ON_PLANK));
            // Two control-Up presses go from 1 to 0 and then wrap round to the menu's last entry
            TestGame.Press(ConsoleKey.UpArrow, '\0', true);
            TestGame.Press(ConsoleKey.UpArrow, '\0', true);
            Assert.Equal(Constant.BUILD_MENU.Length - 1, GameState.buildOption);
        }

        /// <summary>
        /// The warning is cleared before the press, so a null result means the attempt raised no
        /// warning
        /// </summary>
        static string Build(int option, int x, int z)
        {
            GameState.buildOption = (short)option;
            Mark(x, z);
            ProgramState.warning = null;
            TestGame.Press(ConsoleKey.Spacebar, ' ');
            return ProgramState.warning;
        }

        static int Option(string listing)
        {
            // Looks the entry up by its listing key; FindIndex gives -1 when no entry has that key
            return Array.FindIndex(Constant.BUILD_MENU, template => template.listing == listing);
        }

        [Fact]
        public void BuildingNeedsResourcesAClearSiteAndTheRightGround()
        {
            Manipulating();
            GameState.onMap[490, 500] = Constants.ON_OAK_TREE;
            GameState.groundMap[492, 500] = Constants.GT_SHALLOW_WATER;

            // (490, 502) is clear island soil, so with an empty inventory the only cause left for
            // a refusal is resources
            Assert.Equal(ProgramState.text.GetText("warnResources"), Build(Option("buildMarker"), 490, 502));
            InventoryUtil.Give(GameState.inventory, Constants.ON_CERAMIC, 9);
            InventoryUtil.Give(GameState.inventory, Constants.ON_PLANK, 9);
            InventoryUtil.Give(GameState.inventory, Constants.ON_TOUGHENED_CERAMIC, 9);
            InventoryUtil.Give(GameState.inventory, Constants.ON_GEMSTONE, 9);
            // The oak blocks (490, 500), and (400, 400) below is deep sea outside the island's
            // sand ring
            Assert.Equal(ProgramState.text.GetText("warnGroundNotClear"), Build(Option("buildMarker"), 490, 500));
            Assert.Equal(ProgramState.text.GetText("warnGroundNotSuitable"), Build(Option("buildMarker"), 400, 400));
            // (491, 500) is soil beside the shallow water at (492, 500); the watermill is refused
            // there but accepted on the water tile itself
            Assert.Equal(ProgramState.text.GetText("warnNeedsWater"), Build(Option("buildWatermill"), 491, 500));
            Assert.Equal(ProgramState.text.GetText("warnNeedsHeat"), Build(Option("buildHeatPump"), 491, 500));
            // Refused builds take nothing from the inventory
            Assert.Equal(9, InventoryUtil.GetAmount(GameState.inventory, Constants.ON_CERAMIC));

            Assert.Null(Build(Option("buildWatermill"), 492, 500));
            Assert.Equal(Constants.ON_WATERMILL_ACTIVE, GameState.onMap[492, 500]);
            Assert.Null(Build(Option("buildMarker"), 490, 502));
            Assert.Equal(Constants.ON_MARKER, GameState.onMap[490, 502]);
            // The marker stone becomes entity 1, after the settlement that NewWorld added at index
            // 0
            Assert.Equal(Constant.ENTITY_TYPE_STONE, GameState.entities[1].type);
            // The watermill and the marker together used 3 of the 9 ceramic
            Assert.Equal(6, InventoryUtil.GetAmount(GameState.inventory, Constants.ON_CERAMIC));

            // In dev mode the auger is built even from a new, empty inventory
            ProgramState.devMode = true;
            GameState.inventory = new short[16, 2];
            Assert.Null(Build(Option("buildAuger"), 490, 504));
            Assert.Equal(Constants.ON_AUGER, GameState.onMap[490, 504]);
        }

        [Fact]
        public void HarvestingGivesTheTilesYield()
        {
            Manipulating();
            GameState.onMap[490, 500] = Constants.ON_YEW_TREE;
            GameState.onMap[491, 500] = Constants.ON_BUBBLE_PLANT;
            GameState.onMap[492, 500] = Constants.ON_GEMSTONE;
            GameState.onMap[493, 500] = Constants.ON_POISONOUS_TREE;
            GameState.onMap[494, 500] = Constants.ON_BUBBLE_PLANT_SPROUT;

            // The sprout at (494, 500) is left out of this loop and tried on its own further down
            foreach (int x in new int[] { 490, 491, 492, 493 })
            {
                Mark(x, 500);
                TestGame.Press(ConsoleKey.H, 'h');
            }

            // Yew gives at least 2 wood and leaves the tile empty, and the bubble plant gives 1
            // fruit and goes back to a sprout. The gemstone comes in as 1, and the poisonous tree
            // gives 5 spores
            Assert.True(InventoryUtil.GetAmount(GameState.inventory, Constants.ON_STACK_OF_WOOD) >= 2);
            Assert.Equal(0, GameState.onMap[490, 500]);
            Assert.Equal(1, InventoryUtil.GetAmount(GameState.inventory, Constants.ON_BUBBLE_FRUIT));
            Assert.Equal(Constants.ON_BUBBLE_PLANT_SPROUT, GameState.onMap[491, 500]);
            Assert.Equal(1, InventoryUtil.GetAmount(GameState.inventory, Constants.ON_GEMSTONE));
            Assert.Equal(5, InventoryUtil.GetAmount(GameState.inventory, Constants.ON_POISONOUS_SPORE));

            Mark(494, 500);
            TestGame.Press(ConsoleKey.H, 'h');
            // A sprout cannot be harvested: the warning is raised and the tile keeps its sprout
            Assert.Equal(ProgramState.text.GetText("warnHarvest"), ProgramState.warning);
            Assert.Equal(Constants.ON_BUBBLE_PLANT_SPROUT, GameState.onMap[494, 500]);
        }

        [Fact]
        public void ClearingRemovesWhatStandsThenStepsTheGroundDown()
        {
            Manipulating();
            GameState.onMap[490, 500] = Constants.ON_MARKER;
            GameUtil.AddEntity("Marker stone", 490, 500, Constant.ENTITY_TYPE_STONE);
            GameState.groundMap[490, 500] = Constants.GT_ROCKS_AND_BOULDERS;
            Mark(490, 500);

            // The first C removes the object and its entity; only a second C changes the ground,
            // stepping rocks and boulders down to arable soil
            TestGame.Press(ConsoleKey.C, 'c');
            Assert.Equal(0, GameState.onMap[490, 500]);
            Assert.Null(GameState.entities[1]);
            TestGame.Press(ConsoleKey.C, 'c');
            Assert.Equal(Constants.GT_ARABLE_SOIL, GameState.groundMap[490, 500]);

            // (479, 500) is in the sand ring round the island and has no water beside it, so
            // clearing leaves it as sand
            Mark(479, 500);
            TestGame.Press(ConsoleKey.C, 'c');
            Assert.Equal(Constants.GT_FINE_SAND, GameState.groundMap[479, 500]);
            // With shallow water placed at (477, 500), clearing the sand next to it at (478, 500)
            // turns that tile into shallow water
            GameState.groundMap[477, 500] = Constants.GT_SHALLOW_WATER;
            Mark(478, 500);
            TestGame.Press(ConsoleKey.C, 'c');
            Assert.Equal(Constants.GT_SHALLOW_WATER, GameState.groundMap[478, 500]);
        }

        [Fact]
        public void CollectingTakesEveryPieceOfTheResourceInTheYard()
        {
            Manipulating();
            for (int x = 490; x < 495; x++)
            {
                GameState.groundMap[x, 500] = Constants.GT_WORK_YARD_GROUND;
                // Even x gets water and odd x gets ceramic, so 490, 492 and 494 hold water and 491
                // and 493 hold ceramic
                GameState.onMap[x, 500] = x % 2 == 0 ? Constants.ON_POTTABLE_WATER : Constants.ON_CERAMIC;
            }
            // This water lies off the work yard ground, so collecting must leave it
            GameState.onMap[496, 500] = Constants.ON_POTTABLE_WATER;
            Mark(490, 500);

            TestGame.Press(ConsoleKey.L, 'l');

            // One press at 490 takes all three waters in the yard, while the ceramic and the water
            // off the yard stay where they are
            Assert.Equal(3, InventoryUtil.GetAmount(GameState.inventory, Constants.ON_POTTABLE_WATER));
            Assert.Equal(Constants.ON_CERAMIC, GameState.onMap[491, 500]);
            Assert.Equal(Constants.ON_POTTABLE_WATER, GameState.onMap[496, 500]);
        }

        [Fact]
        public void OTurnsThingsOnAndOffAndIsAllThatWorksOverASettlement()
        {
            Manipulating();
            GameState.onMap[490, 500] = Constants.ON_WINDMILL_ACTIVE;
            Mark(490, 500);
            TestGame.Press(ConsoleKey.O, 'o');
            Assert.Equal(Constants.ON_WINDMILL_INACTIVE, GameState.onMap[490, 500]);
            TestGame.Press(ConsoleKey.O, 'o');
            Assert.Equal(Constants.ON_WINDMILL_ACTIVE, GameState.onMap[490, 500]);

            // (513, 512) and (514, 512) lie beside Testby, which sits at (512, 512)
            GameState.onMap[513, 512] = Constants.ON_HEAT_PUMP_ACTIVE;
            GameState.onMap[514, 512] = Constants.ON_OAK_TREE;
            InventoryUtil.Give(GameState.inventory, Constants.ON_STACK_OF_WOOD, 5);
            Mark(514, 512);
            // Over the settlement, harvesting, clearing and building all do nothing, even with 5
            // wood held: the oak and the soil stay as they were
            TestGame.Press(ConsoleKey.H, 'h');
            TestGame.Press(ConsoleKey.C, 'c');
            TestGame.Press(ConsoleKey.Spacebar, ' ');
            Assert.Equal(Constants.ON_OAK_TREE, GameState.onMap[514, 512]);
            Assert.Equal(Constants.GT_ARABLE_SOIL, GameState.groundMap[514, 512]);
            Mark(513, 512);
            // O still works here and switches the heat pump off
            TestGame.Press(ConsoleKey.O, 'o');
            Assert.Equal(Constants.ON_HEAT_PUMP_INACTIVE, GameState.onMap[513, 512]);
        }

        [Fact]
        public void APoweredWaterLiftFillsItsYardAndAnUnpoweredOneDoesNot()
        {
            TestGame.Start();
            TestGame.NewWorld();
            GameState.onMap[490, 500] = Constants.ON_WATER_LIFT;
            // The windmill starts inactive, so the lift has no power during the first 1.2 seconds
            GameState.onMap[492, 502] = Constants.ON_WINDMILL_INACTIVE;
            GameState.groundMap[490, 499] = Constants.GT_WORK_YARD_GROUND;
            GameState.groundMap[490, 498] = Constants.GT_WORK_YARD_GROUND;

            TestGame.Run(1200);
            Assert.Equal(0, GameState.onMap[490, 499]);

            GameState.onMap[492, 502] = Constants.ON_WINDMILL_ACTIVE;
            // Once the windmill runs, both yard squares fill within 5 seconds, the far one with
            // water or a gemstone
            Assert.True(TestGame.RunUntil(() => GameState.onMap[490, 499] > 0 && GameState.onMap[490, 498] > 0, 5000));
            Assert.Contains(GameState.onMap[490, 498], new short[] { Constants.ON_POTTABLE_WATER, Constants.ON_GEMSTONE });

            //A second powered lift beside the same yard fills a square of its own in the same pass
            GameState.onMap[491, 498] = Constants.ON_WATER_LIFT;
            GameState.onMap[492, 497] = Constants.ON_WINDMILL_ACTIVE;
            TestGame.Run(300);
            // Both squares are emptied and the wait ends at the first refill; both must be full at
            // that point, so they were refilled in the same tick
            GameState.onMap[490, 499] = GameState.onMap[490, 498] = 0;
            Assert.True(TestGame.RunUntil(() => GameState.onMap[490, 499] > 0 || GameState.onMap[490, 498] > 0, 5000));
            Assert.True(GameState.onMap[490, 499] > 0 && GameState.onMap[490, 498] > 0);
        }

        [Fact]
        public void SeedsGrowBesideWaterOnArableSoilOnly()
        {
            TestGame.Start();
            TestGame.NewWorld();
            //Rows of seeds: with water beside them on soil, without water on soil, and on sand
            for (int x = 100; x < 900; x++)
            {
                for (int z = 100; z < 112; z++)
                {
                    // Rows 100 to 107 are soil and rows 108 to 111 are sand. The water check comes
                    // first, so water goes on rows with z % 4 == 1 (101, 105, 109) and seeds on
                    // rows 100, 104, 108, 110 and 111
                    GameState.groundMap[x, z] = z < 108 ? Constants.GT_ARABLE_SOIL : Constants.GT_FINE_SAND;
                    GameState.onMap[x, z] = z % 4 == 1 ? Constants.ON_POTTABLE_WATER : z % 4 == 0 || z >= 108 ? Constants.ON_ORACOT_PLANT_SEED : (short)0;
                }
                // Row 120 is a line of seeds on soil, with deep sea above and below and no water
                // object beside it
                GameState.groundMap[x, 120] = Constants.GT_ARABLE_SOIL;
                GameState.onMap[x, 120] = Constants.ON_ORACOT_PLANT_SEED;
            }

            TestGame.Run(3000);

            int sprouts = 0;
            int soilFromSand = 0;
            for (int x = 100; x < 900; x++)
            {
                sprouts += GameState.onMap[x, 100] == Constants.ON_ORACOT_PLANT_SPROUT ? 1 : 0;
                // A sand-row seed beside water counts when it has gone and left its tile as arable
                // soil
                soilFromSand += GameState.onMap[x, 108] == 0 && GameState.groundMap[x, 108] == Constants.GT_ARABLE_SOIL ? 1 : 0;
                // Every seed in row 120 stays a seed, since none has water beside it
                Assert.Equal(Constants.ON_ORACOT_PLANT_SEED, GameState.onMap[x, 120]);
            }
            Assert.True(sprouts > 0);
            Assert.True(soilFromSand > 0);
        }

        [Fact]
        public void SapplingsGrowIntoTreesSporesPoisonThemAndSnowSettlesAtThePoles()
        {
            TestGame.Start();
            TestGame.NewWorld();
            for (int x = 0; x < 1024; x++)
            {
                // Row z = 0, at the map's edge, is where the test expects snow to settle
                GameState.groundMap[x, 0] = Constants.GT_DEEP_SEA;
                for (int z = 200; z < 210; z++)
                {
                    GameState.groundMap[x, z] = Constants.GT_ARABLE_SOIL;
                    GameState.onMap[x, z] = Constants.ON_TREE_SAPPLING;
                }
            }
            GameState.onMap[600, 300] = Constants.ON_OAK_TREE;
            GameState.groundMap[600, 300] = Constants.GT_ARABLE_SOIL;
            // The spores sit in the air map at (601, 300), beside the oak rather than over it
            GameState.airMap[601, 300] = Constants.AT_SPORES;

            TestGame.Run(3000);

            int grown = 0;
            int snow = 0;
            for (int x = 0; x < 1024; x++)
            {
                // Counts the saplings in row 205 that have reached the woody stage or become oaks
                grown += GameState.onMap[x, 205] == Constants.ON_WOODY_SAPPLING || GameState.onMap[x, 205] == Constants.ON_OAK_TREE ? 1 : 0;
                snow += GameState.groundMap[x, 0] == Constants.GT_SETTLED_SNOW ? 1 : 0;
            }
            Assert.True(grown > 0);
            Assert.True(snow > 0);
            Assert.Equal(Constants.ON_POISONOUS_TREE, GameState.onMap[600, 300]);
        }
    }
}
