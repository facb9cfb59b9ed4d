/*
 * Chooses one screen renderer per frame from the shared GameState.perspective value and, when
 * ProgramState.showDebug is set, draws a debug panel over it. Every renderer is built once in the
 * constructor and reused by each Draw call.
 */
namespace Game.core.rendering.programModes
{
    internal class GameRenderer
    {
        private OverheadRenderer overheadRenderer;
        private CharacterCreationRenderer characterCreationRenderer;
        private DirigibleRenderer dirigibleRenderer;
        private TownRenderer townRenderer;
        private MapRenderer mapRenderer;

        public GameRenderer()
        {
            characterCreationRenderer = new CharacterCreationRenderer();
            overheadRenderer = new OverheadRenderer();
            dirigibleRenderer = new DirigibleRenderer();
            townRenderer = new TownRenderer();
            mapRenderer = new MapRenderer();
        }

        /// <summary>
        /// Perspective values 1 to 4 each draw a single renderer. 0 and any other value, such as 7,
        /// fall to the default branch.
        /// </summary>
        public void Draw()
        {
            switch (GameState.perspective)
            {
                case 1:
                    overheadRenderer.Draw();
                    break;
                case 2:
                    dirigibleRenderer.Draw();
                    break;
                case 3:
                    townRenderer.Draw();
                    break;
                case 4:
                    mapRenderer.Draw();
                    break;
                case 0:
                default:
                    // The overhead view is drawn first so that character creation, drawn after it,
                    // appears on top.
                    overheadRenderer.Draw();
                    characterCreationRenderer.Draw();
                    break;
            }

            // Debug output comes last so the panel sits above whichever view was drawn.
            if (ProgramState.showDebug)
            {
                DrawDebug();
            }
        }

        private void DrawDebug()
        {
            // The box is drawn before the text so that text rows 0 to 5 appear over it.
            GeneralDrawUtil.DrawBox(0, 0, 0, 20, 6);
            GeneralDrawUtil.DrawText("v0.02", 0, 0);
            // Each value is converted with ToString and joined by commas. For example, a position
            // of 3, 4, 0 prints as BP: 3,4,0.
            GeneralDrawUtil.DrawText("BP: " + GameState.playerX.ToString() + "," + GameState.playerY.ToString() + "," + GameState.playerZ.ToString(), 0, 1);
            GeneralDrawUtil.DrawText("BRP: " + GameState.playerRealX.ToString() + "," + GameState.playerRealY.ToString() + "," + GameState.playerRealZ.ToString(), 0, 2);
            GeneralDrawUtil.DrawText("BV: " + GameState.playerVelocityX.ToString() + "," + GameState.playerVelocityY.ToString() + "," + GameState.playerVelocityZ.ToString(), 0, 3);
            GeneralDrawUtil.DrawText("AT: " + GameState.firstUnusedActiveTile.ToString() + "," + GameState.lastActiveTile.ToString(), 0, 4);
            GeneralDrawUtil.DrawText("T: " + GameState.hoveringOverTown.ToString() + ", " + GameState.inSettlement.ToString(), 0, 5);
        }
    }
}
