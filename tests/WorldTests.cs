/*
 * Tests world generation, saving and loading through the menu. The TestGame helpers reset the
 * program, press keys, and run frames until a condition holds or a timeout passes. The tests
 * generate a world and start play, and round-trip many pieces of game state through quit and
 * restart. They also check that a damaged save leaves the game in the menu with a warning, and
 * that clearing a save-format flag writes a readable ground line that loads back.
 */
using System;
using System.IO;
using Xunit;

namespace Game
{
    public class WorldTests
    {
        [Fact]
        public void GeneratedWorldIsSavedAndPlayStartsCharacterCreationOnATropicalIsland()
        {
            TestGame.Start();
            ProgramState.mode = Constant.MODE_MENU;
            Assert.False(ProgramState.worldExists);

            TestGame.Press(ConsoleKey.G, 'g');
            //A second G while the generator is yet to run is ignored
            TestGame.Press(ConsoleKey.G, 'g');
            // Waits until the generator has posted its first message before reading the screen.
            Assert.True(TestGame.RunUntil(() => WorldGenerator.GetMessages() != null && WorldGenerator.GetMessages()[0] != null, 5000));
            Assert.Contains("[stage 1 of 9]", TestGame.Draw());
            // Generation gets up to 120 s. Once worldExists is set, the save file must already be
            // on disk.
            Assert.True(TestGame.RunUntil(() => ProgramState.worldExists, 120000));
            Assert.True(File.Exists(TestGame.folder + "blimdom.sav"));

            TestGame.Press(ConsoleKey.P, 'p');

            Assert.Equal(Constant.MODE_GAME, ProgramState.mode);
            Assert.Equal(0, GameState.perspective);
            Assert.True(GameState.fogMap[GameState.playerX, GameState.playerZ]);
            //Tropical islands hold soil and trees
            int trees = 0;
            // Scans an 80 by 80 square around the player. x wraps around the 1024-wide map, so x =
            // -5 reads column 1019 and x = 1030 reads column 6. z is clamped to 0..1023 instead.
            for (int x = GameState.playerX - 40; x < GameState.playerX + 40; x++)
            {
                for (int z = Math.Max(0, GameState.playerZ - 40); z < Math.Min(1024, GameState.playerZ + 40); z++)
                {
                    short tile = GameState.onMap[(x + 1024) % 1024, z];
                    trees += tile == Constants.ON_SPRUCE_TREE || tile == Constants.ON_OAK_TREE || tile == Constants.ON_YEW_TREE ? 1 : 0;
                }
            }
            Assert.True(trees > 0);
            // At least four entities must exist after generation.
            Assert.True(GameState.entityCount > 3);
        }

        [Fact]
        public void QuitSavesAndPlayResumesWhereThePlayerWas()
        {
            TestGame.Start();
            TestGame.NewWorld();
            // Each value set here differs from what a fresh world gives, so reading it back proves
            // it was saved.
            GameUtil.PositionPlayer(530, 7, 520);
            GameState.playerBlimp = BlimpType.COMMERCIAL;
            GameState.components[5] = Constants.C_FURNACE;
            InventoryUtil.Give(GameState.inventory, Constants.ON_GEMSTONE, 3);
            GameState.glint = 77;
            GameState.playerAvatar.name = "Ada";
            GameState.playerAvatar.eyeColour = 3;
            GameState.onMap[500, 500] = Constants.ON_MARKER;
            GameUtil.AddEntity("Marker stone", 500, 500, Constant.ENTITY_TYPE_STONE);
            GameState.airMap[10, 10] = Constants.AT_BIRD;
            GameState.inSettlement = 0;
            GameState.inObject = 2;
            GameUtil.SetPerspective(4);

            TestGame.Press(ConsoleKey.Q, 'q');
            // Q switches to the save mode at once. The save itself runs over later frames and ends
            // in the menu.
            Assert.Equal(Constant.MODE_SAVE, ProgramState.mode);
            Assert.True(TestGame.RunUntil(() => ProgramState.mode == Constant.MODE_MENU, 30000));
            string saved = File.ReadAllText(TestGame.folder + "blimdom.sav");
            Assert.StartsWith("version:v0.11", saved);
            // Unlike the last test, this save has no readable ground line.
            Assert.DoesNotContain("ground:", saved);

            // Restart reloads from the files on disk. worldExists is true because blimdom.sav was
            // written.
            TestGame.Restart();
            ProgramState.mode = Constant.MODE_MENU;
            Assert.True(ProgramState.worldExists);
            TestGame.Press(ConsoleKey.P, 'p');

            Assert.Equal(Constant.MODE_GAME, ProgramState.mode);
            Assert.Equal(4, GameState.perspective);
            Assert.Equal((530, 7, 520), (GameState.playerX, GameState.playerY, GameState.playerZ));
            Assert.Equal(BlimpType.COMMERCIAL, GameState.playerBlimp);
            Assert.Equal(Constants.C_FURNACE, GameState.components[5]);
            Assert.Equal(3, InventoryUtil.GetAmount(GameState.inventory, Constants.ON_GEMSTONE));
            Assert.Equal(77, GameState.glint);
            Assert.Equal("Ada", GameState.playerAvatar.name);
            Assert.Equal(3, GameState.playerAvatar.eyeColour);
            Assert.Equal((short)0, GameState.inSettlement);
            Assert.Equal(2, GameState.inObject);
            // These ground values come from the generated test world, not from the edits above,
            // and must survive the round trip.
            Assert.Equal(Constants.GT_ARABLE_SOIL, GameState.groundMap[500, 500]);
            Assert.Equal(Constants.GT_DEEP_SEA, GameState.groundMap[0, 0]);
            Assert.Equal(Constants.ON_MARKER, GameState.onMap[500, 500]);
            //The air moves west a tile a second, perhaps once before the save
            Assert.Equal(Constants.AT_BIRD, GameState.airMap[9, 10] + GameState.airMap[10, 10]);
            Assert.True(GameState.fogMap[530, 520]);
            Assert.False(GameState.fogMap[0, 0]);
            // Two entities: the test world's settlement Testby at index 0 and the marker stone
            // added at index 1.
            Assert.Equal(2, GameState.entityCount);
            Assert.Equal("Testby", GameState.entities[0].name);
            Assert.Equal(Constant.ENTITY_TYPE_STONE, GameState.entities[1].type);
        }

        [Fact]
        public void DamagedSaveWarnsAndStaysInTheMenu()
        {
            TestGame.Start();
            // Writes a save whose ground line is too short to be a map. The file still counts as
            // an existing world after Restart.
            File.WriteAllText(TestGame.folder + "blimdom.sav", "version:v0.11\nground:1,12,\nplayerX:4\n");
            TestGame.Restart();
            ProgramState.mode = Constant.MODE_MENU;
            Assert.True(ProgramState.worldExists);

            TestGame.Press(ConsoleKey.P, 'p');

            // Loading fails, so play never starts and the errorLoadingMap text becomes the
            // warning.
            Assert.Equal(Constant.MODE_MENU, ProgramState.mode);
            Assert.Equal(ProgramState.text.GetText("errorLoadingMap"), ProgramState.warning);
        }

        [Fact]
        public void PlainSaveReadsBackWithObfuscationOff()
        {
            TestGame.Start();
            TestGame.NewWorld();
            // With this flag cleared, the ground line is saved as plain comma-separated numbers.
            ProgramState.playerDataObfuscated = false;
            GameState.onMap[520, 520] = Constants.ON_PLANK;

            TestGame.Press(ConsoleKey.Q, 'q');
            Assert.True(TestGame.RunUntil(() => ProgramState.mode == Constant.MODE_MENU, 30000));
            Assert.Contains("\nground:0,0,1,32000,", File.ReadAllText(TestGame.folder + "blimdom.sav"));
            // Dropping the in-memory map means play must rebuild onMap from the file for the plank
            // check to pass.
            GameState.onMap = null;
            Assert.True(TestGame.RunUntil(() => ProgramState.worldExists, 5000));
            TestGame.Press(ConsoleKey.P, 'p');

            Assert.Equal(Constant.MODE_GAME, ProgramState.mode);
            Assert.Equal(Constants.ON_PLANK, GameState.onMap[520, 520]);
        }
    }
}
