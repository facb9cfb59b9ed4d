/*
 * Draws the splash screen: the fade image over all four quadrants, then a credits box whose
 * horizontal centre comes from the two creditsSplashPosition values. The box is skipped while it
 * lies beyond the right edge.
 */
namespace Game
{
    class SplashRenderer
    {
        public void Draw()
        {
            ImageDrawUtil.DrawImage(GameState.fadeImage, 0, 0);
            ImageDrawUtil.DrawImage(GameState.fadeImage, ProgramState.midScreenX, 0);
            ImageDrawUtil.DrawImage(GameState.fadeImage, 0, ProgramState.midScreenY);
            ImageDrawUtil.DrawImage(GameState.fadeImage, ProgramState.midScreenX, ProgramState.midScreenY);
            short xPos;
            // While position 2 sits at the screen centre, position 1 drives the box until it
            // reaches the centre, where the box is held. Otherwise position 2 alone gives the
            // centre. For example, with midScreenX 40, position 1 at 150 puts the box at 150, and
            // at 30 it stays at 40.
            if (ProgramState.creditsSplashPosition2 == ProgramState.midScreenX)
            {
                if (ProgramState.creditsSplashPosition1 > ProgramState.midScreenX)
                {
                    xPos = ProgramState.creditsSplashPosition1;
                }
                else
                {
                    xPos = ProgramState.midScreenX;
                }
            }
            else
            {
                xPos = ProgramState.creditsSplashPosition2;
            }
            // The box spans xPos - 7 to xPos + 8, so it is drawn only once its left edge is at or
            // left of screenWidth.
            if (xPos - 7 <= ProgramState.screenWidth)
                {
                GeneralDrawUtil.DrawBox(9, xPos - 7, ProgramState.midScreenY - 2, xPos + 8, ProgramState.midScreenY + 2);
                GeneralDrawUtil.DrawCentreText(ProgramState.text.GetText("credits1"), xPos, ProgramState.midScreenY - 1);
                GeneralDrawUtil.DrawCentreText(ProgramState.text.GetText("credits2"), xPos, ProgramState.midScreenY);
            }
        }
    }
}
