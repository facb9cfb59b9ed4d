/*
 * Draws the town scene in console cells. Two projection helpers turn a town position into a screen
 * cell, and DrawObject projects each TownObject and sends it by type to a private routine built
 * from boxes, lines, spheres and single characters. Every routine paints over what is already on
 * screen, so callers control layering through call order.
 */
namespace Game
{
    class TownDrawUtil
    {
        /// <summary>
        /// Parallax projection: the camera offset is scaled by z, and the float result is truncated
        /// toward zero. With midScreenX 60 and townCamX 10, z 1 gives x+50 and z 0.5 gives x+55, so
        /// an object at half depth moves half as far per camera step. With z 1 and x equal to
        /// townCamX, the result is exactly midScreenX.
        /// </summary>
        public static int CalcPseudo3dX(int x, float z)
        {
            return x + (int)((ProgramState.midScreenX) - GameState.townCamX * z);
        }

        /// <summary>
        /// No depth factor here, so every object gets the same vertical shift of midScreenY plus
        /// townCamY.
        /// </summary>
        public static int CalcPseudo3dY(int y)
        {
            return y + (ProgramState.midScreenY + GameState.townCamY);
        }

        /// <summary>
        /// Draws one line per string of the frame, and the last string lands on row y-1, so y is
        /// the row just below the feet. Lines start four cells left of x. The row index picks the
        /// colour: row 0 hair, rows 1-3 face, 4-6 upper, 7 belt, 11 shoes, and every other row
        /// lower. A frame with fewer than 12 lines gets no shoe colour.
        /// </summary>
        public static void DrawPerson(int x, int y, byte frame, short hairColour, short faceColour, short upperColour, short beltColour, short lowerColour, short shoeColour)
        {
            int row = 0;
            foreach (string line in Constant.CHARACTER_FRAMES[frame])
            {
                GeneralDrawUtil.DrawColouredText(line, (row == 0 ? hairColour : (row <= 3 ? faceColour : (row < 7 ? upperColour : (row == 7 ? beltColour : (row == 11 ? shoeColour : lowerColour))))), x - 4, y - Constant.CHARACTER_FRAMES[frame].Length + row);
                row++;
            }

            // Drawn after the body, so the eye and mouth cells overwrite the face rows; both are
            // passed colour 0.
            DrawFace(x, y, frame, faceColour, 0, 0);
        }

        /// <summary>
        /// Eyes go on the frame's second line and the mouth on its third. Frame 0 gets two eyes and
        /// a three-cell mouth centred on x, frames 6 and up get one eye and mouth left of x, and
        /// frames 1-5 get them right of x. The &gt;=6 test must come before &gt;=1, or left-walking
        /// frames would take the right-hand branch.
        /// </summary>
        private static void DrawFace(int x, int y, byte frame, short faceColour, short eyeColour, short mouthColour)
        {
            if (frame == 0)
            {
                GeneralDrawUtil.DrawCharacter(eyeColour, faceColour, '▄', x - 1, y - Constant.CHARACTER_FRAMES[frame].Length + 1);
                GeneralDrawUtil.DrawCharacter(eyeColour, faceColour, '▄', x + 1, y - Constant.CHARACTER_FRAMES[frame].Length + 1);

                GeneralDrawUtil.DrawCharacter(mouthColour, faceColour, '▄', x - 1, y - Constant.CHARACTER_FRAMES[frame].Length + 2);
                GeneralDrawUtil.DrawCharacter(mouthColour, faceColour, '▄', x, y - Constant.CHARACTER_FRAMES[frame].Length + 2);
                GeneralDrawUtil.DrawCharacter(mouthColour, faceColour, '▄', x + 1, y - Constant.CHARACTER_FRAMES[frame].Length + 2);
            }
            else if (frame >= 6)
            {
                GeneralDrawUtil.DrawCharacter(eyeColour, faceColour, '▄', x - 1, y - Constant.CHARACTER_FRAMES[frame].Length + 1);
                GeneralDrawUtil.DrawCharacter(mouthColour, faceColour, '▄', x - 1, y - Constant.CHARACTER_FRAMES[frame].Length + 2);
                GeneralDrawUtil.DrawCharacter(mouthColour, faceColour, '▄', x - 2, y - Constant.CHARACTER_FRAMES[frame].Length + 2);
            }
            else if (frame >= 1)
            {
                GeneralDrawUtil.DrawCharacter(eyeColour, faceColour, '▄', x + 1, y - Constant.CHARACTER_FRAMES[frame].Length + 1);
                GeneralDrawUtil.DrawCharacter(mouthColour, faceColour, '▄', x + 1, y - Constant.CHARACTER_FRAMES[frame].Length + 2);
                GeneralDrawUtil.DrawCharacter(mouthColour, faceColour, '▄', x + 2, y - Constant.CHARACTER_FRAMES[frame].Length + 2);
            }
        }

        /// <summary>
        /// A null object draws nothing. An unknown type draws nothing but sets a warning made of
        /// localized text followed by the numeric type. Person objects use the idle frame and fixed
        /// colours rather than an avatar's.
        /// </summary>
        public static void DrawObject(TownObject townObject)
        {
            if (townObject == null)
            {
                return;
            }

            int townObject3dScreenX = CalcPseudo3dX(townObject.x, townObject.z);
            int townObject3dScreenY = CalcPseudo3dY(townObject.y);

            switch (townObject.type)
            {
                case Constant.OBJECT_TYPE_MOUNTAIN:
                    DrawMountain(townObject3dScreenX, townObject3dScreenY);
                    break;
                case Constant.OBJECT_TYPE_DISTANT_TREE:
                    DrawDistantTree(townObject3dScreenX, townObject3dScreenY);
                    break;
                case Constant.OBJECT_TYPE_FOREGROUND_TREE:
                    DrawNearTree(townObject3dScreenX, townObject3dScreenY);
                    break;
                case Constant.OBJECT_TYPE_DISTANT_POISON_TREE:
                    DrawDistantPoisonTree(townObject3dScreenX, townObject3dScreenY);
                    break;
                case Constant.OBJECT_TYPE_FOREGROUND_POISON_TREE:
                    DrawNearPoisonTree(townObject3dScreenX, townObject3dScreenY);
                    break;
                case Constant.OBJECT_TYPE_HUT:
                    DrawHut(townObject3dScreenX, townObject3dScreenY);
                    break;
                case Constant.OBJECT_TYPE_CAT:
                    ImageDrawUtil.DrawImage(Resource.catto, townObject3dScreenX, townObject3dScreenY);
                    break;
                case Constant.OBJECT_TYPE_SMALL_BLIMP:
                    DrawSmallBlimp(townObject3dScreenX, townObject3dScreenY);
                    break;
                case Constant.OBJECT_TYPE_MEDIUM_BLIMP:
                    DrawMediumBlimp(townObject3dScreenX, townObject3dScreenY);
                    break;
                case Constant.OBJECT_TYPE_LARGE_BLIMP:
                    DrawLargeBlimp(townObject3dScreenX, townObject3dScreenY);
                    break;
                case Constant.OBJECT_TYPE_PERSON:
                    DrawPerson(townObject3dScreenX, townObject3dScreenY, 0 /* idle */, 0, 13, 6, 8, 6, 0);
                    break;
                case Constant.OBJECT_TYPE_BARREL:
                    DrawBarrel(townObject3dScreenX, townObject3dScreenY);
                    break;
                case Constant.OBJECT_TYPE_WALL:
                    DrawWall(townObject3dScreenX, townObject3dScreenY);
                    break;
                case Constant.OBJECT_TYPE_WINDOW:
                    DrawWindow(townObject3dScreenX, townObject3dScreenY);
                    break;
                default:
                    ProgramUtil.SetWarning(ProgramState.text.GetText("invalidTownObject") + townObject.type.ToString());
                    break;
            }
        }

        /// <summary>
        /// Solid triangle of 20 rows. Row i spans x-i to x+i on screen row y+i-20, so the apex is
        /// at y-20 and the base at y-1. Rows below 6 use colour 15 and the rest colour 8, and each
        /// row's rightmost cell uses 7 or 0 instead.
        /// </summary>
        private static void DrawMountain(int x, int y)
        {
            for (int i = 0; i < 20; i++)
            {
                for (int n = x - i; n <= x + i; n++)
                {
                    short colour = n == x + i ? (i < 6 ? (short)7 : (short)0) : (i < 6 ? (short)15 : (short)8);
                    GeneralDrawUtil.DrawCharacter(colour, colour, '█', n, y + i - 20);
                }
            }
        }

        /// <summary>
        /// The trunk runs from row y to the screen bottom, with a colour-0 column on its right side
        /// at x+6. The crown is five spheres: two raised six rows at x±8, and three on row y at
        /// x-14, x and x+14. The spheres are drawn after the trunk, so they cover its top.
        /// </summary>
        private static void DrawNearTree(int x, int y)
        {
            GeneralDrawUtil.DrawBox(4, x - 6, y, x + 6, ProgramState.screenHeight);
            DrawVerticalLine('█', 0, x + 6, y, ProgramState.screenHeight);

            SubCellDrawUtil.DrawSphere(10, 2, x - 8, y - 6, 10, 135, 5);
            SubCellDrawUtil.DrawSphere(10, 2, x + 8, y - 6, 10, 135, 5);
            SubCellDrawUtil.DrawSphere(10, 2, x - 6 - 8, y, 10, 135, 5);
            SubCellDrawUtil.DrawSphere(10, 2, x, y, 10, 135, 5);
            SubCellDrawUtil.DrawSphere(10, 2, x + 6 + 8, y, 10, 135, 5);
        }

        /// <summary>
        /// Same layout as DrawNearTree at about half scale: trunk x-3 to x+3, offsets of 4 and 7
        /// columns and 3 rows, and 4 instead of 10 as the fifth DrawSphere argument.
        /// </summary>
        private static void DrawDistantTree(int x, int y)
        {
            GeneralDrawUtil.DrawBox(4, x - 3, y, x + 3, ProgramState.screenHeight);
            DrawVerticalLine('█', 0, x + 3, y, ProgramState.screenHeight);

            SubCellDrawUtil.DrawSphere(10, 2, x - 4, y - 3, 4, 135, 5);
            SubCellDrawUtil.DrawSphere(10, 2, x + 4, y - 3, 4, 135, 5);
            SubCellDrawUtil.DrawSphere(10, 2, x - 3 - 4, y, 4, 135, 5);
            SubCellDrawUtil.DrawSphere(10, 2, x, y, 4, 135, 5);
            SubCellDrawUtil.DrawSphere(10, 2, x + 3 + 4, y, 4, 135, 5);
        }

        /// <summary>
        /// Same geometry as DrawNearTree. Only the trunk colour 7, edge colour 8 and the first two
        /// DrawSphere arguments (13, 5) differ; DrawDistantPoisonTree relates to DrawDistantTree
        /// the same way.
        /// </summary>
        private static void DrawNearPoisonTree(int x, int y)
        {
            GeneralDrawUtil.DrawBox(7, x - 6, y, x + 6, ProgramState.screenHeight);
            DrawVerticalLine('█', 8, x + 6, y, ProgramState.screenHeight);

            SubCellDrawUtil.DrawSphere(13, 5, x - 8, y - 6, 10, 135, 5);
            SubCellDrawUtil.DrawSphere(13, 5, x + 8, y - 6, 10, 135, 5);
            SubCellDrawUtil.DrawSphere(13, 5, x - 6 - 8, y, 10, 135, 5);
            SubCellDrawUtil.DrawSphere(13, 5, x, y, 10, 135, 5);
            SubCellDrawUtil.DrawSphere(13, 5, x + 6 + 8, y, 10, 135, 5);
        }

        private static void DrawDistantPoisonTree(int x, int y)
        {
            GeneralDrawUtil.DrawBox(7, x - 3, y, x + 3, ProgramState.screenHeight);
            DrawVerticalLine('█', 8, x + 3, y, ProgramState.screenHeight);

            SubCellDrawUtil.DrawSphere(13, 5, x - 4, y - 3, 4, 135, 5);
            SubCellDrawUtil.DrawSphere(13, 5, x + 4, y - 3, 4, 135, 5);
            SubCellDrawUtil.DrawSphere(13, 5, x - 3 - 4, y, 4, 135, 5);
            SubCellDrawUtil.DrawSphere(13, 5, x, y, 4, 135, 5);
            SubCellDrawUtil.DrawSphere(13, 5, x + 3 + 4, y, 4, 135, 5);
        }

        /// <summary>
        /// Wall from x-20 to x+20 and rows y-16 to y, with stripes on even screen rows. The parity
        /// uses the absolute row, so the striped rows shift with y's parity. Each of the three roof
        /// lines sits one row higher and one cell narrower per side, from x-23..x+22 on row y-17 to
        /// x-21..x+20 on row y-19. The colour-0 door at x-18..x-8 is drawn last so it cuts through
        /// the stripes.
        /// </summary>
        private static void DrawHut(int x, int y)
        {            
            GeneralDrawUtil.DrawBox(4, x - 20, y - 16, x + 20, y);

            for (int row = y - 16; row <= y; row++)
            {
                if (row % 2 == 0)
                {
                    DrawHorizontalLine('≡', 6, x - 20, row, x + 20);
                }
            }

            DrawHorizontalLine('█', 6, x - (20 /* width */) - 3, y - 16 - 1, x + 20 + 3);
            DrawHorizontalLine('█', 6, x - (20 /* width */) - 2, y - 16 - 2, x + 20 + 2);
            DrawHorizontalLine('█', 6, x - (20 /* width */) - 1, y - 16 - 3, x + 20 + 1);

            GeneralDrawUtil.DrawBox(0, x + 2 - (20 /* width */), y - 10, x + 12 - (20 /* width */), y + 1);
        }

        private static void DrawSmallBlimp(int x, int y)
        {
            GeneralDrawUtil.DrawBox(4, x - (20 /* width */), y - (10 /* height */), x + 20, y);

            for (int row = y - 10; row <= y - 1; row++) // excluding the bottom platform row
            {
                if (row % 2 == 0)
                {
                    DrawHorizontalLine('≡', 6, x - (20 /* width */), row, x + 20);
                }
            }

            // Columns
            DrawVerticalLine('█', 14, x - (20 /* width */) + 4, y - (10 /* height */), y);
            DrawVerticalLine('█', 14, x + 20 - 4, y - (10 /* height */), y);

            // Left end. Column c sits at x-40+c and covers rows y-5+(int)(r*0.25) for r from -c to
            // c, so it grows from one cell at the tip x-40 to rows y-9..y-1 at c 19. Several r
            // values hit the same cell, and r equal to c comes last, so each column's lowest cell
            // ends as colour 7.
            for (int column = 0; column < 20; column++)
            {
                for (int row = -column; row <= column; row++)
                {
                    short colour = row == column ? (short)7 : (short)15;
                    GeneralDrawUtil.DrawCharacter(colour, colour, '█', x + column - (20 /* width */) - 20 /* width */, y - (10 /* height */) + 5 + (int)(row * 0.25f));
                }
            }

            // Mirror of the left end: column c is placed at x+39-c, so the tip is at x+39 and the
            // widest column at x+20.
            for (int column = 0; column < 20; column++)
            {
                for (int row = -column; row <= column; row++)
                {
                    short colour = row == column ? (short)7 : (short)15;
                    GeneralDrawUtil.DrawCharacter(colour, colour, '█', x + 20 + 20 - column - 1, y - (10 /* height */) + 5 + (int)(row * 0.25f));
                }
            }

            // Bottom platform.
            GeneralDrawUtil.DrawBox(8, x - (20 /* width */), y + 2, x + 20, y + 2 + 3);
            // Marks at x-12 and x+12 on rows y and y+1 bridge the gondola and the platform box
            // that starts at row y+2.
            GeneralDrawUtil.DrawCharacter(0, '▌', x + 8 - (20 /* width */), y);
            GeneralDrawUtil.DrawCharacter(0, '▌', x + 8 - (20 /* width */), y + 1);
            GeneralDrawUtil.DrawCharacter(0, '▐', x + 20 - 8, y);
            GeneralDrawUtil.DrawCharacter(0, '▐', x + 20 - 8, y + 1);
            // Ends at fixed screen row 26, not relative to y, where the renderer's ground band
            // begins. If y+5 is 26 or more, nothing is drawn.
            DrawVerticalLine('▐', 0, x + 20 - 4, y + 2 + 3, 26);
        }

        /// <summary>
        /// Draws only the gondola box from DrawSmallBlimp's first step; DrawLargeBlimp does the
        /// same.
        /// </summary>
        private static void DrawMediumBlimp(int x, int y)
        {
            GeneralDrawUtil.DrawBox(4, x - (20 /* width */), y - (10 /* height */), x + 20, y);
        }

        private static void DrawLargeBlimp(int x, int y)
        {
            GeneralDrawUtil.DrawBox(4, x - (20 /* width */), y - (10 /* height */), x + 20, y);
        }


        /// <summary>
        /// The two boxes overlap into a rounded outline. The back box is one cell wider per side
        /// (x-6..x+6) but one row shorter at both ends (y-5..y-1).
        /// </summary>
        private static void DrawBarrel(int x, int y)
        {
            int width = 5;
            int height = 6;

            GeneralDrawUtil.DrawBox(6, x - width - 1, y - height + 1, x + width + 1, y - 1 /* 1 less for top */);
            GeneralDrawUtil.DrawBox(6, x - width, y - height, x + width, y);

            // C#'s remainder keeps the sign (-5 % 2 is -1), so staves are drawn at x-4, x-2, x,
            // x+2 and x+4.
            for (int column = -width; column < width; column++)
            {
                if (column % 2 == 0)
                {
                    DrawVerticalLine('▌', 0, x + column, y - height, y);
                }
            }

            // The end row is exclusive, so this shades rows y-5..y-2 at x+6. The two cells after
            // it set the front box's right corners to colour 0.
            DrawVerticalLine('█', 0, x + width + 1, y - height + 1, y - 1 /* -1 for top */);

            GeneralDrawUtil.DrawCharacter(0, '█', x + width, y - height);
            GeneralDrawUtil.DrawCharacter(0, '█', x + width, y - 1);
        }

        private static void DrawWall(int x, int y)
        {
            GeneralDrawUtil.DrawBox(8, x - 50, y - 20, x + 50, y);
            GeneralDrawUtil.DrawBox(6, x + 1 - 50, y + 1 - 20, x + 50 - 1, y - 1);
        }

        /// <summary>
        /// Bars on rows y-5, y-2 and y, and columns x-5, x and x+5 spanning y-5 to y. The top and
        /// left bars are colour 8, the rest colour 7.
        /// </summary>
        private static void DrawWindow(int x, int y)
        {
            GeneralDrawUtil.DrawThickLine(8, x - 5, y - 5, x + 5, y - 5);
            GeneralDrawUtil.DrawThickLine(7, x - 5, y - 5 + 3, x + 5, y - 5 + 3);
            GeneralDrawUtil.DrawThickLine(7, x - 5, y - 5 + 5, x + 5, y - 5 + 5);
            GeneralDrawUtil.DrawThickLine(8, x - 5, y - 5, x - 5, y - 5 + 5);
            GeneralDrawUtil.DrawThickLine(7, x - 5 + 5, y - 5, x - 5 + 5, y - 5 + 5);
            GeneralDrawUtil.DrawThickLine(7, x - 5 + 10, y - 5, x - 5 + 10, y - 5 + 5);
        }

        public static void DrawBackgroundTrees(char character, short colour)
        {
            for (int i = 11; i < 25; i++)
            {
                DrawHorizontalLine(character, colour, 0, i, ProgramState.screenWidth);
            }
        }

        /// <summary>
        /// Start is inclusive and end exclusive, so end &lt;= start draws nothing; DrawVerticalLine
        /// below follows the same rule.
        /// </summary>
        public static void DrawHorizontalLine(char character, short colour, int start, int y, int end)
        {
            for (int n = start; n < end; n++)
            {
                GeneralDrawUtil.DrawCharacter(colour, character, n, y);
            }
        }

        public static void DrawVerticalLine(char character, short colour, int x, int start, int end)
        {
            for (int n = start; n < end; n++)
            {
                GeneralDrawUtil.DrawCharacter(colour, character, x, n);
            }
        }
    }
}
