/*
 * Draws town scene objects as text-cell glyphs in numbered colours. DrawObject is the entry point:
 * it projects an object's x, y and depth z through CalcPseudo3dX and CalcPseudo3dY, which read the
 * shared camera offsets in GameState. It then dispatches on the type number to a private routine
 * that draws around the projected point, usually treating y as the bottom edge. Those routines
 * combine GeneralDrawUtil boxes and characters, SubCellDrawUtil spheres and the line helpers at
 * the end. Later calls paint over earlier ones, so the order of calls sets the layering.
 */
namespace Game;

internal class ObjectDrawUtil
{
    /// <summary>
    /// The horizontal camera offset is scaled by depth z to give parallax. For example, with
    /// townCamX 10 and z 0.5 the object lands 5 columns left of x + midScreenX, while with z 0 it
    /// stays put whatever the camera does. The int cast truncates toward zero.
    /// </summary>
    public static int CalcPseudo3dX(int x, float z)
    {
        return x + (int)(ProgramState.midScreenX - GameState.townCamX * z);
    }

    /// <summary>
    /// The vertical camera offset has no depth factor and is added, not subtracted as in the x
    /// projection.
    /// </summary>
    public static int CalcPseudo3dY(int y)
    {
        return y + (ProgramState.midScreenY + GameState.townCamY);
    }

    /// <summary>
    /// Draws the rows of CHARACTER_FRAMES[frame] starting at column x - 4, with the last row on y -
    /// 1, so y is the row below the feet. The row index picks the colour: row 0 is hair, 1 to 3
    /// face, 4 to 6 upper, 7 belt, 8 to 10 lower, 11 shoes, and any later row lower again. The face
    /// is drawn afterwards so its features sit on top of the face rows.
    /// </summary>
    public static void DrawPerson(int x, int y, byte frame, short hairColour, short faceColour, short upperColour, short beltColour, short lowerColour, short shoeColour)
    {
        var i = 0;

        foreach (var l in Constant.CHARACTER_FRAMES[frame])
        {
            GeneralDrawUtil.DrawColouredText(l, i > 0 ? i > 3 ? i == 7 ? beltColour : i > 7 ? i == 11 ? shoeColour : lowerColour : upperColour : faceColour : hairColour, x - 4, y - Constant.CHARACTER_FRAMES[frame].Length + i);
            i++;
        }
        
        DrawFace(x, y, frame, faceColour, 0, 0);
    }

    /// <summary>
    /// Features go on frame rows 1 and 2 as '▄' cells that pair the feature colour with faceColour.
    /// Frame 0 gets eyes at x - 1 and x + 1 and a three-cell mouth. Frames 6 and up get one eye and
    /// a mouth to the left of x, and frames 1 to 5 mirror that to the right. Because the checks run
    /// in this order, frames 6 and up never reach the last branch.
    /// </summary>
    private static void DrawFace(int x, int y, byte frame, short faceColour, short eyeColour, short mouthColour)
    {
        if (frame == 0)
        {
            var i = x - 1;
            var j = y - Constant.CHARACTER_FRAMES[frame].Length + 1;
            GeneralDrawUtil.DrawCharacter(eyeColour, faceColour, '▄', i, j);

            i = x + 1;
            j = y - Constant.CHARACTER_FRAMES[frame].Length + 1;
            GeneralDrawUtil.DrawCharacter(eyeColour, faceColour, '▄', i, j);

            i = x - 1;
            j = y - Constant.CHARACTER_FRAMES[frame].Length + 2;
            GeneralDrawUtil.DrawCharacter(mouthColour, faceColour, '▄', i, j);

            i = x;
            j = y - Constant.CHARACTER_FRAMES[frame].Length + 2;
            GeneralDrawUtil.DrawCharacter(mouthColour, faceColour, '▄', i, j);

            i = x + 1;
            j = y - Constant.CHARACTER_FRAMES[frame].Length + 2;
            GeneralDrawUtil.DrawCharacter(mouthColour, faceColour, '▄', i, j);

            return;
        }

        if (frame >= 6)
        {
            var i = x - 1;
            var j = y - Constant.CHARACTER_FRAMES[frame].Length + 1;
            GeneralDrawUtil.DrawCharacter(eyeColour, faceColour, '▄', i, j);

            i = x - 1;
            j = y - Constant.CHARACTER_FRAMES[frame].Length + 2;
            GeneralDrawUtil.DrawCharacter(mouthColour, faceColour, '▄', i, j);

            i = x - 2;
            j = y - Constant.CHARACTER_FRAMES[frame].Length + 2;
            GeneralDrawUtil.DrawCharacter(mouthColour, faceColour, '▄', i, j);

            return;
        }

        if (frame >= 1)
        {
            var i = x + 1;
            var j = y - Constant.CHARACTER_FRAMES[frame].Length + 1;
            GeneralDrawUtil.DrawCharacter(eyeColour, faceColour, '▄', i, j);

            i = x + 1;
            j = y - Constant.CHARACTER_FRAMES[frame].Length + 2;
            GeneralDrawUtil.DrawCharacter(mouthColour, faceColour, '▄', i, j);

            i = x + 2;
            j = y - Constant.CHARACTER_FRAMES[frame].Length + 2;
            GeneralDrawUtil.DrawCharacter(mouthColour, faceColour, '▄', i, j);
        }
    }

    public static void DrawObject(TownObject townObject)
    {
        // A null object is ignored without a warning.
        if (townObject == null)
        {
            return;
        }

        var projX = CalcPseudo3dX(townObject.x, townObject.z);
        var projY = CalcPseudo3dY(townObject.y);

        // Types 15 and 16 look the same, and type 9 draws nothing. Any unlisted number also draws
        // nothing but posts a warning made from the localised invalidTownObject text plus the type
        // number.
        switch (townObject.type)
        {
            case 1:
                DrawMountain(projX, projY);
                break;
            case 2:
                DrawDistantTree(projX, projY);
                break;
            case 3:
                DrawNearTree(projX, projY);
                break;
            case 4:
                DrawDistantPoisonTree(projX, projY);
                break;
            case 5:
                DrawNearPoisonTree(projX, projY);
                break;
            case 6:
                DrawHut(projX, projY);
                break;
            case 9:
                //The notice board has no art yet: a blank placeholder
                break;
            case 10:
                ImageDrawUtil.DrawImage(Resource.catto, projX, projY);
                break;
            case 11:
                DrawSmallBlimp(projX, projY);
                break;
            case 12:
                DrawMediumBlimp(projX, projY);
                break;
            case 13:
                DrawLargeBlimp(projX, projY);
                break;
            case 14:
                // The arguments after the frame are the hair, face, upper, belt, lower and shoe
                // colours.
                DrawPerson(projX, projY, 0, 0, 13, 6, 8, 6, 0);
                break;
            case 15:
            case 16:
                DrawPerson(projX, projY, 0, 7, 12, 1, 8, 2, 0);
                break;
            case 17:
                DrawBarrel(projX, projY);
                break;
            case 18:
                DrawWall(projX, projY);
                break;
            case 19:
                DrawWindow(projX, projY);
                break;
            case 20:
                DrawCounter(projX, projY);
                break;
            case 7:
                DrawFoodShop(projX, projY);
                break;
            case 8:
                DrawSuppliesShop(projX, projY);
                break;
            default:
                ProgramUtil.SetWarning(ProgramState.text.GetText("invalidTownObject") + townObject.type);
                break;
        }
    }

    /// <summary>
    /// Draws a 20-row triangle whose bottom row is y - 1, where row i spans x - i to x + i and its
    /// rightmost cell is the shaded edge. The top 6 rows use 15 with an edge of 7, and the rest use
    /// 8 with an edge of 0. For example, row 3 is colour 15 from x - 3 to x + 2 and colour 7 at x +
    /// 3.
    /// </summary>
    private static void DrawMountain(int x, int y)
    {
        for (var i = 0; i < 20; i++)
        {
            for (var j = x - i; j <= x + i; j++)
            {
                var num = j == x + i ? (i < 6 ? (short) 7 : (short) 0) : (i < 6 ? (short) 15 : (short) 8);
                GeneralDrawUtil.DrawCharacter(num, num, '█', j, y + i - 20);
            }
        }
    }

    /// <summary>
    /// The trunk is a box from x - 6 to x + 6 down to screenHeight, with column x + 6 redrawn in
    /// colour 0 as an edge. Five canopy spheres follow: two raised 6 rows at x ± 8, and three on
    /// row y at x - 14, x and x + 14.
    /// </summary>
    private static void DrawNearTree(int x, int y)
    {
        GeneralDrawUtil.DrawBox(4, x - 6, y, x + 6, ProgramState.screenHeight);
        DrawVerticalLine('█', 0, x + 6, y, ProgramState.screenHeight);

        SubCellDrawUtil.DrawSphere(10, 2, x - 8, y - 6, 10, 135, 5);
        SubCellDrawUtil.DrawSphere(10, 2, x + 8, y - 6, 10, 135, 5);
        SubCellDrawUtil.DrawSphere(10, 2, x - 14, y, 10, 135, 5);
        SubCellDrawUtil.DrawSphere(10, 2, x, y, 10, 135, 5);
        SubCellDrawUtil.DrawSphere(10, 2, x + 14, y, 10, 135, 5);
    }

    /// <summary>
    /// Same layout as DrawNearTree with about half the offsets and 4 instead of 10 as the fifth
    /// sphere argument.
    /// </summary>
    private static void DrawDistantTree(int x, int y)
    {
        GeneralDrawUtil.DrawBox(4, x - 3, y, x + 3, ProgramState.screenHeight);
        DrawVerticalLine('█', 0, x + 3, y, ProgramState.screenHeight);
        
        SubCellDrawUtil.DrawSphere(10, 2, x - 4, y - 3, 4, 135, 5);
        SubCellDrawUtil.DrawSphere(10, 2, x + 4, y - 3, 4, 135, 5);
        SubCellDrawUtil.DrawSphere(10, 2, x - 7, y, 4, 135, 5);
        SubCellDrawUtil.DrawSphere(10, 2, x, y, 4, 135, 5);
        SubCellDrawUtil.DrawSphere(10, 2, x + 7, y, 4, 135, 5);
    }

    /// <summary>
    /// Same layout as DrawNearTree, but with trunk colour 7, edge colour 8 and sphere colours 13
    /// and 5.
    /// </summary>
    private static void DrawNearPoisonTree(int x, int y)
    {
        GeneralDrawUtil.DrawBox(7, x - 6, y, x + 6, ProgramState.screenHeight);
        DrawVerticalLine('█', 8, x + 6, y, ProgramState.screenHeight);
        
        SubCellDrawUtil.DrawSphere(13, 5, x - 8, y - 6, 10, 135, 5);
        SubCellDrawUtil.DrawSphere(13, 5, x + 8, y - 6, 10, 135, 5);
        SubCellDrawUtil.DrawSphere(13, 5, x - 14, y, 10, 135, 5);
        SubCellDrawUtil.DrawSphere(13, 5, x, y, 10, 135, 5);
        SubCellDrawUtil.DrawSphere(13, 5, x + 14, y, 10, 135, 5);
    }

    private static void DrawDistantPoisonTree(int x, int y)
    {
        GeneralDrawUtil.DrawBox(7, x - 3, y, x + 3, ProgramState.screenHeight);
        DrawVerticalLine('█', 8, x + 3, y, ProgramState.screenHeight);
        
        SubCellDrawUtil.DrawSphere(13, 5, x - 4, y - 3, 4, 135, 5);
        SubCellDrawUtil.DrawSphere(13, 5, x + 4, y - 3, 4, 135, 5);
        SubCellDrawUtil.DrawSphere(13, 5, x - 7, y, 4, 135, 5);
        SubCellDrawUtil.DrawSphere(13, 5, x, y, 4, 135, 5);
        SubCellDrawUtil.DrawSphere(13, 5, x + 7, y, 4, 135, 5);
    }

    private static void DrawHut(int x, int y)
    {
        DrawBuildingExterior(x, y, 4, 6);
    }

    private static void DrawFoodShop(int x, int y)
    {
        DrawBuildingExterior(x, y, 6, 2);
        GeneralDrawUtil.DrawCentreText(ProgramState.text.GetText("foodShop"), x - 6, y - 10 - 1);
    }

    private static void DrawSuppliesShop(int x, int y)
    {
        DrawBuildingExterior(x, y, 8, 1);
        GeneralDrawUtil.DrawCentreText(ProgramState.text.GetText("suppliesShop"), x - 6, y - 10 - 1);
    }

    /// <summary>
    /// The wall spans x - 20 to x + 20 over rows y - 16 to y. Trim goes on rows whose absolute
    /// number is even, so the stripe pattern shifts between odd and even y.
    /// </summary>
    private static void DrawBuildingExterior(int x, int y, short wallColour, short trimColour)
    {
        GeneralDrawUtil.DrawBox(wallColour, x - 20, y - 16, x + 20, y);

        for (var i = y - 16; i <= y; i++)
        {
            if (i % 2 == 0)
            {
                DrawHorizontalLine('≡', trimColour, x - 20, i, x + 20);
            }
        }

        // Three roof rows sit above the wall, each one cell narrower going up: y - 17 starts at x
        // - 23, y - 18 at x - 22 and y - 19 at x - 21. The right ends are exclusive.
        DrawHorizontalLine('█', 6, x - 20 - 3, y - 16 - 1, x + 20 + 3);
        DrawHorizontalLine('█', 6, x - 20 - 2, y - 16 - 2, x + 20 + 2);
        DrawHorizontalLine('█', 6, x - 20 - 1, y - 16 - 3, x + 20 + 1);

        // The door is colour 0 from x - 12 to x over rows y - 10 to y. The shop signs are centred
        // on its middle column, x - 6, one row above it.
        GeneralDrawUtil.DrawBox(0, x + 8 - 20, y - 10, x + 8 + 12 - 20, y);
    }

    private static void DrawSmallBlimp(int x, int y)
    {
        // The envelope box spans x - 20 to x + 20 over rows y - 10 to y, with trim on even
        // absolute rows and colour 14 bands at x - 16 and x + 16.
        GeneralDrawUtil.DrawBox(4, x - 20, y - 10, x + 20, y);

        for (var i = y - 10; i <= y - 1; i++)
        {
            if (i % 2 == 0)
            {
                DrawHorizontalLine('≡', 6, x - 20, i, x + 20);
            }
        }

        DrawVerticalLine('█', 14, x - 20 + 4, y - 10, y);
        DrawVerticalLine('█', 14, x + 20 - 4, y - 10, y);

        // Left nose cone: column x - 40 + i covers rows y - 5 + (int)(j * 0.25) for j from -i to
        // i, so it widens toward the envelope. For example, i = 8 covers y - 7 to y - 3, and the j
        // == i cell, drawn last, leaves colour 7 on y - 3.
        for (var i = 0; i < 20; i++)
        {
            for (var j = -i; j <= i; j++)
            {
                var colour = j == i ? (short) 7 : (short) 15;
                GeneralDrawUtil.DrawCharacter(colour, colour, '█', x + i - 20 - 20, y - 10 + 5 + (int) (j * 0.25f));
            }
        }

        // The right cone mirrors the left one, with its tip at x + 39 and its widest column at x +
        // 20.
        for (var i = 0; i < 20; i++)
        {
            for (var j = -i; j <= i; j++)
            {
                var colour = j == i ? (short) 7 : (short) 15;
                GeneralDrawUtil.DrawCharacter(colour, colour, '█', x + 20 + 20 - i - 1, y - 10 + 5 + (int) (j * 0.25f));
            }
        }

        // The gondola box sits on rows y + 2 to y + 5, joined to the envelope by the half blocks
        // at x - 12 and x + 12 on rows y and y + 1.
        GeneralDrawUtil.DrawBox(8, x - 20, y + 2, x + 20, y + 5);

        GeneralDrawUtil.DrawCharacter(0, '▌', x + 8 - 20, y);
        GeneralDrawUtil.DrawCharacter(0, '▌', x + 8 - 20, y + 1);
        GeneralDrawUtil.DrawCharacter(0, '▐', x + 20 - 8, y);
        GeneralDrawUtil.DrawCharacter(0, '▐', x + 20 - 8, y + 1);

        // This line ends at the fixed row 26 (exclusive) rather than at a row derived from y.
        DrawVerticalLine('▐', 0, x + 20 - 4, y + 5, 26);
    }

    private static void DrawMediumBlimp(int x, int y)
    {
        GeneralDrawUtil.DrawBox(4, x - 30, y - 12, x + 30, y);

        DrawVerticalLine('█', 6, x - 30 + 4, y - 30, y);
        DrawVerticalLine('█', 6, x + 30 - 4, y - 30, y);

        DrawVerticalLine('▐', 0, x + 20 - 4, y + 5, 26);
    }

    private static void DrawLargeBlimp(int x, int y)
    {
        GeneralDrawUtil.DrawBox(6, x - 40, y - 14, x + 40, y);

        DrawVerticalLine('█', 4, x - 40 + 4, y - 40, y);
        DrawVerticalLine('█', 4, x + 40 - 4, y - 40, y);

        DrawVerticalLine('▐', 0, x + 20 - 4, y + 5, 26);
    }

    /// <summary>
    /// Two overlapping boxes (x - 6 to x + 6 over y - 5 to y - 1, and x - 5 to x + 5 over y - 6 to
    /// y) round the corners. Hoops are '▌' columns at even offsets -4 to 4, and column x + 6 plus
    /// two cells at x + 5 shade the right side.
    /// </summary>
    private static void DrawBarrel(int x, int y)
    {
        GeneralDrawUtil.DrawBox(6, x - 5 - 1, y + 1 - 6, x + 5 + 1, y - 1);
        GeneralDrawUtil.DrawBox(6, x - 5, y - 6, x + 5, y);

        for (var i = -5; i < 5; i++)
        {
            if (i % 2 == 0)
            {
                DrawVerticalLine('▌', 0, x + i, y - 6, y);
            }
        }

        DrawVerticalLine('█', 0, x + 5 + 1, y + 1 - 6, y - 1);

        GeneralDrawUtil.DrawCharacter(0, '█', x + 5, y - 6);
        GeneralDrawUtil.DrawCharacter(0, '█', x + 5, y - 1);
    }

    /// <summary>
    /// The colour 6 box is inset by one cell on every side, which leaves a one-cell border in
    /// colour 8.
    /// </summary>
    private static void DrawWall(int x, int y)
    {
        GeneralDrawUtil.DrawBox(8, x - 50, y - 24, x + 50, y);
        GeneralDrawUtil.DrawBox(6, x + 1 - 50, y + 1 - 24, x + 50 - 1, y - 1);
    }

    /// <summary>
    /// The pane box comes first, then the bars: top and left in colour 8, and bottom, the middle
    /// bar at y - 2, the centre post and the right side in colour 7.
    /// </summary>
    private static void DrawWindow(int x, int y)
    {
        GeneralDrawUtil.DrawBox(11, x - 5, y + 1 - 5, x + 5, y);
        GeneralDrawUtil.DrawThickLine(8, x - 5, y - 5, x + 5, y - 5);
        GeneralDrawUtil.DrawThickLine(7, x - 5, y - 2, x + 5, y - 2);
        GeneralDrawUtil.DrawThickLine(7, x - 5, y, x + 5, y);
        GeneralDrawUtil.DrawThickLine(8, x - 5, y - 5, x - 5, y);
        GeneralDrawUtil.DrawThickLine(7, x, y - 5, x, y);
        GeneralDrawUtil.DrawThickLine(7, x + 5, y - 5, x + 5, y);
    }

    private static void DrawCounter(int x, int y)
    {
        GeneralDrawUtil.DrawBox(6, x - 10, y - 6, x + 10, y);
        GeneralDrawUtil.DrawBox(4, x + 1 - 10, y + 1 - 6, x + 10 - 1, y - 1);
        // A colour 0 panel from x - 9 to x over rows y - 4 to y - 1 carries three rows of glyph
        // text.
        GeneralDrawUtil.DrawBox(0, x + 1 - 10, y + 2 - 6, x + 10 - 10, y - 1);

        GeneralDrawUtil.DrawText("¬- ─¬ ¢:~", x + 1 - 10, y + 2 - 6);
        GeneralDrawUtil.DrawText("⌐-─┴¬ ¿«~", x + 1 - 10, y + 3 - 6);
        GeneralDrawUtil.DrawText("═ τ¬─ ⁿε*", x + 1 - 10, y + 4 - 6);
    }

    /// <summary>
    /// Fills rows 11 to 24 across the full width. These rows are fixed and do not follow the
    /// camera.
    /// </summary>
    public static void DrawBackgroundTrees(char character, short colour)
    {
        for (var i = 11; i < 25; i++)
        {
            DrawHorizontalLine(character, colour, 0, i, ProgramState.screenWidth);
        }
    }

    /// <summary>
    /// end is exclusive, and nothing is drawn when end is at or below start; DrawVerticalLine works
    /// the same way.
    /// </summary>
    public static void DrawHorizontalLine(char character, short colour, int start, int y, int end)
    {
        for (var i = start; i < end; i++)
        {
            GeneralDrawUtil.DrawCharacter(colour, character, i, y);
        }
    }

    public static void DrawVerticalLine(char character, short colour, int x, int start, int end)
    {
        for (var i = start; i < end; i++)
        {
            GeneralDrawUtil.DrawCharacter(colour, character, x, i);
        }
    }
}
