/*
 * Plays the intro sequence. Any key ends it at once; otherwise a timer advances the slides, their
 * text, their moving puppets and a separate list of screen fades. Work happens in ticks at least
 * 10 milliseconds apart. Each tick bumps the slide and fade counters, which are compared against
 * each slide's and fade's displayFor. The mode switches to the menu when the slide index passes
 * the last slide.
 */
using System;

namespace Game
{
    class IntroProcessor
    {
        /// <summary>
        /// Counts ticks between text steps; every third tick lengthens the current slide's
        /// textLength by one.
        /// </summary>
        byte textUnfurlCount = 0;
        short fadeDisplayCounter = 0;
        short slideDisplayCounter = 0;
        long lastTick = 0;

        Beeper beeper;
        Input input;

        public IntroProcessor(Input input, Beeper beeper)
        {
            this.beeper = beeper;
            this.input = input;
        }

        Random random = new Random();

        //Public

        public void Process()
        {
            ProcessInput();
            ProcessTimers();
        }

        //Local

        void ProcessInput()
        {
            if (input.GetAnyKey())
            {
                beeper.BeepAcknowledge();
                ProgramState.mode = Constant.MODE_MENU;
            }
        }

        void ProcessTimers()
        {
            long t = ProgramUtil.GetMillis();
            // Timing follows elapsed time, not frames, and a slow frame still advances at most one
            // tick.
            if (t >= lastTick + 10)
            {
                fadeDisplayCounter++;
                slideDisplayCounter++;

                GameState.introFrame++;

                if (GameState.introSlide >= Resource.introSlides.Length)
                {
                    //End intro sequence
                    ProgramState.mode = Constant.MODE_MENU;
                }
                else
                {
                    Slide slide = Resource.introSlides[GameState.introSlide];
                    
                    //Unfurl the text of current slide
                    textUnfurlCount++;
                    if (textUnfurlCount >= 3)
                    {
                        slide.textLength++;
                        textUnfurlCount = 0;
                    }

                    //Animate slide puppets
                    if (slide.slidePuppets != null)
                    {
                        foreach (SlidePuppet slidePuppet in slide.slidePuppets)
                        {
                            // Speeds within 0.01 of zero count as still, so a puppet with vx 0.005
                            // does not move sideways.
                            if (slidePuppet.vx > 0.01f || slidePuppet.vx < -0.01f)
                                slidePuppet.x += slidePuppet.vx;

                            if (slidePuppet.vy > 0.01f || slidePuppet.vy < -0.01f)
                                slidePuppet.y += slidePuppet.vy;
                        }
                    }

                    //Show slide for a while, then progress to next
                    if (slideDisplayCounter > slide.displayFor)
                    {
                        // A slide advances once its counter exceeds displayFor, so displayFor 100
                        // shows it for 101 ticks, at least 1010 milliseconds.
                        slideDisplayCounter = 0;
                        GameState.introSlide++;
                    }

                    // Fades use their own index and counter, so they run alongside the slides and
                    // stop once the fade list is used up.
                    if (GameState.introFade < Resource.introFades.GetLength(0))
                    {
                        Fade fade = Resource.introFades[GameState.introFade];

                        //Fade out the screen by gradually darkening it
                        if (fade.fadeDirection)
                        {
                            // Each tick sets 300 randomly chosen fadeImage cells in columns below
                            // midScreenX to 0 when fading out, or 16 when fading in, so the change
                            // spreads gradually.
                            for (int i = 0; i < 300; i++) GameState.fadeImage[random.Next(ProgramState.midScreenX), random.Next(ProgramState.screenHeight)] = 0;
                        }
                        else //Fade in by removing darkness
                        {
                            for (int i = 0; i < 300; i++) GameState.fadeImage[random.Next(ProgramState.midScreenX), random.Next(ProgramState.screenHeight)] = 16;
                        }

                        //Show fade screen for a while, then progress to next
                        if (fadeDisplayCounter > fade.displayFor)
                        {
                            fadeDisplayCounter = 0;
                            GameState.introFade++;
                        }
                    }
                }

                lastTick = t;
            }
        }
    }
}
