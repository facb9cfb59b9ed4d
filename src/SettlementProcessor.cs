/*
 * Runs one tick of the settlement view: side-scrolling walking with animation frames, finding
 * which town object the player stands in front of, acting on interaction keys, and stepping the
 * timers for idle animation, the marker readout, item searching and speech bubbles. Movement,
 * post-movement and interactions are skipped while a shop is open, but the timers always run.
 * ProcessPostMovement must follow movement, because interactions read the inFrontOfObject it sets.
 * Each timer is throttled by its own timestamp.
 */
using System;

namespace Game
{
    class SettlementProcessor
    {
        long lastMoveTime;
        long lastMarkerReadoutUnfurlTime;
        long lastFindItemTime;
        long lastSpeechBubbleTime;

        Beeper beeper;
        Input input;

        /// <summary>
        /// One generator is shared by all instances and seeded once by the static constructor.
        /// </summary>
        static readonly Random random;

        static SettlementProcessor () => random = new Random ();

        public SettlementProcessor (Input input, Beeper beeper)
        {
            this.input = input;
            this.beeper = beeper;
        }

        public void Process ()
        {
            long millis = ProgramUtil.GetMillis ();
            // While GameState.shopping is set, keys are ignored here and only the timers advance.
            if (!GameState.shopping)
            {
                ProcessMovement (millis);
                ProcessPostMovement ();
                ProcessInteractions ();
            }
            ProcessTimers (millis);
        }

        void ProcessMovement (long currentTime)
        {
            if (input.leftKey)
            {
                GameState.playerAvatar.facingLeft = true;
                // The walking range is -160 to 160 on the street, narrowed to -50 to 50 while
                // inside an object (inObject > -1). townX stops at the bound.
                if (GameState.townX > (GameState.inObject > -1 ? -50 : -160))
                {
                    GameState.townX--;
                    // Left-walking frames cycle from 6 to 10. A frame below 6, such as idle or a
                    // right-walk frame, jumps to 6, and a frame past 10 wraps to 6.
                    GameState.characterFrame++;
                    if (GameState.characterFrame < 6)
                    {
                        GameState.characterFrame = 6;
                    }
                    if (GameState.characterFrame > 10)
                    {
                        GameState.characterFrame = 6;
                    }
                    // Recording the move time restarts the idle timers in ProcessTimers and hides
                    // the marker readout until the player stands still again.
                    lastMoveTime = currentTime;
                    GameState.showMarkerReadout = false;
                }
            }
            // Left and right are both checked, so holding both within the bounds gives no net
            // movement and leaves the player facing right.
            if (input.rightKey)
            {
                GameState.playerAvatar.facingLeft = false;
                if (GameState.townX < (GameState.inObject > -1 ? 50 : 160))
                {
                    // After the increment, any value above 5 becomes 1, so the right-walking
                    // frames cycle from 1 to 5. For example, 0 becomes 1, 5 wraps to 1, and a
                    // left-walk frame such as 8 also resets to 1.
                    GameState.townX++;
                    GameState.characterFrame++;
                    if (GameState.characterFrame > 6)
                    {
                        GameState.characterFrame = 1;
                    }
                    if (GameState.characterFrame > 5)
                    {
                        GameState.characterFrame = 1;
                    }
                    lastMoveTime = currentTime;
                    GameState.showMarkerReadout = false;
                }
            }
        }

        void ProcessPostMovement ()
        {
            // The camera follows the player horizontally at a fixed height of 10.
            GameState.townCamX = GameState.townX;
            GameState.townCamY = 10;
            // The player is placed at depth 1 while objects use their own z, so positions are
            // compared in screen space.
            GameState.characterDrawX = ObjectDrawUtil.CalcPseudo3dX (GameState.townX, 1);
            GameState.characterDrawY = ObjectDrawUtil.CalcPseudo3dY (0);
            GameState.inFrontOfObject = -1;
            // If several foreground objects fall within 12 columns of the player, the last in
            // array order wins, and types 19 and 20 never count. For example, with the character
            // drawn at 40, an object drawn at 50 qualifies and one at 52 does not.
            for (int o = 0; o < GameUtil.GetCurrentForegroundObjects ().Length; o++)
            {
                TownObject obj = GameUtil.GetCurrentForegroundObjects () [o];
                int objDrawX = ObjectDrawUtil.CalcPseudo3dX (obj.x, obj.z);
                if (objDrawX > GameState.characterDrawX - 12 && objDrawX < GameState.characterDrawX + 12)
                {
                    switch (obj.type)
                    {
                        case 19:
                        case 20:
                            break;
                        default:
                            GameState.inFrontOfObject = o;
                            break;
                    }
                }
            }
        }

        void ProcessInteractions ()
        {
            // Down leaves the current object and places the player on the street at that object's
            // x.
            if (input.downKey && GameState.inObject > -1)
            {
                beeper.BeepAcknowledge ();
                int leftObject = GameState.inObject;
                GameState.inObject = -1;
                // Reads the object through the index saved before inObject was cleared.
                GameState.townX = GameUtil.GetCurrentForegroundObjects () [leftObject].x;
            }
            // Up or space acts on the object in front. Types 6, 7 and 8 are entered, and townX
            // resets to 0 inside the narrower range. Types 9, 11, 12, 13 and unlisted types do
            // nothing.
            if ((input.upKey || input.spaceKey) && GameState.inFrontOfObject > -1)
            {
                short type = GameUtil.GetCurrentForegroundObjects () [GameState.inFrontOfObject].type;
                switch (type)
                {
                    case 6:
                    case 7:
                    case 8:
                        beeper.BeepAcknowledge ();
                        GameState.townX = 0;
                        GameState.inObject = GameState.inFrontOfObject;
                        break;
                    case 9:
                    case 11:
                    case 12:
                    case 13:
                        break;
                    case 17:
                        // While findItemTicks is above 0, a search always finds nothing. Otherwise
                        // there is a 1 in 16 chance of a random barrel item, after which searching
                        // is blocked for 128 ticks, about 12.8 s at the 100 ms step in
                        // ProcessTimers.
                        if (GameState.findItemTicks > 0)
                        {
                            beeper.BeepMessage ();
                            ProgramUtil.SetMessage (ProgramState.text.GetText ("foundNothing"));
                        }
                        else if (random.Next (16) == 0)
                        {
                            beeper.BeepAcknowledge ();
                            short randomItem = Constant.RANDOM_BARREL_ITEMS[random.Next (Constant.RANDOM_BARREL_ITEMS.Length)];
                            ProgramUtil.SetMessage (ProgramState.text.GetText ("found") + ProgramState.text.GetOnTileName (randomItem));
                            InventoryUtil.Give (GameState.inventory, randomItem);
                            GameState.findItemTicks = 128;
                        }
                        else
                        {
                            beeper.BeepMessage ();
                            ProgramUtil.SetMessage (ProgramState.text.GetText ("foundNothing"));
                        }
                        break;
                    case 14:
                        // ProcessTimers clears the bubble when speechBubbleTick runs out.
                        GameUtil.SetSpeechBubble (SpeechUtil.GetSpeech (), Constant.NPC);
                        break;
                    case 10:
                        beeper.BeepAcknowledge ();
                        GameUtil.SetSpeechBubble (ProgramState.text.GetText ("mow"), Constant.CATTO);
                        break;
                    case 16:
                        // The title and menu table are set before shopping, which stops movement
                        // and interactions here from the next tick.
                        GameState.shopTitle = ProgramState.text.GetText ("suppliesShop");
                        GameState.shopMenu = Constant.SUPPLIES_SHOP_MENU;
                        GameState.shopping = true;
                        break;
                    case 15:
                        GameState.shopTitle = ProgramState.text.GetText ("foodShop");
                        GameState.shopMenu = Constant.FOOD_SHOP_MENU;
                        GameState.shopping = true;
                        break;
                }
            }
            // b, o or c switches to perspective 1 and sets inSettlement to -1. This is checked
            // even inside an object, after any interaction in the same tick.
            if (input.bKey || input.oKey || input.cKey)
            {
                beeper.BeepAcknowledge ();
                GameUtil.SetPerspective (1);
                GameState.inSettlement = -1;
            }
        }

        void ProcessTimers (long currentTime)
        {
            // After 100 ms without moving, a walking frame settles to the standing frame of its
            // direction: 6 for left frames, 1 for right frames. Frame 0 is left alone.
            if (currentTime > lastMoveTime + 100 && GameState.characterFrame >= 6)
            {
                GameState.characterFrame = 6;
            }
            else if (currentTime > lastMoveTime + 100 && GameState.characterFrame >= 1)
            {
                GameState.characterFrame = 1;
            }
            // After a full second idle, the frame becomes 0 whatever the direction.
            if (currentTime > lastMoveTime + 1000)
            {
                GameState.characterFrame = 0;
            }
            // After 500 ms standing still, the readout shows and unfurls one level every 50 ms, up
            // to 255. Any move resets it to 0.
            if (currentTime >= lastMoveTime + 500)
            {
                GameState.showMarkerReadout = true;
                if (currentTime > lastMarkerReadoutUnfurlTime + 50)
                {
                    if (GameState.readoutUnfurlLevel < 255)
                    {
                        GameState.readoutUnfurlLevel++;
                    }
                    lastMarkerReadoutUnfurlTime = currentTime;
                }
            }
            else
            {
                GameState.readoutUnfurlLevel = 0;
            }
            // findItemTicks and speechBubbleTick each count down once per 100 ms on their own
            // timestamps.
            if (currentTime >= lastFindItemTime + 100)
            {
                if (GameState.findItemTicks > 0)
                {
                    GameState.findItemTicks--;
                }
                lastFindItemTime = currentTime;
            }
            if (currentTime >= lastSpeechBubbleTime + 100)
            {
                if (GameState.speechBubbleTick > 0)
                {
                    GameState.speechBubbleTick--;
                }
                else
                {
                    // The bubble is cleared on the first step after the tick has reached 0.
                    GameState.speechBubble = null;
                }
                lastSpeechBubbleTime = currentTime;
            }
        }
    }
}
