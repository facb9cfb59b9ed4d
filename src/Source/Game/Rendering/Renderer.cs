/*
 * Runs the main draw loop. Each pass clears the screen buffer, draws the screen for
 * ProgramState.mode, overlays any message or warning, renders, and waits out the rest of a 50 ms
 * frame. The constructor derives the screen-centre values before calling Resource.Load, because
 * the slide positions built there read midScreenY and screenHeight.
 */
using System.Threading;

namespace Game {
  class Renderer {
    SplashRenderer splashRenderer;
    IntroRenderer introRenderer;
    MenuRenderer menuRenderer;
    GameRenderer gameRenderer;

    public Renderer() {
      // For example, an 80×40 screen gives midScreenX 40, midScreenY 20, halfMidScreenX 20,
      // halfMidScreenY 10 and doubleScreenY 80. Integer division drops any odd remainder.
      ProgramState.midScreenX = (short) (ProgramState.screenWidth / 2);
      ProgramState.midScreenY = (short) (ProgramState.screenHeight / 2);
      ProgramState.halfMidScreenX = (short) (ProgramState.midScreenX / 2);
      ProgramState.halfMidScreenY = (short) (ProgramState.midScreenY / 2);
      ProgramState.doubleScreenY = (short) (ProgramState.screenHeight * 2);

      splashRenderer = new SplashRenderer();
      introRenderer = new IntroRenderer();
      menuRenderer = new MenuRenderer();
      gameRenderer = new GameRenderer();

      Resource.Load();
    }

    public void Start() {
      long timeNow;

      // The loop keeps running until something sets mode to NO_MODE.
      while (ProgramState.mode != Constant.NO_MODE) {
        timeNow = ProgramUtil.GetMillis();

        GeneralDrawUtil.ClearScreenBuffer();

        switch (ProgramState.mode) {
          case Constant.MODE_QUIT:
            // The intro and game branches leave wipeColour as the previous mode set it.
            ProgramState.wipeColour = 0;
            break;

          case Constant.MODE_SAVE:
            ProgramState.wipeColour = 11;
            GeneralDrawUtil.DrawButton(ProgramState.text.GetText("saving"), ProgramState.neutralInterfaceColour,
              ProgramState.midScreenX - ProgramState.text.GetText("saving").Length / 2,
              ProgramState.midScreenY);
            ImageDrawUtil.DrawLoadingSpinner(ProgramState.midScreenX, ProgramState.midScreenY + 5);
            break;

          case Constant.MODE_SPLASH:
            ProgramState.wipeColour = 11;
            splashRenderer.Draw();
            break;

          case Constant.MODE_INTRO:
            introRenderer.Draw();
            break;

          case Constant.MODE_MENU:
            ProgramState.wipeColour = 11;
            menuRenderer.Draw();
            break;

          case Constant.MODE_GAME:
            gameRenderer.Draw();
            break;
        }

        // Splash, intro and save screens get no overlay. The warning is drawn at the same spot
        // after the message, so it covers the message when both are set.
        if (ProgramState.mode != Constant.MODE_SPLASH &&
        ProgramState.mode != Constant.MODE_INTRO &&
        ProgramState.mode != Constant.MODE_SAVE) {
          if (ProgramState.message != null) {
            GeneralDrawUtil.DrawButton(ProgramState.message, 9, 1,
              ProgramState.screenHeight - 4);
          }

          if (ProgramState.warning != null) {
            GeneralDrawUtil.DrawButton(ProgramState.warning, 4, 1,
              ProgramState.screenHeight - 4);
          }
        }

        GeneralDrawUtil.Render();

        // A frame that finishes under 50 ms sleeps for the difference, which caps the loop near 20
        // frames a second. A slower frame starts the next one at once.
        int elapsed = (int) (ProgramUtil.GetMillis() - timeNow);
        if (elapsed < 50) {
          Thread.Sleep(50 - elapsed);
        }
      }
    }
  }
}
