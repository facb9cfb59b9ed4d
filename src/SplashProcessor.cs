using System;

namespace Game
{
    /// <summary>
    /// Slides the credit logos in, fades out, then moves on to the menu or the intro.
    /// </summary>
    class SplashProcessor
    {
        long lastMoveTime = 0;
        Input input;
        
        public SplashProcessor(Input input)
        {
            this.input = input;

            //See if there's a save file, to see if we need a Continue button or not, before moving onto main menu
            ReadUtil.CheckForSaveFile();
        }

        Random random = new Random();

        //Public

        public void Process()
        {
            //Potentially skip screen
            if (input.GetAnyKey())
            {
                // Skipping always goes to the menu, even without a save.
                ProgramState.mode = Constant.MODE_MENU;
            }

            long t = ProgramUtil.GetMillis();
            // Steps every 30 ms. Logo 1 moves 4 pixels per step while logo 2 is held at
            // midScreenX. After that, logo 2 moves 8 pixels per step as the screen darkens.
            if (t >= lastMoveTime + 30)
            {
                //Slide both logos to centre and stop
                if (ProgramState.creditsSplashPosition1 > -ProgramState.midScreenX)
                {
                    ProgramState.creditsSplashPosition2 = ProgramState.midScreenX;
                    ProgramState.creditsSplashPosition1 -= 4;
                }
                //Move logo 2 off screen, moving logo 1 also 
                else if (ProgramState.creditsSplashPosition1 < -ProgramState.midScreenX)
                {
                    //Gradually darken the screen
                    if (ProgramState.creditsSplashPosition2 > -ProgramState.midScreenX)
                    {
                        for (int i = 0; i < 300; i++) GameState.fadeImage[random.Next(ProgramState.midScreenX), random.Next(ProgramState.screenHeight)] = 0;
                        ProgramState.creditsSplashPosition2 -= 8;
                    }
                    //Move to main menu
                    else
                    {
                        // With a save the intro is skipped. Otherwise it plays before the menu.
                        if (ProgramState.worldExists)
                        {
                            ProgramState.mode = Constant.MODE_MENU;
                        }
                        else
                        {
                            ProgramState.mode = Constant.MODE_INTRO;
                        }
                    }
                }

                lastMoveTime = t;
            }
        }
    }
}
