/*
 * Draws the in-flight heads-up display. Draw shows it only when the UI is on, the perspective is
 * MAP_TYPE_OUTWARD and manipulate is off, and then paints the control panel, the inventory-based
 * resource columns and the off-screen markers in that order. The panel's frame shape and its box
 * and indicator colours depend on playerBlimp, and indicator positions follow the player's
 * velocities. The dock, upgrade and trim prompts switch between the action colour and colour 8
 * depending on altitude, motion and the ground tile under the player. Math, used by the marker
 * placement, comes from System.
 */
using System;

namespace Game
{
    class FlyingRenderer
    {

        public void Draw()
        {
            if (ProgramState.showUi)
            {
                if (GameState.perspective == Constant.MAP_TYPE_OUTWARD && !GameState.manipulate)
                {
                    DrawControls();
                    DrawResourceBars();
                    DrawMarkers();
                }
            }
        }


        private void DrawControls()
        {
            // box is the frame colour and text is the colour reused by every velocity indicator
            // and the dock icon below.
            short box = 0;
            short text = 0;

            switch (GameState.playerBlimp)
            {
                case 1:
                    box = 6;
                    text = 1;

                    GeneralDrawUtil.DrawBox(
                        box,
                        16,
                        ProgramState.screenHeight - 8,
                        ProgramState.screenWidth - 16,
                        ProgramState.screenHeight - 0);
                    break;
                case 2:
                    box = 7;
                    text = 4;

                    // Ship 2 adds a second box two columns wider on each side from row
                    // screenHeight - 6. It also fills single cells in the box colour at columns 15
                    // and screenWidth - 16 on row screenHeight - 7.
                    GeneralDrawUtil.DrawBox(
                        box,
                        16,
                        ProgramState.screenHeight - 8,
                        ProgramState.screenWidth - 16,
                        ProgramState.screenHeight - 0);
                    GeneralDrawUtil.DrawCharacter(box, box, '█', 15, ProgramState.screenHeight - 7);
                    GeneralDrawUtil.DrawCharacter(box, box, '█', ProgramState.screenWidth - 16, ProgramState.screenHeight - 7);
                    GeneralDrawUtil.DrawBox(
                        box,
                        14,
                        ProgramState.screenHeight - 6,
                        ProgramState.screenWidth - 14,
                        ProgramState.screenHeight - 0);
                    break;
                // Ship 0 and any unlisted value get a rounded frame.
                case 0:
                default:
                    box = 4;
                    text = 6;

                    GeneralDrawUtil.DrawRoundedBox(
                        box,
                        16,
                        ProgramState.screenHeight - 8,
                        ProgramState.screenWidth - 16,
                        ProgramState.screenHeight - 0);
                    break;
            }

            // hoveringOverTown is an index into entities, and -1 means nothing is hovered. The
            // name button is centred on the top row: a name of length 8 starts at midScreenX - 6.
            if (GameState.hoveringOverTown > -1)
            {
                Entity current = GameState.entities[GameState.hoveringOverTown];
                if (current != null)
                {
                    GeneralDrawUtil.DrawButton(
                        current.name,
                        ProgramState.neutralInterfaceColour,
                        ProgramState.midScreenX - (current.name.Length / 2) - 2,
                        0,
                        1);
                }
            }

            GeneralDrawUtil.DrawText(ProgramState.text.GetText("manipulation"), 0, ProgramState.screenHeight - 2, 'n');

            // The horizontal gauge spans midScreenX - 2 to midScreenX + 6 with its centre at
            // midScreenX + 2. The marker sits at the centre when X velocity is 0 and at the right
            // end cap when it is 0.4, since 0.4 * 10 + 2 = 6.
            GeneralDrawUtil.DrawColouredText(
                "╠═══════╣",
                0,
                ProgramState.midScreenX - 2,
                ProgramState.screenHeight - 7);
            GeneralDrawUtil.DrawCharacter(
                text, '█',
                (int)(ProgramState.midScreenX + (GameState.playerVelocityX * 10)) + 2,
                ProgramState.screenHeight - 7);

            // The vertical gauge occupies column midScreenX - 6 from row screenHeight - 6 to
            // screenHeight - 2, with its centre on row screenHeight - 4.
            GeneralDrawUtil.DrawCharacter(0, '╦', ProgramState.midScreenX - 6, ProgramState.screenHeight - 6);
            GeneralDrawUtil.DrawCharacter(0, '║', ProgramState.midScreenX - 6, ProgramState.screenHeight - 5);
            GeneralDrawUtil.DrawCharacter(0, '║', ProgramState.midScreenX - 6, ProgramState.screenHeight - 4);
            GeneralDrawUtil.DrawCharacter(0, '║', ProgramState.midScreenX - 6, ProgramState.screenHeight - 3);
            GeneralDrawUtil.DrawCharacter(0, '╩', ProgramState.midScreenX - 6, ProgramState.screenHeight - 2);

            // The marker row is screenHeight + velocityZ * 10 - 4. A Z velocity of 0 places it at
            // the centre and 0.2 places it two rows lower, on the bottom cap.
            GeneralDrawUtil.DrawCharacter(
                text, '■',
                ProgramState.midScreenX - 6,
                (int)(ProgramState.screenHeight + (GameState.playerVelocityZ * 10) - 4));

            

            GeneralDrawUtil.DrawBox(
                0,
                ProgramState.midScreenX + 12,
                ProgramState.screenHeight - 4,
                ProgramState.midScreenX + 15,
                ProgramState.screenHeight - 1);
            // Inside the small box, rising shows ▲ and falling shows ▼, each jumping one row with
            // flash; zero vertical velocity shows a steady '='.
            if (GameState.playerVelocityY > 0)
            {
                GeneralDrawUtil.DrawCharacter(
                    text,
                    '▲',
                    ProgramState.midScreenX + 13,
                    ProgramState.screenHeight - (ProgramState.flash ? 4 : 3));
            }
            else if (GameState.playerVelocityY < 0)
            {
                GeneralDrawUtil.DrawCharacter(
                    text,
                    '▼',
                    ProgramState.midScreenX + 13,
                    ProgramState.screenHeight - (ProgramState.flash ? 3 : 2));
            }
            else
            {
                GeneralDrawUtil.DrawCharacter(
                    text,
                    '=',
                    ProgramState.midScreenX + 13,
                    ProgramState.screenHeight - 3);
            }

            GeneralDrawUtil.DrawBox(
                0,
                ProgramState.midScreenX - 23,
                ProgramState.screenHeight - 4,
                ProgramState.midScreenX - 20,
                ProgramState.screenHeight - 1);

            bool dockAllowed = false;
            bool upgradeAllowed = false;
            // Docking and upgrading both require the ship to be stationary with playerY at most 1.
            // Docking also needs a hovered town, and upgrading needs ground tile type 9 under the
            // player.
            if (!GameUtil.PlayerIsMoving() && GameState.playerY <= 1)
            {
                if (GameState.hoveringOverTown > -1)
                {
                    dockAllowed = true;
                }

                if (GameState.groundMap[GameState.playerX, GameState.playerZ] == 9)
                {
                    upgradeAllowed = true;
                }
            }

            // When docking is allowed, the icon takes the indicator colour and the button the
            // action colour with 'c'. Otherwise the icon is colour 7 and the button colour 8, with
            // no key argument.
            if (dockAllowed)
            {
                GeneralDrawUtil.DrawCharacter(text, 0, '¿', ProgramState.midScreenX - 22, ProgramState.screenHeight - 3);
                GeneralDrawUtil.DrawButton(
                    ProgramState.text.GetText("dock"),
                    ProgramState.actionInterfaceColour,
                    ProgramState.midScreenX - 20,
                    ProgramState.screenHeight - 4, 0, 'c');
            }
            else
            {
                GeneralDrawUtil.DrawCharacter(7, 0, '¿', ProgramState.midScreenX - 22, ProgramState.screenHeight - 3);
                GeneralDrawUtil.DrawButton(
                    ProgramState.text.GetText("dock"),
                    8,
                    ProgramState.midScreenX - 20,
                    ProgramState.screenHeight - 4, 0);
            }

            if (upgradeAllowed)
            {
                GeneralDrawUtil.DrawText(ProgramState.text.GetText("upgrade"), 0, ProgramState.screenHeight - 5, 'u');
            }

            // The four horizontal trim buttons keep the same positions in both branches. Only
            // their colour changes: action colour at playerY 2 or above, colour 8 below.
            if (GameState.playerY >= 2)
            {
                GeneralDrawUtil.DrawButton(
                    ProgramState.text.GetText("trimNorth"),
                    ProgramState.actionInterfaceColour,
                    ProgramState.midScreenX - 12,
                    ProgramState.screenHeight - 7, 0, '↑');
                GeneralDrawUtil.DrawButton(
                    ProgramState.text.GetText("trimSouth"),
                    ProgramState.actionInterfaceColour,
                    ProgramState.midScreenX - 12,
                    ProgramState.screenHeight - 3, 0, '↓');
                GeneralDrawUtil.DrawButton(
                    ProgramState.text.GetText("trimEast"),
                    ProgramState.actionInterfaceColour,
                    ProgramState.midScreenX + 3,
                    ProgramState.screenHeight - 6, 0, '→');
                GeneralDrawUtil.DrawButton(
                    ProgramState.text.GetText("trimWest"),
                    ProgramState.actionInterfaceColour,
                    ProgramState.midScreenX - 3,
                    ProgramState.screenHeight - 6, 0, '←');
            }
            else
            {
                GeneralDrawUtil.DrawButton(
                    ProgramState.text.GetText("trimNorth"),
                    8,
                    ProgramState.midScreenX - 12,
                    ProgramState.screenHeight - 7, 0, '↑');
                GeneralDrawUtil.DrawButton(
                    ProgramState.text.GetText("trimSouth"),
                    8,
                    ProgramState.midScreenX - 12,
                    ProgramState.screenHeight - 3, 0, '↓');
                GeneralDrawUtil.DrawButton(
                    ProgramState.text.GetText("trimEast"),
                    8,
                    ProgramState.midScreenX + 3,
                    ProgramState.screenHeight - 6, 0, '→');
                GeneralDrawUtil.DrawButton(
                    ProgramState.text.GetText("trimWest"),
                    8,
                    ProgramState.midScreenX - 3,
                    ProgramState.screenHeight - 6, 0, '←');
            }

            // Up and down trim are drawn in the action colour at every altitude.
            GeneralDrawUtil.DrawButton(
                ProgramState.text.GetText("trimUp"),
                ProgramState.actionInterfaceColour,
                ProgramState.midScreenX + 16,
                ProgramState.screenHeight - 6, 0, '+');
            GeneralDrawUtil.DrawButton(
                ProgramState.text.GetText("trimDown"),
                ProgramState.actionInterfaceColour,
                ProgramState.midScreenX + 16,
                ProgramState.screenHeight - 3, 0, '-');
        }

        private void DrawResourceBars()
        {
            // Each unit of item type 48 is stacked one row higher in column screenWidth - 2,
            // starting from the bottom row.
            int rescuedItemCount = InventoryUtil.GetAmount(GameState.inventory, 48);
            for (int i = 0; i < rescuedItemCount; i++)
            {
                GeneralDrawUtil.DrawCharacter(Constant.ON_FRONT_COLOURS[48],
                    8, Constant.ON_CHARACTERS[48],
                    ProgramState.screenWidth - 2, ProgramState.screenHeight - 1 - i);
            }

            // heliumAmount is the running height of the rightmost column. Type 49 units stack
            // first, type 51 above them, then types 65 and 66 continue above using heliumAmount +
            // batteryAmount. For example, two of 49, one of 51 and one of 65 fill rows h-1 and
            // h-2, then h-3, then h-4.
            int heliumAmount = 0;
            int heliumCanisterAmount = InventoryUtil.GetAmount(GameState.inventory, 49);
            int implodedHeliumAmount = InventoryUtil.GetAmount(GameState.inventory, 51);
            for (int i = 0; i < heliumCanisterAmount; i++)
            {
                GeneralDrawUtil.DrawCharacter(Constant.ON_FRONT_COLOURS[49],
                    8, Constant.ON_CHARACTERS[49],
                    ProgramState.screenWidth - 1, ProgramState.screenHeight - 1 - heliumAmount);
                heliumAmount++;
            }
            for (int i = 0; i < implodedHeliumAmount; i++)
            {
                GeneralDrawUtil.DrawCharacter(Constant.ON_FRONT_COLOURS[51],
                    8, Constant.ON_CHARACTERS[51],
                    ProgramState.screenWidth - 1, ProgramState.screenHeight - 1 - heliumAmount);
                heliumAmount++;
            }

            int batteryAmount = 0;
            int batteryCount = InventoryUtil.GetAmount(GameState.inventory, 65);
            int energyOrbAmount = InventoryUtil.GetAmount(GameState.inventory, 66);
            for (int i = 0; i < batteryCount; i++)
            {
                GeneralDrawUtil.DrawCharacter(Constant.ON_FRONT_COLOURS[65],
                    8, Constant.ON_CHARACTERS[65],
                    ProgramState.screenWidth - 1, ProgramState.screenHeight - 1 - heliumAmount - batteryAmount);
                batteryAmount++;
            }
            for (int i = 0; i < energyOrbAmount; i++)
            {
                GeneralDrawUtil.DrawCharacter(Constant.ON_FRONT_COLOURS[66],
                    8, Constant.ON_CHARACTERS[66],
                    ProgramState.screenWidth - 1, ProgramState.screenHeight - 1 - heliumAmount - batteryAmount);
                batteryAmount++;
            }
        }

        private void DrawMarkers()
        {
            // Markers are drawn only for type 2 entities whose onMap tile is 42, and only when the
            // entity lies outside the view rectangle. That rectangle is centred on the player and
            // extends midScreenX columns and midScreenY rows each way.
            for (int i = 0; i < GameState.entityCount; i++)
            {
                Entity current = GameState.entities[i];
                if (current != null)
                {
                    if (current.type == 2 && GameState.onMap[current.x, current.z] == 42)
                    {
                        if (current.x < GameState.playerX - ProgramState.midScreenX || current.x >= 
                            GameState.playerX + ProgramState.midScreenX || current.z < 
                            GameState.playerZ - ProgramState.midScreenY || current.z >= 
                            GameState.playerZ + ProgramState.midScreenY)
                        {
                            // The angle, in degrees, is projected from the screen centre by its
                            // sine and cosine scaled to the full screen width and height. This
                            // usually lands beyond an edge, so the four clamps pull the point back
                            // onto the border at 0 to screenWidth - 1 and 0 to screenHeight - 1.
                            double arrowAngle = ProgramUtil.ATanFull(current.x - GameState.playerX, current.z - GameState.playerZ);
                            int x = (int)(ProgramState.midScreenX - Math.Sin((arrowAngle) * Math.PI / 180) * ProgramState.screenWidth);
                            int y = (int)(ProgramState.midScreenY - Math.Cos((arrowAngle) * Math.PI / 180) * ProgramState.screenHeight);
                            if (x < 0)
                            {
                                x = 0;
                            }
                            if (y < 0)
                            {
                                y = 0;
                            }
                            if (x > ProgramState.screenWidth - 1)
                            {
                                x = ProgramState.screenWidth - 1;
                            }
                            if (y > ProgramState.screenHeight - 1)
                            {
                                y = ProgramState.screenHeight - 1;
                            }

                            // The arrow glyph comes from the truncated angle, and its colour
                            // alternates between 13 and 15 with flash.
                            GeneralDrawUtil.DrawCharacter(ProgramState.flash ? (short)13 : (short)15, GeneralDrawUtil.GetArrowDirection((int)arrowAngle), x, y);
                        }
                    }
                }
            }
        }

    }
}
