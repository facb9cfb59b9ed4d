/*
 * Handles keyboard input while the player is inside the dirigible, branching on
 * GameState.dirigibleView. The components view moves a marker over the blimp's component slots or
 * drives a crafting menu, and the inventory view selects, drops and installs items. Crafting,
 * installing, uninstalling and dropping each check their preconditions first. On failure they beep
 * an error and set a warning text; otherwise they change GameState.inventory or
 * GameState.components and post a message. View cycling and leaving the dirigible are checked
 * after the view-specific input on every frame.
 */
namespace Game
{
    class DirigibleProcessor
    {
        Beeper beeper;
        Input input;

        public DirigibleProcessor(Input input, Beeper beeper)
        {
            this.input = input;
            this.beeper = beeper;
        }

        //Public

        public void Process()
        {
            //Crafting in dirigible?
            if (GameState.dirigibleView == (byte)DirigibleView.Components)
            {
                // A null crafting menu means the slot grid has focus. Opening a saw or furnace
                // menu below sets it, and C or L inside the menu clears it again.
                if (GameState.craftingMenu == null)
                {
                    ProcessComponents();
                } 
                else
                {
                    ProcessCraftingMenu();
                }
            }
            //Change which item is equipped
            else if (GameState.dirigibleView == (byte)DirigibleView.Inventory)
            {
                ProcessInventory();
            }

            ProcessGeneral();
        }

        //Local

        void ProcessComponents()
        {
            //Moving between component slots
            if (input.upKey)
            {
                // Slots form rows of three, so up and down move by 3 while left and right stay
                // within a row using marker % 3. Marker 4 up gives 1, and marker 1 up beeps an
                // error. Down is allowed from 6 or less, so marker 6 goes to 9.
                if (GameState.componentMarker >= 3)
                {
                    beeper.BeepMessage();
                    GameState.componentMarker -= 3;
                } else
                {
                    beeper.BeepError();
                }
            }

            if (input.downKey)
            {
                if (GameState.componentMarker <= 6)
                {
                    beeper.BeepMessage();
                    GameState.componentMarker += 3;
                }
                else
                {
                    beeper.BeepError();
                }
            }

            if (input.leftKey)
            {
                if (GameState.componentMarker % 3 > 0)
                {
                    beeper.BeepMessage();
                    GameState.componentMarker--;
                }
                else
                {
                    beeper.BeepError();
                }
            }

            if (input.rightKey)
            {
                if (GameState.componentMarker % 3 < 2)
                {
                    beeper.BeepMessage();
                    GameState.componentMarker++;
                }
                else
                {
                    beeper.BeepError();
                }
            }

            //Check if marker accidentally goes beyond the slots available with this blimp, in which case snap back to the last allowed slot
            byte slotCount = GameUtil.GetSlotCountForBlimp(GameState.playerBlimp);
            // Down and right can pass the blimp's slot count, so the marker is clamped before it
            // is used as an index below. With 6 slots, marker 5 down gives 8, which snaps back to
            // 5.
            if (GameState.componentMarker >= slotCount)
            {
                GameState.componentMarker = (byte)(slotCount - 1);
            }

            //Activate crafting
            if (input.cKey || input.spaceKey)
            {
                // Only component values 5 and 6 open a crafting menu; any other value in the slot
                // ignores the key. The option is reset to 0 so the cursor starts on the first
                // recipe.
                if (GameState.components[GameState.componentMarker] == 5)
                {
                    GameState.craftingOption = 0;
                    GameState.craftingMenu = Constant.SAW_CRAFTING_MENU;
                }
                else if (GameState.components[GameState.componentMarker] == 6)
                {
                    GameState.craftingOption = 0;
                    GameState.craftingMenu = Constant.FURNACE_CRAFTING_MENU;
                }
            }

            //Uninstall a component
            if (input.uKey)
            {
                UninstallComponent(GameState.componentMarker);
            }
        }

        /// <summary>
        /// Up and down wrap through the recipes of the open menu: with three recipes, down at 2
        /// gives 0 and up at 0 gives 2. Space crafts the highlighted recipe, and C or L closes the
        /// menu without crafting.
        /// </summary>
        void ProcessCraftingMenu()
        {
            //Move between options
            if (input.downKey)
            {
                //Wrap around
                if (GameState.craftingOption < GameState.craftingMenu.GetLength(0) - 1)
                    GameState.craftingOption++;
                else
                    GameState.craftingOption = 0;
            }
            if (input.upKey)
            {
                //Wrap around
                if (GameState.craftingOption > 0)
                    GameState.craftingOption--;
                else
                    GameState.craftingOption = (byte)(GameState.craftingMenu.GetLength(0) - 1);
            }

            //Craft
            if (input.spaceKey)
                Craft(GameState.craftingMenu[GameState.craftingOption]);

            //Leave
            if (input.cKey || input.lKey)
            {
                GameState.craftingMenu = null;
            }
        }

        /// <summary>
        /// resources is a table of rows, each with an item type in column 0 and the amount needed
        /// in column 1. In dev mode both the check and the deduction are skipped, so the result is
        /// given without cost.
        /// </summary>
        void Craft(CraftingTemplate craftingTemplate)
        {
            //Check dev mode so there are unlimited resources
            if (!ProgramState.devMode)
            {
                //Check to see if we have all the resources
                for (int i = 0; i < craftingTemplate.resources.GetLength(0); i++)
                {
                    // Every row is checked before anything is taken, so a shortfall in any row
                    // returns with the inventory unchanged. A recipe needing 3 of an item when 2
                    // are held stops here.
                    int inventoryAmount = InventoryUtil.GetAmount(GameState.inventory, craftingTemplate.resources[i, 0]);
                    int resourceAmountRequired = craftingTemplate.resources[i, 1];

                    //If one of the resource amounts doesn't meet requirement, warn user and quit
                    if (inventoryAmount < resourceAmountRequired)
                    {
                        beeper.BeepError();
                        ProgramUtil.SetWarning(ProgramState.text.GetText("warnResources"));
                        return;
                    }
                }
            }

            //Check dev mode
            if (!ProgramState.devMode)
            {
                //Deduct used resources from inventory
                for (int i = 0; i < craftingTemplate.resources.GetLength(0); i++)
                {
                    // Deduction runs only after every row has passed, so each Take asks for an
                    // amount already known to be held.
                    InventoryUtil.Take(GameState.inventory, craftingTemplate.resources[i, 0], craftingTemplate.resources[i, 1]);
                }
            }

            //Create the result
            beeper.BeepAcknowledge();
            // The result is given in the template's quantity in one call, and the message repeats
            // that quantity after an x.
            InventoryUtil.Give(GameState.inventory, craftingTemplate.result, craftingTemplate.quantity);

            ProgramUtil.SetMessage(ProgramState.text.GetText("crafted") + ProgramState.text.GetOnTileName(craftingTemplate.result) + " x" + craftingTemplate.quantity);
        }

        void UninstallComponent(byte slot)
        {
            // A slot value of 0 means empty, so there is nothing to return to the inventory.
            byte component = GameState.components[slot];
            //If there's nothing in the slot to uninstall, warn user and quit
            if (component <= 0)
            {
                beeper.BeepError();
                ProgramUtil.SetWarning(ProgramState.text.GetText("warnNothingToUninstall"));
                return;
            }

            beeper.BeepAcknowledge();

            //Find the item that corresponds to this component
            short item = GameUtil.GetItemFromComponent(component);

            //Uninstall the component
            GameState.components[slot] = 0;

            //Give the corresponding item type to the inventory
            InventoryUtil.Give(GameState.inventory, item);

            ProgramUtil.SetMessage(ProgramState.text.GetComponentName(component) + ProgramState.text.GetText("uninstalled"));
        }

        void ProcessInventory()
        {
            //Change current inventory item
            if (input.upKey)
            {
                // The inventory has 16 slots, 0 to 15, and the selection wraps: up from 0 goes to
                // 15, and down from 15 goes to 0.
                beeper.BeepMessage();
                GameState.currentInventorySlot--;
                if (GameState.currentInventorySlot < 0) GameState.currentInventorySlot = 15;
            };

            if (input.downKey)
            {
                beeper.BeepMessage();
                GameState.currentInventorySlot++;
                if (GameState.currentInventorySlot >= 16) GameState.currentInventorySlot = 0;
            };

            //Drop
            if (input.rKey)
            {
                //Calculate position of tile marker
                int x = GameState.playerX + GameState.markerX - ProgramState.midScreenX;
                // Converts the on-screen marker to map coordinates around the player, so a marker
                // at (midScreenX, midScreenY) points at the player's own tile. With the player at
                // (100, 50), the marker at (42, 30) and mid values (40, 30), the tile is (102,
                // 50).
                int y = GameState.playerZ + GameState.markerZ - ProgramState.midScreenY;

                DropCurrentItem(x, y);
            }

            //Install components
            short itemType = GameState.inventory[GameState.currentInventorySlot, 0];
            if (input.iKey && GameUtil.TileTypeIsComponent(itemType) && GameState.inventory[GameState.currentInventorySlot, 1] > 0)
            {
                InstallComponent(itemType);
            }
        }

        void InstallComponent(short itemType)
        {
            //Is this item a component?
            byte component = GameUtil.GetComponentFromItem(itemType);
            // A mapping result of 0 means the item has no component; 0 is also the value that
            // marks an empty slot.
            if (component == 0)
            {
                beeper.BeepError();
                ProgramUtil.SetWarning(ProgramState.text.GetText("warnInvalidComponent"));
                return;
            }

            //Search for an empty component slot
            int slotCount = GameUtil.GetSlotCountForBlimp(GameState.playerBlimp);
            byte slot;
            bool slotFound = false;

            // Takes the first empty slot from 0 up to the blimp's slot count. If the loop runs
            // out, slot equals slotCount and slotFound stays false.
            for (slot = 0; slot < slotCount; slot++)
            {
                if (GameState.components[slot] == 0)
                {
                    slotFound = true;
                    break;
                }
            }

            //No empty slot found
            if (slotFound == false)
            {
                beeper.BeepError();
                ProgramUtil.SetWarning(ProgramState.text.GetText("warnSlotsFull"));
                return;
            }

            //Take one component
            InventoryUtil.Take(GameState.inventory, itemType);

            //Install it in position and tell user
            beeper.BeepAcknowledge();
            // One item is taken from the inventory before the slot is filled, so the installed
            // component comes out of stock.
            GameState.components[slot] = component;

            ProgramUtil.SetMessage(ProgramState.text.GetComponentName(component) + ProgramState.text.GetText("installed"));
        }

        void ProcessGeneral()
        {
            //Change viewscreen
            if (input.vKey)
            {
                beeper.BeepAcknowledge();
                // Views step upward until Inventory, then return to Info.
                if (GameState.dirigibleView < (byte)DirigibleView.Inventory)
                    GameState.dirigibleView++;
                else
                    GameState.dirigibleView = (byte)DirigibleView.Info;
            }

            //Disembark
            if (input.oKey || input.eKey)
            {
                beeper.BeepAcknowledge();
                // O or E disembarks to the outward map, and P switches to the partial map. If both
                // are pressed in one frame, the partial perspective is set last.
                GameUtil.SetPerspective(Constant.MAP_TYPE_OUTWARD); //Default perspective
            }

            //Flush
            if (input.pKey)
            {
                beeper.BeepAcknowledge();
                GameUtil.SetPerspective(Constant.MAP_TYPE_PARTIAL); //Flush
            }
        }

        void DropCurrentItem(int x, int z)
        {
            // Drops one item from the current slot onto tile (x, z). An empty slot, a zero count
            // or an occupied onMap tile stops with a warning before anything changes.
            short itemType = GameState.inventory[GameState.currentInventorySlot, 0];
            //If no inventory, warn user and quit
            if (itemType == 0 || GameState.inventory[GameState.currentInventorySlot, 1] <= 0)
            {
                beeper.BeepError();
                ProgramUtil.SetWarning(ProgramState.text.GetText("warnNothingToDrop"));
                return;
            }

            //If occupied, warn user and quit
            if (GameState.onMap[x, z] != 0)
            {
                beeper.BeepError();
                ProgramUtil.SetWarning(ProgramState.text.GetText("warnGroundNotClear"));
                return;
            }

            //Pre-empt item drops on certain tiles
            short tileType = GameState.groundMap[x, z];
            // The ground tile decides where the item ends up. On types 1, 2 and 10 it sinks and on
            // 7 it burns, so nothing is placed on onMap; only the default case puts the item on
            // the map. In every case one item is still taken from the inventory.
            switch (tileType)
            {
                case 1:
                    {
                        ProgramUtil.SetMessage(ProgramState.text.GetOnTileName(itemType) + ProgramState.text.GetText("sank"));
                        // Item types 53 and 54 also change the ground: tile 1 becomes 2 here, and
                        // tile 2 becomes 5 below. Dropping two of them on a type 1 tile takes it
                        // from 1 to 2 to 5.
                        if (itemType == 53 || itemType == 54)
                            GameState.groundMap[x, z] = 2;
                        break;
                    }
                case 2:
                    {
                        ProgramUtil.SetMessage(ProgramState.text.GetOnTileName(itemType) + ProgramState.text.GetText("sank"));
                        if (itemType == 53 || itemType == 54)
                            GameState.groundMap[x, z] = 5;
                        break;
                    }
                case 10:
                    {
                        ProgramUtil.SetMessage(ProgramState.text.GetOnTileName(itemType) + ProgramState.text.GetText("sank"));
                        break;
                    }
                case 7:
                    {
                        ProgramUtil.SetMessage(ProgramState.text.GetOnTileName(itemType) + ProgramState.text.GetText("burned"));
                        break;
                    }
                default:
                    {
                        ProgramUtil.SetMessage(ProgramState.text.GetText("dropped") + ProgramState.text.GetOnTileName(itemType));
                        GameState.onMap[x, z] = itemType;
                        break;
                    }
            }

            //Deduct item
            beeper.BeepAcknowledge();
            InventoryUtil.Take(GameState.inventory, itemType, 1);
        }
    }
}
