/*
 * Runs the main menu and, when dev mode is on, a small paint tool for an 18 by 20 image. The menu
 * continues, creates or quits a world. Every 100 milliseconds a timer replaces finished generation
 * and save tasks in WriteUtil with fresh unstarted ones. Starting generation and quitting both
 * check those task states, so the timer must keep running for generation to become possible again.
 * Continuing loads the saved world, prepares the per-game maps and switches the program into game
 * mode.
 */
using System.Diagnostics;
using System.Threading.Tasks;

namespace Game
{
    class MenuProcessor
    {
        long lastGenerationTime = 0;

        Beeper beeper;
        Input input;
        GameProcessor gameProcessor;

        public MenuProcessor(Input input, Beeper beeper, GameProcessor gameProcessor)
        {            
            this.input = input;
            this.beeper = beeper;
            this.gameProcessor = gameProcessor;
            
            // Menu rows are 0 Continue, 1 Create and 2 Quit. Create is the default, and Continue
            // is selected when the save file check sets worldExists.
            ProgramState.menuControlIndex = 1;

            //Attempt to read a world save file, without loading it. If save file is detected, activate the 'Continue' button
            ReadUtil.CheckForSaveFile();

            if (ProgramState.worldExists)
            {
                ProgramState.menuControlIndex = 0;
            }
        }

        //Public

        public void Process()
        {
            //Dev mode
            if (ProgramState.devMode)
            {
                ProcessDevMode();
            }
            //Main menu mode
            else
            {
                ProcessMenuInput();
            }

            ProcessGeneralInput();
            ProcessTimers();
        }

        //Local

        void ProcessGeneralInput()
        {
            //Toggle Dev mode
            if (input.dKey)
            {
                beeper.BeepAcknowledge();
                ProgramState.devMode = !ProgramState.devMode;
                ProgramUtil.SetMessage(ProgramState.text.GetText(ProgramState.devMode ? "devModeOn" : "devModeOff"));
            }
            //Quit
            else if (input.qKey)
            {
                ChooseQuit();
            }
        }

        /// <summary>
        /// The keys form one else chain, so at most one menu action runs per frame.
        /// </summary>
        void ProcessMenuInput()
        {
            //Continue
            if (input.pKey)
            {
                ChoosePlay();
            }
            //Create new world
            else if (input.gKey)
            {
                ChooseGenerate();
            }
            //Enter - Continue / Create / Quit
            else if (input.enterKey)
            {
                //Create
                if (ProgramState.menuControlIndex == 1) ChooseGenerate();
                //Quit
                else if (ProgramState.menuControlIndex == 2) ChooseQuit();
                //Continue
                else ChoosePlay();
            }
            //Move upwards through menu
            else if (input.upKey)
            {
                // Up and down stop at the ends instead of wrapping, with no beep when blocked.
                if (ProgramState.menuControlIndex > 0)
                {
                    beeper.BeepMessage();
                    ProgramState.menuControlIndex--;
                }
            }
            //Move downwards through menu
            else if (input.downKey)
            {
                if (ProgramState.menuControlIndex < 2)
                {
                    beeper.BeepMessage();
                    ProgramState.menuControlIndex++;
                }
            }
        }

        void ProcessDevMode()
        {
            //Continue playing
            if (input.pKey) ChoosePlay();

            // The cursor is kept within 0 to 17 across and 0 to 19 down, the same bounds that Fill
            // and the printout use for devImage.
            if (input.leftKey) { if (ProgramState.devCursorX > 0) ProgramState.devCursorX--; }
            if (input.rightKey) { if (ProgramState.devCursorX < 17) ProgramState.devCursorX++; }
            if (input.upKey) { if (ProgramState.devCursorY > 0) ProgramState.devCursorY--; }
            if (input.downKey) { if (ProgramState.devCursorY < 19) ProgramState.devCursorY++; }

            // Colours run from 0 to 16 and wrap at both ends.
            if (input.ctrlUpKey) { if (ProgramState.devColour > 0) ProgramState.devColour--; else ProgramState.devColour = 16; }
            if (input.ctrlDownKey) { if (ProgramState.devColour < 16) ProgramState.devColour++; else ProgramState.devColour = 0; }

            //Paint the current colour onto the dev image at the cursor
            if (input.enterKey || input.spaceKey)
            {
                ProgramState.devImage[ProgramState.devCursorX, ProgramState.devCursorY] = ProgramState.devColour;
            }

            //Fill
            if (input.fKey)
            {
                // Fill runs only when the colour differs; with equal colours, painted cells would
                // still match and the recursion would not stop.
                if (ProgramState.devImage[ProgramState.devCursorX, ProgramState.devCursorY] != ProgramState.devColour)
                { 
                    beeper.BeepAcknowledge();
                    Fill(ProgramState.devCursorX, ProgramState.devCursorY, ProgramState.devImage[ProgramState.devCursorX, ProgramState.devCursorY], ProgramState.devColour);
                }
            }

            //Eyedropper
            if (input.gKey)
            {
                beeper.BeepAcknowledge();
                ProgramState.devColour = ProgramState.devImage[ProgramState.devCursorX, ProgramState.devCursorY];
            }

            //Output image
            if (input.oKey)
            {
                beeper.BeepAcknowledge();
                Debug.Print("█ Output image █ " + ProgramUtil.GetMillis() + " ████████████████████████████████████");
                // Prints one line per row, 20 rows of 18 comma-separated values, each with a
                // trailing comma: a row of colour 3 prints 3,3,…,3,.
                for (int j = 0; j < 20; j++)
                {
                    string s = "";
                    for (int i = 0; i < 18; i++)
                    {
                        s += ProgramState.devImage[i, j] + ",";
                    }
                    Debug.Print(s);
                }
                Debug.Print("███████████████████████████████████████████████████████████████████████");
            }
        }

        void Fill(int x, int y, short replace, short replaceWith)
        {
            // Recursive four-way flood fill: each in-bounds cell that matches is painted, then its
            // left, right, upper and lower neighbours are tried. Painted cells no longer match,
            // which ends each branch.
            if (x >= 0 && x < 18 && y >= 0 && y < 20 && ProgramState.devImage[x, y] == replace)
            {
                ProgramState.devImage[x, y] = replaceWith;
 
                Fill(x - 1, y, replace, replaceWith);
                Fill(x + 1, y, replace, replaceWith);
                Fill(x, y - 1, replace, replaceWith);
                Fill(x, y + 1, replace, replaceWith);
            }
        }

        void ProcessTimers()
        {
            long t = ProgramUtil.GetMillis();
            // At most one task is replaced per tick, and generation is checked first. A Task in
            // the Created state has not been started, so when both are Created nothing is running
            // and the save file check is repeated.
            if (t >= lastGenerationTime + 100)
            {
                //World generation is complete, prepare a new generator
                if (WriteUtil.generationThread.IsCompleted)
                    WriteUtil.generationThread = new Task(() => WorldGenerator.Start());
                //World saving has completed, get a new saver thread
                else if (WriteUtil.saveThread.IsCompleted)
                    WriteUtil.saveThread = WriteUtil.GetNewSaveThread();

                //If all threads are complete, check if we are no longer saving
                if (WriteUtil.generationThread.Status.Equals(TaskStatus.Created) && WriteUtil.saveThread.Status.Equals(TaskStatus.Created))
                    ReadUtil.CheckForSaveFile();
                
                //Count down the saving tick
                if (ProgramState.savingTick > 0) ProgramState.savingTick--;
                
                lastGenerationTime = t;
            }
        }

        /// <summary>
        /// ResetPlayer runs before LoadWorld, so a failed load leaves the player reset while
        /// staying in the menu.
        /// </summary>
        void ChoosePlay()
        {
            if (ProgramState.worldExists)
            {
                GameUtil.ResetPlayer();

                if (ReadUtil.LoadWorld())
                {
                    beeper.BeepAcknowledge();
                    ProgramUtil.SetMessage(ProgramState.text.GetText("playing"));
                    InitialiseGame();
                    // The loaded position is applied only after InitialiseGame has created fresh
                    // maps.
                    GameUtil.PositionPlayer(GameState.playerX, GameState.playerY, GameState.playerZ);
                    GameUtil.CheckWorldForActiveTiles();
                    ProgramState.mode = Constant.MODE_GAME;
                }
            }
        }

        void InitialiseGame()
        {
            // Game maps are 1024 by 1024. Active tiles hold up to 8192 pairs, with -1 in both
            // fields marking an unused entry.
            GameState.floodFillMap = new bool[1024, 1024];
            GameState.activeTiles = new short[8192, 2];
            for (int i = 0; i < 8192; i++)
            {
                GameState.activeTiles[i, 0] = -1;
                GameState.activeTiles[i, 1] = -1;
            }
            GameState.lastActiveTile = 0;
            GameState.waveMap = new byte[1024, 1024];
        }

        void ChooseGenerate()
        {
            // Generation starts only when the saving countdown is over, no save is running and the
            // generation task has not been started yet. The timer replaces the task with a new one
            // once it completes.
            if (ProgramState.savingTick <= 0 && WriteUtil.saveThread.Status != TaskStatus.Running && WriteUtil.generationThread.Status == TaskStatus.Created)
            {
                beeper.BeepAcknowledge();
                ProgramUtil.SetMessage(ProgramState.text.GetText("generating"));
                GameUtil.ResetPlayer();
                // worldExists is cleared at start, so Continue does nothing until a later save
                // file check finds a world.
                ProgramState.worldExists = false;
                WriteUtil.generationThread.Start();
            }
        }

        void ChooseQuit()
        {
            //Do not quit if world is being saved
            if (WriteUtil.saveThread.Status != TaskStatus.Running)
            {
                beeper.BeepAcknowledge();
                // Config is saved before the mode changes to quit. While a save task is running,
                // the key is ignored.
                WriteUtil.SaveConfig();
                ProgramState.mode = Constant.MODE_QUIT;
            }
        }
    }
}
