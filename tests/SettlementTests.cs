/*
 * Checks docking at the test world's settlement and what the pilot can do there: walking, entering
 * buildings, talking, searching barrels and trading in shops. Docked lands the player on the
 * settlement with an anchor fitted and presses C. StandBefore and InTheShop build on Docked, and
 * Choose points the open shop's menu at an item. Objects are found by their type, and only the
 * walking test uses a fixed position
 */
using System;
using Xunit;

namespace Game
{
    public class SettlementTests
    {
        //Landed over Testby with an anchor, docked
        static void Docked()
        {
            TestGame.Start();
            TestGame.NewWorld();
            // Component slot 2 holds the anchor; the docking test shows that C is refused with
            // warnNoAnchor when the slot has none
            GameState.components[2] = Constants.C_ANCHOR;
            // Puts the player at the x and z where NewWorld added Testby
            GameUtil.PositionPlayer(512, 0, 512);
            TestGame.Run(150);
            TestGame.Press(ConsoleKey.C, 'c');
        }

        //Stands in front of the first foreground object of the type and returns its index
        static int StandBefore(byte type)
        {
            // If no object has the type, FindIndex gives -1 and objects[-1] throws
            // IndexOutOfRangeException
            TownObject[] objects = GameUtil.GetCurrentForegroundObjects();
            int index = Array.FindIndex(objects, townObject => townObject.type == type);
            GameState.townX = objects[index].x;
            // One tick is needed for inFrontOfObject to follow the new townX
            TestGame.Process();
            Assert.Equal(index, GameState.inFrontOfObject);
            return index;
        }

        [Fact]
        public void DockingNeedsAnAnchorAndLeavingReturnsToTheOverheadView()
        {
            TestGame.Start();
            TestGame.NewWorld();
            GameUtil.PositionPlayer(512, 0, 512);
            TestGame.Run(150);
            TestGame.Press(ConsoleKey.C, 'c');
            Assert.Equal(ProgramState.text.GetText("warnNoAnchor"), ProgramState.warning);
            // Perspective 1 is the overhead view; docking changes it to 3
            Assert.Equal(1, GameState.perspective);

            GameState.components[2] = Constants.C_ANCHOR;
            TestGame.Press(ConsoleKey.C, 'c');
            Assert.Equal(3, GameState.perspective);
            // inSettlement holds Testby's entity index, 0, and goes back to -1 when B is pressed
            // to leave
            Assert.Equal(0, GameState.inSettlement);
            Assert.Contains("Testby", TestGame.Draw());

            TestGame.Press(ConsoleKey.B, 'b');
            Assert.Equal(1, GameState.perspective);
            Assert.Equal(-1, GameState.inSettlement);
        }

        [Fact]
        public void ThePilotWalksAmongTheSameObjectsAtEveryVisit()
        {
            Docked();
            TownObject[] objects = GameUtil.GetCurrentForegroundObjects();
            Assert.Contains(objects, townObject => townObject.type == Constants.Y_FOOD_SHOP);
            Assert.Contains(objects, townObject => townObject.type == Constants.Y_SUPPLIES_SHOP);
            Assert.Contains(objects, townObject => townObject.type == Constants.Y_NOTICE_BOARD);

            TestGame.Press(ConsoleKey.RightArrow);
            TestGame.Press(ConsoleKey.RightArrow);
            // Each arrow press moves the pilot one step along the street from 0
            Assert.Equal(2, GameState.townX);
            // Walking right uses frames 1 to 5 and walking left uses frames 6 to 10. Frame 0,
            // standing still, returns without any input within 3 seconds
            Assert.InRange(GameState.characterFrame, 1, 5);
            TestGame.Press(ConsoleKey.LeftArrow);
            Assert.InRange(GameState.characterFrame, 6, 10);
            Assert.True(GameState.playerAvatar.facingLeft);
            // The warning is cleared so that the check below shows drawing the walk raised none
            ProgramState.warning = null;
            TestGame.Draw();
            Assert.Null(ProgramState.warning);
            Assert.True(TestGame.RunUntil(() => GameState.characterFrame == 0, 3000));

            // After O, with a propeller fitted in slot 1, C docks again; the objects must then
            // match the first visit by type and x, in the same order
            TestGame.Press(ConsoleKey.O, 'o');
            GameState.components[1] = Constants.C_PROPELLER;
            TestGame.Press(ConsoleKey.C, 'c');
            TownObject[] again = GameUtil.GetCurrentForegroundObjects();
            Assert.Equal(objects.Length, again.Length);
            for (int i = 0; i < objects.Length; i++)
            {
                Assert.Equal((objects[i].type, objects[i].x), (again[i].type, again[i].x));
            }
        }

        [Fact]
        public void UpEntersABuildingAndDownLeavesIt()
        {
            Docked();
            int hut = StandBefore(Constants.Y_HUT);
            int hutX = GameState.townX;

            // Up in front of the hut enters it: inObject takes the hut's index, townX starts again
            // at 0, and the inside has a window and an exit
            TestGame.Press(ConsoleKey.UpArrow);
            Assert.Equal(hut, GameState.inObject);
            Assert.Equal(0, GameState.townX);
            Assert.Contains(GameUtil.GetCurrentForegroundObjects(), townObject => townObject.type == Constant.OBJECT_TYPE_WINDOW);
            Assert.Contains("Exit", TestGame.Draw());

            TestGame.Press(ConsoleKey.DownArrow);
            Assert.Equal(-1, GameState.inObject);
            // Down leaves the hut and puts the pilot back at the hut's x
            Assert.Equal(hutX, GameState.townX);
        }

        [Fact]
        public void BarrelsPeopleAndTheCatAnswerSpace()
        {
            Docked();
            StandBefore(Constants.Y_PERSON);
            TestGame.Press(ConsoleKey.Spacebar, ' ');
            // A person answers with one of the NPC chatter lines, shown in a bubble with the NPC
            // avatar
            Assert.Contains(GameState.speechBubble, ProgramState.text.npcChatter.Values);
            Assert.Same(Constant.NPC, GameState.speechBubbleAvatar);
            Assert.Contains(GameState.speechBubble, TestGame.Draw());
            // Setting the tick to 1 lets the bubble clear within the 1 second wait
            GameState.speechBubbleTick = 1;
            Assert.True(TestGame.RunUntil(() => GameState.speechBubble == null, 1000));

            StandBefore(Constants.Y_CAT);
            TestGame.Press(ConsoleKey.Spacebar, ' ');
            Assert.Equal("Mow.", GameState.speechBubble);
            Assert.Same(Constant.CATTO, GameState.speechBubbleAvatar);

            StandBefore(Constants.Y_BARREL);
            // Space is pressed until a find starts, so the test passes however many searches that
            // takes, up to 200
            for (int i = 0; i < 200 && GameState.findItemTicks == 0; i++)
            {
                TestGame.Press(ConsoleKey.Spacebar, ' ');
            }
            Assert.Equal(128, GameState.findItemTicks);
            Assert.StartsWith("Found: ", ProgramState.message);
            int items = 0;
            foreach (short item in Constant.RANDOM_BARREL_ITEMS)
            {
                items += InventoryUtil.GetAmount(GameState.inventory, item);
            }
            // Exactly one item from the barrel list arrives, and a second search straight after
            // reports that nothing was found
            Assert.Equal(1, items);
            TestGame.Press(ConsoleKey.Spacebar, ' ');
            Assert.Equal(ProgramState.text.GetText("foundNothing"), ProgramState.message);
        }

        static void InTheShop(byte building)
        {
            Docked();
            StandBefore(building);
            TestGame.Press(ConsoleKey.UpArrow);
            // Inside, the pilot stands before the clerk, whose type depends on the shop, and Space
            // opens shopping
            StandBefore(building == Constants.Y_FOOD_SHOP ? Constants.Y_STORE_CLERK : Constants.Y_STORE_CLERK_LARGE);
            TestGame.Press(ConsoleKey.Spacebar, ' ');
            Assert.True(GameState.shopping);
        }

        /// <summary>
        /// A menu row holds the item in column 0, the buying price in column 1 and the selling
        /// price in column 2, as the food shop test uses them. An item with no row throws
        /// ArgumentException
        /// </summary>
        static int Choose(short item)
        {
            for (int choice = 0; choice < GameState.shopMenu.GetLength(0); choice++)
            {
                if (GameState.shopMenu[choice, 0] == item)
                {
                    GameState.shopMenuChoice = choice;
                    return choice;
                }
            }
            throw new ArgumentException("Not in the shop: " + item);
        }

        [Fact]
        public void TheFoodShopBuysAndSellsForGlint()
        {
            InTheShop(Constants.Y_FOOD_SHOP);
            Assert.Same(Constant.FOOD_SHOP_MENU, GameState.shopMenu);
            Assert.Contains("Food & Co.", TestGame.Draw());
            // Up from the first choice wraps round to the last
            TestGame.Press(ConsoleKey.UpArrow);
            Assert.Equal(GameState.shopMenu.GetLength(0) - 1, GameState.shopMenuChoice);

            int price = GameState.shopMenu[Choose(Constants.ON_SHELLFISH), 1];
            TestGame.Press(ConsoleKey.Enter);
            // The pilot starts with 10 glint; buying costs the amount in column 1 and selling pays
            // the amount in column 2
            Assert.Equal(10 - price, GameState.glint);
            Assert.Equal(1, InventoryUtil.GetAmount(GameState.inventory, Constants.ON_SHELLFISH));
            TestGame.Press(ConsoleKey.Backspace);
            Assert.Equal(10 - price + GameState.shopMenu[Choose(Constants.ON_SHELLFISH), 2], GameState.glint);
            Assert.Equal(0, InventoryUtil.GetAmount(GameState.inventory, Constants.ON_SHELLFISH));

            TestGame.Press(ConsoleKey.L, 'l');
            Assert.False(GameState.shopping);
        }

        [Fact]
        public void ShopsRefuseWithoutGlintStockOrSomethingToSell()
        {
            InTheShop(Constants.Y_SUPPLIES_SHOP);
            Assert.Same(Constant.SUPPLIES_SHOP_MENU, GameState.shopMenu);

            // Without the funds for an engine nothing changes, and glint stays at 10
            Choose(Constants.ON_ENGINE);
            TestGame.Press(ConsoleKey.Enter);
            Assert.Equal(ProgramState.text.GetText("warnNoFunds"), ProgramState.warning);
            Assert.Equal(10, GameState.glint);
            TestGame.Press(ConsoleKey.Backspace);
            Assert.Equal(ProgramState.text.GetText("warnNoneToSell"), ProgramState.warning);
            // Gemstones are listed but cannot be bought, and the yellow orb cannot be sold back
            Choose(Constants.ON_GEMSTONE);
            TestGame.Press(ConsoleKey.Enter);
            Assert.Equal(ProgramState.text.GetText("warnNotAvailable"), ProgramState.warning);
            Choose(Constants.ON_ORB_YELLOW);
            TestGame.Press(ConsoleKey.Backspace);
            Assert.Equal(ProgramState.text.GetText("warnCannotSell"), ProgramState.warning);

            GameState.glint = 1000;
            // With 1000 glint the first Enter buys the orb and the second is refused with
            // warnOrbObtained, leaving one orb
            TestGame.Press(ConsoleKey.Enter);
            TestGame.Press(ConsoleKey.Enter);
            Assert.Equal(ProgramState.text.GetText("warnOrbObtained"), ProgramState.warning);
            Assert.Equal(1, InventoryUtil.GetAmount(GameState.inventory, Constants.ON_ORB_YELLOW));
        }
    }
}
