/*
 * Turns arrow and plus/minus keys into velocity changes for the player's blimp. What is allowed
 * depends on which component numbers GameUtil reports as installed and on the height playerY.
 * Horizontal steering needs height 2 or more and components 1 and 2; otherwise the blimp slows or
 * drifts. Vertical speed needs component 3 and stays between -0.1 and 0.1. When the blimp is at
 * rest at height 1 or less, C moors into a town and U cycles blimps on ground tile 9.
 */
namespace Game
{
    class FlyingProcessor
    {
        Beeper beeper;
        Input input;

        public FlyingProcessor(Input input, Beeper beeper)
        {
            this.input = input;
            this.beeper = beeper;
        }

        //Public

        public void Process()
        {
            // No flight input is read while GameState.manipulate is set.
            if (!GameState.manipulate)
            {
                ProcessFlying();
            }
        }

        //Local

        void ProcessFlying()
        {
            //Propellor and Rudder established
            if (GameState.playerY >= 2)
            {
                if (GameUtil.ComponentIsPresent(1) && GameUtil.ComponentIsPresent(2))
                {
                    if (input.leftKey)
                    {
                        // Each key press changes speed by 0.1, but only if the result stays within
                        // the blimp's limit from the per-blimp arrays. With a limit of 0.5 and a
                        // speed of 0.45, right would give 0.55, so the speed stays 0.45.
                        if (GameState.playerVelocityX - 0.1f >= -Constant.MAX_HORIZONTAL_VELOCITIES[GameState.playerBlimp])
                            GameState.playerVelocityX -= 0.1f;
                    }
                    if (input.rightKey)
                    {
                        if (GameState.playerVelocityX + 0.1f <= Constant.MAX_HORIZONTAL_VELOCITIES[GameState.playerBlimp])
                            GameState.playerVelocityX += 0.1f;
                    }

                    if (input.upKey)
                    {
                        if ((GameState.playerVelocityZ - 0.1f >= -Constant.MAX_LONGITUDINAL_VELOCITIES[GameState.playerBlimp]))
                            GameState.playerVelocityZ -= 0.1f;
                    }
                    if (input.downKey)
                    {
                        if ((GameState.playerVelocityZ + 0.1f <= Constant.MAX_LONGITUDINAL_VELOCITIES[GameState.playerBlimp]))
                            GameState.playerVelocityZ += 0.1f;
                    }
                }
                //Coast to a gentle middling pause and descend
                else
                {
                    //Come to a middling gliding halt horizontally
                    if (GameState.playerVelocityX > 0)
                    {
                        // Without steering, a positive X speed drops by 0.1 each frame.
                        GameState.playerVelocityX -= 0.1f;
                    }

                    //Anchor acts as a brake
                    if (GameUtil.ComponentIsPresent(4))
                    {
                        //Drag slows horizontal velocity
                        if (GameState.playerVelocityX < 0)
                        {
                            // With component 4, negative X speed and Z speed of either sign also
                            // move 0.1 toward zero each frame.
                            GameState.playerVelocityX += 0.1f;
                        }
                        if (GameState.playerVelocityZ > 0)
                        {
                            GameState.playerVelocityZ -= 0.1f;
                        }
                        if (GameState.playerVelocityZ < 0)
                        {
                            GameState.playerVelocityZ += 0.1f;
                        }
                    }
                    //Drift without a brake
                    else
                    {
                        // Without component 4 the X speed is set to -0.1 every frame, whatever it
                        // was before.
                        GameState.playerVelocityX = -0.1f;
                    }
                }
            }
            else
            {
                //Instant stop is required if we land horizontally
                GameState.playerVelocityX = GameState.playerVelocityZ = 0;
            }

            //Balloon established
            if (GameUtil.ComponentIsPresent(3))
            {
                if (input.plusKey)
                {
                    // Climb speed can only be raised to 0.1, and only while playerY is under the
                    // ceiling. The ceiling is 20, or 30 when two or more component 3 are
                    // installed.
                    if (GameState.playerVelocityY + 0.1f <= 0.1f)
                    {
                        //Raise the ceiling with two of these components
                        int ceiling = GameUtil.CountComponents(3) >= 2 ? 30 : 20;

                        if (GameState.playerY < ceiling) GameState.playerVelocityY += 0.1f;
                    }
                }

                if (input.minusKey)
                {
                    if (GameState.playerVelocityY - 0.1f >= -0.1f)
                        GameState.playerVelocityY -= 0.1f;
                }
            }
            //Balloon damaged, sink
            else
            {
                // Without component 3 the blimp sinks at up to -0.1 until playerY reaches 0.
                if (GameState.playerVelocityY - 0.1f >= -0.1f && GameState.playerY > 0)
                    GameState.playerVelocityY -= 0.1f;
            }

            //Land on ground?
            if (!GameUtil.PlayerIsMoving() && GameState.playerY <= 1)
            {
                //Through mooring
                if (input.cKey && GameState.hoveringOverTown > -1)
                {
                    //Anchor established?
                    if (GameUtil.ComponentIsPresent(4))
                    {
                        beeper.BeepAcknowledge();
                        // Mooring needs the blimp at rest at height 1 or less, a town below
                        // (hoveringOverTown -1 means none) and component 4. The town index becomes
                        // inSettlement before the perspective changes to 3.
                        GameState.inSettlement = GameState.hoveringOverTown;
                        GameUtil.SetPerspective(3);
                    }
                    //Warn user
                    else
                    {
                        beeper.BeepError();
                        ProgramUtil.SetWarning(ProgramState.text.GetText("warnNoAnchor"));
                    }
                }

                //Switch blimp at an airfield
                if (input.uKey && GameState.groundMap[GameState.playerX, GameState.playerZ] == 9)
                {
                    beeper.BeepAcknowledge();
                    // Blimp numbers cycle 0, 1, 2 and then back to 0.
                    byte blimp = (byte)(GameState.playerBlimp + 1);
                    if (blimp > 2) blimp = 0;
                    GameUtil.SetBlimp(blimp);
                }
            }
        }
    }
}
