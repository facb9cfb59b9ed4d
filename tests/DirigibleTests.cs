/*
 * Drives the dirigible screens through TestGame key presses and checks the shared static state in
 * GameState and ProgramState along with the drawn screen. The tests cover cycling views and
 * leaving, moving components between slots and the inventory, crafting at the saw table and
 * furnace, and dropping items onto plain ground, lava and water. Each test starts a new world with
 * TestGame.Start and NewWorld, directly or through InTheDirigible.
 */
using System;
using Xunit;

namespace Game
{
    public class DirigibleTests
    {
        /// <summary>
        /// E from a new world enters the dirigible; the view is then set directly instead of being
        /// cycled with V.
        /// </summary>
        static void InTheDirigible(DirigibleView view)
        {
            TestGame.Start();
            TestGame.NewWorld();
            TestGame.Press(ConsoleKey.E, 'e');
            GameState.dirigibleView = (byte)view;
        }

        [Fact]
        public void VCyclesTheViewsAndOEOrPLeave()
        {
            TestGame.Start();
            TestGame.NewWorld();
            TestGame.Press(ConsoleKey.E, 'e');
            Assert.Equal(2, GameState.perspective);
            Assert.Contains("≡≡≡", TestGame.Draw());

            // V steps through Components, then a view listing the new world's single saw table,
            // then Info.
            TestGame.Press(ConsoleKey.V, 'v');
            Assert.Equal((byte)DirigibleView.Components, GameState.dirigibleView);
            Assert.Contains("Engine", TestGame.Draw());
            TestGame.Press(ConsoleKey.V, 'v');
            Assert.Contains("Saw table x1", TestGame.Draw());
            TestGame.Press(ConsoleKey.V, 'v');
            Assert.Equal((byte)DirigibleView.Info, GameState.dirigibleView);

            // P opens perspective 4, E returns to the dirigible and O leaves it for perspective 1.
            TestGame.Press(ConsoleKey.P, 'p');
            Assert.Equal(4, GameState.perspective);
            TestGame.Press(ConsoleKey.E, 'e');
            TestGame.Press(ConsoleKey.O, 'o');
            Assert.Equal(1, GameState.perspective);
        }

        [Fact]
        public void ComponentsUninstallIntoTheInventoryAndInstallIntoTheFirstFreeSlot()
        {
            InTheDirigible(DirigibleView.Components);
            TestGame.Press(ConsoleKey.RightArrow);
            TestGame.Press(ConsoleKey.DownArrow);
            //The dart has three slots, so the marker snaps back to the last
            Assert.Equal(2, GameState.componentMarker);
            TestGame.Press(ConsoleKey.LeftArrow);

            // U empties slot 1, and its propeller goes to the inventory; a second U on the now
            // empty slot only sets the warning.
            TestGame.Press(ConsoleKey.U, 'u');
            Assert.Equal(0, GameState.components[1]);
            Assert.Equal(1, InventoryUtil.GetAmount(GameState.inventory, Constants.ON_PROPELLER));
            TestGame.Press(ConsoleKey.U, 'u');
            Assert.Equal(ProgramState.text.GetText("warnNothingToUninstall"), ProgramState.warning);

            TestGame.Press(ConsoleKey.V, 'v');
            TestGame.Press(ConsoleKey.DownArrow);
            Assert.Equal(Constants.ON_PROPELLER, GameState.inventory[GameState.currentInventorySlot, 0]);
            Assert.Contains("Install", TestGame.Draw());
            TestGame.Press(ConsoleKey.I, 'i');
            Assert.Equal(Constants.C_PROPELLER, GameState.components[1]);
            Assert.Equal(0, InventoryUtil.GetAmount(GameState.inventory, Constants.ON_PROPELLER));

            TestGame.Press(ConsoleKey.UpArrow);
            TestGame.Press(ConsoleKey.I, 'i');
            Assert.Equal(ProgramState.text.GetText("warnSlotsFull"), ProgramState.warning);
            Assert.Equal(1, InventoryUtil.GetAmount(GameState.inventory, Constants.ON_SAW_TABLE));
        }

        [Fact]
        public void TheSawTableCraftsWithTheResourcesItTakes()
        {
            InTheDirigible(DirigibleView.Components);
            // A derigible has a slot 4, which the three-slot dart lacks.
            GameState.playerBlimp = BlimpType.DERIGIBLE;
            GameState.components[4] = Constants.C_SAW_TABLE;
            InventoryUtil.Give(GameState.inventory, Constants.ON_STACK_OF_WOOD, 1);
            GameState.componentMarker = 4;

            TestGame.Press(ConsoleKey.C, 'c');
            Assert.Same(Constant.SAW_CRAFTING_MENU, GameState.craftingMenu);
            Assert.Contains("Create planks", TestGame.Draw());
            // Space crafts the first option: one stack of wood makes two planks.
            TestGame.Press(ConsoleKey.Spacebar, ' ');
            Assert.Equal(2, InventoryUtil.GetAmount(GameState.inventory, Constants.ON_PLANK));
            Assert.Equal(0, InventoryUtil.GetAmount(GameState.inventory, Constants.ON_STACK_OF_WOOD));
            TestGame.Press(ConsoleKey.Spacebar, ' ');
            Assert.Equal(ProgramState.text.GetText("warnResources"), ProgramState.warning);
            Assert.Equal(2, InventoryUtil.GetAmount(GameState.inventory, Constants.ON_PLANK));

            // Up from option 0 wraps to the last option, the furnace.
            TestGame.Press(ConsoleKey.UpArrow);
            Assert.Equal(Constant.SAW_CRAFTING_MENU.Length - 1, GameState.craftingOption);
            // With devMode set, the furnace is made even though the inventory holds none of the
            // ceramic it costs.
            ProgramState.devMode = true;
            TestGame.Press(ConsoleKey.Spacebar, ' ');
            Assert.Equal(1, InventoryUtil.GetAmount(GameState.inventory, Constants.ON_FURNACE));

            // L closes the menu; Space on a furnace component then opens the furnace menu.
            TestGame.Press(ConsoleKey.L, 'l');
            Assert.Null(GameState.craftingMenu);
            GameState.components[5] = Constants.C_FURNACE;
            GameState.componentMarker = 5;
            TestGame.Press(ConsoleKey.Spacebar, ' ');
            Assert.Same(Constant.FURNACE_CRAFTING_MENU, GameState.craftingMenu);
        }

        /// <summary>
        /// Puts one item in inventory slot 0 and aims the marker at world (x, z): the marker is the
        /// offset from the player plus the screen centre, so an x one less than playerX puts it one
        /// column left of midScreenX. Clearing both texts first means the result comes from this
        /// drop alone, with a warning taking precedence over a message.
        /// </summary>
        static string Drop(short item, int x, int z)
        {
            GameState.inventory[0, 0] = item;
            GameState.inventory[0, 1] = 1;
            GameState.currentInventorySlot = 0;
            GameState.markerX = x - GameState.playerX + ProgramState.midScreenX;
            GameState.markerZ = z - GameState.playerZ + ProgramState.midScreenY;
            ProgramState.warning = ProgramState.message = null;
            TestGame.Press(ConsoleKey.R, 'r');
            return ProgramState.warning ?? ProgramState.message;
        }

        [Fact]
        public void DroppedItemsLieSinkOrBurnWhereTheyFall()
        {
            InTheDirigible(DirigibleView.Inventory);
            GameState.groundMap[490, 500] = Constants.GT_BUBBLING_LAVA;
            GameState.groundMap[470, 500] = Constants.GT_SHALLOW_WATER;

            // A plank on plain ground lies on the on map; a second plank on the same cell is
            // refused and stays in the inventory.
            Assert.Equal("Dropped: Plank", Drop(Constants.ON_PLANK, 495, 500));
            Assert.Equal(Constants.ON_PLANK, GameState.onMap[495, 500]);
            Assert.Equal(ProgramState.text.GetText("warnGroundNotClear"), Drop(Constants.ON_PLANK, 495, 500));
            Assert.Equal(1, GameState.inventory[0, 1]);
            // On lava the plank is gone; in shallow water the ceramic sinks, the ground becomes
            // rocks and boulders, and the item is used up.
            Assert.Equal("Plank burned up", Drop(Constants.ON_PLANK, 490, 500));
            Assert.Equal(0, GameState.onMap[490, 500]);
            Assert.Equal("Ceramic sank to the bottom", Drop(Constants.ON_CERAMIC, 470, 500));
            Assert.Equal(Constants.GT_ROCKS_AND_BOULDERS, GameState.groundMap[470, 500]);
            Assert.Equal(0, GameState.inventory[0, 1]);
            Assert.Equal(ProgramState.text.GetText("warnNothingToDrop"), Drop(0, 495, 501));
        }
    }
}
