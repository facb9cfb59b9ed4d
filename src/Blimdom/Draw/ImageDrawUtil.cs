/*
 * Draws images stored as short[,] colour grids, either onto the shared GeneralDrawUtil.screen
 * cells or into a pixel buffer, and also draws a developer colour chart and a loading spinner.
 * Colour value 16 acts as transparent throughout: such pixels are skipped, so whatever was drawn
 * before shows through. DrawImage and DrawImageAsPortrait pack two pixel rows into each text cell
 * using half-block glyphs. BufferImage instead copies pixels one to one into a screenWidth by
 * doubleScreenY buffer, which WipeBuffer clears. A null image produces a five-line message instead
 * of the image.
 */
namespace Game;

internal class ImageDrawUtil
{
    public static void DrawImage(short[,] image, int x, int y)
    {
        if (image == null)
        {
            DrawFailedImage(x, y);
        }
        else
        {
            // The first index is the column and the second is the pixel row, so width comes from
            // GetLength(0).
            var width = image.GetLength(0);
            var height = image.GetLength(1);
            DrawPixels(image, x, y, width, height);
        }
    }

    public static void DrawImageAsPortrait(short[,] image, int x, int y)
    {
        if (image == null)
        {
            DrawFailedImage(x, y);
        }
        else
        {
            // The size is fixed at 8 columns by 10 pixel rows (5 text rows) whatever the array's
            // real size, so the array must be at least that large.
            DrawPixels(image, x, y, 8, 10);
        }
    }

    private static void DrawFailedImage(int x, int y)
    {
        GeneralDrawUtil.DrawText("Blimdom can't read", x, y);
        GeneralDrawUtil.DrawText("any of the images", x, y + 1);
        GeneralDrawUtil.DrawText("or music if they're", x, y + 2);
        GeneralDrawUtil.DrawText("locked away in a", x, y + 3);
        GeneralDrawUtil.DrawText(".zip file", x, y + 4);
    }

    /// <summary>
    /// Pixel rows i and i + 1 of column j share the cell (x + j, y + i / 2), so height must be even
    /// or the read of i + 1 runs past the array. '▀' puts the front colour on the upper pixel and
    /// '▄' puts it on the lower one.
    /// </summary>
    private static void DrawPixels(short[,] image, int x, int y, int width, int height)
    {
        for (var j = 0; j < width; j++)
        {
            for (var i = 0; i < height; i += 2)
            {
                var y2 = i / 2;

                // Each cell is checked on its own, so an image partly off an edge is clipped
                // rather than skipped.
                if (x + j >= 0 && x + j < ProgramState.screenWidth && y + y2 >= 0 && y + y2 < ProgramState.screenHeight)
                {
                    // If the upper pixel is transparent and so is the lower one, the cell is left
                    // untouched. Otherwise only '▄' in the lower colour is set, and the cell's
                    // existing back colour fills the upper half.
                    if (image[j, i] == 16)
                    {
                        if (image[j, i + 1] == 16)
                        {
                            continue;
                        }

                        GeneralDrawUtil.screen[x + j, y + y2].Character = '▄';
                        GeneralDrawUtil.screen[x + j, y + y2].FrontColour = image[j, i + 1];
                        continue;
                    }

                    // If only the lower pixel is transparent, the cell gets '▀' in the upper
                    // colour and keeps its back colour. For example, pixels 4 over 16 give '▀' in
                    // colour 4 over the old background.
                    if (image[j, i + 1] == 16)
                    {
                        GeneralDrawUtil.screen[x + j, y + y2].Character = '▀';
                        GeneralDrawUtil.screen[x + j, y + y2].FrontColour = image[j, i] == 16 ? GeneralDrawUtil.screen[x + j, y + y2].FrontColour : image[j, i];

                        continue;
                    }

                    // Equal opaque colours give a full block; for example, 2 over 2 becomes '█'
                    // with both colours set to 2.
                    if (image[j, i] == image[j, i + 1])
                    {
                        GeneralDrawUtil.screen[x + j, y + y2].Character = '█';
                        GeneralDrawUtil.screen[x + j, y + y2].FrontColour = image[j, i];
                        GeneralDrawUtil.screen[x + j, y + y2].BackColour = image[j, i + 1];
                    }
                    else
                    {
                        // Different opaque colours put the upper colour in front and the lower
                        // colour behind; for example, 4 over 1 shows colour 4 above colour 1.
                        GeneralDrawUtil.screen[x + j, y + y2].Character = '▀';
                        GeneralDrawUtil.screen[x + j, y + y2].FrontColour = image[j, i];
                        GeneralDrawUtil.screen[x + j, y + y2].BackColour = image[j, i + 1];
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fills the same screenWidth by doubleScreenY area that BufferImage clips to, so destination
    /// must be at least that size.
    /// </summary>
    public static void WipeBuffer(short[,] destination, short colour)
    {
        for (var i = 0; i < ProgramState.screenWidth; i++)
        {
            for (var j = 0; j < ProgramState.doubleScreenY; j++)
            {
                destination[i, j] = colour;
            }
        }
    }

    public static void BufferImage(short[,] buffer, short[,] image, int x, int y)
    {
        // Unlike the image path, the failure message goes straight to the screen, not into the
        // buffer.
        if (image == null)
        {
            GeneralDrawUtil.DrawText("Blimdom can't read", x, y);
            GeneralDrawUtil.DrawText("any of the images", x, y + 1);
            GeneralDrawUtil.DrawText("or music if they're", x, y + 2);
            GeneralDrawUtil.DrawText("locked away in a", x, y + 3);
            GeneralDrawUtil.DrawText(".zip file", x, y + 4);
        }
        else
        {
            var width = image.GetLength(0);
            var height = image.GetLength(1);

            // Copies pixel for pixel without halving rows, so buffer rows are pixel rows bounded
            // by doubleScreenY.
            for (var i = 0; i < width; i++)
            {
                for (var j = 0; j < height; j++)
                {
                    if (x + i >= 0 && x + i < ProgramState.screenWidth && y + j >= 0 && y + j < ProgramState.doubleScreenY)
                    {
                        // Transparent pixels keep the value already in the buffer, so images
                        // buffered later overlay earlier ones.
                        if (image[i, j] != 16)
                        {
                            buffer[x + i, y + j] = image[i, j];
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// For each index 0 to 15, places '◘' at columns 1 and 2 on row 10 + index, passing 0 and then
    /// 15 as the second argument, and labels the row at column 4. Index 16 gets only a label
    /// because it is the transparent value.
    /// </summary>
    public static void DrawDevColourSwatch()
    {
        GeneralDrawUtil.DrawBox(0, 0, 9, 20, 27);
        
        GeneralDrawUtil.DrawCharacter(0, 0, '◘', 1, 10);
        GeneralDrawUtil.DrawCharacter(0, 15, '◘', 2, 10);
        GeneralDrawUtil.DrawText("Black " + 0, 4, 10);

        GeneralDrawUtil.DrawCharacter(1, 0, '◘', 1, 11);
        GeneralDrawUtil.DrawCharacter(1, 15, '◘', 2, 11);
        GeneralDrawUtil.DrawText("Blue " + 1, 4, 11);

        GeneralDrawUtil.DrawCharacter(2, 0, '◘', 1, 12);
        GeneralDrawUtil.DrawCharacter(2, 15, '◘', 2, 12);
        GeneralDrawUtil.DrawText("Green " + 2, 4, 12);

        GeneralDrawUtil.DrawCharacter(3, 0, '◘', 1, 13);
        GeneralDrawUtil.DrawCharacter(3, 15, '◘', 2, 13);
        GeneralDrawUtil.DrawText("Turquoise " + 3, 4, 13);

        GeneralDrawUtil.DrawCharacter(4, 0, '◘', 1, 14);
        GeneralDrawUtil.DrawCharacter(4, 15, '◘', 2, 14);
        GeneralDrawUtil.DrawText("Red " + 4, 4, 14);

        GeneralDrawUtil.DrawCharacter(5, 0, '◘', 1, 15);
        GeneralDrawUtil.DrawCharacter(5, 15, '◘', 2, 15);
        GeneralDrawUtil.DrawText("Purple " + 5, 4, 15);

        GeneralDrawUtil.DrawCharacter(6, 0, '◘', 1, 16);
        GeneralDrawUtil.DrawCharacter(6, 15, '◘', 2, 16);
        GeneralDrawUtil.DrawText("Gold " + 6, 4, 16);

        GeneralDrawUtil.DrawCharacter(7, 0, '◘', 1, 17);
        GeneralDrawUtil.DrawCharacter(7, 15, '◘', 2, 17);
        GeneralDrawUtil.DrawText("Light grey " + 7, 4, 17);

        GeneralDrawUtil.DrawCharacter(8, 0, '◘', 1, 18);
        GeneralDrawUtil.DrawCharacter(8, 15, '◘', 2, 18);
        GeneralDrawUtil.DrawText("Dark grey " + 8, 4, 18);

        GeneralDrawUtil.DrawCharacter(9, 0, '◘', 1, 19);
        GeneralDrawUtil.DrawCharacter(9, 15, '◘', 2, 19);
        GeneralDrawUtil.DrawText("Cyan " + 9, 4, 19);

        GeneralDrawUtil.DrawCharacter(10, 0, '◘', 1, 20);
        GeneralDrawUtil.DrawCharacter(10, 15, '◘', 2, 20);
        GeneralDrawUtil.DrawText("Mint " + 10, 4, 20);

        GeneralDrawUtil.DrawCharacter(11, 0, '◘', 1, 21);
        GeneralDrawUtil.DrawCharacter(11, 15, '◘', 2, 21);
        GeneralDrawUtil.DrawText("Teal " + 11, 4, 21);

        GeneralDrawUtil.DrawCharacter(12, 0, '◘', 1, 22);
        GeneralDrawUtil.DrawCharacter(12, 15, '◘', 2, 22);
        GeneralDrawUtil.DrawText("Pink " + 12, 4, 22);

        GeneralDrawUtil.DrawCharacter(13, 0, '◘', 1, 23);
        GeneralDrawUtil.DrawCharacter(13, 15, '◘', 2, 23);
        GeneralDrawUtil.DrawText("Magenta " + 13, 4, 23);

        GeneralDrawUtil.DrawCharacter(14, 0, '◘', 1, 24);
        GeneralDrawUtil.DrawCharacter(14, 15, '◘', 2, 24);
        GeneralDrawUtil.DrawText("Beige " + 14, 4, 24);

        GeneralDrawUtil.DrawCharacter(15, 0, '◘', 1, 25);
        GeneralDrawUtil.DrawCharacter(15, 15, '◘', 2, 25);
        GeneralDrawUtil.DrawText("White " + 15, 4, 25);

        GeneralDrawUtil.DrawText("Transparent " + 16, 4, 26);
    }

    /// <summary>
    /// The spinner is a colour 8 frame, 4 by 2 cells, with two bright segments lit two steps apart
    /// on a 12-step ring. Raising ProgramState.loadingSpinner by one moves both segments one step.
    /// </summary>
    public static void DrawLoadingSpinner(int x, int y)
    {
        DrawLoadingSpinnerBack(x, y);
        DrawLoadingSpinnerFront(x, y, ProgramState.loadingSpinner);
        DrawLoadingSpinnerFront(x, y, ProgramState.loadingSpinner + 2);
    }

    private static void DrawLoadingSpinnerBack(int x, int y)
    {
        GeneralDrawUtil.DrawColouredText("█▀▀█", 8, x, y);
        GeneralDrawUtil.DrawColouredText("█▄▄█", 8, x, y + 1);
    }

    /// <summary>
    /// level % 12 walks half-cell positions clockwise from the top: 0 to 2 cross the top, 3 to 5
    /// descend the right column, 6 to 8 cross the bottom and 9 to 11 climb the left column. For
    /// example, level 13 gives step 1, the top half of (x + 2, y). A negative level matches no case
    /// and draws nothing. Corner-column cases also pass 8, the colour of the frame's full blocks
    /// there.
    /// </summary>
    private static void DrawLoadingSpinnerFront(int x, int y, int level)
    {
        switch (level % 12)
        {
            case 0:
                GeneralDrawUtil.DrawCharacterRaw(15, '▀', x + 1, y);
                break;
            case 1:
                GeneralDrawUtil.DrawCharacterRaw(15, '▀', x + 2, y);
                break;
            case 2:
                GeneralDrawUtil.DrawCharacterRaw(15, 8, '▀', x + 3, y);
                break;
            case 3:
                GeneralDrawUtil.DrawCharacterRaw(15, 8, '▄', x + 3, y);
                break;
            case 4:
                GeneralDrawUtil.DrawCharacterRaw(15, 8, '▀', x + 3, y + 1);
                break;
            case 5:
                GeneralDrawUtil.DrawCharacterRaw(15, 8, '▄', x + 3, y + 1);
                break;
            case 6:
                GeneralDrawUtil.DrawCharacterRaw(15, '▄', x + 2, y + 1);
                break;
            case 7:
                GeneralDrawUtil.DrawCharacterRaw(15, '▄', x + 1, y + 1);
                break;
            case 8:
                GeneralDrawUtil.DrawCharacterRaw(15, 8, '▄', x, y + 1);
                break;
            case 9:
                GeneralDrawUtil.DrawCharacterRaw(15, 8, '▀', x, y + 1);
                break;
            case 10:
                GeneralDrawUtil.DrawCharacterRaw(15, 8, '▄', x, y);
                break;
            case 11:
                GeneralDrawUtil.DrawCharacterRaw(15, 8, '▀', x, y);
                break;
        }
    }
}
