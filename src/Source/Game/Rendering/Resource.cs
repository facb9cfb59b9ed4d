/*
 * Holds every picture the renderers use as static short[,] arrays, along with the fade timings and
 * slide scenes of the intro, all filled by a single call to Load. These fields stay null until
 * Load runs, so it must come before any renderer reads them. Load also reads ProgramState.text and
 * the screen-centre values, so those must be set first; the Renderer constructor does this before
 * calling it. Texts and positions are fixed in the slides at load time and do not follow later
 * changes.
 */
namespace Game {
  class Resource {
    /// <summary>
    /// The menu and title screen pictures. title is also placed in the last two intro slides.
    /// </summary>
    public static short[,] menu;
    public static short[,] title;
    public static short[,] catto;

    /// <summary>
    /// Pictures of blimp components.
    /// </summary>
    public static short[,] engine;
    public static short[,] propeller;
    public static short[,] balloon;
    public static short[,] anchor;
    public static short[,] saw;
    public static short[,] furnace;

    /// <summary>
    /// Layers for the intro scenes. Each one is placed once or more as a SlidePuppet in
    /// introSlides.
    /// </summary>
    public static short[,] introBackBlocks;
    public static short[,] introBackCity;
    public static short[,] introBigTrain;
    public static short[,] introBigTreeBase;
    public static short[,] introBigTreeTrunk;
    public static short[,] introBlimpFar;
    public static short[,] introBlimpNear;
    public static short[,] introBrightClouds;
    public static short[,] introDarkClouds;
    public static short[,] introFoliage;
    public static short[,] introFrontBlocks;
    public static short[,] introFrontCity;
    public static short[,] introHorizontalBug;
    public static short[,] introLeftHillBack;
    public static short[,] introLeftHillFront;
    public static short[,] introRedSky;
    public static short[,] introRightHill;
    public static short[,] introSky;
    public static short[,] introSmallLeftTrain;
    public static short[,] introSmallRightTrain;
    public static short[,] introSquadron;
    public static short[,] introTinyCity;
    public static short[,] introTrainTrackBack;
    public static short[,] introTrainTrackFront;
    public static short[,] introTree;
    public static short[,] introValley;
    public static short[,] introVerticalBug;

    /// <summary>
    /// These are built at the end of Load, after every image, because each SlidePuppet is handed an
    /// image array directly; a field still unloaded at that point would be passed as null.
    /// </summary>
    public static Fade[] introFades;
    public static Slide[] introSlides;
    public static Slide[] cutsceneSlides;

    /// <summary>
    /// Each path goes to ReadUtil.LoadImage exactly as written: relative, with no extension. The
    /// statement order matters only in that all images come before the fade and slide tables.
    /// </summary>
    public static void Load() {
      menu = ReadUtil.LoadImage("pictures/menu");
      title = ReadUtil.LoadImage("pictures/title");
      catto = ReadUtil.LoadImage("pictures/catto");

      engine = ReadUtil.LoadImage("pictures/components/engine");
      propeller = ReadUtil.LoadImage("pictures/components/propeller");
      balloon = ReadUtil.LoadImage("pictures/components/balloon");
      anchor = ReadUtil.LoadImage("pictures/components/anchor");
      saw = ReadUtil.LoadImage("pictures/components/saw");
      furnace = ReadUtil.LoadImage("pictures/components/furnace");

      // All of the intro pictures sit under pictures/intro and must be loaded before introSlides
      // is built below.
      introBackBlocks = ReadUtil.LoadImage("pictures/intro/backBlocks");
      introBackCity = ReadUtil.LoadImage("pictures/intro/backCity");
      introBigTrain = ReadUtil.LoadImage("pictures/intro/bigTrain");
      introBigTreeBase = ReadUtil.LoadImage("pictures/intro/bigTreeBase");
      introBigTreeTrunk = ReadUtil.LoadImage("pictures/intro/bigTreeTrunk");
      introBlimpFar = ReadUtil.LoadImage("pictures/intro/blimpFar");
      introBlimpNear = ReadUtil.LoadImage("pictures/intro/blimpNear");
      introBrightClouds = ReadUtil.LoadImage("pictures/intro/brightClouds");
      introDarkClouds = ReadUtil.LoadImage("pictures/intro/darkClouds");
      introFoliage = ReadUtil.LoadImage("pictures/intro/foliage");
      introFrontBlocks = ReadUtil.LoadImage("pictures/intro/frontBlocks");
      introFrontCity = ReadUtil.LoadImage("pictures/intro/frontCity");
      introHorizontalBug = ReadUtil.LoadImage("pictures/intro/horizontalBug");
      introLeftHillBack = ReadUtil.LoadImage("pictures/intro/leftHillBack");
      introLeftHillFront = ReadUtil.LoadImage("pictures/intro/leftHillFront");
      introRedSky = ReadUtil.LoadImage("pictures/intro/redSky");
      introRightHill = ReadUtil.LoadImage("pictures/intro/rightHill");
      introSky = ReadUtil.LoadImage("pictures/intro/sky");
      introSmallLeftTrain = ReadUtil.LoadImage("pictures/intro/smallLeftTrain");
      introSmallRightTrain = ReadUtil.LoadImage("pictures/intro/smallRightTrain");
      introSquadron = ReadUtil.LoadImage("pictures/intro/squadron");
      introTinyCity = ReadUtil.LoadImage("pictures/intro/tinyCity");
      introTrainTrackBack = ReadUtil.LoadImage("pictures/intro/trainTrackBack");
      introTrainTrackFront = ReadUtil.LoadImage("pictures/intro/trainTrackFront");
      introTree = ReadUtil.LoadImage("pictures/intro/tree");
      introValley = ReadUtil.LoadImage("pictures/intro/valley");
      introVerticalBug = ReadUtil.LoadImage("pictures/intro/verticalBug");

      // Eight entries that alternate a true flag with a value of 50 and a false flag with 750,
      // 920, 650 and 100 in turn.
      introFades = new Fade[] {
        new Fade(true, 50),
        new Fade(false, 750),
        new Fade(true, 50),
        new Fade(false, 920),
        new Fade(true, 50),
        new Fade(false, 650),
        new Fade(true, 50),
        new Fade(false, 100)
      };

      // Nine slides in all. The first takes only a number and 50. Each of the rest takes a number
      // (9, 0 or 11), three text lines (from ProgramState.text or empty strings), an x and y for
      // that text, a SlidePuppet array and a final number; the final numbers run 800, 20, 550,
      // 400, 700, 1000, 100 and 450. Puppets take an image, an x and y, and sometimes two floats.
      // Several puppets share one image array; introFoliage, for instance, appears many times in
      // the seventh slide. Positions mix fixed numbers with offsets from midScreenY and
      // screenHeight, so only the offset ones follow the screen height. The last two slides share
      // a backdrop: in the eighth the title starts at y -10 with a second float of 0.12, and in
      // the ninth it sits at 8,2 with no floats.
      introSlides = new Slide[] {
        new Slide(11, 50), // blank

        new Slide(9, ProgramState.text.GetText("intro0_0"), ProgramState.text.GetText("intro0_1"),
          ProgramState.text.GetText("intro0_2"), 10, ProgramState.midScreenY + 14, new SlidePuppet[] {
          new SlidePuppet(introSky, 0, 0),
          new SlidePuppet(introValley, 0, ProgramState.midScreenY + 4),

          new SlidePuppet(introBackCity, 40, ProgramState.midScreenY, -0.1f, 0),
          new SlidePuppet(introBackCity, 120, ProgramState.midScreenY, -0.1f, 0),
          new SlidePuppet(introFrontCity, 40, ProgramState.midScreenY, -0.2f, 0),
          new SlidePuppet(introFrontCity, 120, ProgramState.midScreenY, -0.2f, 0),
          new SlidePuppet(introFrontCity, 200, ProgramState.midScreenY, -0.2f, 0),

          new SlidePuppet(introTrainTrackFront, 0, ProgramState.midScreenY + 10),
          new SlidePuppet(introBigTrain, -240, ProgramState.midScreenY + 6, 0.5f, 0),

          new SlidePuppet(introTree, 100, ProgramState.midScreenY + 7, -0.5f, 0),
          new SlidePuppet(introTree, 220, ProgramState.midScreenY + 7, -0.5f, 0),
          new SlidePuppet(introTree, 260, ProgramState.midScreenY + 7, -0.5f, 0),
          new SlidePuppet(introTree, 360, ProgramState.midScreenY + 7, -0.5f, 0)
        }, 800),

        new Slide(9, "", "", "", 0, 0, new SlidePuppet[] {
          new SlidePuppet(introBrightClouds, 20, 1),
          new SlidePuppet(introTinyCity, 16, 10),

          new SlidePuppet(introValley, 0, ProgramState.midScreenY - 8),
          new SlidePuppet(introTrainTrackBack, 0, ProgramState.midScreenY - 4),

          new SlidePuppet(introRightHill, 64, 6),
          new SlidePuppet(introRightHill, 44, 8),
          new SlidePuppet(introLeftHillBack, 0, 10),
          new SlidePuppet(introTrainTrackFront, 0, ProgramState.midScreenY + 1),
          new SlidePuppet(introLeftHillFront, 0, 10),
          new SlidePuppet(introRightHill, 52, 14),

          new SlidePuppet(introRightHill, -4, ProgramState.screenHeight - 20),
          new SlidePuppet(introRightHill, 0, ProgramState.screenHeight - 8),
          new SlidePuppet(introLeftHillFront, 64, ProgramState.screenHeight - 8),

          new SlidePuppet(introTree, 64, ProgramState.screenHeight - 12),
          new SlidePuppet(introTree, 32, ProgramState.screenHeight - 4),
          new SlidePuppet(introTree, 40, ProgramState.screenHeight - 5)
        }, 20),

        new Slide(9, ProgramState.text.GetText("intro1_0"), "", "", 10, 7, new SlidePuppet[] {
          new SlidePuppet(introBrightClouds, 20, 1),
          new SlidePuppet(introTinyCity, 16, 10),

          new SlidePuppet(introValley, 0, ProgramState.midScreenY - 8),
          new SlidePuppet(introTrainTrackBack, 0, ProgramState.midScreenY - 4),
          new SlidePuppet(introSmallRightTrain, -120, ProgramState.midScreenY - 5, 0.35f, 0),

          new SlidePuppet(introRightHill, 64, 6),
          new SlidePuppet(introRightHill, 44, 8),
          new SlidePuppet(introLeftHillBack, 0, 10),
          new SlidePuppet(introTrainTrackFront, 0, ProgramState.midScreenY + 1),
          new SlidePuppet(introSmallLeftTrain, 80, ProgramState.midScreenY - 1, -0.45f, 0),
          new SlidePuppet(introLeftHillFront, 0, 10),
          new SlidePuppet(introRightHill, 52, 14),

          new SlidePuppet(introRightHill, -4, ProgramState.screenHeight - 20),
          new SlidePuppet(introRightHill, 0, ProgramState.screenHeight - 8),
          new SlidePuppet(introLeftHillFront, 64, ProgramState.screenHeight - 8),

          new SlidePuppet(introTree, 64, ProgramState.screenHeight - 12),
          new SlidePuppet(introTree, 32, ProgramState.screenHeight - 4),
          new SlidePuppet(introTree, 40, ProgramState.screenHeight - 5)
        }, 550),

        new Slide(9, ProgramState.text.GetText("intro1_1"), "", "", 16, ProgramState.screenHeight - 10, new SlidePuppet[] {
          new SlidePuppet(introBrightClouds, 20, 1),
          new SlidePuppet(introTinyCity, 16, 10),

          new SlidePuppet(introValley, 0, ProgramState.midScreenY - 8),
          new SlidePuppet(introTrainTrackBack, 0, ProgramState.midScreenY - 4),

          new SlidePuppet(introRightHill, 64, 6),
          new SlidePuppet(introRightHill, 44, 8),
          new SlidePuppet(introLeftHillBack, 0, 10),
          new SlidePuppet(introTrainTrackFront, 0, ProgramState.midScreenY + 1),
          new SlidePuppet(introLeftHillFront, 0, 10),
          new SlidePuppet(introRightHill, 52, 14),

          new SlidePuppet(introRightHill, -4, ProgramState.screenHeight - 20),
          new SlidePuppet(introRightHill, 0, ProgramState.screenHeight - 8),
          new SlidePuppet(introLeftHillFront, 64, ProgramState.screenHeight - 8),

          new SlidePuppet(introTree, 64, ProgramState.screenHeight - 12),
          new SlidePuppet(introTree, 32, ProgramState.screenHeight - 4),
          new SlidePuppet(introTree, 40, ProgramState.screenHeight - 5),

          new SlidePuppet(introSquadron, -30, 1, 0.2f, 0),
          new SlidePuppet(introSquadron, -40, 2, 0.15f, 0)
        }, 400),

        new Slide(0, ProgramState.text.GetText("intro2_0"), ProgramState.text.GetText("intro2_1"), "", 10, ProgramState.midScreenY + 12, new SlidePuppet[] {
          new SlidePuppet(introRedSky, 0, 0),
          new SlidePuppet(introDarkClouds, -12, 4),
          new SlidePuppet(introDarkClouds, 16, 4),
          new SlidePuppet(introDarkClouds, 40, 3),

          new SlidePuppet(introTrainTrackBack, 0, ProgramState.midScreenY + 4),
          new SlidePuppet(introBackBlocks, 80, ProgramState.midScreenY - 5, -0.1f, 0),
          new SlidePuppet(introBackBlocks, 80, ProgramState.midScreenY - 4, -0.2f, 0),
          new SlidePuppet(introFrontBlocks, 80, ProgramState.midScreenY - 3, -0.3f, 0),
          new SlidePuppet(introFrontBlocks, 160, ProgramState.midScreenY - 3, -0.3f, 0),
          new SlidePuppet(introFrontBlocks, 240, ProgramState.midScreenY - 3, -0.3f, 0)
        }, 700),

        new Slide(11, ProgramState.text.GetText("intro3_0"), ProgramState.text.GetText("intro3_1"), ProgramState.text.GetText("intro3_2"), 20, 4, new SlidePuppet[] {
          new SlidePuppet(introSky, 0, -8),
          new SlidePuppet(introBrightClouds, -10, 1),

          new SlidePuppet(introValley, 0, 20, 0, 0.025f),
          new SlidePuppet(introValley, 0, 0, 0, 0.025f),

          new SlidePuppet(introRightHill, -4, -4, 0, 0.025f),
          new SlidePuppet(introRightHill, 52, -8, 0, 0.025f),
          new SlidePuppet(introRightHill, 46, 4, 0, 0.025f),

          new SlidePuppet(introBlimpFar, -10, -8, 0.025f, 0.025f),
          new SlidePuppet(introBlimpNear, 52, -21, 0, 0.025f),

          new SlidePuppet(introBigTreeBase, 0, 0, 0, 0.1f),
          new SlidePuppet(introBigTreeBase, 64, 0, 0, 0.1f),
          new SlidePuppet(introBigTreeBase, 32, 4, 0, 0.1f),
          new SlidePuppet(introBigTreeTrunk, 0, -16, 0, 0.1f),
          new SlidePuppet(introBigTreeTrunk, 64, -16, 0, 0.1f),
          new SlidePuppet(introBigTreeTrunk, 32, -12, 0, 0.1f),

          new SlidePuppet(introFoliage, -8, -36, 0, 0.1f),
          new SlidePuppet(introFoliage, 72, -36, 0, 0.1f),
          new SlidePuppet(introFoliage, 32, -35, 0, 0.1f),
          new SlidePuppet(introFoliage, 16, -33, 0, 0.1f),
          new SlidePuppet(introFoliage, 48, -33, 0, 0.1f),
          new SlidePuppet(introFoliage, 8, -33, 0, 0.1f),
          new SlidePuppet(introFoliage, 16, -33, 0, 0.1f),
          new SlidePuppet(introFoliage, 48, -33, 0, 0.1f),

          new SlidePuppet(introBigTreeTrunk, 0, -32, 0, 0.1f),
          new SlidePuppet(introBigTreeTrunk, 64, -32, 0, 0.1f),
          new SlidePuppet(introBigTreeTrunk, 32, -28, 0, 0.1f),

          new SlidePuppet(introVerticalBug, 8, -8, 0, 0.075f),

          new SlidePuppet(introFoliage, -8, -30, 0, 0.1f),
          new SlidePuppet(introFoliage, 16, -30, 0, 0.1f),
          new SlidePuppet(introFoliage, 48, -30, 0, 0.1f),

          new SlidePuppet(introFoliage, 8, -38, 0, 0.1f),
          new SlidePuppet(introFoliage, 0, -36, 0, 0.1f),
          new SlidePuppet(introFoliage, 64, -36, 0, 0.1f),
          new SlidePuppet(introFoliage, 32, -32, 0, 0.1f),
          new SlidePuppet(introFoliage, 16, -28, 0, 0.1f),
          new SlidePuppet(introFoliage, 48, -28, 0, 0.1f),
          new SlidePuppet(introFoliage, -4, -7, 0, 0.1f),
          new SlidePuppet(introFoliage, 8, -36, 0, 0.1f),
          new SlidePuppet(introFoliage, 16, -12, 0, 0.1f),
          new SlidePuppet(introFoliage, 48, -12, 0, 0.1f),
          new SlidePuppet(introFoliage, 8, -12, 0, 0.1f),
          new SlidePuppet(introFoliage, -8, -36, 0, 0.1f),
          new SlidePuppet(introFoliage, 72, -36, 0, 0.1f),

          new SlidePuppet(introHorizontalBug, 80, ProgramState.midScreenY, -0.2f, 0.1f)
        }, 1000),

        new Slide(11, "", "", "", 0, 0, new SlidePuppet[] {
          new SlidePuppet(introSky, 0, -8),
          new SlidePuppet(introBrightClouds, -10, 1),

          new SlidePuppet(introValley, 0, 45),
          new SlidePuppet(introValley, 0, 25),

          new SlidePuppet(introRightHill, -4, 21),
          new SlidePuppet(introRightHill, 52, 17),
          new SlidePuppet(introRightHill, 46, 29),

          new SlidePuppet(introBlimpFar, 15, 17),
          new SlidePuppet(introBlimpNear, 52, 4),

          new SlidePuppet(title, 8, -10, 0, 0.12f)
        }, 100),

        new Slide(11, "", "", "", 0, 0, new SlidePuppet[] {
          new SlidePuppet(introSky, 0, -8),
          new SlidePuppet(introBrightClouds, -10, 1),

          new SlidePuppet(introValley, 0, 45),
          new SlidePuppet(introValley, 0, 25),

          new SlidePuppet(introRightHill, -4, 21),
          new SlidePuppet(introRightHill, 52, 17),
          new SlidePuppet(introRightHill, 46, 29),

          new SlidePuppet(introBlimpFar, 15, 17),
          new SlidePuppet(introBlimpNear, 52, 4),

          new SlidePuppet(title, 8, 2)
        }, 450)

      };
    }
  }
}
