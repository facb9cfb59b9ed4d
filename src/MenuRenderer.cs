/*
 * Draws the main menu on each frame in a fixed layer order: background, title, the three menu
 * buttons with a selection pointer, credits, a world-generation progress panel while messages
 * exist, and, in dev mode, an editable pixel-image canvas. Button states are derived on every
 * frame from ProgramState flags and from the status of WriteUtil's save and generation tasks, so
 * buttons lose their key while that work is running. The only state kept here is
 * transparentColour, which cycles from 0 to 15 once per dev-mode frame.
 */
using System.Threading.Tasks;

namespace Game
{
    class MenuRenderer
    {
        /// <summary>
        /// Cycles from 0 to 15, one step per DrawDevMode call. It is used as the cursor colour when
        /// devColour is 16.
        /// </summary>
        short transparentColour;

        public void Draw()
        {
            // The background is painted first, and each later call draws over it.
            DrawBackground();
            DrawTitle();
            DrawMenu();
            DrawCredits();
            DrawGeneration();
            if (ProgramState.devMode)
            {
                DrawDevMode(ProgramState.midScreenX / 2, ProgramState.midScreenY / 2);
            }
        }

        void DrawBackground()
        {
            ImageDrawUtil.DrawImage(Resource.menu, 0, 0);
        }

        void DrawTitle()
        {
            ImageDrawUtil.DrawImage(Resource.title, 8, 2);
        }

        void DrawMenu()
        {
            // Play gets a key only when a world exists. Otherwise it is drawn in colour 8 with no
            // key argument.
            if (ProgramState.worldExists)
            {
                // While typing, the button uses colour 8 and a space as its key, so 'p' is not
                // passed as a key during text entry. x is the screen width minus the label length
                // minus 8, so the button is right-aligned; for example, width 80 and a 4-letter
                // label put it at column 68.
                GeneralDrawUtil.DrawButton(ProgramState.text.GetText("play"), ProgramState.typing ? (short)8 : ProgramState.actionInterfaceColour, ProgramState.screenWidth - ProgramState.text.GetText("play").Length - 8, 20, 1, ProgramState.typing ? ' ' : 'p');
            }
            else
            {
                GeneralDrawUtil.DrawButton(ProgramState.text.GetText("play"), 8, ProgramState.screenWidth - ProgramState.text.GetText("play").Length - 8, 20, 1);
            }
            // Generate gets a key only when no save countdown is pending and neither background
            // task is running.
            if (ProgramState.savingTick <= 0 && WriteUtil.saveThread.Status != TaskStatus.Running && WriteUtil.generationThread.Status != TaskStatus.Running)
            {
                GeneralDrawUtil.DrawButton(ProgramState.text.GetText("generate"), ProgramState.typing ? (short)8 : ProgramState.actionInterfaceColour, ProgramState.screenWidth - ProgramState.text.GetText("generate").Length - 8, 23, 1, ProgramState.typing ? ' ' : 'g');
            }
            else
            {
                GeneralDrawUtil.DrawButton(ProgramState.text.GetText("generate"), 8, ProgramState.screenWidth - ProgramState.text.GetText("generate").Length - 8, 23, 1);
            }
            // Quit loses its key only while the save task runs. It keeps its key during
            // generation.
            if (WriteUtil.saveThread.Status != TaskStatus.Running)
            {
                GeneralDrawUtil.DrawButton(ProgramState.text.GetText("quit"), ProgramState.typing ? (short)8 : ProgramState.actionInterfaceColour, ProgramState.screenWidth - ProgramState.text.GetText("quit").Length - 8, 26, 1, ProgramState.typing ? ' ' : 'q');
            }
            else
            {
                GeneralDrawUtil.DrawButton(ProgramState.text.GetText("quit"), 8, ProgramState.screenWidth - ProgramState.text.GetText("quit").Length - 8, 26, 1);
            }
            int yIndexPointer;
            // Maps the selected index to the pointer row, one row below each button's y (20, 23,
            // 26). Indexes above 2 fall back to the first button's row.
            switch (ProgramState.menuControlIndex)
            {
                case 0:
                    yIndexPointer = 21;
                    break;
                case 1:
                    yIndexPointer = 24;
                    break;
                case 2:
                    yIndexPointer = 27;
                    break;
                default:
                    yIndexPointer = 21;
                    break;
            }
            // A button-framed arrow is drawn one row above the pointer row. A bare arrow is then
            // drawn on the pointer row itself, switching between colours 6 and 14 as
            // ProgramState.flash toggles.
            GeneralDrawUtil.DrawButton("◄", ProgramState.actionInterfaceColour, ProgramState.screenWidth - 4, yIndexPointer - 1);
            GeneralDrawUtil.DrawCharacter((short)(ProgramState.flash ? 6 : 14), '◄', ProgramState.screenWidth - 3, yIndexPointer);
        }

        void DrawCredits()
        {
            GeneralDrawUtil.DrawRightText(ProgramState.text.GetText("credits1") + " " + ProgramState.text.GetText("credits2"), ProgramState.screenWidth - 1, ProgramState.screenHeight - 1);
            GeneralDrawUtil.DrawText("v0.11", 0, ProgramState.screenHeight - 1);
        }

        void DrawGeneration()
        {
            string[] messages = WorldGenerator.GetMessages();
            // A null array, or a null first entry, hides the panel.
            if (messages != null && messages[0] != null)
            {
                GeneralDrawUtil.DrawRoundedBox(9, 1, ProgramState.screenHeight - 8 - 5, 53, ProgramState.screenHeight - 3);
                GeneralDrawUtil.DrawBox(0, 2, ProgramState.screenHeight - 8 - 4, 52, ProgramState.screenHeight - 4);
                ImageDrawUtil.DrawLoadingSpinner(48, ProgramState.screenHeight - 8 - 4);
                // Indexes 0 to 7 are read, so the array must hold at least eight entries.
                // messages[0] sits on the bottom row (screenHeight - 5), and each later entry is
                // one row higher.
                for (int i = 0; i < 8; i++)
                {
                    if (messages[i] != null)
                    {
                        GeneralDrawUtil.DrawText(messages[i], 2, (ProgramState.screenHeight - 5) - i);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the dev image over the devHash checkerboard at (x, y), with a colour swatch and a
        /// marker at row 10 + devColour. Each character cell shows two image rows using half-block
        /// glyphs, so the 18 by 20 image fills 18 columns by 10 rows inside a box from x - 1 to x +
        /// 19.
        /// </summary>
        void DrawDevMode(int x, int y)
        {
            ImageDrawUtil.DrawDevColourSwatch();
            GeneralDrawUtil.DrawCharacter(15, '►', 0, 10 + ProgramState.devColour);
            GeneralDrawUtil.DrawBox(1, x - 1, y - 1, x + 18 + 1, y + 10 + 1);
            ImageDrawUtil.DrawImage(ProgramState.devHash, x, y);
            ImageDrawUtil.DrawImage(ProgramState.devImage, x, y);
            // When devColour is 16, the cursor takes the cycling transparentColour in both flash
            // phases instead of a fixed colour.
            if (ProgramState.flash)
            {
                // An even cursor row is the top half of a cell: '▀' takes the cursor colour, and
                // the background keeps the pixel from the row below (devCursorY + 1). Odd rows use
                // '▄' with the row above. For example, devCursorY 5 draws at cell row 2 and pairs
                // with image row 4.
                if (ProgramState.devCursorY % 2 == 0)
                {
                    GeneralDrawUtil.DrawCharacter(ProgramState.devColour == 16 ? transparentColour : ProgramState.devColour, ProgramState.devImage[ProgramState.devCursorX, ProgramState.devCursorY + 1], '▀', x + ProgramState.devCursorX, y + (ProgramState.devCursorY / 2));
                }
                else
                {
                    GeneralDrawUtil.DrawCharacter(ProgramState.devColour == 16 ? transparentColour : ProgramState.devColour, ProgramState.devImage[ProgramState.devCursorX, ProgramState.devCursorY - 1], '▄', x + ProgramState.devCursorX, y + (ProgramState.devCursorY / 2));
                }
            }
            else
            {
                // This is the other flash phase: the cursor uses the inverted colour, so it
                // alternates against the pixel beneath it.
                if (ProgramState.devCursorY % 2 == 0)
                {
                    GeneralDrawUtil.DrawCharacter(ProgramState.devColour == 16 ? transparentColour : Colour.Invert(ProgramState.devColour), ProgramState.devImage[ProgramState.devCursorX, ProgramState.devCursorY + 1], '▀', x + ProgramState.devCursorX, y + (ProgramState.devCursorY / 2));
                }
                else
                {
                    GeneralDrawUtil.DrawCharacter(ProgramState.devColour == 16 ? transparentColour : Colour.Invert(ProgramState.devColour), ProgramState.devImage[ProgramState.devCursorX, ProgramState.devCursorY - 1], '▄', x + ProgramState.devCursorX, y + (ProgramState.devCursorY / 2));
                }
            }
            // Advances the cycle once per call, wrapping from 15 back to 0.
            transparentColour++;
            if (transparentColour > 15)
            {
                transparentColour = 0;
            }
        }
    }
}
