/*
 * Holds program-wide mutable state as static fields read and written by the processor, the
 * renderers and the utilities, with no locking here. The static constructor sets the few
 * non-default starting values and builds devHash, the checkerboard that MenuRenderer draws behind
 * the dev-mode image.
 */
namespace Game
{
    class ProgramState
    {
        public static bool devMode;
        public static byte devCursorX;
        public static byte devCursorY;
        public static short devColour;
        public static short[,] devImage;
        public static short[,] devHash;
        public static bool refreshLinuxTerminalOnDraw;
        public static bool keyLock;
        public static bool flash;
        public static bool optionsModified;
        public static bool typing;
        public static bool saveDataAvailable;
        public static bool showUi;
        public static bool showDebug;
        public static bool worldExists;
        public static bool unity;
        public static bool changingRenderInformation;
        public static byte mode;
        public static byte languageSelector;
        public static byte messageQuantity;
        public static byte menuMode;
        public static byte menuControlIndex;
        public static byte loadingSpinner;
        public static short screenWidth;
        public static short screenHeight;
        public static short midScreenX;
        public static short midScreenY;
        public static short halfMidScreenX;
        public static short halfMidScreenY;
        public static short doubleScreenY;
        public static short creditsSplashPosition1;
        public static short creditsSplashPosition2;
        public static short marqueeIndex;
        public static short wipeColour;
        public static short neutralInterfaceColour;
        public static short actionInterfaceColour;
        public static int windowX;
        public static int windowY;
        public static int autosaveInterval;
        public static int messageTick;
        public static long savingTick;
        public static string typedString;
        public static string message;
        public static string warning;
        public static string resourcePath;
        public static Text text;
        public static Processor processingHandler;
        public static bool playerDataObfuscated;
        public static bool beeperOn;
        public static string language;

        static ProgramState()
        {
            // Both dev images are 18 by 20, and MenuRenderer draws two rows per character cell.
            devImage = new short[18, 20];
            devHash = new short[18, 20];
            showUi = true;
            // The starting mode value is 2, which Processor compares against the Constant mode
            // values.
            mode = 2;
            // The credits splash starts at x 150, well past the 80-column width the console is set
            // up with.
            creditsSplashPosition1 = 150;
            wipeColour = 0;
            resourcePath = "";
            // Fills a checkerboard of 7 and 8: each pair of entries swaps order from one first
            // index to the next. Only second indexes 0 to 17 are written, so indexes 18 and 19
            // keep the default 0.
            for (int i = 0; i < 18; i++)
            {
                for (int j = 0; j < 18; j += 2)
                {
                    devHash[i, j] = (short)(i % 2 == 0 ? 7 : 8);
                    devHash[i, j + 1] = (short)(i % 2 == 1 ? 7 : 8);
                }
            }
        }
    }
}
