using System;
using System.Threading;

namespace Game
{
    //Plays a Unity host's part and no more: starts the game as Unity would, hands it a few keys,
    //runs it a frame at a time, prints the screen it is given and stops when the game quits
    class UnityHost
    {
        static void Main()
        {
            (ConsoleKey key, char character, string says)[] keys =
            {
                (ConsoleKey.Spacebar, ' ', "Space skips the splash"),
                (ConsoleKey.DownArrow, '\0', "Down moves in the menu"),
                (ConsoleKey.Q, 'q', "Q quits")
            };

            Program.StartFromUnity();
            int frame = 0;
            int nextKey = 0;
            while (!UnityConsole.quit)
            {
                ProgramState.processingHandler.ProcessFromUnity();
                frame++;
                //A key every two seconds of frames, the screen printed just before it
                if (frame % 120 == 0 && nextKey < keys.Length)
                {
                    PrintScreen();
                    Console.WriteLine("[" + keys[nextKey].says + "]");
                    Program.input.Feed((int)keys[nextKey].key, keys[nextKey].character);
                    nextKey++;
                }
                Thread.Sleep(16);
            }
            Console.WriteLine("[The game asked the host to quit]");
        }

        static void PrintScreen()
        {
            ColouredChar[,] screen = UnityConsole.screen;
            for (int y = 0; y < screen.GetLength(1); y++)
            {
                string line = "";
                for (int x = 0; x < screen.GetLength(0); x++)
                {
                    line += screen[x, y].Character == '\0' ? ' ' : screen[x, y].Character;
                }
                Console.WriteLine(line.TrimEnd());
            }
        }
    }
}
