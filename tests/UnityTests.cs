/*
 * Drives the game as a host engine would: StartFromUnity starts it, ProcessFromUnity is pumped as
 * frames, keys go in through Program.input.Feed, and UnityConsole.screen is read back as text. The
 * one test walks from the splash screen to the menu and then quits, checking that the config file
 * is written.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace Game
{
    public class UnityTests
    {
        /// <summary>
        /// Polls for up to 5000 ms, running one host frame and then sleeping 16 ms per pass. The
        /// condition is checked once more on return, so one that turns true on the last frame still
        /// passes.
        /// </summary>
        static bool FrameUntil(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < 5000)
            {
                ProgramState.processingHandler.ProcessFromUnity();
                Thread.Sleep(16);
            }
            return condition();
        }

        /// <summary>
        /// The screen is indexed [x, y], so dimension 0 is the width; each row is appended in turn
        /// without separators.
        /// </summary>
        static string ScreenHandedOver()
        {
            string text = "";
            ColouredChar[,] screen = UnityConsole.screen;
            for (int y = 0; y < screen.GetLength(1); y++)
            {
                for (int x = 0; x < screen.GetLength(0); x++)
                {
                    text += screen[x, y].Character;
                }
            }
            return text;
        }

        [Fact]
        public void AKeyFedByTheHostReachesTheMenuWhoseScreenIsHandedOverUntilQuit()
        {
            TestGame.Start();
            ProgramState.mode = Constant.MODE_SPLASH;

            Program.StartFromUnity();
            try
            {
                Assert.Equal(80, ProgramState.screenWidth);
                Assert.True(FrameUntil(() => ProgramState.mode == Constant.MODE_SPLASH && ScreenHandedOver().Contains("Galnomex Zalreria")));

                // Feed takes the key code and the character together, as a console key event would
                // carry them.
                Program.input.Feed((int)ConsoleKey.Spacebar, ' ');
                Assert.True(FrameUntil(() => ScreenHandedOver().Contains("Generate world")));
                Assert.Equal(Constant.MODE_MENU, ProgramState.mode);

                Program.input.Feed((int)ConsoleKey.Q, 'q');
                Assert.True(FrameUntil(() => UnityConsole.quit));
                Assert.True(File.Exists(TestGame.folder + "blimdom.cfg"));
            }
            finally
            {
                //The renderer's thread ends at its next frame, 50 ms on, once the program has quit
                ProgramState.mode = Constant.MODE_QUIT;
                // 200 ms is four times the frame gap, giving the renderer room to stop before the
                // next test.
                Thread.Sleep(200);
            }
        }
    }
}
