/*
 * Advances the town scene by one tick from key state. Walking moves townX and steps the walk-cycle
 * frame, the camera follows, the foreground object beside the player is recorded, and keys enter
 * or leave huts, search barrels or switch perspective. Process runs the steps in a fixed order:
 * interactions read the inFrontOfObject computed from this tick's position, and the timers run
 * last so idle checks see the latest lastMoveTime. Results go to the shared GameState.
 */
using System;

namespace Game
{
    class TownProcessor
    {
        /// <summary>
        /// Time of the last actual step; it drives the idle frame reset and when the readout
        /// appears. It starts at 0, so the first tick already counts as idle.
        /// </summary>
        private long lastMoveTime;
        /// <summary>
        /// Throttle stamps: one readout unfurl level per 50 ms and one barrel cooldown tick per 100
        /// ms.
        /// </summary>
        private long lastMarkerReadoutUnfurlTime;
        private long lastFindItemTime;
        private Beeper beeper;
        private Input input;
        /// <summary>
        /// Static, so all instances draw from one generator.
        /// </summary>
        private static readonly Random random;

        static TownProcessor()
        {
            random = new Random();
        }

        public TownProcessor(Input input, Beeper beeper)
        {
            this.input = input;
            this.beeper = beeper;
        }

        public void Process()
        {
            long currentTime = ProgramUtil.GetMillis();
            ProcessMovement(currentTime);
            ProcessPostMovement();
            ProcessInteractions();
            ProcessGeneral();
            ProcessTimers(currentTime);
        }

        private void ProcessMovement(long currentTime)
        {
            if (input.leftKey)
            {
                GameState.playerAvatar.facingLeft = true;
                // The range is ±50 inside an object and ±160 outside. townX moves one unit per
                // call, so walking speed follows the tick rate.
                int minX = GameState.inObject > -1 ? -50 : -160;
                if (GameState.townX > minX)
                {
                    GameState.townX -= 1;
                    // The left cycle runs frames 6 to 10: a frame below 6 jumps to 6, and 11 wraps
                    // to 6.
                    GameState.characterFrame++;
                    if (GameState.characterFrame < 6)
                    {
                        GameState.characterFrame = 6;
                    }

                    if (GameState.characterFrame > 10)
                    {
                        GameState.characterFrame = 6;
                    }

                    this.lastMoveTime = currentTime;
                    GameState.showMarkerReadout = false;
                }
            }

            // With both keys held, this step undoes the left one, so townX is unchanged and the
            // player ends facing right.
            if (input.rightKey)
            {
                GameState.playerAvatar.facingLeft = false;
                int maxX = GameState.inObject > -1 ? 50 : 160;
                if (GameState.townX < maxX)
                {
                    GameState.townX += 1;
                    // The right cycle runs frames 1 to 5. From 5 the frame becomes 6 and the
                    // second test resets it to 1; a left-cycle frame also resets to 1, and 0
                    // becomes 1.
                    GameState.characterFrame++;

                    if (GameState.characterFrame > 6)
                    {
                        GameState.characterFrame = 1;
                    }

                    if (GameState.characterFrame > 5)
                    {
                        GameState.characterFrame = 1;
                    }

                    this.lastMoveTime = currentTime;
                    GameState.showMarkerReadout = false;
                }
            }
        }

        private void ProcessPostMovement()
        {
            GameState.townCamX = GameState.townX;
            GameState.townCamY = 10;

            // With z 1 the camera term cancels townX, so the player's screen x is midScreenX.
            GameState.characterDrawX = TownDrawUtil.CalcPseudo3dX(GameState.townX, 1);
            GameState.characterDrawY = TownDrawUtil.CalcPseudo3dY(0);

            GameState.inFrontOfObject = -1;
            // Keeps the last foreground object whose projected x is within 11 cells of the player.
            // When several qualify the highest index wins, and -1 means none.
            for (int i = 0; i < GameUtil.GetCurrentForegroundObjects().Length; i++)
            {
                TownObject townObject = GameUtil.GetCurrentForegroundObjects()[i];
                int townObject3dScreenX = TownDrawUtil.CalcPseudo3dX(townObject.x, townObject.z);

                if (townObject3dScreenX > GameState.characterDrawX - 12 && townObject3dScreenX < GameState.characterDrawX + 12)
                {
                    GameState.inFrontOfObject = i;
                }
            }
        }

        private void ProcessInteractions()
        {
            if (input.bKey || input.oKey)
            {
                beeper.BeepAcknowledge();
                GameState.inSettlement = -1;
                GameState.perspective = 1;
            }

            if (input.downKey)
            {
                if (GameState.inObject > -1)
                {
                    beeper.BeepAcknowledge();
                    // Puts the player at the x of the object being left, whose index was stored on
                    // entry.
                    int objectIndex = GameState.inObject;
                    GameState.inObject = -1;
                    GameState.townX = GameUtil.GetCurrentForegroundObjects()[objectIndex].x;
                }
            }

            if (input.upKey || input.spaceKey)
            {
                if (GameState.inFrontOfObject > -1)
                {
                    short objectType = GameUtil.GetCurrentForegroundObjects()[GameState.inFrontOfObject].type;

                    if (objectType == Constant.OBJECT_TYPE_HUT)
                    {
                        beeper.BeepAcknowledge();
                        // Inside the hut, townX restarts at 0, and the hut's index is kept for the
                        // exit.
                        GameState.townX = 0;
                        GameState.inObject = GameState.inFrontOfObject;
                    }
                    else if (objectType == Constant.OBJECT_TYPE_BARREL)
                    {
                        // While the cooldown runs, every search reports nothing without rolling.
                        if (GameState.findItemTicks > 0)
                        {
                            beeper.BeepMessage();
                            ProgramUtil.SetMessage(ProgramState.text.GetText("foundNothing"));
                        }
                        else
                        {
                            // One chance in 16. A hit picks a uniform item and sets 128 cooldown
                            // ticks, and ProcessTimers removes at most one tick per 100 ms, so the
                            // cooldown lasts at least 12.8 s.
                            if (random.Next(16) == 0)
                            {
                                beeper.BeepAcknowledge();

                                short foundItem = Constant.RANDOM_BARREL_ITEMS[random.Next(Constant.RANDOM_BARREL_ITEMS.Length)];
                                ProgramUtil.SetMessage(ProgramState.text.GetText("found") + ProgramState.text.GetOnTileName(foundItem));
                                
                                InventoryUtil.Give(GameState.inventory, foundItem);
                                GameState.findItemTicks = 128;
                            }
                            else
                            {
                                beeper.BeepMessage();
                                ProgramUtil.SetMessage(ProgramState.text.GetText("foundNothing"));
                            }
                        }
                    }
                }
            }    
        }

        /// <summary>
        /// If several keys are held, the later test wins: p over e over o or c.
        /// </summary>
        private void ProcessGeneral()
        {
            if (input.oKey || input.cKey)
            {
                beeper.BeepAcknowledge();
                GameState.inSettlement = -1;
                GameState.perspective = 1;
            }
            if (input.eKey)
            {
                beeper.BeepAcknowledge();
                GameState.inSettlement = -1;
                GameState.perspective = 2;
            }
            if (input.pKey)
            {
                beeper.BeepAcknowledge();
                GameState.inSettlement = -1;
                GameState.perspective = 4;
            }
        }

        private void ProcessTimers(long currentTime)
        {
            // After 100 ms without a step, a walking frame snaps to its cycle start (6 left, 1
            // right). After 1000 ms the later test sets frame 0.
            if (currentTime > (this.lastMoveTime + 100))
            {
                if (GameState.characterFrame >= 6)
                {
                    GameState.characterFrame = 6;
                }
                else if (GameState.characterFrame >= 1)
                {
                    GameState.characterFrame = 1;
                }
            }

            if (currentTime > (this.lastMoveTime + 1000))
            {
                GameState.characterFrame = 0;
            }

            // From 500 ms after the last step the readout shows and gains one level per 50 ms,
            // capped at 255. Any step within the last 500 ms resets it to 0.
            if (currentTime >= (this.lastMoveTime + 500))
            {
                GameState.showMarkerReadout = true;
                if (currentTime > (this.lastMarkerReadoutUnfurlTime + 50))
                {
                    if (GameState.readoutUnfurlLevel < 255)
                    {
                        GameState.readoutUnfurlLevel += 1;
                    }

                    this.lastMarkerReadoutUnfurlTime = currentTime;
                }
            }
            else
            {
                GameState.readoutUnfurlLevel = 0;
            }

            if (currentTime >= (this.lastFindItemTime + 100))
            {
                if (GameState.findItemTicks > 0)
                {
                    GameState.findItemTicks -= 1;
                }

                this.lastFindItemTime = currentTime;
            }
        }
    }
}
