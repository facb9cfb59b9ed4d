/*
 * Runs the game's static classes inside tests. Each start makes a fresh temporary folder the
 * resource path, resets the static state and reads any config written there. It then builds the
 * input, beeper, screen and processor on an 80 x 40 console. NewWorld fills the maps and switches
 * to game mode, and Press, Run and Draw then drive the processor and renderers one tick or frame
 * at a time on the test's own thread. Start or Restart must come first, and because all of this
 * state is shared statics, the assembly turns off parallel test runs
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game
{
    //Starts the game's own classes the way Program.Start joins them, on an 80 x 40 screen and in a folder of its own
    class TestGame
    {
        /// <summary>
        /// Restart builds these and hands them to the processor, so keys fed to input reach it
        /// </summary>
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
            // A new GUID in N format gives every start its own folder; the trailing separator lets
            // file names be appended directly, as with blimdom.cfg below
            folder = Path.Combine(Path.GetTempPath(), "blimdom-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            if (config != null)
            {
                // Written before Restart so that LoadConfig finds it
                File.WriteAllText(folder + "blimdom.cfg", config);
            }
            Restart();
        }

        //Starts again in the same folder, with the game's state as a new program finds it
        public static void Restart()
        {
            ProgramState.resourcePath = folder;
            ProgramState.unity = false;
            ProgramUtil.isWindows = RuntimeInformation.IsOSPlatform(OSPlatform.Windows);
            ProgramState.mode = Constant.MODE_SPLASH;
            ProgramState.devMode = false;
            ProgramState.typing = false;
            ProgramState.savingTick = 0;
            ProgramState.creditsSplashPosition1 = 150;
            ProgramState.creditsSplashPosition2 = 0;
            GameState.introSlide = GameState.introFade = 0;
            // Nulling the maps, entities, avatar, components and inventory stops one test's world
            // from carrying over into the next
            GameState.groundMap = GameState.onMap = GameState.airMap = null;
            GameState.fogMap = null;
            GameState.entities = null;
            GameState.entityCount = 0;
            GameState.playerAvatar = null;
            GameState.components = null;
            GameState.inventory = null;
            InitialisationUtil.ResetSettings();
            ReadUtil.LoadConfig();
            // The console is set to 80 by 40 before the screen and processor are built
            UnityConsole.SetupConsole(80, 40);
            new Renderer();
            input = new Input();
            beeper = new Beeper();
            GeneralDrawUtil.CreateScreen();
            processor = new Processor(input, beeper);
        }

        //A small world in the overhead view: deep sea around an island of soil ringed with sand, a settlement at its middle
        public static void NewWorld()
        {
            GameUtil.ResetPlayer();
            GameState.groundMap = new short[1024, 1024];
            GameState.onMap = new short[1024, 1024];
            GameState.airMap = new short[1024, 1024];
            for (int x = 0; x < 1024; x++)
            {
                for (int z = 0; z < 1024; z++)
                {
                    // The island is soil at x 480 to 543 and z 490 to 533, the shore is a two-tile
                    // ring of sand round it, and everything else is deep sea
                    bool island = x >= 480 && x < 544 && z >= 490 && z < 534;
                    bool shore = x >= 478 && x < 546 && z >= 488 && z < 536;
                    GameState.groundMap[x, z] = island ? Constants.GT_ARABLE_SOIL : shore ? Constants.GT_FINE_SAND : Constants.GT_DEEP_SEA;
                }
            }
            GameState.entities = new Entity[256];
            // Counting from 0 makes Testby entity 0, which the settlement tests read back as
            // inSettlement
            GameState.entityCount = 0;
            GameUtil.AddEntity("Testby", 512, 512, 0);
            // The player starts at x 496 and z 500, 16 tiles from Testby in x and 12 in z
            GameUtil.PositionPlayer(496, 1, 500);
            //As the menu readies a game
            GameState.floodFillMap = new bool[1024, 1024];
            GameState.activeTiles = new short[8192, 2];
            // Runs after the maps are filled, so it scans the finished world
            GameUtil.CheckWorldForActiveTiles();
            GameState.waveMap = new byte[1024, 1024];
            GameState.perspective = 1;
            ProgramState.mode = Constant.MODE_GAME;
        }

        public static void Process()
        {
            // Process is private, so it is invoked by reflection; an exception thrown inside it
            // arrives wrapped in TargetInvocationException
            typeof(Processor).GetMethod("Process", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(processor, null);
        }

        //A key as Input.Start hands it on, then one tick of the program
        public static void Press(ConsoleKey key, char character = '\0', bool control = false)
        {
            // Control is held for this one key only and is released before the tick
            input.ctrlDown = control;
            input.Feed((int)key, character);
            input.ctrlDown = false;
            Process();
        }

        public static void Type(string text)
        {
            foreach (char character in text)
            {
                // Each character's upper-case code is used as its ConsoleKey, which matches for
                // letters and digits
                Press(character == ' ' ? ConsoleKey.Spacebar : (ConsoleKey)char.ToUpper(character), character);
            }
        }

        //Ticks the program as Processor.Start does until the condition holds
        public static bool RunUntil(Func<bool> condition, int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // The condition is checked before each tick, so a condition that already holds returns
            // at once without ticking. Ticks run 15 ms apart in real time, so how many run depends
            // on the machine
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
            // The condition never holds, so this always ticks for the whole time
            RunUntil(() => false, milliseconds);
        }

        //Draws one frame of the mode's screen as Renderer.Start does and returns its text
        public static string Draw()
        {
            GeneralDrawUtil.ClearScreenBuffer();
            // A mode with no case here leaves the buffer cleared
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
                    // The screen is indexed [x, y], so each row is read across x and ended with a
                    // newline
                    text += GeneralDrawUtil.screen[x, y].Character;
                }
                text += "\n";
            }
            return text;
        }
    }
}
