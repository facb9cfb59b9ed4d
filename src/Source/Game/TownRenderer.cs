/*
 * Paints the town screen back to front: background, background objects, the player's blimp, the
 * ground band, foreground objects, the player, and then the optional interface. Each layer
 * overwrites earlier cells, so reordering calls changes what is visible. All positions and states
 * come from GameState values that TownProcessor writes each tick.
 */
namespace Game
{
    class TownRenderer
    {
        public void Draw()
        {
            // Indexes entities directly, so inSettlement must be a valid index; TownProcessor sets
            // it to -1 on leaving.
            Entity town = GameState.entities[GameState.inSettlement];

            DrawObjects(town.type);
            DrawPlayer();

            if (ProgramState.showUi)
            {
                DrawUi();
            }
        }

        private void DrawObjects(byte townType)
        {
            GeneralDrawUtil.DrawBox(2, 0, 10,
                ProgramState.screenWidth, ProgramState.screenHeight);

            this.DrawBackground(townType);

            TownObject[] backgroundObjects = GameUtil.GetCurrentBackgroundObjects();

            foreach (TownObject townObject in backgroundObjects)
            {
                TownDrawUtil.DrawObject(townObject);
            }

            // The blimp is hidden while the player is inside an object.
            if (GameState.inObject == -1)
            {
                this.DrawBlimp();
            }

            // The ground band on rows 26-32 covers the lower parts of the blimp and background
            // objects, and the foreground objects drawn next appear over it.
            this.DrawForeground();

            TownObject[] foregroundObjects = GameUtil.GetCurrentForegroundObjects();

            foreach (TownObject townObject in foregroundObjects)
            {
                TownDrawUtil.DrawObject(townObject);
            }
        }

        private void DrawBackground(byte townType)
        {
            // Inside an object: colour 6 above row 10, a striped wall band on rows 10-25, and
            // colour 0 below.
            if (GameState.inObject > -1)
            {
                GeneralDrawUtil.DrawBox(6, 0, 0, ProgramState.screenWidth, 10);
                GeneralDrawUtil.DrawBox(4, 0, 10, ProgramState.screenWidth, 10 + 16);
                for (int i = 10; i < 10 + 16; i += 2)
                {
                    TownDrawUtil.DrawHorizontalLine(
                        '≡', 6, 0, i, ProgramState.screenWidth);
                }
                GeneralDrawUtil.DrawBox(0, 0, 26, ProgramState.screenWidth, ProgramState.screenHeight);
            }
            else
            {
                // Type 1 gets a two-row horizon and a band of 'Ω' trees; any other type gets the
                // ground band here.
                if (townType == 1)
                {
                    GeneralDrawUtil.DrawBox(9, 0, 9, ProgramState.screenWidth, 10);
                    GeneralDrawUtil.DrawBox(14, 0, 10, ProgramState.screenWidth, 10 + 1);
                    // Trees.
                    TownDrawUtil.DrawBackgroundTrees('Ω', 5);
                }
                else
                {
                    // Ground.
                    GeneralDrawUtil.DrawBox(4, 0, 26, ProgramState.screenWidth, 32);
                    TownDrawUtil.DrawHorizontalLine('▀', 8, 0, 26, ProgramState.screenWidth);
                    // Ground edge.
                    TownDrawUtil.DrawHorizontalLine('▄', 8, 0, 31, ProgramState.screenWidth);
                }
            }
        }

        private void DrawForeground()
        {
            GeneralDrawUtil.DrawBox(4, 0, 26, ProgramState.screenWidth, 32);
            TownDrawUtil.DrawHorizontalLine('▀', 8, 0, 26, ProgramState.screenWidth);
            // Ground edge.
            TownDrawUtil.DrawHorizontalLine('▄', 8, 0, 31, ProgramState.screenWidth);
        }

        private void DrawBlimp()
        {
            // Any playerBlimp value other than 1 or 2 draws the small blimp.
            if (GameState.playerBlimp == 1)
            {
                TownDrawUtil.DrawObject(Constant.MEDIUM_BLIMP_TOWN_OBJECT);
            }
            else if (GameState.playerBlimp == 2)
            {
                TownDrawUtil.DrawObject(Constant.LARGE_BLIMP_TOWN_OBJECT);
            }
            else
            {
                TownDrawUtil.DrawObject(Constant.SMALL_BLIMP_TOWN_OBJECT);
            }
        }

        private void DrawPlayer()
        {
            // Only hair and skin come from the avatar; clothing colours are fixed.
            TownDrawUtil.DrawPerson(GameState.characterDrawX, GameState.characterDrawY, GameState.characterFrame,
                GameState.playerAvatar.hairColour, GameState.playerAvatar.skinColour,
                1, 8, 6, 0);
        }

        private void DrawUi()
        {
            short facingObjectType = -1;

            // facingObjectType stays -1 unless the readout shows, so the hut and barrel prompts
            // appear only after 500 ms standing still.
            if (GameState.showMarkerReadout && GameState.inFrontOfObject > -1)
            {
                facingObjectType = GameUtil.GetCurrentForegroundObjects()[GameState.inFrontOfObject].type;
                string readout = ProgramState.text.GetObjectName(facingObjectType);
                int length = readout.Length;
                int halfLength = length / 2;

                // Unfurls from the centre, showing 2*level characters from half-length minus
                // level. For a 7-character name half-length is 3: level 1 shows characters 2-3,
                // level 2 shows 1-4, and level 3 skips this so all 7 show. Level 0 gives an empty
                // string.
                if (GameState.readoutUnfurlLevel < halfLength)
                {
                    readout = readout.Substring(halfLength - GameState.readoutUnfurlLevel, GameState.readoutUnfurlLevel * 2);
                }

                // Once the level passes half-length, the readout switches to the framed style,
                // drawn one cell further left.
                if (GameState.readoutUnfurlLevel <= halfLength)
                {
                    GeneralDrawUtil.DrawButton(readout, ProgramState.neutralInterfaceColour,
                        ProgramState.midScreenX - readout.Length / 2 - 1, 0, 0 /* small interface size */);
                }
                else
                {
                    GeneralDrawUtil.DrawButton(readout, ProgramState.neutralInterfaceColour,
                        ProgramState.midScreenX - readout.Length / 2 - 2, 0, 1 /* frame */);
                }
            }

            // Portrait panel: a colour-0 border around a colour-9 box centred on midScreenX, with
            // the face drawn at its top-left.
            GeneralDrawUtil.DrawBox(0, ProgramState.midScreenX - 4 - 1, ProgramState.screenHeight - (5 /* small interface height */ ) - 2,
                       ProgramState.midScreenX + 4 + 1, ProgramState.screenHeight);
            GeneralDrawUtil.DrawBox(9, ProgramState.midScreenX - 4, ProgramState.screenHeight - (5 /* small interface height */ ) - 1,
                ProgramState.midScreenX + 4, ProgramState.screenHeight - 1);

            FaceDrawUtil.DrawFace(GameState.playerAvatar, ProgramState.midScreenX - 4, ProgramState.screenHeight - (5 /* small interface height */ ) - 1);

            // The left button is offset by its text length so it ends before the portrait border.
            GeneralDrawUtil.DrawButton(ProgramState.text.GetText("walkLeft"), ProgramState.actionInterfaceColour, ProgramState.midScreenX - ProgramState.text.GetText("walkLeft").Length - 4 - 3, ProgramState.screenHeight - 3, 0 /* small interface size */, '←');
            GeneralDrawUtil.DrawButton(ProgramState.text.GetText("walkRight"), ProgramState.actionInterfaceColour, ProgramState.midScreenX + 4 + 1, ProgramState.screenHeight - 3, 0 /* small interface size */, '→');

            if (facingObjectType > -1)
            {
                switch (facingObjectType)
                {
                    case Constant.OBJECT_TYPE_HUT:
                        GeneralDrawUtil.DrawButton(ProgramState.text.GetText("enterHut"), ProgramState.neutralInterfaceColour,
                            ProgramState.midScreenX - ProgramState.text.GetText("enterHut").Length / 2 - 2, ProgramState.screenHeight - 9,
                            1 /* frame */);
                        break;
                    case Constant.OBJECT_TYPE_BARREL:
                        GeneralDrawUtil.DrawButton(ProgramState.text.GetText("searchBarrel"), ProgramState.neutralInterfaceColour,
                            ProgramState.midScreenX - ProgramState.text.GetText("searchBarrel").Length / 2 - 2, ProgramState.screenHeight - 9,
                            1 /* frame */);
                        break;
                }
            }

            // These buttons show the p and b keys that TownProcessor handles.
            GeneralDrawUtil.DrawButton(ProgramState.text.GetText("map"), ProgramState.actionInterfaceColour,
                0, ProgramState.screenHeight - 12,
                0 /* small interface size */, 'p');
            GeneralDrawUtil.DrawButton(ProgramState.text.GetText("disembark"), ProgramState.actionInterfaceColour,
                0, ProgramState.screenHeight - 6,
                0 /* small interface size */, 'b');
        }
    }
}
