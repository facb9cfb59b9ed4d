/*
 * Draws one frame of the settlement scene for the settlement at GameState.inSettlement: scenery
 * and town objects in layers, then the player, then an interface overlay. Each layer paints over
 * the one before, so the call order in Draw and DrawObjects decides what covers what. Whether the
 * player is inside an object (GameState.inObject above -1) switches to an interior backdrop, hides
 * the blimp and adds an exit button. Outdoors, the entity's type byte chooses between two
 * backdrops.
 */
namespace Game {
  class SettlementRenderer {
    public void Draw() {
      // GameState.inSettlement must be a valid index into GameState.entities.
      Entity entity = GameState.entities[GameState.inSettlement];

      DrawObjects(entity.type);

      // The player is drawn after every scenery layer, foreground objects included, so nothing in
      // the scene covers them.
      DrawPlayer();

      // The overlay is skipped while shopping, which leaves that part of the screen to the shop
      // window.
      if (ProgramState.showUi && GameState.shopping == false) {
        DrawUi();
      }
    }

    void DrawObjects(byte townType) {
      // The first argument of DrawBox is a colour, as the call that passes
      // ProgramState.actionInterfaceColour shows. This fills colour 2 from row 10 down before any
      // backdrop is painted.
      GeneralDrawUtil.DrawBox(2, 0, 10, ProgramState.screenWidth, ProgramState.screenHeight);

      DrawBackground(townType);

      TownObject[] backgroundObjects = GameUtil.GetCurrentBackgroundObjects();

      foreach(TownObject townObject in backgroundObjects) {
        ObjectDrawUtil.DrawObject(townObject);
      }

      // The blimp only appears outdoors, and it sits between the background objects and the
      // foreground strip.
      if (GameState.inObject == -1) {
        DrawBlimp();
      }

      // The foreground strip is drawn even inside an object, so it repaints rows 26 to 32 over the
      // interior floor.
      DrawForeground();

      TownObject[] frontObjects = GameUtil.GetCurrentForegroundObjects();

      foreach(TownObject townObject in frontObjects) {
        ObjectDrawUtil.DrawObject(townObject);
      }
    }

    void DrawBackground(byte townType) {
      // The interior is colour 4 above row 10 and colour 8 from row 10 to row 26. That band is
      // ruled with '≡' on every second row (10, 12, … 24, eight lines in all), and colour 0 runs
      // from row 26 to the bottom.
      if (GameState.inObject > -1) {
        GeneralDrawUtil.DrawBox(4, 0, 0, ProgramState.screenWidth, 10);
        GeneralDrawUtil.DrawBox(8, 0, 10, ProgramState.screenWidth, 26);

        for (int y = 10; y < 26; y += 2) {
          ObjectDrawUtil.DrawHorizontalLine('≡', 7,
          0, y, ProgramState.screenWidth);
        }

        GeneralDrawUtil.DrawBox(0, 0, 26, ProgramState.screenWidth, ProgramState.screenHeight);
      } else {
        // Town type 1 gets a two-row band at rows 9 and 10 and a line of trees. Every other type
        // gets the same strip that DrawForeground paints.
        if (townType == 1) {
          GeneralDrawUtil.DrawBox(9, 0, 9, ProgramState.screenWidth, 10);
          GeneralDrawUtil.DrawBox(14, 0, 10, ProgramState.screenWidth, 11);
          ObjectDrawUtil.DrawBackgroundTrees('Ω', 5);
        } else {
          GeneralDrawUtil.DrawBox(4, 0, 26, ProgramState.screenWidth, 32);
          ObjectDrawUtil.DrawHorizontalLine('▀', 8,
          0, 26, ProgramState.screenWidth);
          ObjectDrawUtil.DrawHorizontalLine('▄', 8,
          0, 31, ProgramState.screenWidth);
        }
      }
    }

    void DrawForeground() {
      GeneralDrawUtil.DrawBox(4, 0, 26, ProgramState.screenWidth, 32);
      ObjectDrawUtil.DrawHorizontalLine('▀', 8,
      0, 26, ProgramState.screenWidth);
      ObjectDrawUtil.DrawHorizontalLine('▄', 8,
      0, 31, ProgramState.screenWidth);
    }

    void DrawBlimp() {
      // A value of 0, or any value other than 1 or 2, falls to the shared default branch and shows
      // the small blimp.
      switch(GameState.playerBlimp) {
        case (0):
        default:
          ObjectDrawUtil.DrawObject(Constant.SMALL_BLIMP_TOWN_OBJECT);
          break;

        case (1):
          ObjectDrawUtil.DrawObject(Constant.MEDIUM_BLIMP_TOWN_OBJECT);
          break;

        case (2):
          ObjectDrawUtil.DrawObject(Constant.LARGE_BLIMP_TOWN_OBJECT);
          break;
      }
    }

    void DrawPlayer() {
      ObjectDrawUtil.DrawPerson(GameState.characterDrawX, GameState.characterDrawY, GameState.characterFrame,
      GameState.playerAvatar.hairColour, GameState.playerAvatar.skinColour, 1, 8, 6, 0);
    }

    void DrawUi() {
      // This stays -1 unless the readout is on and the player stands in front of an object. The
      // contextual action button further down therefore also depends on showMarkerReadout.
      short onObject = -1;

      if (GameState.showMarkerReadout && GameState.inFrontOfObject > -1) {
        onObject = GameUtil.GetCurrentForegroundObjects()[GameState.inFrontOfObject].type;

        string objectName = ProgramState.text.GetObjectName(onObject);
        int nameLength = objectName.Length;
        int halfNameLength = nameLength / 2;

        // While the unfurl level is below half the name length, only the middle 2×level characters
        // show. For example, a 10-character name at level 2 gives Substring(3, 4), the centre four
        // characters. From half length upwards the full name shows.
        if (GameState.readoutUnfurlLevel < halfNameLength) {
            objectName = objectName.Substring(halfNameLength - GameState.readoutUnfurlLevel,
              GameState.readoutUnfurlLevel * 2);
        }

        // Up to and including half length, the button is drawn with last argument 0, one column
        // left of centre. Past half length it uses 1 and moves one more column left.
        if (GameState.readoutUnfurlLevel <= halfNameLength) {
          GeneralDrawUtil.DrawButton(objectName, ProgramState.neutralInterfaceColour,
            ProgramState.midScreenX - objectName.Length / 2 - 1, 0, 0);
        } else {
          GeneralDrawUtil.DrawButton(objectName, ProgramState.neutralInterfaceColour,
            ProgramState.midScreenX - objectName.Length / 2 - 2, 0, 1);
        }
      }

      GeneralDrawUtil.DrawButton(
        GameState.entities[GameState.inSettlement].name,
        ProgramState.neutralInterfaceColour,
        0, 0, 1
      );

      if (GameState.speechBubble != null) {
        // This draws a colour 0 box with a colour 9 box inset by one column and row, which frames
        // the speaker's face at 1,5. The bubble text starts at column 10.
        GeneralDrawUtil.DrawBox(0, 0, 4, 10, 11);
        GeneralDrawUtil.DrawBox(9, 1, 5, 9, 10);

        FaceDrawUtil.DrawFace(GameState.speechBubbleAvatar, 1, 5);
        GeneralDrawUtil.DrawButton(GameState.speechBubble, 0, 10, 6, 2);
      }

      // Character boxes
      GeneralDrawUtil.DrawBox(0,
        ProgramState.midScreenX - Constant.FACE_PADDING_HORIZONTAL - 1,
        ProgramState.screenHeight - Constant.FACE_PADDING_VERTICAL - 2,
        ProgramState.midScreenX + Constant.FACE_PADDING_HORIZONTAL + 1,
        ProgramState.screenHeight
      );
      // This box is one column narrower on each side and one row shorter than the colour 0 box
      // before it, which leaves a border around the player portrait.
      GeneralDrawUtil.DrawBox(9,
        ProgramState.midScreenX - Constant.FACE_PADDING_HORIZONTAL,
        ProgramState.screenHeight - Constant.FACE_PADDING_VERTICAL - 1,
        ProgramState.midScreenX + Constant.FACE_PADDING_HORIZONTAL,
        ProgramState.screenHeight - 1
      );

      // Player portrait
      FaceDrawUtil.DrawFace(GameState.playerAvatar,
      ProgramState.midScreenX - Constant.FACE_PADDING_HORIZONTAL,
      ProgramState.screenHeight - Constant.FACE_PADDING_VERTICAL - 1);

      // Arrow buttons
      GeneralDrawUtil.DrawButton(
        ProgramState.text.GetText("walkLeft"),
        ProgramState.actionInterfaceColour,
        ProgramState.midScreenX - ProgramState.text.GetText("walkLeft").Length -
        Constant.FACE_PADDING_HORIZONTAL - 3,
        ProgramState.screenHeight - 3,
        0, '←'
      );

      // walkLeft is positioned by subtracting its own length so it sits to the left of the
      // portrait boxes. walkRight starts one column past the portrait padding on the right.
      GeneralDrawUtil.DrawButton(
        ProgramState.text.GetText("walkRight"),
        ProgramState.actionInterfaceColour,
        ProgramState.midScreenX + Constant.FACE_PADDING_HORIZONTAL + 1,
        ProgramState.screenHeight - 3,
        0, '→'
      );

      // Contextual interaction buttons
      if (onObject > -1) {
        string objectAction = null;
        // Object types 6 to 8 map to enterHut, 14 to talk, 15 and 16 to shop, and 17 to
        // searchBarrel. Any other type leaves objectAction null, so no button is drawn.
        switch (onObject) {
          case (6):
          case (7):
          case (8):
            objectAction = ProgramState.text.GetText("enterHut");
            break;

          case (14):
            objectAction = ProgramState.text.GetText("talk");
            break;

          case (15):
          case (16):
            objectAction = ProgramState.text.GetText("shop");
            break;

          case (17):
            objectAction = ProgramState.text.GetText("searchBarrel");
            break;
        }

        if (objectAction != null) {
          GeneralDrawUtil.DrawButton(
            objectAction,
            ProgramState.neutralInterfaceColour,
            ProgramState.midScreenX - objectAction.Length / 2 - 2,
            ProgramState.screenHeight - Constant.FACE_PADDING_VERTICAL - 4,
            1
          );
        }
      }

      if (GameState.inObject > -1) {
        GeneralDrawUtil.DrawButton(
          ProgramState.text.GetText("exitHut"),
          ProgramState.neutralInterfaceColour,
          ProgramState.midScreenX - ProgramState.text.GetText("exitHut").Length / 2 - 2,
          ProgramState.screenHeight - 2,
          1
        );
      }

      // A 16-column panel in the bottom five rows holds the disembark and quit labels, on rows
      // screenHeight - 3 and screenHeight - 1.
      GeneralDrawUtil.DrawBox(ProgramState.actionInterfaceColour, 0, ProgramState.screenHeight - 5, 16,
        ProgramState.screenHeight);

      GeneralDrawUtil.DrawText(
        ProgramState.text.GetText("disembark"),
        0, ProgramState.screenHeight - 3, 'b'
      );

      GeneralDrawUtil.DrawText(
        ProgramState.text.GetText("quit"),
        0, ProgramState.screenHeight - 1, 'q'
      );
    }
  }
}
