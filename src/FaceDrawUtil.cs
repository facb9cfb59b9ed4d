/*
 * Builds a small pixel portrait in a shared 8-column by 10-row colour buffer, then packs it into
 * half-block characters on GeneralDrawUtil.screen. DrawFace clears the buffer and paints
 * horizontal bands: hair in rows 0–1, forehead 2–3, eyes 4–5, mouth 6–7, chin 8–9. It then renders
 * the buffer either normally or mirrored, two pixel rows per screen row. The value 16 marks an
 * empty pixel throughout: the clear fills with it, and the renderers leave a screen cell untouched
 * where both of its pixels are 16.
 */
using System;

namespace Game
{
    /// <summary>
    /// faceBuffer is one shared static scratch buffer, so each DrawFace call overwrites the
    /// previous face's pixels, and one draw must finish before the next begins.
    /// </summary>
    class FaceDrawUtil
    {
        /*
         * 8 wide by 10 high per face (8x5 characters)
         *
         * Blimpson example:
         * 
         *    ██████
         *  ███▀▀███
         *  ██  ██ ██
         *  ▀█▄▄██▄▄█▀
         *  ███    ███
         *  ███▄▄▄▄███
         *   ▀████████▀
         *     ██  ██
         *     ▀▀  ▀▀
        */

        // NOTE: Ordering is [x, y] not [y, x] as you might expect, due to the drawing method
        private static readonly short[,] faceBuffer = new short[8, 10];

        /// <summary>
        /// Each band method writes only its own rows, so their order does not change the result.
        /// The clear before them is what removes the previous face, since column 0 and several edge
        /// cells are never written by any band.
        /// </summary>
        public static void DrawFace(Avatar face, int x, int y)
        {
            // This exact name takes the stored image path and returns before any buffer work, so
            // the avatar's other fields are ignored for it.
            if (face.name.Equals("CATTO"))
            {
                ImageDrawUtil.DrawImageAsPortrait(Resource.catto, x, y);
                return;
            }

            ClearFaceBuffer();
            DrawHair(face.hairType, face.hairColour);
            DrawForehead(face.skinColour);
            DrawEyes(face.eyeType, face.eyeColour, face.skinColour);
            DrawMouth(face.mouthType, face.mouthColour, face.skinColour);
            DrawChin(face.skinColour);
            if (face.facingLeft)
            {
                DrawFaceBufferBackwards(x, y);
            }
            else
            {
                DrawFaceBuffer(x, y);
            }
        }

        /// <summary>
        /// Hair fills rows 0 and 1 only; a hairType other than 0 or 1 leaves both rows at 16, so no
        /// hair is drawn.
        /// </summary>
        private static void DrawHair(byte hairType, short hairColour)
        {
            switch (hairType)
            {
                case 0: // NONE
                    for (int xx = 1; xx < 7; xx++)
                    {
                        // NONE makes a checkerboard over columns 1 to 6: row 0 takes hairColour at
                        // odd columns and row 1 at even ones, so column 1 is hair above empty and
                        // column 2 is empty above hair.
                        faceBuffer[xx, 0] = xx % 2 == 0 ? (short)16 : hairColour;
                        faceBuffer[xx, 1] = xx % 2 == 1 ? (short)16 : hairColour;
                    }
                    break;

                case 1: // FRINGE
                    for (int xx = 1; xx < 8; xx++)
                    {
                        // FRINGE leaves row 0 empty at columns 1, 6 and 7 and fills 2 to 5, while
                        // row 1 is filled across 1 to 7.
                        faceBuffer[xx, 0] = (xx == 1 || xx == 6 || xx == 7) ? (short)16 : hairColour;
                        faceBuffer[xx, 1] = hairColour;
                    }
                    break;
            }
        }

        /// <summary>
        /// Row 2 gets skin at columns 2 to 6 and row 3 at 1 to 7, so the forehead widens by one
        /// column on each side.
        /// </summary>
        private static void DrawForehead(short skinColour)
        {
            for (int x = 2; x <= 6; x++)
            {
                faceBuffer[x, 2] = faceBuffer[x, 3] = skinColour;
            }
            faceBuffer[1, 3] = skinColour;
            faceBuffer[7, 3] = skinColour;
        }

        private static void DrawEyes(byte eyeType, short eyeColour, short skinColour)
        {
            // Both eye rows are filled with skin first so the eye pixels set by the switch
            // overwrite it; an unknown eyeType leaves plain skin.
            for (int x = 1; x <= 7; x++)
            {
                faceBuffer[x, 4] = faceBuffer[x, 5] = skinColour;
            }

            switch (eyeType)
            {
                case 0: // NORMAL
                    faceBuffer[4, 4] = eyeColour;
                    faceBuffer[6, 4] = eyeColour;
                    break;

                case 1: // WIDE
                    // WIDE adds colour 15 at columns 3 and 7, just outside the eye pixels at 4 and
                    // 6, on row 4 only.
                    faceBuffer[3, 4] = 15;
                    faceBuffer[4, 4] = eyeColour;
                    faceBuffer[6, 4] = eyeColour;
                    faceBuffer[7, 4] = 15;
                    break;
            }
        }

        private static void DrawMouth(byte mouthType, short mouthColour, short skinColour)
        {
            for (int x = 1; x <= 7; x++)
            {
                faceBuffer[x, 6] = faceBuffer[x, 7] = skinColour;
            }

            switch (mouthType)
            {
                case 0: // LINE
                    // LINE puts one pixel on row 6 at column 3 and a run of three on row 7 at
                    // columns 4 to 6.
                    faceBuffer[3, 6] = faceBuffer[4, 7] = faceBuffer[5, 7] = faceBuffer[6, 7] = mouthColour;
                    break;

                case 1: // CLOSED GRIN
                    faceBuffer[3, 7] = faceBuffer[4, 7] = faceBuffer[5, 7] = faceBuffer[6, 7] = mouthColour;
                    break;

                case 2: // OPEN GRIN
                    faceBuffer[3, 7] = faceBuffer[4, 7] = faceBuffer[3, 6] = faceBuffer[4, 6] = faceBuffer[5, 7] = faceBuffer[6, 7] = mouthColour;
                    break;

                case 3: // O
                    faceBuffer[4, 7] = faceBuffer[5, 7] = mouthColour;
                    break;

                case 4: // SMALL O
                    faceBuffer[5, 7] = mouthColour;
                    break;
            }
        }

        private static void DrawChin(short skinColour)
        {
            // The chin spans columns 2 to 6 on rows 8 and 9, leaving 1 and 7 empty so the jaw
            // narrows.
            for (int x = 2; x <= 6; x++)
            {
                faceBuffer[x, 8] = faceBuffer[x, 9] = skinColour;
            }
        }

        // ---- ---- ---- ---- ---- //
        // DRAWING METHODS
        // ---- ---- ---- ---- ---- //

        public static void ClearFaceBuffer()
        {
            // Sets all 80 entries to 16, the empty marker the renderers skip.
            for (int x = 0; x < 8; x++)
            {
                for (int y = 0; y < 10; y++)
                {
                    faceBuffer[x, y] = 16;
                }
            }
        }

        /// <summary>
        /// Renders the buffer unmirrored with its column 0 at screen column x. Screen row actualY =
        /// yy / 2 packs pixel rows yy and yy + 1 into one cell using half blocks, so the 10 pixel
        /// rows make 5 screen rows.
        /// </summary>
        private static void DrawFaceBuffer(int x, int y)
        {
            for (int xx = 0; xx < 8; xx++)
            {
                for (int yy = 0; yy < 10; yy += 2)
                {
                    int actualY = yy / 2;
                    // Off-screen cells are skipped one by one, so a face partly past an edge still
                    // draws its visible part.
                    if (x + xx < 0 || x + xx >= ProgramState.screenWidth
                        || y + actualY < 0 || y + actualY >= ProgramState.screenHeight)
                    {
                        continue;
                    }

                    if (faceBuffer[xx, yy] == 16) // TOP EMPTY
                    {
                        if (faceBuffer[xx, yy + 1] == 16) // BOTH EMPTY
                        {
                            continue;
                        }
                        else // BOTTOM ONLY
                        {
                            // Only the lower pixel is set: '▄' in that colour, with the background
                            // left as it was so the screen behind shows in the upper half.
                            GeneralDrawUtil.screen[x + xx, y + actualY].Character = '▄';
                            GeneralDrawUtil.screen[x + xx, y + actualY].FrontColour = faceBuffer[xx, yy + 1];
                            continue;
                        }
                    }
                    else // HAS DATA
                    {
                        if (faceBuffer[xx, yy + 1] == 16) // TOP ONLY
                        {
                            GeneralDrawUtil.screen[x + xx, y + actualY].Character = '▀';
                            GeneralDrawUtil.screen[x + xx, y + actualY].FrontColour = faceBuffer[xx, yy] == 16 ? GeneralDrawUtil.screen[x + xx, y + actualY].FrontColour : faceBuffer[xx, yy];
                            continue;
                        }
                        else // BOTH DATA
                        {
                            // Example: eye column 4 at pixel rows 4 and 5 holds eyeColour over
                            // skin, so the colours differ and give '▀' with foreground eyeColour
                            // and background skin; equal pairs use '█' with both colours the same.
                            if (faceBuffer[xx, yy] == faceBuffer[xx, yy + 1])
                            {
                                GeneralDrawUtil.screen[x + xx, y + actualY].Character = '█';
                                GeneralDrawUtil.screen[x + xx, y + actualY].FrontColour = faceBuffer[xx, yy];
                                GeneralDrawUtil.screen[x + xx, y + actualY].BackColour = faceBuffer[xx, yy + 1];
                            }
                            else
                            {
                                GeneralDrawUtil.screen[x + xx, y + actualY].Character = '▀';
                                GeneralDrawUtil.screen[x + xx, y + actualY].FrontColour = faceBuffer[xx, yy];
                                GeneralDrawUtil.screen[x + xx, y + actualY].BackColour = faceBuffer[xx, yy + 1];
                            }
                            continue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Renders like DrawFaceBuffer, but buffer column xx goes to screen column x + 8 - xx, so
        /// column 0 lands at x + 8 and column 7 at x + 1. The mirrored face therefore covers x + 1
        /// to x + 8, one column right of the unmirrored x to x + 7.
        /// </summary>
        private static void DrawFaceBufferBackwards(int x, int y)
        {
            for (int xx = 0; xx < 8; xx++)
            {
                for (int yy = 0; yy < 10; yy += 2)
                {
                    int actualY = yy / 2;
                    if (x + 8 - xx < 0 || x + 8 - xx >= ProgramState.screenWidth
                        || y + actualY < 0 || y + actualY >= ProgramState.screenHeight)
                    {
                        continue;
                    }

                    if (faceBuffer[xx, yy] == 16) // TOP EMPTY
                    {
                        if (faceBuffer[xx, yy + 1] == 16) // BOTH EMPTY
                        {
                            continue;
                        }
                        else // BOTTOM ONLY
                        {
                            GeneralDrawUtil.screen[x + 8 - xx, y + actualY].Character = '▄';
                            GeneralDrawUtil.screen[x + 8 - xx, y + actualY].FrontColour = faceBuffer[xx, yy + 1];
                            continue;
                        }
                    }
                    else // HAS DATA
                    {
                        if (faceBuffer[xx, yy + 1] == 16) // TOP ONLY
                        {
                            GeneralDrawUtil.screen[x + 8 - xx, y + actualY].Character = '▀';
                            GeneralDrawUtil.screen[x + 8 - xx, y + actualY].FrontColour = faceBuffer[xx, yy] == 16 ? GeneralDrawUtil.screen[x + 8 - xx, y + actualY].FrontColour : faceBuffer[xx, yy];
                            continue;
                        }
                        else // BOTH DATA
                        {
                            if (faceBuffer[xx, yy] == faceBuffer[xx, yy + 1])
                            {
                                GeneralDrawUtil.screen[x + 8 - xx, y + actualY].Character = '█';
                                GeneralDrawUtil.screen[x + 8 - xx, y + actualY].FrontColour = faceBuffer[xx, yy];
                                GeneralDrawUtil.screen[x + 8 - xx, y + actualY].BackColour = faceBuffer[xx, yy + 1];
                            }
                            else
                            {
                                GeneralDrawUtil.screen[x + 8 - xx, y + actualY].Character = '▀';
                                GeneralDrawUtil.screen[x + 8 - xx, y + actualY].FrontColour = faceBuffer[xx, yy];
                                GeneralDrawUtil.screen[x + 8 - xx, y + actualY].BackColour = faceBuffer[xx, yy + 1];
                            }
                            continue;
                        }
                    }
                }
            }
        }
    }
}
