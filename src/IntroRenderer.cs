/*
 * Draws the current intro slide. Its puppet images are composited into an off-screen buffer and
 * the buffer is shown. Up to three lines of text are then revealed character by character
 * according to slide.textLength, and a fade image is drawn over the whole screen last. Nothing is
 * drawn once GameState.introSlide runs past the last slide.
 */
namespace Game
{
    class IntroRenderer
    {
        public void Draw()
        {
            if (GameState.introSlide < Resource.introSlides.Length)
            {
                Slide slide = Resource.introSlides[GameState.introSlide];
                // The buffer is cleared to the slide's colour on every frame, so the puppets are
                // redrawn from scratch and no earlier positions linger.
                ImageDrawUtil.WipeBuffer(GameState.bufferedIntroImage, slide.wipeColour);
                if (slide.slidePuppets != null)
                {
                    foreach (SlidePuppet puppet in slide.slidePuppets)
                    {
                        // Puppet coordinates are truncated to int, and y is multiplied by 2 before
                        // buffering while x is used as is.
                        ImageDrawUtil.BufferImage(GameState.bufferedIntroImage, puppet.image, (int)puppet.x, (int)(puppet.y * 2));
                    }
                }
                ImageDrawUtil.DrawImage(GameState.bufferedIntroImage, 0, 0);
                if (slide.topLine.Length > 0)
                {
                    // textLength counts revealed characters across all three lines in order. For
                    // example, with topLineLength 10 and textLength 4, only the first 4 characters
                    // of the top line show; at 10 or more the whole line shows.
                    if (slide.textLength < slide.topLineLength)
                    {
                        GeneralDrawUtil.DrawText(slide.topLine.Substring(0, slide.textLength), slide.textX, slide.textY);
                    }
                    else
                    {
                        GeneralDrawUtil.DrawText(slide.topLine, slide.textX, slide.textY);
                    }
                }
                // The middle line starts only once textLength exceeds the top line's length, and
                // its revealed count is the remainder. For example, topLineLength 10 and
                // textLength 13 give 3 middle characters.
                if (slide.middleLine.Length > 0 && slide.textLength > slide.topLineLength)
                {
                    if (slide.textLength - slide.topLineLength < slide.middleLineLength)
                    {
                        GeneralDrawUtil.DrawText(slide.middleLine.Substring(0, slide.textLength - slide.topLineLength), slide.textX, slide.textY + 1);
                    }
                    else
                    {
                        GeneralDrawUtil.DrawText(slide.middleLine, slide.textX, slide.textY + 1);
                    }
                }
                // The bottom line starts only after both earlier lengths are used up. For example,
                // lengths 10 and 12 with textLength 25 reveal 3 bottom characters.
                if (slide.bottomLine.Length > 0 && slide.textLength > (slide.topLineLength + slide.middleLineLength))
                {
                    if (slide.textLength - slide.topLineLength - slide.middleLineLength < slide.bottomLineLength)
                    {
                        GeneralDrawUtil.DrawText(slide.bottomLine.Substring(0, slide.textLength - slide.topLineLength - slide.middleLineLength), slide.textX, slide.textY + 2);
                    }
                    else
                    {
                        GeneralDrawUtil.DrawText(slide.bottomLine, slide.textX, slide.textY + 2);
                    }
                }
                // The fade image is drawn last, at the origin of each of the four quadrants marked
                // by midScreenX and midScreenY, so it overlays the slide and its text.
                ImageDrawUtil.DrawImage(GameState.fadeImage, 0, 0);
                ImageDrawUtil.DrawImage(GameState.fadeImage, ProgramState.midScreenX, 0);
                ImageDrawUtil.DrawImage(GameState.fadeImage, 0, ProgramState.midScreenY);
                ImageDrawUtil.DrawImage(GameState.fadeImage, ProgramState.midScreenX, ProgramState.midScreenY);
            }
        }
    }
}
