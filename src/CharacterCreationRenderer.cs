/*
 * Renders the character-creation screen from shared static state: a background panel with a title,
 * a framed preview of the player's face, and a column of editable fields. Draw calls the three
 * parts in a fixed order so each one paints over the previous. The fields read
 * GameState.playerAvatar and GameState.characterCreationOption. While option 0 is selected, the
 * name row shows ProgramState.typedString with a blinking cursor instead of the stored name. A
 * flashing ↔ marker beside the selected row and a continue button finish the screen.
 */
namespace Game
{
    class CharacterCreationRenderer
    {

        /// <summary>
        /// Order matters: the background box is drawn first, and the portrait and controls are
        /// painted on top of it.
        /// </summary>
        public void Draw()
        {
            DrawBackground();
            DrawPortrait();
            DrawControls();
        }

        private void DrawBackground()
        {
            // The panel is inset 4 columns and 8 rows from each screen edge, and the title sits
            // two columns and one row inside its top-left corner.
            GeneralDrawUtil.DrawBox(ProgramState.neutralInterfaceColour, 4, 8, ProgramState.screenWidth - 4, ProgramState.screenHeight - 8);
            GeneralDrawUtil.DrawText(ProgramState.text.GetText("createCharacter"), 6, 9);
        }

        private void DrawPortrait()
        {
            // The outer box and the inner box, one cell smaller on every side, form a frame whose
            // inner top-left corner (7, 12) is where the face is drawn.
            GeneralDrawUtil.DrawBox(0, 6, 11, 16, 18);
            GeneralDrawUtil.DrawBox(9, 7, 12, 15, 17);
            FaceDrawUtil.DrawFace(GameState.playerAvatar, 7, 12);
        }

        private void DrawControls()
        {
            // Option 0 means the name is being edited, so the live typed text is shown instead of
            // the avatar's stored name.
            if (GameState.characterCreationOption == 0)
            {
                string name = ProgramState.text.GetText("name") + ProgramState.typedString;
                GeneralDrawUtil.DrawText(name, ProgramState.midScreenX, 10);
                if (ProgramState.flash)
                {
                    // The cursor goes one cell past the end of label plus text. With a 6-character
                    // label and "Ann" typed, it lands at midScreenX + 9. It is drawn only while
                    // flash is set, so it blinks.
                    GeneralDrawUtil.DrawCharacter(1, '▌', ProgramState.midScreenX + name.Length, 10);
                }
            }
            else
            {
                GeneralDrawUtil.DrawText(ProgramState.text.GetText("name") + GameState.playerAvatar.name, ProgramState.midScreenX, 10);
            }
            GeneralDrawUtil.DrawText(ProgramState.text.GetText("hairType") + GameState.playerAvatar.hairType, ProgramState.midScreenX, 12);
            GeneralDrawUtil.DrawText(ProgramState.text.GetText("eyeType") + GameState.playerAvatar.eyeType, ProgramState.midScreenX, 14);
            GeneralDrawUtil.DrawText(ProgramState.text.GetText("mouthType") + GameState.playerAvatar.mouthType, ProgramState.midScreenX, 16);

            // skin
            GeneralDrawUtil.DrawText(ProgramState.text.GetText("skinColour"), ProgramState.midScreenX, 18);
            // step is the column offset of each swatch. Each permitted colour is drawn as a solid
            // block, using the colour for both foreground and background, and ↑ marks the one
            // matching the avatar on the row below. If the avatar's colour is not in the list, no
            // arrow appears. The eye, hair and mouth sections below repeat this pattern three rows
            // apart.
            int step = 0;
            foreach (short colour in Constant.PERMITTED_FACE_COLOURS)
            {
                GeneralDrawUtil.DrawCharacter(colour, colour, '█', ProgramState.midScreenX + step, 19);
                if (GameState.playerAvatar.skinColour == colour)
                {
                    GeneralDrawUtil.DrawCharacter(1, '↑', ProgramState.midScreenX + step, 20);
                }
                step++;
            }

            // eyes
            GeneralDrawUtil.DrawText(ProgramState.text.GetText("eyeColour"), ProgramState.midScreenX, 21);
            step = 0;
            foreach (short colour in Constant.PERMITTED_EYE_COLOURS)
            {
                GeneralDrawUtil.DrawCharacter(colour, colour, '█', ProgramState.midScreenX + step, 22);
                if (GameState.playerAvatar.eyeColour == colour)
                {
                    GeneralDrawUtil.DrawCharacter(1, '↑', ProgramState.midScreenX + step, 23);
                }
                step++;
            }

            // hair
            GeneralDrawUtil.DrawText(ProgramState.text.GetText("hairColour"), ProgramState.midScreenX, 24);
            step = 0;
            foreach (short colour in Constant.PERMITTED_HAIR_COLOURS)
            {
                GeneralDrawUtil.DrawCharacter(colour, colour, '█', ProgramState.midScreenX + step, 25);
                if (GameState.playerAvatar.hairColour == colour)
                {
                    GeneralDrawUtil.DrawCharacter(1, '↑', ProgramState.midScreenX + step, 26);
                }
                step++;
            }

            // mouth
            GeneralDrawUtil.DrawText(ProgramState.text.GetText("mouthColour"), ProgramState.midScreenX, 27);
            step = 0;
            foreach (short colour in Constant.PERMITTED_MOUTH_COLOURS)
            {
                GeneralDrawUtil.DrawCharacter(colour, colour, '█', ProgramState.midScreenX + step, 28);
                if (GameState.playerAvatar.mouthColour == colour)
                {
                    GeneralDrawUtil.DrawCharacter(1, '↑', ProgramState.midScreenX + step, 29);
                }
                step++;
            }

            // Maps the selected option to the row of its label. Rows 10 to 18 step by two for the
            // name, the three types and the skin colour. The three remaining colour sections each
            // take three rows (label, swatches, arrow), giving 21, 24 and 27. Every value above 6
            // falls through to 27.
            int optionPositionY;
            switch (GameState.characterCreationOption)
            {
                case 0:
                    optionPositionY = 10;
                    break;
                case 1:
                    optionPositionY = 12;
                    break;
                case 2:
                    optionPositionY = 14;
                    break;
                case 3:
                    optionPositionY = 16;
                    break;
                case 4:
                    optionPositionY = 18;
                    break;
                case 5:
                    optionPositionY = 21;
                    break;
                case 6:
                    optionPositionY = 24;
                    break;
                default:
                    optionPositionY = 27;
                    break;
            }
            // The marker sits one column left of the field labels and alternates between colour 1
            // and the neutral interface colour on each flash.
            GeneralDrawUtil.DrawCharacter(ProgramState.flash ? (short)1 : ProgramState.neutralInterfaceColour, '↔', ProgramState.midScreenX - 1, optionPositionY);

            // The button uses the action colour only when the stored avatar name is non-empty and
            // typing is false; otherwise it uses colour 8. Text still in typedString does not
            // count until it has been stored into the name.
            GeneralDrawUtil.DrawButton(
                ProgramState.text.GetText("continue"),
                (GameState.playerAvatar.name.Length > 0 && ProgramState.typing == false) ? ProgramState.actionInterfaceColour : (short)8,
                5,
                ProgramState.screenHeight - 12,
                1,
                'c');
        }

    }
}
