/*
 * Keeps one static grid of coloured characters as the frame being built, and provides routines
 * that write text, boxes, buttons, lines and arrows into it before Render hands the whole grid to
 * a console backend. CreateScreen must run first, because every other method reads or writes the
 * screen array it allocates. ClearScreenBuffer resets that array between frames. Drawing either
 * goes through the bounds-checked DrawCharacter overloads or checks bounds itself, so anything off
 * screen is dropped without error; the Raw setters and GetShadowColour skip that check. The text
 * routines treat '₧' as a transparent cell and leave whatever lies under it.
 */
using System;

namespace Game {
    class GeneralDrawUtil {
        /// <summary>
        /// Frame buffer indexed [x, y], column first, sized ProgramState.screenWidth by
        /// screenHeight. It is null until CreateScreen runs, and every method here and each
        /// renderer works on it.
        /// </summary>
        public static ColouredChar[,] screen;

        /// <summary>
        /// Allocates the frame buffer plus two GameState images. Calling it again replaces all
        /// three arrays and loses their contents, so the ProgramState sizes must be set before it
        /// runs.
        /// </summary>
        public static void CreateScreen() {
            screen = new ColouredChar[ProgramState.screenWidth, ProgramState.screenHeight];

            // The intro image is as wide as the screen but doubleScreenY tall, unlike the screen
            // buffer.
            GameState.bufferedIntroImage = new short[ProgramState.screenWidth, ProgramState.doubleScreenY];
            // The fade image covers only midScreenX columns, and the loop below seeds each of its
            // cells with 16.
            GameState.fadeImage = new short[ProgramState.midScreenX, ProgramState.screenHeight];

            for (int x = 0; x < ProgramState.midScreenX; x++) {
                for (int y = 0; y < ProgramState.screenHeight; y++) {
                    GameState.fadeImage[x, y] = 16;
                }
            }
        }

        /// <summary>
        /// Resets every cell to a space in front colour 15 over ProgramState.wipeColour, so
        /// anything not redrawn before the next Render disappears.
        /// </summary>
        public static void ClearScreenBuffer() {
            for (int x = 0; x < ProgramState.screenWidth; x++) {
                for (int y = 0; y < ProgramState.screenHeight; y++) {
                    screen[x, y].Character = ' ';
                    screen[x, y].FrontColour = 15;
                    screen[x, y].BackColour = ProgramState.wipeColour;
                }
            }
        }

        /// <summary>
        /// Picks one backend per call. The Unity flag wins over the platform check, and only when
        /// neither Unity nor Windows applies does the Linux console get the buffer.
        /// </summary>
        public static void Render() {
            if (ProgramState.unity) {
                UnityConsole.RenderScreen(screen);
            } else if (ProgramUtil.isWindows) {
                WindowsConsole.RenderScreen(screen);
            } else {
                LinuxConsole.RenderScreen(screen);
            }
        }

        /// <summary>
        /// Writes only the glyph and keeps the cell's existing colours. Coordinates outside the
        /// screen are ignored rather than throwing.
        /// </summary>
        public static void DrawCharacter(char character, int x, int y) {
            if ((x >= 0) && (x < ProgramState.screenWidth) && (y >= 0) && (y < ProgramState.screenHeight)) {
                screen[x, y].Character = character;
            }
        }

        /// <summary>
        /// Same clipping as above, setting the front colour but keeping the background.
        /// </summary>
        public static void DrawCharacter(short frontColour, char character, int x, int y) {
            if ((x >= 0) && (x < ProgramState.screenWidth) && (y >= 0) && (y < ProgramState.screenHeight)) {
                screen[x, y].Character = character;
                screen[x, y].FrontColour = frontColour;
            }
        }

        /// <summary>
        /// Same clipping, setting the glyph and both colours.
        /// </summary>
        public static void DrawCharacter(short frontColour, short backColour, char character, int x, int y) {
            if ((x >= 0) && (x < ProgramState.screenWidth) && (y >= 0) && (y < ProgramState.screenHeight)) {
                screen[x, y].Character = character;
                screen[x, y].FrontColour = frontColour;
                screen[x, y].BackColour = backColour;
            }
        }

        /// <summary>
        /// Unlike DrawCharacter there is no bounds check, so the caller must pass on-screen
        /// coordinates or the array access throws IndexOutOfRangeException.
        /// </summary>
        public static void DrawCharacterRaw(short frontColour, char character, int x, int y) {
            screen[x, y].Character = character;
            screen[x, y].FrontColour = frontColour;
        }

        /// <summary>
        /// Unchecked three-value write, with the same precondition as the other Raw overload.
        /// </summary>
        public static void DrawCharacterRaw(short frontColour, short backColour, char character, int x, int y) {
            screen[x, y].Character = character;
            screen[x, y].FrontColour = frontColour;
            screen[x, y].BackColour = backColour;
        }

        /// <summary>
        /// Also unchecked, and changes only the front colour while leaving the glyph.
        /// </summary>
        public static void SetForegroundRaw(short frontColour, int x, int y) {
            screen[x, y].FrontColour = frontColour;
        }

        public static void SetBackgroundRaw(short backColour, int x, int y) {
            screen[x, y].BackColour = backColour;
        }

        /// <summary>
        /// Same as the padded overload with padding 0.
        /// </summary>
        public static void DrawButton(string text, short backColour, int xStart, int yStart) {
            DrawButton(text, backColour, xStart, yStart, 0);
        }

        /// <summary>
        /// The button is a rounded box three rows tall and text length + 2 + 2 × padding wide, with
        /// the text on the middle row. For example, "OK" with padding 1 at x 10 fills columns 10 to
        /// 15 and puts the text at columns 12 and 13.
        /// </summary>
        public static void DrawButton(string text, short backColour, int xStart, int yStart, int padding) {
            DrawRoundedBox(backColour, xStart, yStart, xStart + text.Length + 2 + padding * 2, yStart + 3);
            DrawText(text, xStart + 1 + padding, yStart + 1);
        }

        /// <summary>
        /// Same layout, but the first match of highlightCharacter in the lower-cased text gets
        /// front colour 4 through DrawText.
        /// </summary>
        public static void DrawButton(string text, short backColour, int xStart, int yStart, int padding, char highlightCharacter) {
            DrawRoundedBox(backColour, xStart, yStart, xStart + text.Length + 2 + padding * 2, yStart + 3);
            DrawText(text, xStart + 1 + padding, yStart + 1, highlightCharacter);
        }

        /// <summary>
        /// Splits on the literal "&lt;br/&gt;" marker and draws each piece on the next row in
        /// colour 15. The appended marker only adds a final empty piece, which draws nothing.
        /// </summary>
        public static void DrawMultilineText(string text, int xStart, int yStart) {
            text += "<br/>";
            string[] lines = text.Split("<br/>");

            int _y = 0;

            // _y counts pieces, so an empty piece between two markers still leaves a blank row.
            foreach (string line in lines) {
                char[] characterArray = line.ToCharArray();

                for (int x = 0; x < characterArray.Length; x++) {
                    if ((xStart + x < ProgramState.screenWidth) && (characterArray[x] != '₧')) {
                        DrawCharacter(15, characterArray[x], xStart + x, yStart + _y);
                    }
                }

                _y++;
            }
        }

        /// <summary>
        /// Uses the square DrawBox rather than the rounded one. Appending "&lt;br/&gt;" makes the
        /// split yield one extra empty line, so lines.Length is the real line count plus one.
        /// </summary>
        public static void DrawMultilineButton(string text, short backColour, int xStart, int yStart, int padding) {
            text += "<br/>";
            string[] lines = text.Split("<br/>");

            int _y = 0;
            int maxLength = 0;

            // The widest line sets the box width, which is maxLength + 2 + 2 × padding.
            foreach (string line in lines) {
                if (line.Length > maxLength) {
                    maxLength = line.Length;
                }
            }

            // A height of lines.Length + 1 gives one blank row above the text and, through the
            // extra empty line, one below it. For example, "A<br/>BC" gives three pieces, a box
            // over rows yStart to yStart + 3, and text on rows yStart + 1 and yStart + 2.
            DrawBox(backColour, xStart, yStart, xStart + maxLength + 2 + padding * 2, yStart + lines.Length + 1);

            foreach (string line in lines) {
                char[] characterArray = line.ToCharArray();

                for (int x = 0; x < characterArray.Length; x++) {
                    // DrawCharacter clips whatever this check lets through.
                    if ((xStart + x < ProgramState.screenWidth) && (characterArray[x] != '₧')) {
                        DrawCharacter(15, characterArray[x], xStart + x + 1 + padding, yStart + _y + 1);
                    }
                }

                _y++;
            }
        }

        /// <summary>
        /// Draws left to right from xStart in colour 15 and keeps backgrounds. '₧' cells are
        /// skipped so the existing content shows through. This check covers only the right edge;
        /// negative columns and off-screen rows are dropped by DrawCharacter.
        /// </summary>
        public static void DrawText(string text, int xStart, int yStart) {
            char[] characterArray = text.ToCharArray();

            for (int x = 0; x < characterArray.Length; x++) {
                if ((xStart + x < ProgramState.screenWidth) && (characterArray[x] != '₧')) {
                    DrawCharacter(15, characterArray[x], xStart + x, yStart);
                }
            }
        }

        /// <summary>
        /// The index is taken from the lower-cased text, so a lower-case highlightCharacter matches
        /// either case, and only the first match is recoloured to front colour 4. The index counts
        /// '₧' characters too, because it comes from the whole string.
        /// </summary>
        public static void DrawText(string text, int xStart, int yStart, char highlightCharacter) {
            DrawText(text, xStart, yStart);

            int index = text.ToLower().IndexOf(highlightCharacter);
            if ((index > -1) && (xStart + index >= 0) && (xStart + index < ProgramState.screenWidth) && (yStart >= 0) && (yStart < ProgramState.screenHeight)) {
                screen[xStart + index, yStart].FrontColour = 4;
            }
        }

        /// <summary>
        /// Like DrawText but with a front colour chosen by the caller.
        /// </summary>
        public static void DrawColouredText(string text, short colour, int xStart, int yStart) {
            char[] characterArray = text.ToCharArray();

            for (int x = 0; x < characterArray.Length; x++) {
                if ((xStart + x < ProgramState.screenWidth) && (characterArray[x] != '₧')) {
                    DrawCharacter(colour, characterArray[x], xStart + x, yStart);
                }
            }
        }

        /// <summary>
        /// Sets both colours on each drawn cell, so the text carries its own background.
        /// </summary>
        public static void DrawColouredText(string text, short frontColour, short backColour, int xStart, int yStart) {
            char[] characterArray = text.ToCharArray();

            for (int x = 0; x < characterArray.Length; x++) {
                if ((xStart + x < ProgramState.screenWidth) && (characterArray[x] != '₧')) {
                    DrawCharacter(frontColour, backColour, characterArray[x], xStart + x, yStart);
                }
            }
        }

        /// <summary>
        /// Shifts left by half the length, rounded down, so the middle character lands on xStart.
        /// For example, "HELLO" at 40 starts at 38, and "HIYA" at 40 also starts at 38, one cell
        /// right of true centre.
        /// </summary>
        public static void DrawCentreText(string text, int xStart, int yStart) {
            char[] characterArray = text.ToCharArray();

            xStart -= (characterArray.Length / 2);

            for (int x = 0; x < characterArray.Length; x++) {
                if ((xStart + x < ProgramState.screenWidth) && (characterArray[x] != '₧')) {
                    DrawCharacter(15, characterArray[x], xStart + x, yStart);
                }
            }
        }

        /// <summary>
        /// Centred like DrawCentreText, with a chosen front colour.
        /// </summary>
        public static void DrawColouredCentreText(string text, short frontColour, int xStart, int yStart) {
            char[] characterArray = text.ToCharArray();

            xStart -= (characterArray.Length / 2);

            for (int x = 0; x < characterArray.Length; x++) {
                if ((xStart + x < ProgramState.screenWidth) && (characterArray[x] != '₧')) {
                    DrawCharacter(frontColour, characterArray[x], xStart + x, yStart);
                }
            }
        }

        /// <summary>
        /// Centred, with both colours set on each cell.
        /// </summary>
        public static void DrawColouredCentreText(string text, short frontColour, short backColour, int xStart, int yStart) {
            char[] characterArray = text.ToCharArray();

            xStart -= (characterArray.Length / 2);

            for (int x = 0; x < characterArray.Length; x++) {
                if ((xStart + x < ProgramState.screenWidth) && (characterArray[x] != '₧')) {
                    DrawCharacter(frontColour, backColour, characterArray[x], xStart + x, yStart);
                }
            }
        }

        /// <summary>
        /// Centring matches DrawCentreText. The highlight index is added to the already shifted
        /// xStart, so it lands on the matching character after centring.
        /// </summary>
        public static void DrawCentreText(string text, int xStart, int yStart, char highlightCharacter) {
            char[] characterArray = text.ToCharArray();

            xStart -= (characterArray.Length / 2);

            for (int x = 0; x < characterArray.Length; x++) {
                if ((xStart + x < ProgramState.screenWidth) && (characterArray[x] != '₧')) {
                    DrawCharacter(15, characterArray[x], xStart + x, yStart);
                }
            }

            // Same case rule as the DrawText highlight: only the first match in the lower-cased
            // text is recoloured.
            int index = text.ToLower().IndexOf(highlightCharacter);
            if ((index > -1) && (xStart + index >= 0) && (xStart + index < ProgramState.screenWidth) && (yStart >= 0) && (yStart < ProgramState.screenHeight)) {
                screen[xStart + index, yStart].FrontColour = 4;
            }
        }

        /// <summary>
        /// Shifts left by length − 1 so the last character lands on xStart. For example, "abc" at
        /// 20 fills columns 18 to 20.
        /// </summary>
        public static void DrawRightText(string text, int xStart, int yStart) {
            char[] characterArray = text.ToCharArray();

            xStart -= (characterArray.Length - 1);

            for (int x = 0; x < characterArray.Length; x++) {
                if ((xStart + x < ProgramState.screenWidth) && (characterArray[x] != '₧')) {
                    DrawCharacter(15, characterArray[x], xStart + x, yStart);
                }
            }
        }

        /// <summary>
        /// Right-aligned like DrawRightText, plus the highlight rule used by DrawText.
        /// </summary>
        public static void DrawRightText(string text, int xStart, int yStart, char highlightCharacter) {
            char[] characterArray = text.ToCharArray();

            xStart -= (characterArray.Length - 1);

            for (int x = 0; x < characterArray.Length; x++) {
                if ((xStart + x < ProgramState.screenWidth) && (characterArray[x] != '₧')) {
                    DrawCharacter(15, characterArray[x], xStart + x, yStart);
                }
            }

            int index = text.ToLower().IndexOf(highlightCharacter);
            if ((index > -1) && (xStart + index >= 0) && (xStart + index < ProgramState.screenWidth) && (yStart >= 0) && (yStart < ProgramState.screenHeight)) {
                screen[xStart + index, yStart].FrontColour = 4;
            }
        }

        /// <summary>
        /// Scrolls text across columns xStart to xEnd − 1 on one row. The cycle length is the text
        /// length plus the visible width, so the text fully leaves before it comes back.
        /// </summary>
        public static void DrawMarquee(string text, int xStart, int yStart, int xEnd) {
            char[] characterArray = text.ToCharArray();
            int totalLength = characterArray.Length + (xEnd - xStart);

            for (int _x = xStart; _x < xEnd; _x++) {
                // The position uses the absolute column _x, so the phase depends on xStart as well
                // as ProgramState.marqueeIndex. For example, "AB" with xStart 0 and xEnd 4 has a
                // cycle of 6. Index 3 shows only 'A' at column 3, index 4 shows it at 2 and 3, and
                // index 5 at 1 and 2, so each step moves the text one cell left. Cells between
                // repeats are not drawn, so whatever is behind them stays.
                if (((_x + ProgramState.marqueeIndex) % totalLength < characterArray.Length) && (characterArray[((_x + ProgramState.marqueeIndex) % totalLength)] != '₧')) {
                    DrawCharacter(15, characterArray[((_x + ProgramState.marqueeIndex) % totalLength)], _x, yStart);
                }
            }
        }

        /// <summary>
        /// Fills the half-open rectangle, with xEnd and yEnd excluded, using spaces on the given
        /// background. It keeps front colours and clips each cell.
        /// </summary>
        public static void DrawBox(short colour, int xStart, int yStart, int xEnd, int yEnd) {
            for (int x = xStart; x < (xEnd); x++) {
                for (int y = yStart; y < (yEnd); y++) {
                    if ((x >= 0) && (x < ProgramState.screenWidth) && (y >= 0) && (y < ProgramState.screenHeight)) {
                        screen[x, y].Character = ' ';
                        screen[x, y].BackColour = colour;
                    }
                }
            }
        }

        /// <summary>
        /// Takes a half-open rectangle like DrawBox. The top row gets '▄' and the bottom row yEnd −
        /// 1 gets '▀', both in the box colour as the front colour and keeping those cells'
        /// background, so the half blocks round off the edges against whatever is behind. Rows in
        /// between become spaces on the colour.
        /// </summary>
        public static void DrawRoundedBox(short colour, int xStart, int yStart, int xEnd, int yEnd) {
            for (int x = xStart; x < (xEnd); x++) {
                // A column is skipped entirely unless both yStart and yEnd − 1 are on screen, so a
                // box crossing the top or bottom edge draws none of its columns.
                if ((x >= 0) && (x < ProgramState.screenWidth) && (yStart >= 0) && (yStart < ProgramState.screenHeight) && (yEnd <= ProgramState.screenHeight) && (yEnd > 0)) {
                    screen[x, yStart].Character = '▄';
                    screen[x, yStart].FrontColour = colour;
                    screen[x, yEnd - 1].Character = '▀';
                    screen[x, yEnd - 1].FrontColour = colour;

                    for (int y = yStart + 1; y < (yEnd - 1); y++) {
                        if ((y >= 0) && (y < ProgramState.screenHeight)) {
                            screen[x, y].Character = ' ';
                            screen[x, y].BackColour = colour;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Straight lines run inclusive between the two points in either order. When both
        /// coordinates differ, it draws an L: horizontal along startY from startX to endX, then
        /// vertical along endX to endY, then a corner glyph at (endX, startY) replaces the crossing
        /// cell.
        /// </summary>
        public static void DrawLine(short frontColour, int startX, int startY, int endX, int endY) {
            if (startX == endX) {
                if (startY > endY) {
                    for (int y = endY; y <= startY; y++) {
                        DrawCharacter(frontColour, '│', startX, y);
                    }
                } else {
                    for (int y = startY; y <= endY; y++) {
                        DrawCharacter(frontColour, '│', startX, y);
                    }
                }
            } else if (startY == endY) {
                if (startX > endX) {
                    for (int x = endX; x <= startX; x++) {
                        DrawCharacter(frontColour, '─', x, startY);
                    }
                } else {
                    for (int x = startX; x <= endX; x++) {
                        DrawCharacter(frontColour, '─', x, startY);
                    }
                }
            } else {
                // The corner depends on where the line comes from and which way it turns: from the
                // left going down gives '┐' and going up gives '┘'; from the right going down
                // gives '┌' and going up gives '└'. For example, (2,5) to (8,9) draws row 5 across
                // columns 2 to 8, column 8 down rows 5 to 9, and '┐' at (8,5).
                if (startX < endX) {
                    if (startY < endY) {
                        for (int x = startX; x <= endX; x++) {
                            DrawCharacter(frontColour, '─', x, startY);
                        }

                        for (int y = startY; y <= endY; y++) {
                            DrawCharacter(frontColour, '│', endX, y);
                        }

                        DrawCharacter(frontColour, '┐', endX, startY);
                    } else {
                        for (int x = startX; x <= endX; x++) {
                            DrawCharacter(frontColour, '─', x, startY);
                        }

                        for (int y = endY; y <= startY; y++) {
                            DrawCharacter(frontColour, '│', endX, y);
                        }

                        DrawCharacter(frontColour, '┘', endX, startY);
                    }
                } else {
                    if (startY < endY) {
                        for (int x = endX; x <= startX; x++) {
                            DrawCharacter(frontColour, '─', x, startY);
                        }

                        for (int y = startY; y <= endY; y++) {
                            DrawCharacter(frontColour, '│', endX, y);
                        }

                        DrawCharacter(frontColour, '┌', endX, startY);
                    } else {
                        for (int x = endX; x <= startX; x++) {
                            DrawCharacter(frontColour, '─', x, startY);
                        }

                        for (int y = endY; y <= startY; y++) {
                            DrawCharacter(frontColour, '│', endX, y);
                        }

                        DrawCharacter(frontColour, '└', endX, startY);
                    }
                }
            }
        }

        /// <summary>
        /// Always draws an L and picks the bend by direction. The values 1 and 3, which GetArrow4
        /// maps to sideways arrows, run horizontal first along startY exactly as the other overload
        /// does. Any other value runs vertical first along startX, then horizontal along endY, with
        /// the corner at (startX, endY).
        /// </summary>
        public static void DrawLine(short frontColour, int startX, int startY, int endX, int endY, byte direction) {
            if ((direction != 1) && (direction != 3)) {
                // Vertical-first corners: down then right gives '└', down then left '┘', up then
                // right '┌', and up then left '┐'.
                if (startY < endY) {
                    if (startX < endX) {
                        for (int y = startY; y <= endY; y++) {
                            DrawCharacter(frontColour, '│', startX, y);
                        }

                        for (int x = startX; x <= endX; x++) {
                            DrawCharacter(frontColour, '─', x, endY);
                        }

                        DrawCharacter(frontColour, '└', startX, endY);
                    } else {
                        for (int y = startY; y <= endY; y++) {
                            DrawCharacter(frontColour, '│', startX, y);
                        }

                        for (int x = endX; x <= startX; x++) {
                            DrawCharacter(frontColour, '─', x, endY);
                        }

                        DrawCharacter(frontColour, '┘', startX, endY);
                    }
                } else {
                    if (startX < endX) {
                        for (int y = endY; y <= startY; y++) {
                            DrawCharacter(frontColour, '│', startX, y);
                        }

                        for (int x = startX; x <= endX; x++) {
                            DrawCharacter(frontColour, '─', x, endY);
                        }

                        DrawCharacter(frontColour, '┌', startX, endY);
                    } else {
                        for (int y = endY; y <= startY; y++) {
                            DrawCharacter(frontColour, '│', startX, y);
                        }

                        for (int x = endX; x <= startX; x++) {
                            DrawCharacter(frontColour, '─', x, endY);
                        }

                        DrawCharacter(frontColour, '┐', startX, endY);
                    }
                }
            } else {
                if (startX < endX) {
                    if (startY < endY) {
                        for (int x = startX; x <= endX; x++) {
                            DrawCharacter(frontColour, '─', x, startY);
                        }

                        for (int y = startY; y <= endY; y++) {
                            DrawCharacter(frontColour, '│', endX, y);
                        }

                        DrawCharacter(frontColour, '┐', endX, startY);
                    } else {
                        for (int x = startX; x <= endX; x++) {
                            DrawCharacter(frontColour, '─', x, startY);
                        }

                        for (int y = endY; y <= startY; y++) {
                            DrawCharacter(frontColour, '│', endX, y);
                        }

                        DrawCharacter(frontColour, '┘', endX, startY);
                    }
                } else {
                    if (startY < endY) {
                        for (int x = endX; x <= startX; x++) {
                            DrawCharacter(frontColour, '─', x, startY);
                        }

                        for (int y = startY; y <= endY; y++) {
                            DrawCharacter(frontColour, '│', endX, y);
                        }

                        DrawCharacter(frontColour, '┌', endX, startY);
                    } else {
                        for (int x = endX; x <= startX; x++) {
                            DrawCharacter(frontColour, '─', x, startY);
                        }

                        for (int y = endY; y <= startY; y++) {
                            DrawCharacter(frontColour, '│', endX, y);
                        }

                        DrawCharacter(frontColour, '└', endX, startY);
                    }
                }
            }
        }

        /// <summary>
        /// Straight segments use '█' vertically and '■' horizontally. For a bent line the bend
        /// depends on x order. When startX &lt; endX, the vertical runs along startX and the
        /// horizontal along endY, meeting at (startX, endY). Otherwise the horizontal runs along
        /// startY and the vertical along endX, meeting at (endX, startY). The corner ends as '█' in
        /// both cases.
        /// </summary>
        public static void DrawThickLine(short frontColour, int startX, int startY, int endX, int endY) {
            if (startX == endX) {
                if (startY > endY) {
                    for (int y = endY; y <= startY; y++) {
                        DrawCharacter(frontColour, '█', startX, y);
                    }
                } else {
                    for (int y = startY; y <= endY; y++) {
                        DrawCharacter(frontColour, '█', startX, y);
                    }
                }
            } else if (startY == endY) {
                if (startX > endX) {
                    for (int x = endX; x <= startX; x++) {
                        DrawCharacter(frontColour, '■', x, startY);
                    }
                } else {
                    for (int x = startX; x <= endX; x++) {
                        DrawCharacter(frontColour, '■', x, startY);
                    }
                }
            } else {
                if (startX < endX) {
                    if (startY < endY) {
                        for (int x = startX; x <= endX; x++) {
                            DrawCharacter(frontColour, '■', x, endY);
                        }

                        for (int y = startY; y <= endY; y++) {
                            DrawCharacter(frontColour, '█', startX, y);
                        }

                        DrawCharacter(frontColour, '█', startX, endY);
                    } else {
                        for (int x = startX; x <= endX; x++) {
                            DrawCharacter(frontColour, '■', x, endY);
                        }

                        for (int y = endY; y <= startY; y++) {
                            DrawCharacter(frontColour, '█', startX, y);
                        }

                        DrawCharacter(frontColour, '█', startX, endY);
                    }
                } else {
                    if (startY < endY) {
                        for (int x = endX; x <= startX; x++) {
                            DrawCharacter(frontColour, '■', x, startY);
                        }

                        for (int y = startY; y <= endY; y++) {
                            DrawCharacter(frontColour, '█', endX, y);
                        }

                        DrawCharacter(frontColour, '█', endX, startY);
                    } else {
                        for (int x = endX; x <= startX; x++) {
                            DrawCharacter(frontColour, '■', x, startY);
                        }

                        for (int y = endY; y <= startY; y++) {
                            DrawCharacter(frontColour, '█', endX, y);
                        }

                        DrawCharacter(frontColour, '█', endX, startY);
                    }
                }
            }
        }

        /// <summary>
        /// Non-editing form, so no cursor is shown.
        /// </summary>
        public static void DrawTextBox(string text, string label, int xStart, int y, int xEnd) {
            DrawTextBox(text, label, xStart, y, xEnd, false);
        }

        /// <summary>
        /// Draws a three-row field from xStart to xEnd inclusive. The top and bottom borders are
        /// half blocks in front colour 15 on background 0, the middle row has full blocks at both
        /// ends, and the cells between them get background 0.
        /// </summary>
        public static void DrawTextBox(string text, string label, int xStart, int y, int xEnd, bool editing) {
            for (int x = xStart; x < (xEnd + 1); x++) {
                if ((x >= 0) && (x < ProgramState.screenWidth)) {
                    if ((y >= 0) && (y < ProgramState.screenHeight)) {
                        screen[x, y].Character = '▄';
                        screen[x, y].FrontColour = 15;
                        screen[x, y].BackColour = 0;
                    }

                    if ((y + 2 >= 0) && (y + 2 < ProgramState.screenHeight)) {
                        screen[x, y + 2].Character = '▀';
                        screen[x, y + 2].FrontColour = 15;
                        screen[x, y + 2].BackColour = 0;
                    }
                }
            }

            // This overload sets only the glyph, so the side blocks keep whatever colours those
            // cells already had.
            DrawCharacter('█', xStart, y + 1);
            DrawCharacter('█', xEnd, y + 1);
            // Fills the middle row from column xStart + 1 to xEnd − 1. DrawBox excludes xEnd,
            // which keeps the right border block.
            DrawBox(0, xStart + 1, y + 1, xEnd, y + 2);
            // The label is drawn over the top border from xStart, in front colour 0 on back colour
            // 15.
            DrawColouredText(label, 0, 15, xStart, y);
            // While editing, '▌' is appended only on frames where ProgramState.flash is set, so
            // the cursor blinks as flash toggles. The text is not cut at xEnd; only the screen
            // edge limits it.
            DrawText((editing && ProgramState.flash) ? (text + "▌") : text, xStart + 1, y + 1);
        }

        /// <summary>
        /// Maps the background colour at a cell to a colour for a shadow drawn over it. Unlisted
        /// values fall back to 8, and 12 maps to itself. There is no bounds check, so the
        /// coordinates must be on screen.
        /// </summary>
        public static short GetShadowColour(int x, int y) {
            switch (screen[x, y].BackColour) {
                case 0:
                    return 8;
                case 8:
                    return 0;
                case 9:
                    return 1;
                case 11:
                    return 3;
                case 12:
                    return 12;
                case 14:
                    return 6;
                case 15:
                    return 7;
                default:
                    return 8;
            }
        }

        /// <summary>
        /// Values 0 to 3 give up, right, down and left in that order. Any other value falls back to
        /// '▲'.
        /// </summary>
        public static char GetArrow4(byte direction) {
            switch (direction) {
                case 0:
                    return '▲';
                case 1:
                    return '►';
                case 2:
                    return '▼';
                case 3:
                    return '◄';
            }

            return '▲';
        }

        /// <summary>
        /// Cycles up, left, down, right every four values, the reverse turning order from
        /// GetArrow4, and repeats this for 0 to 11. Any other value gives '▲'.
        /// </summary>
        public static char GetArrow12(byte direction) {
            switch (direction) {
                case 0:
                    return '▲';
                case 1:
                    return '◄';
                case 2:
                    return '▼';
                case 3:
                    return '►';
                case 4:
                    return '▲';
                case 5:
                    return '◄';
                case 6:
                    return '▼';
                case 7:
                    return '►';
                case 8:
                    return '▲';
                case 9:
                    return '◄';
                case 10:
                    return '▼';
                case 11:
                    return '►';
            }

            return '▲';
        }

        /// <summary>
        /// Bands are 30 wide and centred on multiples of 30, each inclusive at its upper bound.
        /// They cycle up, right, down, left, so the pattern repeats every 120. For example, 40
        /// gives '►', 100 gives '◄' and 130 gives '▲'. Anything at or below 15, negatives included,
        /// and anything above 345 gives '▲'.
        /// </summary>
        public static char GetArrowDirection(int direction) {
            if (direction <= 15) {
                return '▲';
            } else if (direction <= 45) {
                return '►';
            } else if (direction <= 75) {
                return '▼';
            } else if (direction <= 105) {
                return '◄';
            } else if (direction <= 135) {
                return '▲';
            } else if (direction <= 165) {
                return '►';
            } else if (direction <= 195) {
                return '▼';
            } else if (direction <= 225) {
                return '◄';
            } else if (direction <= 255) {
                return '▲';
            } else if (direction <= 285) {
                return '►';
            } else if (direction <= 315) {
                return '▼';
            } else if (direction <= 345) {
                return '◄';
            } else {
                return '▲';
            }
        }
    }
}
