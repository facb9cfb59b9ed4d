using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace Game
{
    public class StartTests
    {
        [Fact]
        public void AnyKeySkipsTheSplash()
        {
            TestGame.Start();
            // A single tick leaves the splash in place; only a key ends it.
            TestGame.Process();
            Assert.Equal(Constant.MODE_SPLASH, ProgramState.mode);

            TestGame.Press(ConsoleKey.X, 'x');

            Assert.Equal(Constant.MODE_MENU, ProgramState.mode);
        }

        [Fact]
        public void FirstStartPlaysTheIntroUntilAKeyIsPressed()
        {
            TestGame.Start();

            Assert.True(TestGame.RunUntil(() => ProgramState.mode == Constant.MODE_INTRO, 5000));
            // Waiting for more than 6 characters means the text has started to unfurl before it is
            // measured.
            Assert.True(TestGame.RunUntil(() => GameState.introSlide == 1 && Resource.introSlides[1].textLength > 6, 5000));
            //The slide's text unfurls while the screen fades in from black
            int unfurled = Resource.introSlides[1].textLength;
            TestGame.Run(200);
            Assert.True(Resource.introSlides[1].textLength > unfurled);
            Assert.Equal(1, GameState.introFade);

            TestGame.Press(ConsoleKey.Spacebar, ' ');
            Assert.Equal(Constant.MODE_MENU, ProgramState.mode);
        }

        [Fact]
        public void MenuMovesGreysPlayWithoutAWorldAndQuitsWritingTheSettings()
        {
            TestGame.Start("windowX:12\nbeeper:off\n");
            ProgramState.mode = Constant.MODE_MENU;
            // The menu opens on index 1, below Play.
            Assert.Equal(1, ProgramState.menuControlIndex);

            string screen = TestGame.Draw();
            int play = screen.IndexOf("Play");
            // ScreenText adds a newline to each 80-column row, making each row 81 characters:
            // index 170 gives x 8, y 2. Back colour 8 marks Play as greyed.
            Assert.Equal(8, GeneralDrawUtil.screen[play % 81, play / 81].BackColour);

            TestGame.Press(ConsoleKey.UpArrow);
            // With no world, Play does nothing and the menu stays.
            TestGame.Press(ConsoleKey.Enter);
            Assert.Equal(0, ProgramState.menuControlIndex);
            Assert.Equal(Constant.MODE_MENU, ProgramState.mode);

            TestGame.Press(ConsoleKey.DownArrow);
            TestGame.Press(ConsoleKey.DownArrow);
            TestGame.Press(ConsoleKey.DownArrow);
            // Index 2 is the last entry, so the third Down does not move past it.
            Assert.Equal(2, ProgramState.menuControlIndex);
            TestGame.Press(ConsoleKey.Enter);

            Assert.Equal(Constant.MODE_QUIT, ProgramState.mode);
            string[] settings = File.ReadAllLines(TestGame.folder + "blimdom.cfg");
            Assert.Contains("windowX:12", settings);
            Assert.Contains("beeper:off", settings);
            // The language setting is written on quit even though the config file did not contain
            // it.
            Assert.Contains("language:en-gb", settings);
        }

        [Fact]
        public void DeveloperEditorPaintsFillsPicksAndOutputsTheImage()
        {
            TestGame.Start();
            ProgramState.mode = Constant.MODE_MENU;
            ProgramState.devImage = new short[18, 20];
            ProgramState.devCursorX = ProgramState.devCursorY = 0;
            ProgramState.devColour = 0;
            StringWriter output = new StringWriter();
            TextWriterTraceListener listener = new TextWriterTraceListener(output);
            Trace.Listeners.Add(listener);
            try
            {
                TestGame.Press(ConsoleKey.D, 'd');
                Assert.True(ProgramState.devMode);

                TestGame.Press(ConsoleKey.RightArrow);
                TestGame.Press(ConsoleKey.DownArrow);
                // Control with Up or Down changes the colour by one, so two presses take colour 0
                // to 2.
                TestGame.Press(ConsoleKey.DownArrow, '\0', true);
                TestGame.Press(ConsoleKey.DownArrow, '\0', true);
                TestGame.Press(ConsoleKey.Spacebar, ' ');
                Assert.Equal(2, ProgramState.devImage[1, 1]);

                TestGame.Press(ConsoleKey.UpArrow, '\0', true);
                TestGame.Press(ConsoleKey.RightArrow);
                // The fill spreads colour 1 from the cursor to the far corner but does not pass
                // through the cell painted 2.
                TestGame.Press(ConsoleKey.F, 'f');
                Assert.Equal(1, ProgramState.devImage[0, 0]);
                Assert.Equal(1, ProgramState.devImage[17, 19]);
                Assert.Equal(2, ProgramState.devImage[1, 1]);

                TestGame.Press(ConsoleKey.LeftArrow);
                // G picks the colour under the cursor, which is back at 1, 1.
                TestGame.Press(ConsoleKey.G, 'g');
                Assert.Equal(2, ProgramState.devColour);

                TestGame.Press(ConsoleKey.O, 'o');
                listener.Flush();
                Assert.Contains("1,2,1,1,", output.ToString());

                TestGame.Press(ConsoleKey.D, 'd');
                Assert.False(ProgramState.devMode);
            }
            finally
            {
                // The listener is removed even on failure, so later tests' trace output does not
                // collect here.
                Trace.Listeners.Remove(listener);
            }
        }

        [Fact]
        public void AmericanLanguageSettingShowsTheAmericanTexts()
        {
            TestGame.Start("language:en-us\n");
            ProgramState.mode = Constant.MODE_MENU;

            Assert.Contains("Sam Taylor", TestGame.Draw());
            Assert.Equal("Skin color:", ProgramState.text.GetText("skinColour"));
        }

        [Fact]
        public void BeepsSoundOnlyWithTheBeeperOn()
        {
            Assert.Equal(2, BellsForAMenuMove("beeper:on\n"));
            Assert.Equal(0, BellsForAMenuMove("beeper:off\n"));
        }

        static int BellsForAMenuMove(string config)
        {
            TestGame.Start(config);
            ProgramState.mode = Constant.MODE_MENU;
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                // The beeper loops on its own task until running is false. It must have stopped
                // before Console.Out is restored, or bells could go to the real console.
                Task beeping = Task.Run(TestGame.beeper.Start);
                TestGame.Press(ConsoleKey.UpArrow);
                TestGame.Run(500);
                TestGame.beeper.running = false;
                beeping.Wait();
            }
            finally
            {
                Console.SetOut(console);
            }
            // Each bell is written as '\a', so splitting gives one more piece than there are
            // bells.
            return output.ToString().Split('\a').Length - 1;
        }

        [Fact]
        public void TerminalSmallerThanTheScreenIsRefused()
        {
            ProgramState.screenWidth = 80;

            Assert.ThrowsAny<Exception>(() => LinuxConsole.SetupConsole(10000, 10000));
            // The refused setup leaves the earlier width in place.
            Assert.Equal(80, ProgramState.screenWidth);
        }
    }
}
