/*
 * SetupConsole sizes and places the window, then keeps the standard output handle and a CharInfo
 * buffer of width × height cells. RenderScreen fills that buffer from the screen and hands it to
 * WriteConsoleOutputW, so each frame goes out in one call without moving the cursor. Setup must
 * run before RenderScreen, and the screen passed in must be no larger than the size given to
 * setup.
 */
using System;
using System.Runtime.InteropServices;

namespace Game
{
    //The console on Windows: a titled window of the game's size, placed where the settings say, written a frame at a time
    class WindowsConsole
    {
        const int STD_OUTPUT_HANDLE = -11;
        const uint SWP_NOSIZE = 0x0001;
        const uint SWP_NOZORDER = 0x0004;

        [StructLayout(LayoutKind.Sequential)]
        struct Coord
        {
            public short X;
            public short Y;
        }

        [StructLayout(LayoutKind.Sequential)]
        struct SmallRect
        {
            public short Left;
            public short Top;
            public short Right;
            public short Bottom;
        }

        /// <summary>
        /// Laid out as the Win32 CHAR_INFO: the UTF-16 character at byte 0 and its attribute word
        /// at byte 2, four bytes per cell.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, CharSet = CharSet.Unicode)]
        struct CharInfo
        {
            [FieldOffset(0)] public char UnicodeChar;
            [FieldOffset(2)] public short Attributes;
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern IntPtr GetStdHandle(int handle);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern IntPtr GetConsoleWindow();

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool WriteConsoleOutputW(IntPtr output, CharInfo[] buffer, Coord bufferSize, Coord bufferCoord, ref SmallRect writeRegion);

        [DllImport("user32.dll", SetLastError = true)]
        static extern bool SetWindowPos(IntPtr window, IntPtr insertAfter, int x, int y, int width, int height, uint flags);

        static IntPtr output;
        static CharInfo[] buffer;

        public static void SetupConsole(string title, int width, int height, int x, int y)
        {
            // Fails early when the display can't fit a window of the requested size.
            if (width > Console.LargestWindowWidth || height > Console.LargestWindowHeight)
            {
                throw new InvalidOperationException("Blimdom needs room for a " + width + "x" + height + " character window");
            }
            Console.Title = title;
            Console.CursorVisible = false;
            //The buffer can't be smaller than the window, so shrink the window before sizing both
            Console.SetWindowSize(1, 1);
            Console.SetBufferSize(width, height);
            Console.SetWindowSize(width, height);
            // Moves the window to the settings' (x, y); SWP_NOSIZE and SWP_NOZORDER keep its size
            // and stacking order, so the 0, 0 size is ignored.
            SetWindowPos(GetConsoleWindow(), IntPtr.Zero, x, y, 0, 0, SWP_NOSIZE | SWP_NOZORDER);

            ProgramState.screenWidth = (short)width;
            ProgramState.screenHeight = (short)height;
            output = GetStdHandle(STD_OUTPUT_HANDLE);
            buffer = new CharInfo[width * height];
        }

        public static void RenderScreen(ColouredChar[,] screen)
        {
            short width = (short)screen.GetLength(0);
            short height = (short)screen.GetLength(1);
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    // The screen is indexed [x, y] but the buffer row by row, so in an 80-wide
                    // grid cell (3, 2) sits at 2 * 80 + 3 = 163.
                    buffer[y * width + x].UnicodeChar = screen[x, y].Character;
                    // Foreground goes in the low four bits and background in the next four: front
                    // 14 on back 1 gives 14 | 16 = 30.
                    buffer[y * width + x].Attributes = (short)((screen[x, y].FrontColour & 15) | ((screen[x, y].BackColour & 15) << 4));
                }
            }
            SmallRect region = new SmallRect { Left = 0, Top = 0, Right = (short)(width - 1), Bottom = (short)(height - 1) };
            // Copies the whole buffer, from its (0, 0) corner, onto the window's top-left cell.
            WriteConsoleOutputW(output, buffer, new Coord { X = width, Y = height }, new Coord(), ref region);
        }
    }
}
