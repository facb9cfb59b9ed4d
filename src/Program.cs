/*
 * Starts the program either from the command line or through StartFromUnity. Both paths reset
 * settings, load config, set up an 80 by 40 character console, create Input, Beeper and the
 * screen, and start the renderer on a background task. On the console path, input and beeper also
 * run on their own tasks, and the Processor loop blocks until mode becomes NO_MODE; the terminal
 * is then restored and the process exits. On the Unity path no loop is started here.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace Game
{
    class Program
    {
        /// <summary>
        /// Shared with the rest of the program. They are created only after a renderer was set up.
        /// </summary>
        public static Input input;
        public static Beeper beeper;

        static Task renderingThread;
        static Task beepThread;
        static Task inputThread;

        static void Main(string[] arguments)
        {
            ProgramState.unity = false;
            // Detected at runtime on this path; StartFromUnity forces it to true.
            ProgramUtil.isWindows = RuntimeInformation.IsOSPlatform(OSPlatform.Windows);
            Start();
        }

        public static void StartFromUnity()
        {
            ProgramState.unity = true;
            ProgramUtil.isWindows = true;
            Start();
        }

        private static void Start()
        {
            Renderer renderingHandler;
            // Defaults and config must be in place before setup, because SetupWindows reads
            // ProgramState.text and the window position.
            InitialisationUtil.ResetSettings();
            ReadUtil.LoadConfig();
            if (ProgramState.unity)
            {
                renderingHandler = SetupUnity();
                if (renderingHandler != null)
                {
                    input = new Input();
                    beeper = new Beeper();
                    GeneralDrawUtil.CreateScreen();
                    // No input or beep tasks and no blocking loop are started on this path. The
                    // processor is only stored in ProgramState.processingHandler.
                    ProgramState.processingHandler = new Processor(input, beeper);
                    renderingThread = new Task(() =>
                    {
                        renderingHandler.Start();
                    });
                    renderingThread.Start();
                }
            }
            else
            {
                // Ctrl+C arrives as ordinary key input instead of terminating the process.
                Console.TreatControlCAsInput = true;
                if (ProgramUtil.isWindows)
                {
                    renderingHandler = SetupWindows();
                }
                else
                {
                    renderingHandler = SetupLinux();
                }
                // A null renderer means console setup failed. Nothing is created, and execution
                // goes straight to shutdown.
                if (renderingHandler != null)
                {
                    input = new Input();
                    beeper = new Beeper();
                    GeneralDrawUtil.CreateScreen();
                    inputThread = new Task(() => {
                        input.Start();
                    });
                    inputThread.Start();
                    beepThread = new Task(() => {
                        beeper.Start();
                    });
                    beepThread.Start();
                    renderingThread = new Task(() => {
                        renderingHandler.Start();
                    });
                    renderingThread.Start();
                    // Processor.Start blocks this thread until mode is NO_MODE, while the three
                    // tasks above run alongside it.
                    ProgramState.processingHandler = new Processor(input, beeper);
                    ProgramState.processingHandler.Start();
                }
                if (!ProgramUtil.isWindows)
                {
                    LinuxConsole.End();
                }
                // Stops the beeper loop before exiting. beeper is still null when setup failed.
                if (beeper != null) beeper.running = false;
                Environment.Exit(0);
            }
        }

        public static void Stop()
        {
            beeper.running = false;
        }

        private static Renderer SetupWindows()
        {
            try
            {
                WindowsConsole.SetupConsole(ProgramState.text.GetText("title"), 80, 40, ProgramState.windowX, ProgramState.windowY);
                return new Renderer();
            }
            catch (Exception)
            {
                // Debug.Fail reports only in debug builds. Returning null makes Start skip
                // creating everything else.
                Debug.Fail("Can't fit terminal window on screen (needs room for 80x40 character terminal window)");
                return null;
            }
        }

        private static Renderer SetupLinux()
        {
            try
            {
                LinuxConsole.SetupConsole(80, 40);
                return new Renderer();
            }
            catch (Exception)
            {
                Debug.Fail("Can't fit game in terminal window (needs 80x40 characters)");
                return null;
            }
        }

        private static Renderer SetupUnity()
        {
            UnityConsole.SetupConsole(80, 40);
            return new Renderer();
        }
    }
}
