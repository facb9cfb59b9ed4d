/*
 * Picks the sub-renderers for the current GameState.perspective on each frame, sets the screen
 * wipe colour for that view, and draws them in layer order, with an optional debug panel on top.
 * All eight sub-renderers are created once in the constructor and reused on every frame. Any
 * exception thrown while drawing is caught and logged, so a frame with inconsistent state is
 * skipped instead of ending the program. ProgramState.changingRenderInformation is cleared
 * afterwards whether or not drawing succeeded.
 */
using System;
using System.Diagnostics;

namespace Game
{
    class GameRenderer
    {
        /// <summary>
        /// There is one instance per view, kept for the renderer's lifetime. Draw chooses among
        /// them and never creates them per frame.
        /// </summary>
        OverheadRenderer overheadRenderer;
        FlyingRenderer flyingRenderer;
        ManipulationRenderer manipulationRenderer;
        CharacterCreationRenderer characterCreationRenderer;
        DirigibleRenderer dirigibleRenderer;
        SettlementRenderer settlementRenderer;
        ShopRenderer shopRenderer;
        MapRenderer mapRenderer;

        public GameRenderer()
        {
            characterCreationRenderer = new CharacterCreationRenderer();
            overheadRenderer = new OverheadRenderer();
            flyingRenderer = new FlyingRenderer();
            manipulationRenderer = new ManipulationRenderer();
            dirigibleRenderer = new DirigibleRenderer();
            settlementRenderer = new SettlementRenderer();
            shopRenderer = new ShopRenderer();
            mapRenderer = new MapRenderer();
        }

        public void Draw()
        {
            try
            {
                // Perspective values 0 to 4 each select a view, and any other value is handled the
                // same as 0. Within a case the call order is the draw order, so later calls paint
                // over earlier ones; in case 1, for example, the flying and manipulation layers
                // sit on top of the overhead view.
                switch (GameState.perspective)
                {
                    case 0:
                    default:
                        // wipeColour is set before drawing in every case: 0 for the overhead,
                        // creation and map views, 11 for the dirigible and settlement views.
                        ProgramState.wipeColour = 0;
                        overheadRenderer.Draw();
                        characterCreationRenderer.Draw();
                        break;
                    case 1:
                        ProgramState.wipeColour = 0;
                        overheadRenderer.Draw();
                        flyingRenderer.Draw();
                        manipulationRenderer.Draw();
                        break;
                    case 2:
                        ProgramState.wipeColour = 11;
                        dirigibleRenderer.Draw();
                        break;
                    case 3:
                        ProgramState.wipeColour = 11;
                        settlementRenderer.Draw();
                        shopRenderer.Draw();
                        break;
                    case 4:
                        ProgramState.wipeColour = 0;
                        mapRenderer.Draw();
                        break;
                }
                // The debug panel is drawn last, so it overlays whichever view is active.
                if (ProgramState.showDebug)
                {
                    DrawDebug();
                }
            }
            catch (Exception)
            {
                Debug.Print("Prevented crash on invalid render data");
            }
            // This runs on both the normal path and the exception path, so the flag is cleared at
            // the end of every Draw call.
            ProgramState.changingRenderInformation = false;
        }

        void DrawDebug()
        {
            // The panel box reaches row 7, one row past the seven text rows (0 to 6) written below
            // it.
            GeneralDrawUtil.DrawBox(0, 0, 0, (20), 7);
            GeneralDrawUtil.DrawText("v0.11", 0, 0);
            GeneralDrawUtil.DrawText("BP: " + GameState.playerX + "," + GameState.playerY + "," + GameState.playerZ, 0, 1);
            GeneralDrawUtil.DrawText("BRP: " + GameState.playerRealX + "," + GameState.playerRealY + "," + GameState.playerRealZ, 0, 2);
            GeneralDrawUtil.DrawText("BV: " + GameState.playerVelocityX + "," + GameState.playerVelocityY + "," + GameState.playerVelocityZ, 0, 3);
            GeneralDrawUtil.DrawText("AT: " + GameState.firstUnusedActiveTile + "," + GameState.lastActiveTile, 0, 4);
            GeneralDrawUtil.DrawText("T: " + GameState.hoveringOverTown + ", " + GameState.inSettlement, 0, 5);
            GeneralDrawUtil.DrawText("RI: " + GameState.findItemTicks, 0, 6);
        }
    }
}
