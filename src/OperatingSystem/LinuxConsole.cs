/*
 * Draws the game in an ANSI terminal. SetupConsole checks the size, switches to the alternate
 * screen and hides the cursor; RenderScreen writes each frame as one string of cursor moves,
 * colour codes and characters; End restores the normal screen. A copy of the last frame drawn,
 * lastScreen, lets RenderScreen send only the cells that changed. screenLock and the ended flag
 * stop any frame from being written after End has run, even from another thread.
 */
using System;
using System.Text;

namespace Game
{
    class LinuxConsole
    {
        //ANSI colour numbers for the 16 console colours, in ConsoleColor's order
        static readonly int[] ANSI_COLOURS = { 0, 4, 2, 6, 1, 5, 3, 7, 8, 12, 10, 14, 9, 13, 11, 15 };

        static readonly object screenLock = new object();
        static ColouredChar[,] lastScreen;
        static bool ended;

        public static void SetupConsole(int width, int height)
        {
            // Throws rather than drawing into a terminal smaller than the game's grid.
            if (Console.WindowWidth < width || Console.WindowHeight < height)
            {
                throw new InvalidOperationException("Blimdom needs a terminal of at least " + width + "x" + height + " characters");
            }
            ProgramState.screenWidth = (short)width;
            ProgramState.screenHeight = (short)height;
            // Clearing lastScreen makes the first frame after setup a full redraw.
            lastScreen = null;
            ended = false;

            // An empty locale name makes the C library take its locale from the environment.
            Libc.setlocale(Libc.LC_ALL, "");
            Console.OutputEncoding = Encoding.UTF8;
            Console.CursorVisible = false;
            //Alternate screen, cleared
            Console.Out.Write("\u001b[?1049h\u001b[2J");
            Console.Out.Flush();
        }

        //Writes the screen in one go, only the characters that changed since the last frame unless every frame is to be redrawn
        public static void RenderScreen(ColouredChar[,] screen)
        {
            lock (screenLock)
            {
                if (ended)
                {
                    return;
                }
                int width = screen.GetLength(0);
                int height = screen.GetLength(1);
                // A full redraw is forced on the first frame and on every frame while
                // refreshLinuxTerminalOnDraw is set.
                bool redraw = lastScreen == null || ProgramState.refreshLinuxTerminalOnDraw;
                if (lastScreen == null)
                {
                    lastScreen = new ColouredChar[width, height];
                }

                StringBuilder output = new StringBuilder();
                // -1 matches no cell or colour, so the first cell written always gets a cursor
                // move and a colour code.
                int cursorX = -1;
                int cursorY = -1;
                int front = -1;
                int back = -1;
                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++)
                    {
                        ColouredChar character = screen[x, y];
                        if (!redraw && character.Equals(lastScreen[x, y]))
                        {
                            continue;
                        }
                        // Writing a character advances the cursor, so consecutive changed cells on
                        // a row need no move; terminal rows and columns count from 1, so cell (0,
                        // 0) is ESC[1;1H.
                        if (x != cursorX || y != cursorY)
                        {
                            output.Append("\u001b[").Append(y + 1).Append(';').Append(x + 1).Append('H');
                        }
                        // & 15 keeps the index inside the table, so 16 (transparent) gets black's
                        // code.
                        int ansiFront = ANSI_COLOURS[character.FrontColour & 15];
                        int ansiBack = ANSI_COLOURS[character.BackColour & 15];
                        if (ansiFront != front || ansiBack != back)
                        {
                            // Colours 0 to 7 become 30-37 and 40-47, and bright 8 to 15 become
                            // 90-97 and 100-107: ANSI 12 gives 82 + 12 = 94 in front or 92 + 12 =
                            // 104 behind.
                            output.Append("\u001b[").Append(ansiFront < 8 ? 30 + ansiFront : 82 + ansiFront).Append(';').Append(ansiBack < 8 ? 40 + ansiBack : 92 + ansiBack).Append('m');
                            front = ansiFront;
                            back = ansiBack;
                        }
                        // Control characters, including '\0' in a cell never drawn to, are written
                        // as spaces.
                        output.Append(character.Character < ' ' ? ' ' : character.Character);
                        lastScreen[x, y] = character;
                        cursorX = x + 1;
                        cursorY = y;
                    }
                }
                if (output.Length > 0)
                {
                    Console.Out.Write(output.ToString());
                    Console.Out.Flush();
                }
            }
        }

        public static void End()
        {
            // Holding the lock makes End wait for any frame being written, and every later
            // RenderScreen call returns without output.
            lock (screenLock)
            {
                ended = true;
                // Resets colours, clears the screen and leaves the alternate screen, bringing back
                // what the terminal showed before setup.
                Console.Out.Write("\u001b[0m\u001b[2J\u001b[?1049l");
                Console.Out.Flush();
                Console.CursorVisible = true;
            }
        }
    }
}
