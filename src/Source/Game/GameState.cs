/*
 * Holds the game's shared state as static fields, which GameUtil, InventoryUtil and the rest of
 * the game read and write directly. Every field except townCamY starts at its type default.
 * GameUtil.ResetPlayer fills in the player, dirigible and settlement fields for a new game, and
 * until it runs, components and inventory are null.
 */
namespace Game
{
    class GameState
    {
        //World
        public static short[,] groundMap;
        /// <summary>
        /// Tile contents above the ground, indexed [x, z]. GameUtil reads machines, power sources
        /// and water from it.
        /// </summary>
        public static short[,] onMap;
        public static short[,] airMap;
        /// <summary>
        /// True where the player has uncovered the map. It is indexed by [wrapped x, z].
        /// </summary>
        public static bool[,] fogMap;
        public static byte[,] waveMap;
        public static bool[,] floodFillMap;
        /// <summary>
        /// One (x, z) pair per row. An x of -1 marks a free row; see GameUtil.AddActiveTile.
        /// </summary>
        public static short[,] activeTiles;
        /// <summary>
        /// The row where the search for a free activeTiles row starts. Each scan resets it to 0.
        /// </summary>
        public static int firstUnusedActiveTile;
        /// <summary>
        /// One past the highest activeTiles row filled since the last full rebuild. It bounds the
        /// duplicate check.
        /// </summary>
        public static int lastActiveTile;
        /// <summary>
        /// Slots below entityCount can be null after RemoveEntity. AddEntity reuses those slots
        /// before it grows entityCount.
        /// </summary>
        public static Entity[] entities;
        public static int entityCount;

        //Player
        public static byte perspective;
        public static int playerX;
        public static int playerY;
        public static int playerZ;
        public static float playerRealX;
        public static float playerRealY;
        public static float playerRealZ;
        public static float playerVelocityX;
        public static float playerVelocityY;
        public static float playerVelocityZ;
        public static int lastMovementX;
        public static byte playerBlimp;
        public static Avatar playerAvatar;
        /// <summary>
        /// One component per slot, with 0 meaning empty. Only the first
        /// GetSlotCountForBlimp(playerBlimp) slots count.
        /// </summary>
        public static byte[] components;
        public static short[,] inventory;
        public static short glint;
        public static short characterCreationOption;

        //Overhead and manipulation
        public static bool manipulate;
        public static int markerX;
        public static int markerZ;
        public static short markerOverTown;
        public static bool showMarkerReadout;
        public static byte readoutUnfurlLevel;
        public static short buildOption;
        /// <summary>
        /// Index into entities of the settlement the player is near, or -1 when there is none.
        /// </summary>
        public static short hoveringOverTown;

        //Dirigible
        public static byte dirigibleView;
        public static byte componentMarker;
        public static CraftingTemplate[] craftingMenu;
        public static byte craftingOption;
        public static short currentInventorySlot;

        //Settlement
        public static short inSettlement;
        /// <summary>
        /// Index into GameUtil's cached foreground objects of the building entered, or -1 when
        /// outside.
        /// </summary>
        public static int inObject;
        public static int inFrontOfObject;
        public static int townX;
        public static int townCamX;
        public static int townCamY;
        public static int characterDrawX;
        public static int characterDrawY;
        public static byte characterFrame;
        public static short findItemTicks;
        public static string speechBubble;
        public static Avatar speechBubbleAvatar;
        public static short speechBubbleTick;
        public static bool shopping;
        public static string shopTitle;
        public static short[,] shopMenu;
        public static int shopMenuChoice;

        //Intro
        public static int introSlide;
        public static int introFade;
        public static int introFrame;
        public static short[,] bufferedIntroImage;
        public static short[,] fadeImage;

        /// <summary>
        /// Gives townCamY its starting value, which ResetPlayer does not change.
        /// </summary>
        static GameState()
        {
            townCamY = 10;
        }
    }
}
