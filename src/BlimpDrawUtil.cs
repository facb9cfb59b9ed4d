/*
 * Paints blimp sprites into the shared GeneralDrawUtil.screen character grid one cell at a time,
 * setting each cell's glyph and colour indices around an anchor column x and row y. DrawBlimp
 * writes the coloured sprite for a type. DrawBlimpShadow writes a one-colour silhouette over
 * exactly the same set of cells for the same type and flip, with every colour taken from
 * GeneralDrawUtil.GetShadowColour at that cell. Neither method checks bounds, so the caller must
 * keep the whole footprint inside the screen grid. A type that matches no case draws nothing.
 */
namespace Game
{
    /// <summary>
    /// Holds only static methods, and the only state they touch is GeneralDrawUtil.screen, which
    /// both write into directly, so a blimp or shadow replaces whatever glyph and colours were
    /// already in the cells it covers.
    /// </summary>
    class BlimpDrawUtil
    {
        /// <summary>
        /// Draws the coloured sprite of the given type anchored at column x, row y. Cells whose
        /// BackColour is not assigned keep the background already on screen, so the end glyphs and
        /// the half-block hull edges blend into what lies behind them. Only the DERIGIBLE and
        /// COMMERCIAL cases read flip; DART looks the same either way.
        /// </summary>
        public static void DrawBlimp(byte type, bool flip, int x, int y)
        {
            // type is compared against the BlimpType constants; any other byte falls through every
            // case and the call leaves the screen unchanged.
            switch (type)
            {
                // DART covers three cells, columns x - 1 to x + 1 on row y. The two end cells set
                // only glyph and foreground, so their background stays whatever was drawn before.
                case BlimpType.DART:
                    // ◄≡►
                    GeneralDrawUtil.screen[x - 1, y].Character = '◄';
                    GeneralDrawUtil.screen[x - 1, y].FrontColour = 7; // SILVER120
                    GeneralDrawUtil.screen[x, y].Character = '≡';
                    GeneralDrawUtil.screen[x, y].FrontColour = 6; // SILVER96
                    // Only the centre cell gets a background colour, filling the hull behind the
                    // '≡' glyph.
                    GeneralDrawUtil.screen[x, y].BackColour = 4; // RED56
                    GeneralDrawUtil.screen[x + 1, y].Character = '►';
                    GeneralDrawUtil.screen[x + 1, y].FrontColour = 7; // SILVER120
                    break;

                // DERIGIBLE covers five cells, columns x - 2 to x + 2 on row y, with arrow ends at
                // x - 2 and x + 2 and a three-cell body between them.
                case BlimpType.DERIGIBLE:
                    // ◄≡≡σ►
                    // ◄σ≡≡►
                    GeneralDrawUtil.screen[x - 2, y].Character = '◄';
                    GeneralDrawUtil.screen[x - 2, y].FrontColour = 7; // SILVER120
                    // flip picks which body cell carries the 'σ' glyph: x - 1 when flip is true, x
                    // + 1 when it is false. The other of the two gets '≡' with the same colours,
                    // so only the glyph position changes.
                    if (flip)
                    {
                        GeneralDrawUtil.screen[x - 1, y].Character = 'σ';
                        GeneralDrawUtil.screen[x - 1, y].FrontColour = 6; // SILVER96
                        GeneralDrawUtil.screen[x - 1, y].BackColour = 4; // RED56
                    }
                    else
                    {
                        GeneralDrawUtil.screen[x - 1, y].Character = '≡';
                        GeneralDrawUtil.screen[x - 1, y].FrontColour = 6; // SILVER96
                        GeneralDrawUtil.screen[x - 1, y].BackColour = 4; // RED56
                    }
                    // The centre cell at x is the same in both orientations.
                    GeneralDrawUtil.screen[x, y].Character = '≡';
                    GeneralDrawUtil.screen[x, y].FrontColour = 6; // SILVER96
                    GeneralDrawUtil.screen[x, y].BackColour = 4; // RED56
                    // This test mirrors the one above, so exactly one of x - 1 and x + 1 ends up
                    // as 'σ'.
                    if (flip)
                    {
                        GeneralDrawUtil.screen[x + 1, y].Character = '≡';
                        GeneralDrawUtil.screen[x + 1, y].FrontColour = 6; // SILVER96
                        GeneralDrawUtil.screen[x + 1, y].BackColour = 4; // RED56
                    }
                    else
                    {
                        GeneralDrawUtil.screen[x + 1, y].Character = 'σ';
                        GeneralDrawUtil.screen[x + 1, y].FrontColour = 6; // SILVER96
                        GeneralDrawUtil.screen[x + 1, y].BackColour = 4; // RED56
                    }
                    GeneralDrawUtil.screen[x + 2, y].Character = '►';
                    GeneralDrawUtil.screen[x + 2, y].FrontColour = 7; // SILVER120
                    break;

                // COMMERCIAL is the only type spanning two rows, y and y + 1, and up to nine
                // columns, x - 4 to x + 4 across both orientations. The flip-false layout is the
                // flip-true one mirrored about column x: for example the '±' at x + 4 moves to x -
                // 4, and the row y + 1 run from x - 3 to x + 4 becomes x - 4 to x + 3.
                case BlimpType.COMMERCIAL:
                    //   ▀▀██▀▀
                    // ±▄█≡  ▄
                    if (flip)
                    {
                        // Flip-true row y + 1 covers eight cells, x - 3 to x + 4. The three '█'
                        // cells at x - 1, x and x + 1 set both colours to the same index so they
                        // read as solid; the '▀' cells set only the foreground, so their unfilled
                        // half shows the existing background.
                        GeneralDrawUtil.screen[x - 3, y + 1].Character = '▀';
                        GeneralDrawUtil.screen[x - 3, y + 1].FrontColour = 6; // SILVER96
                        GeneralDrawUtil.screen[x - 2, y + 1].Character = '▀';
                        GeneralDrawUtil.screen[x - 2, y + 1].FrontColour = 6; // SILVER96
                        GeneralDrawUtil.screen[x - 1, y + 1].Character = '█';
                        GeneralDrawUtil.screen[x - 1, y + 1].FrontColour = 6; // SILVER96
                        GeneralDrawUtil.screen[x - 1, y + 1].BackColour = 6; // SILVER96
                        GeneralDrawUtil.screen[x, y + 1].Character = '█';
                        GeneralDrawUtil.screen[x, y + 1].FrontColour = 6; // SILVER96
                        GeneralDrawUtil.screen[x, y + 1].BackColour = 6; // SILVER96
                        GeneralDrawUtil.screen[x + 1, y + 1].Character = '█';
                        GeneralDrawUtil.screen[x + 1, y + 1].FrontColour = 6; // SILVER96
                        GeneralDrawUtil.screen[x + 1, y + 1].BackColour = 6; // SILVER96
                        GeneralDrawUtil.screen[x + 2, y + 1].Character = '▀';
                        GeneralDrawUtil.screen[x + 2, y + 1].FrontColour = 6; // SILVER96
                        GeneralDrawUtil.screen[x + 3, y + 1].Character = '▀';
                        GeneralDrawUtil.screen[x + 3, y + 1].FrontColour = 6; // SILVER96
                        GeneralDrawUtil.screen[x + 4, y + 1].Character = '▀';
                        GeneralDrawUtil.screen[x + 4, y + 1].FrontColour = 6; // SILVER96

                        // Flip-true row y covers x - 3 to x + 2 plus x + 4. Column x + 3 is
                        // skipped, so whatever was on screen there stays visible between the hull
                        // and the '±'.
                        GeneralDrawUtil.screen[x - 3, y].Character = '▄';
                        GeneralDrawUtil.screen[x - 3, y].FrontColour = 6; // SILVER96
                        GeneralDrawUtil.screen[x - 2, y].Character = '█';
                        GeneralDrawUtil.screen[x - 2, y].FrontColour = 6; // SILVER96
                        GeneralDrawUtil.screen[x - 2, y].BackColour = 6; // SILVER96
                        GeneralDrawUtil.screen[x - 1, y].Character = '≡';
                        GeneralDrawUtil.screen[x - 1, y].FrontColour = 6; // SILVER96
                        // The '≡' cells at x - 1 and x + 1 take background 4, the same hull
                        // background the other types use, while the '█' cells between and beside
                        // them are solid foreground-6 blocks.
                        GeneralDrawUtil.screen[x - 1, y].BackColour = 4; // RED56
                        GeneralDrawUtil.screen[x, y].Character = '█';
                        GeneralDrawUtil.screen[x, y].FrontColour = 6; // SILVER96
                        GeneralDrawUtil.screen[x, y].BackColour = 6; // SILVER96
                        GeneralDrawUtil.screen[x + 1, y].Character = '≡';
                        GeneralDrawUtil.screen[x + 1, y].FrontColour = 6; // SILVER96
                        GeneralDrawUtil.screen[x + 1, y].BackColour = 4; // RED56
                        GeneralDrawUtil.screen[x + 2, y].Character = '▄';
                        GeneralDrawUtil.screen[x + 2, y].FrontColour = 6; // SILVER96
                        // The '±' sits one column clear of the hull and is the only cell of this
                        // sprite not drawn in foreground 6; it sets no background.
                        GeneralDrawUtil.screen[x + 4, y].Character = '±';
                        GeneralDrawUtil.screen[x + 4, y].FrontColour = 14;
                    }
                    else
                    {
                        // Flip-false row y + 1 covers eight cells, x - 4 to x + 3, keeping the
                        // same solid '█' block at x - 1 to x + 1.
                        GeneralDrawUtil.screen[x - 4, y + 1].Character = '▀';
                        GeneralDrawUtil.screen[x - 4, y + 1].FrontColour = 6; // SILVER96
                        GeneralDrawUtil.screen[x - 3, y + 1].Character = '▀';
                        GeneralDrawUtil.screen[x - 3, y + 1].FrontColour = 6; // SILVER96
                        GeneralDrawUtil.screen[x - 2, y + 1].Character = '▀';
                        GeneralDrawUtil.screen[x - 2, y + 1].FrontColour = 6; // SILVER96
                        GeneralDrawUtil.screen[x - 1, y + 1].Character = '█';
                        GeneralDrawUtil.screen[x - 1, y + 1].FrontColour = 6; // SILVER96
                        GeneralDrawUtil.screen[x - 1, y + 1].BackColour = 6; // SILVER96
                        GeneralDrawUtil.screen[x, y + 1].Character = '█';
                        GeneralDrawUtil.screen[x, y + 1].FrontColour = 6; // SILVER96
                        GeneralDrawUtil.screen[x, y + 1].BackColour = 6; // SILVER96
                        GeneralDrawUtil.screen[x + 1, y + 1].Character = '█';
                        GeneralDrawUtil.screen[x + 1, y + 1].FrontColour = 6; // SILVER96
                        GeneralDrawUtil.screen[x + 1, y + 1].BackColour = 6; // SILVER96
                        GeneralDrawUtil.screen[x + 2, y + 1].Character = '▀';
                        GeneralDrawUtil.screen[x + 2, y + 1].FrontColour = 6; // SILVER96
                        GeneralDrawUtil.screen[x + 3, y + 1].Character = '▀';
                        GeneralDrawUtil.screen[x + 3, y + 1].FrontColour = 6; // SILVER96

                        // Flip-false row y has the '±' at x - 4, then cells x - 2 to x + 3. Column
                        // x - 3 is skipped, mirroring the gap at x + 3 in the other orientation.
                        GeneralDrawUtil.screen[x - 4, y].Character = '±';
                        GeneralDrawUtil.screen[x - 4, y].FrontColour = 14;
                        GeneralDrawUtil.screen[x - 2, y].Character = '▄';
                        GeneralDrawUtil.screen[x - 2, y].FrontColour = 6; // SILVER96
                        GeneralDrawUtil.screen[x - 1, y].Character = '≡';
                        GeneralDrawUtil.screen[x - 1, y].FrontColour = 6; // SILVER96
                        GeneralDrawUtil.screen[x - 1, y].BackColour = 4; // RED56
                        GeneralDrawUtil.screen[x, y].Character = '█';
                        GeneralDrawUtil.screen[x, y].FrontColour = 6; // SILVER96
                        GeneralDrawUtil.screen[x, y].BackColour = 6; // SILVER96
                        GeneralDrawUtil.screen[x + 1, y].Character = '≡';
                        GeneralDrawUtil.screen[x + 1, y].FrontColour = 6; // SILVER96
                        GeneralDrawUtil.screen[x + 1, y].BackColour = 4; // RED56
                        // The solid '█' here at x + 2 mirrors the one at x - 2 in the flip-true
                        // row.
                        GeneralDrawUtil.screen[x + 2, y].Character = '█';
                        GeneralDrawUtil.screen[x + 2, y].FrontColour = 6; // SILVER96
                        GeneralDrawUtil.screen[x + 2, y].BackColour = 6; // SILVER96
                        GeneralDrawUtil.screen[x + 3, y].Character = '▄';
                        GeneralDrawUtil.screen[x + 3, y].FrontColour = 6; // SILVER96
                    }
                    break;
            }
        }

        /// <summary>
        /// Draws a one-colour silhouette of the same sprite, writing the very same cells as
        /// DrawBlimp for the same type and flip. Every glyph DrawBlimp shows as '≡' or 'σ' becomes
        /// '█', and every colour comes from GeneralDrawUtil.GetShadowColour called with that cell's
        /// own coordinates. Cells where DrawBlimp sets a background get a shadow background here
        /// too; the rest keep the existing background.
        /// </summary>
        public static void DrawBlimpShadow(byte type, bool flip, int x, int y)
        {
            switch (type)
            {
                // The DART centre becomes a solid '█' with foreground and background both taken
                // from the shadow colour at (x, y), so the hull reads as one block.
                case BlimpType.DART:
                    GeneralDrawUtil.screen[x - 1, y].Character = '◄';
                    GeneralDrawUtil.screen[x - 1, y].FrontColour = GeneralDrawUtil.GetShadowColour(x - 1, y);
                    GeneralDrawUtil.screen[x, y].Character = '█';
                    GeneralDrawUtil.screen[x, y].FrontColour = GeneralDrawUtil.GetShadowColour(x, y);
                    GeneralDrawUtil.screen[x, y].BackColour = GeneralDrawUtil.GetShadowColour(x, y);
                    GeneralDrawUtil.screen[x + 1, y].Character = '►';
                    GeneralDrawUtil.screen[x + 1, y].FrontColour = GeneralDrawUtil.GetShadowColour(x + 1, y);
                    break;

                // The DERIGIBLE shadow ignores flip: orientations differ only in where 'σ' sits,
                // and both body cells become '█' here, so the two give the same silhouette.
                case BlimpType.DERIGIBLE:
                    GeneralDrawUtil.screen[x - 2, y].Character = '◄';
                    GeneralDrawUtil.screen[x - 2, y].FrontColour = GeneralDrawUtil.GetShadowColour(x - 2, y);
                    // GetShadowColour is called separately for the foreground and the background,
                    // each time with the same cell's coordinates.
                    GeneralDrawUtil.screen[x - 1, y].Character = '█';
                    GeneralDrawUtil.screen[x - 1, y].FrontColour = GeneralDrawUtil.GetShadowColour(x - 1, y);
                    GeneralDrawUtil.screen[x - 1, y].BackColour = GeneralDrawUtil.GetShadowColour(x - 1, y);
                    GeneralDrawUtil.screen[x, y].Character = '█';
                    GeneralDrawUtil.screen[x, y].FrontColour = GeneralDrawUtil.GetShadowColour(x, y);
                    GeneralDrawUtil.screen[x, y].BackColour = GeneralDrawUtil.GetShadowColour(x, y);
                    GeneralDrawUtil.screen[x + 1, y].Character = '█';
                    GeneralDrawUtil.screen[x + 1, y].FrontColour = GeneralDrawUtil.GetShadowColour(x + 1, y);
                    GeneralDrawUtil.screen[x + 1, y].BackColour = GeneralDrawUtil.GetShadowColour(x + 1, y);
                    GeneralDrawUtil.screen[x + 2, y].Character = '►';
                    GeneralDrawUtil.screen[x + 2, y].FrontColour = GeneralDrawUtil.GetShadowColour(x + 2, y);
                    break;

                // The COMMERCIAL shadow still branches on flip, because the two orientations cover
                // different columns (x - 3 to x + 4 against x - 4 to x + 3), not just different
                // glyphs.
                case BlimpType.COMMERCIAL:
                    if (flip)
                    {
                        GeneralDrawUtil.screen[x - 3, y + 1].Character = '▀';
                        GeneralDrawUtil.screen[x - 3, y + 1].FrontColour = GeneralDrawUtil.GetShadowColour(x - 3, y + 1);
                        GeneralDrawUtil.screen[x - 2, y + 1].Character = '▀';
                        GeneralDrawUtil.screen[x - 2, y + 1].FrontColour = GeneralDrawUtil.GetShadowColour(x - 2, y + 1);
                        GeneralDrawUtil.screen[x - 1, y + 1].Character = '█';
                        GeneralDrawUtil.screen[x - 1, y + 1].FrontColour = GeneralDrawUtil.GetShadowColour(x - 1, y + 1);
                        GeneralDrawUtil.screen[x - 1, y + 1].BackColour = GeneralDrawUtil.GetShadowColour(x - 1, y + 1);
                        GeneralDrawUtil.screen[x, y + 1].Character = '█';
                        GeneralDrawUtil.screen[x, y + 1].FrontColour = GeneralDrawUtil.GetShadowColour(x, y + 1);
                        GeneralDrawUtil.screen[x, y + 1].BackColour = GeneralDrawUtil.GetShadowColour(x, y + 1);
                        GeneralDrawUtil.screen[x + 1, y + 1].Character = '█';
                        GeneralDrawUtil.screen[x + 1, y + 1].FrontColour = GeneralDrawUtil.GetShadowColour(x + 1, y + 1);
                        GeneralDrawUtil.screen[x + 1, y + 1].BackColour = GeneralDrawUtil.GetShadowColour(x + 1, y + 1);
                        GeneralDrawUtil.screen[x + 2, y + 1].Character = '▀';
                        GeneralDrawUtil.screen[x + 2, y + 1].FrontColour = GeneralDrawUtil.GetShadowColour(x + 2, y + 1);
                        GeneralDrawUtil.screen[x + 3, y + 1].Character = '▀';
                        GeneralDrawUtil.screen[x + 3, y + 1].FrontColour = GeneralDrawUtil.GetShadowColour(x + 3, y + 1);
                        GeneralDrawUtil.screen[x + 4, y + 1].Character = '▀';
                        GeneralDrawUtil.screen[x + 4, y + 1].FrontColour = GeneralDrawUtil.GetShadowColour(x + 4, y + 1);

                        // Row y of the flip-true shadow covers the same cells as the sprite, x - 3
                        // to x + 2 and x + 4, with x + 3 untouched; the '≡' cells at x - 1 and x +
                        // 1 become solid '█'.
                        GeneralDrawUtil.screen[x - 3, y].Character = '▄';
                        GeneralDrawUtil.screen[x - 3, y].FrontColour = GeneralDrawUtil.GetShadowColour(x - 3, y);
                        GeneralDrawUtil.screen[x - 2, y].Character = '█';
                        GeneralDrawUtil.screen[x - 2, y].FrontColour = GeneralDrawUtil.GetShadowColour(x - 2, y);
                        GeneralDrawUtil.screen[x - 2, y].BackColour = GeneralDrawUtil.GetShadowColour(x - 2, y);
                        GeneralDrawUtil.screen[x - 1, y].Character = '█';
                        GeneralDrawUtil.screen[x - 1, y].FrontColour = GeneralDrawUtil.GetShadowColour(x - 1, y);
                        GeneralDrawUtil.screen[x - 1, y].BackColour = GeneralDrawUtil.GetShadowColour(x - 1, y);
                        GeneralDrawUtil.screen[x, y].Character = '█';
                        GeneralDrawUtil.screen[x, y].FrontColour = GeneralDrawUtil.GetShadowColour(x, y);
                        GeneralDrawUtil.screen[x, y].BackColour = GeneralDrawUtil.GetShadowColour(x, y);
                        GeneralDrawUtil.screen[x + 1, y].Character = '█';
                        GeneralDrawUtil.screen[x + 1, y].FrontColour = GeneralDrawUtil.GetShadowColour(x + 1, y);
                        GeneralDrawUtil.screen[x + 1, y].BackColour = GeneralDrawUtil.GetShadowColour(x + 1, y);
                        GeneralDrawUtil.screen[x + 2, y].Character = '▄';
                        GeneralDrawUtil.screen[x + 2, y].FrontColour = GeneralDrawUtil.GetShadowColour(x + 2, y);
                        // The '±' keeps its glyph but takes the shadow colour instead of
                        // foreground 14.
                        GeneralDrawUtil.screen[x + 4, y].Character = '±';
                        GeneralDrawUtil.screen[x + 4, y].FrontColour = GeneralDrawUtil.GetShadowColour(x + 4, y);
                    }
                    else
                    {
                        // The flip-false shadow is mirrored about column x: row y + 1 runs from x
                        // - 4 to x + 3.
                        GeneralDrawUtil.screen[x - 4, y + 1].Character = '▀';
                        GeneralDrawUtil.screen[x - 4, y + 1].FrontColour = GeneralDrawUtil.GetShadowColour(x - 4, y + 1);
                        GeneralDrawUtil.screen[x - 3, y + 1].Character = '▀';
                        GeneralDrawUtil.screen[x - 3, y + 1].FrontColour = GeneralDrawUtil.GetShadowColour(x - 3, y + 1);
                        GeneralDrawUtil.screen[x - 2, y + 1].Character = '▀';
                        GeneralDrawUtil.screen[x - 2, y + 1].FrontColour = GeneralDrawUtil.GetShadowColour(x - 2, y + 1);
                        GeneralDrawUtil.screen[x - 1, y + 1].Character = '█';
                        GeneralDrawUtil.screen[x - 1, y + 1].FrontColour = GeneralDrawUtil.GetShadowColour(x - 1, y + 1);
                        GeneralDrawUtil.screen[x - 1, y + 1].BackColour = GeneralDrawUtil.GetShadowColour(x - 1, y + 1);
                        GeneralDrawUtil.screen[x, y + 1].Character = '█';
                        GeneralDrawUtil.screen[x, y + 1].FrontColour = GeneralDrawUtil.GetShadowColour(x, y + 1);
                        GeneralDrawUtil.screen[x, y + 1].BackColour = GeneralDrawUtil.GetShadowColour(x, y + 1);
                        GeneralDrawUtil.screen[x + 1, y + 1].Character = '█';
                        GeneralDrawUtil.screen[x + 1, y + 1].FrontColour = GeneralDrawUtil.GetShadowColour(x + 1, y + 1);
                        GeneralDrawUtil.screen[x + 1, y + 1].BackColour = GeneralDrawUtil.GetShadowColour(x + 1, y + 1);
                        GeneralDrawUtil.screen[x + 2, y + 1].Character = '▀';
                        GeneralDrawUtil.screen[x + 2, y + 1].FrontColour = GeneralDrawUtil.GetShadowColour(x + 2, y + 1);
                        GeneralDrawUtil.screen[x + 3, y + 1].Character = '▀';
                        GeneralDrawUtil.screen[x + 3, y + 1].FrontColour = GeneralDrawUtil.GetShadowColour(x + 3, y + 1);

                        // Row y has the '±' at x - 4, a gap at x - 3, then x - 2 to x + 3 with
                        // both '≡' cells turned solid.
                        GeneralDrawUtil.screen[x - 4, y].Character = '±';
                        GeneralDrawUtil.screen[x - 4, y].FrontColour = GeneralDrawUtil.GetShadowColour(x - 4, y);
                        GeneralDrawUtil.screen[x - 2, y].Character = '▄';
                        GeneralDrawUtil.screen[x - 2, y].FrontColour = GeneralDrawUtil.GetShadowColour(x - 2, y);
                        GeneralDrawUtil.screen[x - 1, y].Character = '█';
                        GeneralDrawUtil.screen[x - 1, y].FrontColour = GeneralDrawUtil.GetShadowColour(x - 1, y);
                        GeneralDrawUtil.screen[x - 1, y].BackColour = GeneralDrawUtil.GetShadowColour(x - 1, y);
                        GeneralDrawUtil.screen[x, y].Character = '█';
                        GeneralDrawUtil.screen[x, y].FrontColour = GeneralDrawUtil.GetShadowColour(x, y);
                        GeneralDrawUtil.screen[x, y].BackColour = GeneralDrawUtil.GetShadowColour(x, y);
                        GeneralDrawUtil.screen[x + 1, y].Character = '█';
                        GeneralDrawUtil.screen[x + 1, y].FrontColour = GeneralDrawUtil.GetShadowColour(x + 1, y);
                        GeneralDrawUtil.screen[x + 1, y].BackColour = GeneralDrawUtil.GetShadowColour(x + 1, y);
                        GeneralDrawUtil.screen[x + 2, y].Character = '█';
                        GeneralDrawUtil.screen[x + 2, y].FrontColour = GeneralDrawUtil.GetShadowColour(x + 2, y);
                        GeneralDrawUtil.screen[x + 2, y].BackColour = GeneralDrawUtil.GetShadowColour(x + 2, y);
                        GeneralDrawUtil.screen[x + 3, y].Character = '▄';
                        GeneralDrawUtil.screen[x + 3, y].FrontColour = GeneralDrawUtil.GetShadowColour(x + 3, y);
                    }
                    break;
            }
        }
    }
}
