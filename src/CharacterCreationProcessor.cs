/*
 * Runs one frame of the character creation screen. Arrow keys and Enter move a cursor over eight
 * options: option 0 edits the avatar name through the shared typed string, and options 1 to 7
 * cycle a shape or colour of GameState.playerAvatar with left and right. The selected option is
 * kept in GameState.characterCreationOption. lastMenuOption holds the previous selection, so name
 * editing starts and ends only on the frame the selection changes. The form is handled before the
 * C key check, so a frame's edits are applied before the perspective switch.
 */
namespace Game
{
    class CharacterCreationProcessor
    {
        Beeper beeper;
        Input input;
        /// <summary>
        /// Starts at -1, which matches no option, so the first frame always counts as a change. If
        /// the saved option is 0, name typing is switched on at once.
        /// </summary>
        short lastMenuOption = - 1;

        public CharacterCreationProcessor(Input input, Beeper beeper)
        {
            this.input = input;
            this.beeper = beeper;
        }

        //Public

        public void Process()
        {
            ProcessForm();
            ProcessGeneral();
        }

        //Local

        void ProcessForm()
        {
            // Navigation works on a local copy that is written back only when it differs from
            // lastMenuOption, so the tracking field and GameState always move together.
            short o = GameState.characterCreationOption;
            bool beginTyping = false, stopTyping = false;

            //First time entering menu, in which case set the typed string to player's name and let user edit
            if (ProgramState.typedString == null) ProgramState.typedString = GameState.playerAvatar.name;

            // Up and down wrap over options 0 to 7: up at 0 gives 7, and down at 7 gives 0.
            // Pressing both in one frame cancels the move but still beeps twice.
            if (input.upKey)
            {
                beeper.BeepAcknowledge();
                if (o > 0) o--;
                else o = 7;
            }

            // Enter steps forward like the down key, so confirming the name moves off option 0 and
            // triggers the name commit below.
            if (input.downKey || input.enterKey)
            {
                beeper.BeepAcknowledge();
                if (o < 7) o++;
                else o = 0;
            }

            //Option changed
            if (lastMenuOption != o)
            {
                //Began changing the name
                if (o == 0) beginTyping = true;
                //Stopped changing the name
                if (lastMenuOption == 0 && o != 0) stopTyping = true;

                lastMenuOption = o;
                GameState.characterCreationOption = o;

                //Save or restore name
                if (beginTyping)
                {
                    // Entering option 0 reloads the typed buffer from the stored name, so text
                    // left over from an earlier edit is replaced.
                    ProgramState.typedString = GameState.playerAvatar.name;
                    ProgramState.typing = true;
                }
                else if (stopTyping)
                {
                    // Leaving option 0 commits the typed text only after it passes through
                    // GameUtil.SanitizeName. The typing flag is cleared in the same step, so the
                    // name and the flag change together.
                    GameState.playerAvatar.name = GameUtil.SanitizeName(ProgramState.typedString);
                    ProgramState.typing = false;
                }
            }

            //Player avatar customisation
            if (input.leftKey)
            {
                beeper.BeepAcknowledge();

                //Change between two hair types
                if (GameState.characterCreationOption == 1)
                {
                    // Shape types wrap within fixed ranges: hair and eye types cycle through 0 and
                    // 1, and mouth type cycles through 0 to 4. Stepping left from 0 lands on the
                    // top value.
                    if (GameState.playerAvatar.hairType > 0)
                        GameState.playerAvatar.hairType--;
                    else
                        GameState.playerAvatar.hairType = 1;
                }
                //Change between two eye types
                else if (GameState.characterCreationOption == 2)
                {
                    if (GameState.playerAvatar.eyeType > 0)
                        GameState.playerAvatar.eyeType--;
                    else
                        GameState.playerAvatar.eyeType = 1;
                }
                //Change between five mouth types
                else if (GameState.characterCreationOption == 3)
                {
                    if (GameState.playerAvatar.mouthType > 0)
                        GameState.playerAvatar.mouthType--;
                    else
                        GameState.playerAvatar.mouthType = 4;
                }
                //Change between face colours
                else if (GameState.characterCreationOption == 4)
                {
                    // Colours are stored as values, not indexes. The current colour's position in
                    // the permitted array is looked up, moved one step and mapped back to a value.
                    // With four colours, position 0 goes to 3, and any position of 0 or below
                    // wraps to the last entry.
                    int ix = ProgramUtil.GetPositionInArray(Constant.PERMITTED_FACE_COLOURS, GameState.playerAvatar.skinColour);
                    if (ix > 0) ix--; else ix = Constant.PERMITTED_FACE_COLOURS.Length - 1;
                    GameState.playerAvatar.skinColour = Constant.PERMITTED_FACE_COLOURS[ix];
                }
                //Change between eye colours
                else if (GameState.characterCreationOption == 5)
                {
                    int ix = ProgramUtil.GetPositionInArray(Constant.PERMITTED_EYE_COLOURS, GameState.playerAvatar.eyeColour);
                    if (ix > 0) ix--; else ix = Constant.PERMITTED_EYE_COLOURS.Length - 1;
                    GameState.playerAvatar.eyeColour = Constant.PERMITTED_EYE_COLOURS[ix];
                }
                //Change between hair colours
                else if (GameState.characterCreationOption == 6)
                {
                    int ix = ProgramUtil.GetPositionInArray(Constant.PERMITTED_HAIR_COLOURS, GameState.playerAvatar.hairColour);
                    if (ix > 0) ix--; else ix = Constant.PERMITTED_HAIR_COLOURS.Length - 1;
                    GameState.playerAvatar.hairColour = Constant.PERMITTED_HAIR_COLOURS[ix];
                }
                //Change between mouth colours
                else if (GameState.characterCreationOption == 7)
                {
                    int ix = ProgramUtil.GetPositionInArray(Constant.PERMITTED_MOUTH_COLOURS, GameState.playerAvatar.mouthColour);
                    if (ix > 0) ix--; else ix = Constant.PERMITTED_MOUTH_COLOURS.Length - 1;
                    GameState.playerAvatar.mouthColour = Constant.PERMITTED_MOUTH_COLOURS[ix];
                }
            }

            //Player avatar customisation
            if (input.rightKey)
            {
                beeper.BeepAcknowledge();

                if (GameState.characterCreationOption == 1)
                {
                    // Right mirrors left: below the top value the type goes up by one, and at the
                    // top it returns to 0, so mouth type 4 becomes 0.
                    if (GameState.playerAvatar.hairType < 1)
                        GameState.playerAvatar.hairType++;
                    else
                        GameState.playerAvatar.hairType = 0;
                }
                else if (GameState.characterCreationOption == 2)
                {
                    if (GameState.playerAvatar.eyeType < 1)
                        GameState.playerAvatar.eyeType++;
                    else
                        GameState.playerAvatar.eyeType = 0;
                }
                else if (GameState.characterCreationOption == 3)
                {
                    if (GameState.playerAvatar.mouthType < 4)
                        GameState.playerAvatar.mouthType++;
                    else
                        GameState.playerAvatar.mouthType = 0;
                }
                else if (GameState.characterCreationOption == 4)
                {
                    // Moving right, the last position wraps to 0. With four colours, position 3
                    // becomes 0 and position 1 becomes 2.
                    int ix = ProgramUtil.GetPositionInArray(Constant.PERMITTED_FACE_COLOURS, GameState.playerAvatar.skinColour);
                    if (ix < Constant.PERMITTED_FACE_COLOURS.Length - 1) ix++; else ix = 0;
                    GameState.playerAvatar.skinColour = Constant.PERMITTED_FACE_COLOURS[ix];
                }
                else if (GameState.characterCreationOption == 5)
                {
                    int ix = ProgramUtil.GetPositionInArray(Constant.PERMITTED_EYE_COLOURS, GameState.playerAvatar.eyeColour);
                    if (ix < Constant.PERMITTED_EYE_COLOURS.Length - 1) ix++; else ix = 0;
                    GameState.playerAvatar.eyeColour = Constant.PERMITTED_EYE_COLOURS[ix];
                }
                else if (GameState.characterCreationOption == 6)
                {
                    int ix = ProgramUtil.GetPositionInArray(Constant.PERMITTED_HAIR_COLOURS, GameState.playerAvatar.hairColour);
                    if (ix < Constant.PERMITTED_HAIR_COLOURS.Length - 1) ix++; else ix = 0;
                    GameState.playerAvatar.hairColour = Constant.PERMITTED_HAIR_COLOURS[ix];
                }
                else if (GameState.characterCreationOption == 7)
                {
                    int ix = ProgramUtil.GetPositionInArray(Constant.PERMITTED_MOUTH_COLOURS, GameState.playerAvatar.mouthColour);
                    if (ix < Constant.PERMITTED_MOUTH_COLOURS.Length - 1) ix++; else ix = 0;
                    GameState.playerAvatar.mouthColour = Constant.PERMITTED_MOUTH_COLOURS[ix];
                }
            }
        }

        void ProcessGeneral()
        {
            //Leave avatar creation
            if (input.cKey)
            {
                beeper.BeepAcknowledge();
                // This does not run the name commit above. The name is stored only when the cursor
                // leaves option 0.
                GameUtil.SetPerspective(Constant.MAP_TYPE_OUTWARD); //Default
            }
        }
    }
}
