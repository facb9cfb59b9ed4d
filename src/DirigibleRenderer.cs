/*
 * Renders the airship screen in one of three views chosen by GameState.dirigibleView: the ship
 * image with a craft panel, a grid of installed component slots with an optional crafting menu, or
 * a 16-row inventory list. Draw runs the background step first and the general menu last, so the
 * general box sits over whatever view was drawn. Any dirigibleView other than 0 to 2 shows only
 * those two steps. All methods only read ProgramState and GameState and draw through the
 * draw-utility classes. Each panel appears only when ProgramState.showUi is set.
 */
namespace Game
{
    class DirigibleRenderer
    {

        public void Draw()
        {
            DrawBackground();

            switch (GameState.dirigibleView)
            {
                case 0:
                    DrawBlimp();
                    DrawCraftUi();
                    break;
                case 1:
                    DrawComponents();
                    DrawComponentsUi();
                    break;
                case 2:
                    DrawInventory();
                    DrawInventoryUi();
                    break;
            }

            DrawGeneralUi();
        }

        private void DrawBackground()
        {
            
        }

        private void DrawBlimp()
        {
            // playerBlimp values 0, 1 and 2 select the small, medium and large ship object; any
            // other value draws no ship.
            switch (GameState.playerBlimp)
            {
                case 0:
                    ObjectDrawUtil.DrawObject(Constant.SMALL_BLIMP_DERIGIBLE_OBJECT);
                    break;
                case 1:
                    ObjectDrawUtil.DrawObject(Constant.MEDIUM_BLIMP_DERIGIBLE_OBJECT);
                    break;
                case 2:
                    ObjectDrawUtil.DrawObject(Constant.LARGE_BLIMP_DERIGIBLE_OBJECT);
                    break;
            }
        }

        private void DrawComponents()
        {
            // GameUtil supplies the number of slots for the current ship, and components must have
            // at least that many entries.
            int slotCount = GameUtil.GetSlotCountForBlimp(GameState.playerBlimp);
            GeneralDrawUtil.DrawBox(4, 2, 1, ProgramState.screenWidth - 2, ProgramState.screenHeight - 1);
            GeneralDrawUtil.DrawBox(6, 3, 2, ProgramState.screenWidth - 3, ProgramState.screenHeight - 2);
            for (byte i = 0; i < slotCount; i++)
            {
                // Slots are laid out three per row. Centres are 22 columns and 11 rows apart, with
                // the first column 22 left of centre and the first row 13 above centre. For
                // example, slot 4 has column 1 and row 1, giving x = midScreenX and y = midScreenY
                // - 2.
                int column = i % 3;
                int row = i / 3;
                int x = ProgramState.midScreenX + (column * 22) - 22;
                int y = ProgramState.midScreenY + (row * 11) - 11 - 2;
                short[,] component = null;
                // Component codes 1 to 6 pick an image. Any other code, including 0, leaves
                // component null.
                switch (GameState.components[i])
                {
                    case 1:
                        component = Resource.engine;
                        break;
                    case 2:
                        component = Resource.propeller;
                        break;
                    case 3:
                        component = Resource.balloon;
                        break;
                    case 4:
                        component = Resource.anchor;
                        break;
                    case 5:
                        component = Resource.saw;
                        break;
                    case 6:
                        component = Resource.furnace;
                        break;
                }
                // The slot under componentMarker gets a rounded outline one cell outside its box,
                // flashing between colours 15 and 7, before its own box is drawn in colour 10.
                // Every other slot gets a colour 2 box.
                if (i == GameState.componentMarker)
                {
                    GeneralDrawUtil.DrawRoundedBox(
                        ProgramState.flash ? (short)15 : (short)7,
                        x - 10 - 1,
                        y - 5 - 1,
                        x + 10 + 1,
                        y + 5 + 1);
                    GeneralDrawUtil.DrawBox(
                        10,
                        x - 10,
                        y - 5,
                        x + 10,
                        y + 5);
                }
                else
                {
                    GeneralDrawUtil.DrawBox(
                        2,
                        x - 10,
                        y - 5,
                        x + 10,
                        y + 5);
                }
                // The image's left edge is one column inside the slot box (x - 9) and its top
                // matches the box top. A slot with no image is overdrawn with a colour 8 box
                // instead.
                if (component != null)
                {
                    ImageDrawUtil.DrawImage(component, x + 1 - 10, y - 5);
                }
                else
                {
                    GeneralDrawUtil.DrawBox(
                        8,
                        x - 10,
                        y - 5,
                        x + 10,
                        y + 5);
                }
            }
        }

        private void DrawInventory()
        {
            // Always draws 16 rows, two screen rows apart at column 2, so inventory must have at
            // least 16 rows. A row shows the item name and count only when its type is non-zero
            // and its count positive; otherwise it shows the empty-slot text. The selected slot
            // uses the action colour.
            for (int i = 0; i < 16; i++)
            {
                if (GameState.inventory[i, 0] != 0 && GameState.inventory[i, 1] > 0)
                {
                    GeneralDrawUtil.DrawButton(
                        ProgramState.text.GetOnTileName(GameState.inventory[i, 0]) + " x" + GameState.inventory[i, 1],
                        i == GameState.currentInventorySlot ? ProgramState.actionInterfaceColour : ProgramState.neutralInterfaceColour,
                        2,
                        i * 2);
                }
                else
                {
                    GeneralDrawUtil.DrawButton(
                        ProgramState.text.GetText("emptyInventory"),
                        i == GameState.currentInventorySlot ? ProgramState.actionInterfaceColour : ProgramState.neutralInterfaceColour,
                        2,
                        i * 2);
                }
            }
        }

        private void DrawGeneralUi()
        {
            if (ProgramState.showUi)
            {
                // A box 16 columns wide across the bottom five rows holds the three key prompts;
                // the row at screenHeight - 2 is left empty.
                GeneralDrawUtil.DrawBox(
                    ProgramState.actionInterfaceColour,
                    0, ProgramState.screenHeight - 5, 16, ProgramState.screenHeight);
                GeneralDrawUtil.DrawText(ProgramState.text.GetText("map"), 0, ProgramState.screenHeight - 4, 'p');
                GeneralDrawUtil.DrawText(ProgramState.text.GetText("overhead"), 0, ProgramState.screenHeight - 3, 'o');
                GeneralDrawUtil.DrawText(ProgramState.text.GetText("quit"), 0, ProgramState.screenHeight - 1, 'q');
            }
        }

        private void DrawCraftUi()
        {
            if (ProgramState.showUi)
            {
                // Same frame pattern as the character-creation portrait: a colour 0 box one cell
                // larger than a colour 9 box, with the face drawn at the inner box's top-left
                // corner.
                GeneralDrawUtil.DrawBox(
                    0,
                    ProgramState.midScreenX - 4 - 1, ProgramState.screenHeight - 5 - 2,
                    ProgramState.midScreenX + 4 + 1, ProgramState.screenHeight);

                GeneralDrawUtil.DrawBox(
                    9,
                    ProgramState.midScreenX - 4, ProgramState.screenHeight - 5 - 1,
                    ProgramState.midScreenX + 4, ProgramState.screenHeight - 1);

                FaceDrawUtil.DrawFace(GameState.playerAvatar, ProgramState.midScreenX - 4, ProgramState.screenHeight - 5 - 1);

                // The change-view prompt sits right-aligned inside a rounded box at the
                // bottom-right corner.
                GeneralDrawUtil.DrawRoundedBox(ProgramState.neutralInterfaceColour, ProgramState.screenWidth - 16, ProgramState.screenHeight - 5, ProgramState.screenWidth, ProgramState.screenHeight);
                GeneralDrawUtil.DrawRightText(ProgramState.text.GetText("changeView"), ProgramState.screenWidth - 1, ProgramState.screenHeight - 2, 'v');
            }
        }

        private void DrawComponentsUi()
        {
            if (ProgramState.showUi)
            {
                // The name of the component in the marked slot is centred on the second-to-last
                // row.
                GeneralDrawUtil.DrawCentreText(ProgramState.text.GetComponentName(GameState.components[GameState.componentMarker]), ProgramState.midScreenX, ProgramState.screenHeight - 2);
                GeneralDrawUtil.DrawRoundedBox(ProgramState.neutralInterfaceColour, ProgramState.screenWidth - 16, ProgramState.screenHeight - 5, ProgramState.screenWidth, ProgramState.screenHeight);
                // The crafting prompt appears only for codes 5 and 6, which DrawComponents shows
                // as Resource.saw and Resource.furnace.
                if (GameState.components[GameState.componentMarker] == 5 || GameState.components[GameState.componentMarker] == 6)
                {
                    GeneralDrawUtil.DrawRightText(ProgramState.text.GetText("viewCrafting"), ProgramState.screenWidth - 1, ProgramState.screenHeight - 4, 'c');
                }
                GeneralDrawUtil.DrawRightText(ProgramState.text.GetText("uninstallComponent"), ProgramState.screenWidth - 1, ProgramState.screenHeight - 3, 'u');
                GeneralDrawUtil.DrawRightText(ProgramState.text.GetText("changeView"), ProgramState.screenWidth - 1, ProgramState.screenHeight - 2, 'v');
                // The crafting panels appear only while a crafting menu is open, and
                // craftingOption must be a valid index into it.
                if (GameState.craftingMenu != null)
                {
                    DrawCraftingMenu();
                    DrawResourceListing(GameState.craftingMenu[GameState.craftingOption]);
                }
            }
        }

        private void DrawCraftingMenu()
        {
            // The box height is menuSize + 4: options take rows 1 to menuSize and the prompt goes
            // at menuSize + 2. With 3 options, the options fill rows 1 to 3, the prompt is on row
            // 5 and the box reaches row 7.
            int menuSize = GameState.craftingMenu.GetLength(0);
            GeneralDrawUtil.DrawRoundedBox(ProgramState.neutralInterfaceColour, 0, 0, 25, menuSize + 4);
            // draw options
            for (int i = 0; i < menuSize; i++)
            {
                CraftingTemplate current = GameState.craftingMenu[i];
                short onTileType = current.result;
                // The icon uses the result tile's front colour, character and back colour, except
                // that a back colour of 16 is drawn as 0.
                short onTileColour = Constant.ON_BACK_COLOURS[onTileType];
                if (onTileColour == 16)
                {
                    onTileColour = 0;
                }
                GeneralDrawUtil.DrawCharacter(Constant.ON_FRONT_COLOURS[onTileType], onTileColour, Constant.ON_CHARACTERS[onTileType], 2, 1 + i);
                GeneralDrawUtil.DrawText(ProgramState.text.GetText(current.listing), 4, 1 + i);
            }

            // Arrows at columns 1 and 22 bracket the selected option's row.
            GeneralDrawUtil.DrawCharacter(15, '►', 1, 1 + GameState.craftingOption);
            GeneralDrawUtil.DrawCharacter(15, '◄', 22, 1 + GameState.craftingOption);
            GeneralDrawUtil.DrawText(ProgramState.text.GetText("craftPrompt"), 1, menuSize + 2);
        }

        private void DrawResourceListing(CraftingTemplate craftingTemplate)
        {
            // This panel mirrors the menu on the right edge, 25 columns wide, with one row per
            // required resource.
            GeneralDrawUtil.DrawRoundedBox(ProgramState.neutralInterfaceColour, ProgramState.screenWidth - 25, 0, ProgramState.screenWidth, craftingTemplate.resources.GetLength(0) + 4);
            bool cancraft = true;
            for (int i = 0; i < craftingTemplate.resources.GetLength(0); i++)
            {
                // Each row compares the amount held in the inventory with the amount needed and
                // right-aligns the text one column before the screen edge. For example, holding 2
                // of 3 gives "(2/3)" in colour 4 and clears cancraft.
                int resourceAmount = InventoryUtil.GetAmount(GameState.inventory, craftingTemplate.resources[i, 0]);
                int resourceAmountNeeded = craftingTemplate.resources[i, 1];

                string text = ProgramState.text.GetOnTileName(craftingTemplate.resources[i, 0]) + " (" + resourceAmount + "/" + resourceAmountNeeded + ")";

                GeneralDrawUtil.DrawColouredText(text, resourceAmount >= resourceAmountNeeded ? (short)15 : (short)4,
                    ProgramState.screenWidth - text.Length  - 1, 1 + i);

                if (resourceAmount < resourceAmountNeeded)
                {
                    cancraft = false;
                }
            }
            // The craft label is colour 15 only if no resource row was short. A template with zero
            // resources leaves cancraft true.
            GeneralDrawUtil.DrawColouredText(ProgramState.text.GetText("craft"), cancraft ? (short)15 : (short)8,
                ProgramState.screenWidth - 24, craftingTemplate.resources.GetLength(0) + 2);
        }

        private void DrawInventoryUi()
        {
            if (ProgramState.showUi)
            {
                GeneralDrawUtil.DrawRoundedBox(ProgramState.neutralInterfaceColour,ProgramState.screenWidth - 16, ProgramState.screenHeight - 5, ProgramState.screenWidth, ProgramState.screenHeight);
                GeneralDrawUtil.DrawRightText(ProgramState.text.GetText("drop"), ProgramState.screenWidth - 1, ProgramState.screenHeight - 4, 'r');
                // The install prompt appears only when the selected slot holds a component tile
                // type with a positive count. The drop and change-view prompts are always shown.
                if (GameUtil.TileTypeIsComponent(GameState.inventory[GameState.currentInventorySlot, 0]) && GameState.inventory[GameState.currentInventorySlot, 1] > 0)
                {
                    GeneralDrawUtil.DrawRightText(ProgramState.text.GetText("installComponent"), ProgramState.screenWidth - 1, ProgramState.screenHeight - 3, 'i');
                }
                
                GeneralDrawUtil.DrawRightText(ProgramState.text.GetText("changeView"), ProgramState.screenWidth - 1, ProgramState.screenHeight - 2, 'v');
            }
        }

    }
}
