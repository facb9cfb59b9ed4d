using System.Threading;

namespace Game
{
    class Processor
    {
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
            while (ProgramState.mode != 0)
            {
                long startTime = ProgramUtil.GetMillis();
                Process();
                int elapsed = (int)(ProgramUtil.GetMillis() - startTime);
                if (elapsed < 15)
                {
                    Thread.Sleep(15 - elapsed);
                }
            }
        }

        public void ProcessFromUnity()
        {
            long millis = ProgramUtil.GetMillis();
            if (millis >= lastProcessFromUnityUpdate + 15)
            {
                lastProcessFromUnityUpdate = millis;
                Process();
            }
            if (ProgramState.mode == 0)
            {
                UnityConsole.Quit();
            }
        }

        void Process()
        {
            ProcessGeneral();
            switch (ProgramState.mode)
            {
                case 0:
                    break;
                case 1:
                    if (WriteUtil.saveThread.IsCompleted)
                    {
                        ProgramState.mode = 4;
                    }
                    break;
                case 2:
                    splashProcessor.Process();
                    break;
                case 3:
                    introProcessor.Process();
                    break;
                case 4:
                    menuProcessor.Process();
                    break;
                case 5:
                    gameProcessor.Process();
                    break;
            }
            input.Reset();
        }

        void ProcessGeneral()
        {
            long millis = ProgramUtil.GetMillis();
            beeper.on = ProgramState.beeperOn;
            if (ProgramState.mode != 2)
            {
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
