/*
 * Describes one slide: its display duration, wipe colour, three text lines at a shared position,
 * and optional puppets. Every constructor forwards to Initialise. Omitted text becomes empty
 * strings, the position becomes 0,0 and omitted puppets become null. Overloads that take an image
 * wrap it in a single puppet. Initialise caches the length of each line.
 */
namespace Game {
  class Slide
  {
    public short displayFor;

    public short wipeColour;

    public int textX;
    public int textY;

    public int textLength;

    public int topLineLength;
    public int middleLineLength;
    public int bottomLineLength;

    public SlidePuppet[] slidePuppets;

    public string topLine;
    public string middleLine;
    public string bottomLine;

    public Slide(short displayFor) {
      Initialise(
        0,
        "", "", "",
        0, 0,
        null,
        displayFor);
    }

    public Slide(
      short wipeColour,
      short displayFor)
    {
      Initialise(
        wipeColour,
        "", "", "",
        0, 0,
        null,
        displayFor);
    }

    public Slide(
      short wipeColour,
      short[,] image,
      short displayFor)
    {
      // The image becomes one puppet at the origin with zero velocity. The two other image
      // overloads do the same.
      Initialise(
        wipeColour,
        "", "", "",
        0, 0,
        new SlidePuppet[] { new SlidePuppet(image, 0, 0, 0.0f, 0.0f) },
        displayFor);
    }

    public Slide(
      short wipeColour,
      string topLine,
      string middleLine,
      string bottomLine,
      int textX,
      int textY,
      short displayFor)
    {
      Initialise(
        wipeColour,
        topLine, middleLine, bottomLine,
        textX, textY,
        null,
        displayFor);
    }

    public Slide(
      short wipeColour,
      string topLine,
      string middleLine,
      string bottomLine,
      int textX,
      int textY,
      short[,] image,
      short displayFor)
    {
      Initialise(
        wipeColour,
        topLine, middleLine, bottomLine,
        textX, textY,
        new SlidePuppet[] { new SlidePuppet(image, 0, 0, 0.0f, 0.0f) },
        displayFor);
    }

    public Slide(
      short wipeColour,
      string topLine,
      string middleLine,
      string bottomLine,
      int textX,
      int textY,
      SlidePuppet slidePuppet,
      short displayFor)
    {
      Initialise(
        wipeColour,
        topLine, middleLine, bottomLine,
        textX, textY,
        new SlidePuppet[] { slidePuppet },
        displayFor);
    }

    public Slide(
      short wipeColour,
      string topLine,
      string middleLine,
      string bottomLine,
      int textX,
      int textY,
      SlidePuppet[] slidePuppets,
      short displayFor)
    {
      Initialise(
        wipeColour,
        topLine, middleLine, bottomLine,
        textX, textY,
        slidePuppets,
        displayFor);
    }

    /// <summary>
    /// Initialise is public, so it can reset an existing slide. It replaces every field it assigns.
    /// </summary>
    public void Initialise(
      short wipeColour,
      string topLine,
      string middleLine,
      string bottomLine,
      int textX,
      int textY,
      SlidePuppet[] slidePuppets,
      short displayFor)
    {
      this.wipeColour = wipeColour;

      this.topLine = topLine;
      this.middleLine = middleLine;
      this.bottomLine = bottomLine;

      // Reading Length means null lines throw a NullReferenceException. The lengths are recorded
      // once here, so assigning the line fields directly later leaves these counts unchanged.
      topLineLength = topLine.Length;
      middleLineLength = middleLine.Length;
      bottomLineLength = bottomLine.Length;

      this.textX = textX;
      this.textY = textY;

      this.slidePuppets = slidePuppets;

      this.displayFor = displayFor;
    }
  }
}
