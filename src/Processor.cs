/*
 * Drives the fixed-rate update loop. Each tick runs the shared timers, then the processor for
 * ProgramState.mode, then clears input. Start runs its own blocking loop paced to about 15 ms per
 * tick, while ProcessFromUnity is called repeatedly from outside and processes only when at least
 * 15 ms have passed. The per-mode processors are created once and share the same Input and Beeper,
 * and the menu processor is also given the game processor.
 */
using System.Threading;

namespace Game
{
    class Processor
    {
        /// <summary>
        /// Millisecond timestamps of the last run of each periodic update, compared against
        /// ProgramUtil.GetMillis to throttle it.
        /// </summary>
        long lastFlashUpdate;
        long lastLoadingSpinnerUpdate;
        long lastMessageUpdate;
        long lastProcessFromUnityUpdate;
        Beeper beeper;
        Input input;
        SplashProcessor splashProcessor;
        IntroProcessor introProcessor;
        GameProcessor gameProcessor;
        MenuProcessor menuProcessor;

        public Processor(Input input, Beeper beeper)
        {
            this.input = input;
            this.beeper = beeper;
            splashProcessor = new SplashProcessor(input);
            introProcessor = new IntroProcessor(input, beeper);
            gameProcessor = new GameProcessor(input, beeper);
            menuProcessor = new MenuProcessor(input, beeper, gameProcessor);
        }

        public void Start()
        {
            // Loops until some code sets mode to NO_MODE.
            while (ProgramState.mode != Constant.NO_MODE)
            {
                long startTime = ProgramUtil.GetMillis();
                Process();
                int elapsed = (int)(ProgramUtil.GetMillis() - startTime);
                // Sleeps off the rest of a 15 ms frame; for example, a 4 ms tick sleeps 11 ms. A
                // tick taking 15 ms or more is followed straight away by the next one.
                if (elapsed < 15)
                {
                    Thread.Sleep(15 - elapsed);
                }
            }
        }

        public void ProcessFromUnity()
        {
            long millis = ProgramUtil.GetMillis();
            // Calls that arrive within 15 ms of the last processed tick are skipped, so ticks run
            // at most once every 15 ms however often this is called.
            if (millis >= lastProcessFromUnityUpdate + 15)
            {
                lastProcessFromUnityUpdate = millis;
                Process();
            }
            // Checked on every call, including throttled ones.
            if (ProgramState.mode == Constant.NO_MODE)
            {
                UnityConsole.Quit();
            }
        }

        void Process()
        {
            ProcessGeneral();
            switch (ProgramState.mode)
            {
                // MODE_QUIT does nothing here. Only NO_MODE ends the Start loop.
                case Constant.MODE_QUIT:
                    break;
                case Constant.MODE_SAVE:
                    // Stays in save mode until the save task completes, then returns to the menu.
                    if (WriteUtil.saveThread.IsCompleted)
                    {
                        ProgramState.mode = Constant.MODE_MENU;
                    }
                    break;
                case Constant.MODE_SPLASH:
                    splashProcessor.Process();
                    break;
                case Constant.MODE_INTRO:
                    introProcessor.Process();
                    break;
                case Constant.MODE_MENU:
                    menuProcessor.Process();
                    break;
                case Constant.MODE_GAME:
                    gameProcessor.Process();
                    break;
            }
            // Input is reset after the mode processor runs, in every mode.
            input.Reset();
        }

        void ProcessGeneral()
        {
            long millis = ProgramUtil.GetMillis();
            beeper.on = ProgramState.beeperOn;
            // The message timer is frozen during the splash screen.
            if (ProgramState.mode != Constant.MODE_SPLASH)
            {
                // messageTick counts down once every 100 ms, and the first step at 0 clears both
                // message and warning. For example, messageTick 30 keeps a message for about 3.1
                // s.
                if (millis >= lastMessageUpdate + 100)
                {
                    if (ProgramState.messageTick > 0)
                    {
                        ProgramState.messageTick--;
                    }
                    else
                    {
                        ProgramState.message = null;
                        ProgramState.warning = null;
                    }
                    lastMessageUpdate = millis;
                }
            }
            // Every 200 ms, flash toggles and marqueeIndex advances, wrapping from 1023 to 0.
            if (millis >= lastFlashUpdate + 200)
            {
                ProgramState.flash = !ProgramState.flash;
                ProgramState.marqueeIndex++;
                if (ProgramState.marqueeIndex > 1023)
                {
                    ProgramState.marqueeIndex = 0;
                }
                lastFlashUpdate = millis;
            }
            // The spinner frame advances every 50 ms through 0 to 11, so a full cycle takes 600
            // ms.
            if (millis >= lastLoadingSpinnerUpdate + 50)
            {
                ProgramState.loadingSpinner++;
                if (ProgramState.loadingSpinner > 11)
                {
                    ProgramState.loadingSpinner = 0;
                }
                lastLoadingSpinnerUpdate = millis;
            }
        }
    }
}
