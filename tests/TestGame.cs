using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game
{
    //Starts the game's own classes the way Program.Start joins them, on an 80 x 40 screen and in a folder of its own
    class TestGame
    {
        public static Input input;
        public static Beeper beeper;
        public static Processor processor;
        public static string folder;

        public static void Start()
        {
            Start(null);
        }

        public static void Start(string config)
        {
            folder = Path.Combine(Path.GetTempPath(), "blimdom-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            ProgramState.resourcePath = folder;
            if (config != null)
            {
                File.WriteAllText(folder + "blimdom.cfg", config);
            }
            ProgramState.mode = Constant.MODE_SPLASH;
            ProgramState.devMode = false;
            ProgramState.typing = false;
            ProgramState.savingTick = 0;
            GameState.introSlide = GameState.introFade = 0;
            ProgramState.creditsSplashPosition1 = 150;
            ProgramState.creditsSplashPosition2 = 0;
            InitialisationUtil.ResetSettings();
            ReadUtil.LoadConfig();
            UnityConsole.SetupConsole(80, 40);
            new Renderer();
            input = new Input();
            beeper = new Beeper();
            GeneralDrawUtil.CreateScreen();
            processor = new Processor(input, beeper);
        }

        public static void Process()
        {
            typeof(Processor).GetMethod("Process", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(processor, null);
        }

        //A key as Input.Start hands it on, then one tick of the program
        public static void Press(ConsoleKey key, char character = '\0', bool control = false)
        {
            input.ctrlDown = control;
            input.Feed((int)key, character);
            input.ctrlDown = false;
            Process();
        }

        public static void Type(string text)
        {
            foreach (char character in text)
            {
                Press(character == ' ' ? ConsoleKey.Spacebar : (ConsoleKey)char.ToUpper(character), character);
            }
        }

        //Ticks the program as Processor.Start does until the condition holds
        public static bool RunUntil(Func<bool> condition, int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                {
                    return false;
                }
                Process();
                Thread.Sleep(15);
            }
            return true;
        }

        public static void Run(int milliseconds)
        {
            RunUntil(() => false, milliseconds);
        }

        //Draws one frame of the mode's screen as Renderer.Start does and returns its text
        public static string Draw()
        {
            GeneralDrawUtil.ClearScreenBuffer();
            switch (ProgramState.mode)
            {
                case Constant.MODE_SPLASH:
                    new SplashRenderer().Draw();
                    break;
                case Constant.MODE_INTRO:
                    new IntroRenderer().Draw();
                    break;
                case Constant.MODE_MENU:
                    new MenuRenderer().Draw();
                    break;
                case Constant.MODE_GAME:
                    new GameRenderer().Draw();
                    break;
            }
            return ScreenText();
        }

        public static string ScreenText()
        {
            string text = "";
            for (int y = 0; y < ProgramState.screenHeight; y++)
            {
                for (int x = 0; x < ProgramState.screenWidth; x++)
                {
                    text += GeneralDrawUtil.screen[x, y].Character;
                }
                text += "\n";
            }
            return text;
        }
    }
}
