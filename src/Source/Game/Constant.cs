/*
 * Gathers the game's fixed numbers and lookup tables in one static class. The const fields, many
 * of them aliases of Constants values, are fixed at compile time, and reading them never runs any
 * of this class's setup. The readonly arrays, avatars, town objects and menus are built once, on
 * first use of a non-const member. Field initialisers allocate them first. The static constructor
 * then fills the 256-entry on-tile tables, defaults first and chosen tiles after, and builds the
 * eleven person frames, mirroring the five walking-right frames into walking-left ones.
 */
using System;

namespace Game
{
    //The v0.11 game's numbers and tables; names that mean the same thing as a Constants name are defined from it
    class Constant
    {
        //Program modes
        public const byte NO_MODE = 0;
        /// <summary>
        /// The modes are numbered 0 to 5, with MODE_QUIT sharing 0 with NO_MODE.
        /// </summary>
        public const byte MODE_QUIT = 0;
        public const byte MODE_SAVE = 1;
        public const byte MODE_SPLASH = 2;
        public const byte MODE_INTRO = 3;
        public const byte MODE_MENU = 4;
        public const byte MODE_GAME = 5;

        //Perspectives
        public const byte MAP_TYPE_OUTWARD = 1;
        /// <summary>
        /// The three map types are 1, 2 and 4, each a separate bit.
        /// </summary>
        public const byte MAP_TYPE_INWARD = 2;
        public const byte MAP_TYPE_PARTIAL = 4;

        /// <summary>
        /// Map indices run 0 to 1023 on both axes; the flight tests expect a blimp that crosses
        /// past column 1023 to come out at a small x, so the east and west edges meet.
        /// </summary>
        public const int MAP_WIDTH = 1024;
        public const int MAP_HEIGHT = 1024;

        public const byte WAVE_TYPE_NONE = 0;
        /// <summary>
        /// A sign for stepping along an axis, +1 or -1.
        /// </summary>
        public const int DIRECTION_TYPE_POSITIVE = 1;
        public const int DIRECTION_TYPE_NEGATIVE = -1;

        public const byte ENTITY_TYPE_STONE = 2;

        /// <summary>
        /// These aliases are const, so each equals its Constants value at compile time and using
        /// one never runs the static constructor below.
        /// </summary>
        public const short GROUND_TYPE_WATER = Constants.GT_SHALLOW_WATER;
        public const short GROUND_TYPE_LAND = Constants.GT_FINE_SAND;
        public const short GROUND_TYPE_LAVA = Constants.GT_BUBBLING_LAVA;
        public const short GROUND_TYPE_YARD = Constants.GT_WORK_YARD_GROUND;

        public const short ON_TYPE_NOTHING = 0;

        //Settlement objects, as ObjectDrawUtil draws them
        public const byte OBJECT_TYPE_MOUNTAIN = Constants.Y_MOUNTAIN;
        public const byte OBJECT_TYPE_DISTANT_TREE = Constants.Y_DISTANT_TREE;
        public const byte OBJECT_TYPE_FOREGROUND_TREE = Constants.Y_NEAR_TREE;
        public const byte OBJECT_TYPE_DISTANT_POISON_TREE = Constants.Y_DISTANT_POISON_TREE;
        public const byte OBJECT_TYPE_FOREGROUND_POISON_TREE = Constants.Y_NEAR_POISON_TREE;
        public const byte OBJECT_TYPE_HUT = Constants.Y_HUT;
        public const byte OBJECT_TYPE_CAT = Constants.Y_CAT;
        public const byte OBJECT_TYPE_SMALL_BLIMP = Constants.Y_SMALL_BLIMP;
        public const byte OBJECT_TYPE_MEDIUM_BLIMP = Constants.Y_MEDIUM_BLIMP;
        public const byte OBJECT_TYPE_LARGE_BLIMP = Constants.Y_LARGE_BLIMP;
        public const byte OBJECT_TYPE_PERSON = Constants.Y_PERSON;
        public const byte OBJECT_TYPE_BARREL = Constants.Y_BARREL;
        /// <summary>
        /// Walls, windows and counters take fixed numbers here instead of a Constants alias.
        /// </summary>
        public const byte OBJECT_TYPE_WALL = 18;
        public const byte OBJECT_TYPE_WINDOW = 19;
        public const byte OBJECT_TYPE_COUNTER = 20;

        public const int FACE_PADDING_HORIZONTAL = 4;
        public const int FACE_PADDING_VERTICAL = 5;

        //Tile tables, indexed by tile number: ground 0..13, on 0..255, air 0..6
        public static readonly char[] GROUND_CHARACTERS = { ' ', '~', ' ', '∙', '"', 'o', '*', ' ', '+', '=', '≈', '∙', '∙', '~' };
        /// <summary>
        /// The three ground arrays are parallel, 14 entries each, so a tile number picks its
        /// character, front and back colour at the same index: tile 1 draws '~' in colour 9 on
        /// colour 1. A new ground type needs an entry in all three, or indexing it throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static readonly short[] GROUND_FRONT_COLOURS = { 15, 9, 11, 14, 10, 8, 7, 14, 7, 6, 13, 15, 7, 2 };
        public static readonly short[] GROUND_BACK_COLOURS = { 0, 1, 3, 6, 2, 7, 15, 4, 8, 14, 5, 7, 8, 1 };

        /// <summary>
        /// With 256 entries any byte tile number is a valid index; the arrays are allocated here,
        /// before the static constructor body runs, and that body fills them.
        /// </summary>
        public static readonly char[] ON_CHARACTERS = new char[256];
        public static readonly short[] ON_FRONT_COLOURS = new short[256];
        public static readonly short[] ON_BACK_COLOURS = new short[256];

        /// <summary>
        /// The air tables hold 7 entries each and, unlike ground and on tiles, have no back colour
        /// array.
        /// </summary>
        public static readonly char[] AIR_CHARACTERS = { ' ', '░', '¤', 'v', '∙', '▓', '█' };
        public static readonly short[] AIR_COLOURS = { 15, 7, 13, 15, 13, 8, 15 };

        //Avatars
        public static readonly short[] PERMITTED_FACE_COLOURS = { 14, 6, 12, 7, 15, 4 };
        public static readonly short[] PERMITTED_EYE_COLOURS = { 0, 1, 2, 3, 8, 5 };
        public static readonly short[] PERMITTED_HAIR_COLOURS = { 0, 6, 14, 4, 8, 7, 15 };
        public static readonly short[] PERMITTED_MOUTH_COLOURS = { 4, 12, 0, 13, 5 };

        /// <summary>
        /// One Avatar each, built once when the class is first used.
        /// </summary>
        public static readonly Avatar NPC = new Avatar("NPC", 1, 0, 1, 6, 0, 0, 4);
        public static readonly Avatar CATTO = new Avatar("CATTO", 0, 0, 0, 0, 0, 0, 0);

        //Blimps: dart, derigible, commercial
        public static readonly float[] MAX_HORIZONTAL_VELOCITIES = { 0.4f, 0.3f, 0.2f };
        public static readonly float[] MAX_LONGITUDINAL_VELOCITIES = { 0.2f, 0.2f, 0.1f };

        /// <summary>
        /// Each blimp size has a town object and a dirigible object, which differ only in the third
        /// and fourth arguments: -12 and 1 against -10 and 0.
        /// </summary>
        public static readonly TownObject SMALL_BLIMP_TOWN_OBJECT = new TownObject(Constants.Y_SMALL_BLIMP, 0, -12, 1);
        public static readonly TownObject MEDIUM_BLIMP_TOWN_OBJECT = new TownObject(Constants.Y_MEDIUM_BLIMP, 0, -12, 1);
        public static readonly TownObject LARGE_BLIMP_TOWN_OBJECT = new TownObject(Constants.Y_LARGE_BLIMP, 0, -12, 1);
        public static readonly TownObject SMALL_BLIMP_DERIGIBLE_OBJECT = new TownObject(Constants.Y_SMALL_BLIMP, 0, -10, 0);
        public static readonly TownObject MEDIUM_BLIMP_DERIGIBLE_OBJECT = new TownObject(Constants.Y_MEDIUM_BLIMP, 0, -10, 0);
        public static readonly TownObject LARGE_BLIMP_DERIGIBLE_OBJECT = new TownObject(Constants.Y_LARGE_BLIMP, 0, -10, 0);

        //A person, 9 wide and 12 high: frame 0 idle, 1 to 5 walking right, 6 to 10 walking left; ₧ is not drawn
        public static readonly string[][] CHARACTER_FRAMES = new string[11][];

        /// <summary>
        /// 18 prefixes and 10 suffixes.
        /// </summary>
        public static readonly string[] SETTLEMENT_NAME_PREFIXES = { "Ash", "Bel", "Cor", "Dun", "El", "Fen", "Gal", "Hol", "Kin", "Lor", "Mar", "Nor", "Oak", "Pen", "Ros", "Sal", "Tor", "Wen" };
        public static readonly string[] SETTLEMENT_NAME_SUFFIXES = { "by", "dale", "ford", "ham", "holm", "mere", "mouth", "stead", "ton", "wick" };

        //Settlements
        public static readonly short[] RANDOM_BARREL_ITEMS = { 1, 7, 10, 13, 16, 52, 53, 56, 64, 66, 69 };

        //Item, buy price, sell price; -1 where not offered
        public static readonly short[,] FOOD_SHOP_MENU =
        {
            { Constants.ON_BUBBLE_FRUIT, 4, 2 },
            { Constants.ON_ORACOT_FRUIT, 4, 2 },
            { Constants.ON_CLOVE_OF_GARLIC, 3, 1 },
            { Constants.ON_SEAWEED, 2, 1 },
            { Constants.ON_ROASTED_SEAWEED, 5, 3 },
            { Constants.ON_SHELLFISH, 3, 1 },
            { Constants.ON_ROASTED_SHELLFISH, 6, 3 },
            { Constants.ON_ROASTED_ORACOT, 6, 3 },
            { Constants.ON_POTTABLE_WATER, -1, 1 }
        };
        /// <summary>
        /// Same three-column layout as the food menu: row 0 gives an engine a buy price of 40 and a
        /// sell price of 20. In every row of both menus that offers both prices, the sell price is
        /// the lower; gemstones and the other -1 buy entries have only a sell price, and the yellow
        /// orb has only a buy price.
        /// </summary>
        public static readonly short[,] SUPPLIES_SHOP_MENU =
        {
            { Constants.ON_ENGINE, 40, 20 },
            { Constants.ON_SAW_TABLE, 30, 15 },
            { Constants.ON_STACK_OF_WOOD, 2, 1 },
            { Constants.ON_PLANK, 3, 1 },
            { Constants.ON_CERAMIC, 3, 1 },
            { Constants.ON_QUILTING, 4, 2 },
            { Constants.ON_GEMSTONE, -1, 25 },
            { Constants.ON_ORB_YELLOW, 100, -1 },
            { Constants.ON_PROPELLER, -1, 8 },
            { Constants.ON_BALLOON, -1, 8 },
            { Constants.ON_ANCHOR, -1, 8 },
            { Constants.ON_FURNACE, -1, 10 }
        };

        //Manipulation and crafting
        public static readonly BuildTemplate[] BUILD_MENU =
        {
            new BuildTemplate("buildYard", Constants.GT_WORK_YARD_GROUND, -1, new short[,] { { Constants.ON_STACK_OF_WOOD, 1 } }),
            new BuildTemplate("buildBoards", Constants.GT_BOARDS, -1, new short[,] { { Constants.ON_PLANK, 2 } }),
            new BuildTemplate("buildWaterLift", -1, Constants.ON_WATER_LIFT, new short[,] { { Constants.ON_PLANK, 2 }, { Constants.ON_CERAMIC, 1 } }),
            new BuildTemplate("buildPicker", -1, Constants.ON_PLANT_PICKER, new short[,] { { Constants.ON_PLANK, 3 } }),
            new BuildTemplate("buildAuger", -1, Constants.ON_AUGER, new short[,] { { Constants.ON_PLANK, 2 }, { Constants.ON_TOUGHENED_CERAMIC, 1 } }),
            new BuildTemplate("buildWindmill", -1, Constants.ON_WINDMILL_ACTIVE, new short[,] { { Constants.ON_PLANK, 4 }, { Constants.ON_QUILTING, 2 } }),
            new BuildTemplate("buildWatermill", -1, Constants.ON_WATERMILL_ACTIVE, new short[,] { { Constants.ON_PLANK, 4 }, { Constants.ON_CERAMIC, 2 } }),
            new BuildTemplate("buildHeatPump", -1, Constants.ON_HEAT_PUMP_ACTIVE, new short[,] { { Constants.ON_TOUGHENED_CERAMIC, 2 }, { Constants.ON_GEMSTONE, 1 } }),
            new BuildTemplate("buildMarker", -1, Constants.ON_MARKER, new short[,] { { Constants.ON_CERAMIC, 1 } }),
            new BuildTemplate("buildBubble", -1, Constants.ON_BUBBLE_PLANT_SEED, new short[,] { { Constants.ON_BUBBLE_PLANT_SEED, 1 } }),
            new BuildTemplate("buildOracot", -1, Constants.ON_ORACOT_PLANT_SEED, new short[,] { { Constants.ON_ORACOT_PLANT_SEED, 1 } }),
            new BuildTemplate("buildCotton", -1, Constants.ON_COTTON_PLANT_SEED, new short[,] { { Constants.ON_COTTON_PLANT_SEED, 1 } }),
            new BuildTemplate("buildGarlic", -1, Constants.ON_GARLIC_PLANT_SEED, new short[,] { { Constants.ON_GARLIC_PLANT_SEED, 1 } }),
            new BuildTemplate("buildSappling", -1, Constants.ON_TREE_SAPPLING, new short[,] { { Constants.ON_TREE_SAPPLING, 1 } })
        };
        /// <summary>
        /// Each template gives an output item, how many one craft yields and cost rows of {item,
        /// count}, the pair layout BUILD_MENU also uses: craftPlanks turns 1 stack of wood into 2
        /// planks, as the dirigible test checks.
        /// </summary>
        public static readonly CraftingTemplate[] SAW_CRAFTING_MENU =
        {
            new CraftingTemplate("craftPlanks", Constants.ON_PLANK, 2, new short[,] { { Constants.ON_STACK_OF_WOOD, 1 } }),
            new CraftingTemplate("craftAnchor", Constants.ON_ANCHOR, 1, new short[,] { { Constants.ON_PLANK, 2 }, { Constants.ON_CERAMIC, 2 } }),
            new CraftingTemplate("craftBalloon", Constants.ON_BALLOON, 1, new short[,] { { Constants.ON_QUILTING, 4 }, { Constants.ON_PLANK, 2 } }),
            new CraftingTemplate("craftPropeller", Constants.ON_PROPELLER, 1, new short[,] { { Constants.ON_PLANK, 3 } }),
            new CraftingTemplate("craftFurnace", Constants.ON_FURNACE, 1, new short[,] { { Constants.ON_CERAMIC, 4 }, { Constants.ON_PLANK, 1 } })
        };
        /// <summary>
        /// The dirigible test opens this menu by pressing Space with the marker on a furnace
        /// component, and the saw menu with C on a saw table.
        /// </summary>
        public static readonly CraftingTemplate[] FURNACE_CRAFTING_MENU =
        {
            new CraftingTemplate("craftCeramicPlate", Constants.ON_TOUGHENED_CERAMIC, 1, new short[,] { { Constants.ON_CERAMIC, 2 }, { Constants.ON_STACK_OF_WOOD, 1 } }),
            new CraftingTemplate("craftRoastedSeaweed", Constants.ON_ROASTED_SEAWEED, 1, new short[,] { { Constants.ON_SEAWEED, 1 } }),
            new CraftingTemplate("craftRoastedShellfish", Constants.ON_ROASTED_SHELLFISH, 1, new short[,] { { Constants.ON_SHELLFISH, 1 } }),
            new CraftingTemplate("craftRoastedOracot", Constants.ON_ROASTED_ORACOT, 1, new short[,] { { Constants.ON_ORACOT_FRUIT, 1 } })
        };

        /// <summary>
        /// C# runs the field initialisers above before this body, so every array written here
        /// already exists; the body runs once, on first use of a non-const member.
        /// </summary>
        static Constant()
        {
            //On tiles nothing sets are drawn as a question mark
            Array.Fill(ON_CHARACTERS, '?');
            // Defaults for every on tile: front colour 15, and back colour 16, one past the
            // highest console colour 15; of the tiles set below, only the dwelling gets its own
            // back colour.
            Array.Fill(ON_FRONT_COLOURS, (short)15);
            Array.Fill(ON_BACK_COLOURS, (short)16);
            // Calls run in order, so if two Constants names share a number the later call wins;
            // tile 0 is blank.
            SetOnTile(0, ' ', 15);
            SetOnTile(Constants.ON_TREE_SAPPLING, '↑', 10);
            SetOnTile(Constants.ON_WOODY_SAPPLING, '¥', 10);
            SetOnTile(Constants.ON_SPRUCE_TREE, '♠', 10);
            SetOnTile(Constants.ON_OAK_TREE, '♣', 10);
            SetOnTile(Constants.ON_YEW_TREE, '♣', 14);
            SetOnTile(Constants.ON_POISONOUS_TREE, '♣', 13);
            // Each call sets three consecutive tiles, so the seed numbers must sit at least three
            // apart and below 254.
            SetPlantTiles(Constants.ON_BUBBLE_PLANT_SEED, 'ô', 9);
            SetPlantTiles(Constants.ON_ORACOT_PLANT_SEED, 'ó', 12);
            SetPlantTiles(Constants.ON_COTTON_PLANT_SEED, '♦', 15);
            SetPlantTiles(Constants.ON_GARLIC_PLANT_SEED, 'ò', 7);
            SetOnTile(Constants.ON_DWELLING, '⌂', 15);
            // Set after SetOnTile, which writes only the character and front colour and would
            // otherwise leave the default back colour.
            ON_BACK_COLOURS[Constants.ON_DWELLING] = 4;
            SetOnTile(Constants.ON_WINDMILL_ACTIVE, '┼', 15);
            SetOnTile(Constants.ON_WINDMILL_INACTIVE, '┼', 8);
            SetOnTile(Constants.ON_WATERMILL_ACTIVE, 'Θ', 15);
            SetOnTile(Constants.ON_WATERMILL_INACTIVE, 'Θ', 8);
            SetOnTile(Constants.ON_WATER_LIFT, '↨', 11);
            SetOnTile(Constants.ON_PLANT_PICKER, 'π', 10);
            SetOnTile(Constants.ON_AUGER, '§', 6);
            SetOnTile(Constants.ON_DIVINER, 'Ω', 13);
            SetOnTile(Constants.ON_TRADE_POST, '$', 14);
            SetOnTile(Constants.ON_MARKER, '♦', 13);
            // Tile 43 is set by number, with the marker's character and front colour 8.
            SetOnTile(43, '♦', 8);
            SetOnTile(Constants.ON_HEAT_PUMP_ACTIVE, 'E', 12);
            SetOnTile(Constants.ON_HEAT_PUMP_INACTIVE, 'E', 8);
            SetOnTile(Constants.ON_BUBBLE_FRUIT, 'o', 9);
            SetOnTile(Constants.ON_ORACOT_FRUIT, 'o', 12);
            SetOnTile(Constants.ON_QUILTING, '≈', 15);
            SetOnTile(Constants.ON_CLOVE_OF_GARLIC, 'g', 15);
            SetOnTile(Constants.ON_STACK_OF_WOOD, '≡', 6);
            SetOnTile(Constants.ON_CERAMIC, '■', 6);
            SetOnTile(Constants.ON_TOUGHENED_CERAMIC, '■', 7);
            SetOnTile(Constants.ON_GEMSTONE, '♦', 11);
            SetOnTile(Constants.ON_POTTABLE_WATER, '~', 9);
            SetOnTile(Constants.ON_POISONOUS_SPORE, '*', 13);
            SetOnTile(Constants.ON_ORB_YELLOW, '•', 14);
            SetOnTile(Constants.ON_ORB_GREEN, '•', 10);
            SetOnTile(Constants.ON_ORB_PURPLE, '•', 5);
            SetOnTile(Constants.ON_ORB_RED, '•', 4);
            SetOnTile(Constants.ON_ORB_BLUE, '•', 1);
            SetOnTile(Constants.ON_ORB_GREY, '•', 8);
            SetOnTile(Constants.ON_SEAWEED, '§', 2);
            SetOnTile(Constants.ON_ROASTED_SEAWEED, '§', 6);
            SetOnTile(Constants.ON_SHELLFISH, '@', 12);
            SetOnTile(Constants.ON_ROASTED_SHELLFISH, '@', 6);
            SetOnTile(Constants.ON_ROASTED_ORACOT, 'o', 6);
            SetOnTile(Constants.ON_PLANK, '=', 14);
            SetOnTile(Constants.ON_ENGINE, '¤', 7);
            SetOnTile(Constants.ON_PROPELLER, '+', 7);
            SetOnTile(Constants.ON_BALLOON, 'O', 15);
            SetOnTile(Constants.ON_ANCHOR, '⌡', 8);
            SetOnTile(Constants.ON_SAW_TABLE, 'π', 6);
            SetOnTile(Constants.ON_FURNACE, '∩', 4);
            SetOnTile(Constants.ON_HUGE_SHELL, '@', 14);
            SetOnTile(Constants.ON_FOUNTAIN, '‼', 9);
            SetOnTile(Constants.ON_CAIRN, '▲', 7);
            SetOnTile(Constants.ON_SAND_CASTLE, '^', 6);
            SetOnTile(Constants.ON_SNOWMAN, '8', 8);

            // The idle pose: rows 4 to 6 hold the arms one column further out than in the walking
            // frames built below, and rows 8 to 11 are the legs.
            CHARACTER_FRAMES[0] = new string[]
            {
                "₧₧▄███▄₧₧",
                "₧₧█████₧₧",
                "₧₧█████₧₧",
                "₧₧₧▀█▀₧₧₧",
                "₧▄█████▄₧",
                "₧█₧███₧█₧",
                "₧▀₧███₧▀₧",
                "₧₧₧███₧₧₧",
                "₧₧₧█₧█₧₧₧",
                "₧₧₧█₧█₧₧₧",
                "₧₧₧█₧█₧₧₧",
                "₧₧▄█₧█▄₧₧"
            };
            // Five leg patterns of four rows each, one per walking step; each replaces rows 8 to
            // 11 of a walking frame.
            string[][] strides =
            {
                new string[] { "₧₧₧█₧█₧₧₧", "₧₧₧█₧█₧₧₧", "₧₧₧█₧█₧₧₧", "₧₧₧█▄█▄₧₧" },
                new string[] { "₧₧₧█₧█₧₧₧", "₧₧█₧₧₧█₧₧", "₧₧█₧₧₧█₧₧", "₧₧█▄₧₧█▄₧" },
                new string[] { "₧₧█₧₧₧█₧₧", "₧█₧₧₧₧₧█₧", "₧█₧₧₧₧₧█₧", "₧█▄₧₧₧₧█▄" },
                new string[] { "₧₧₧█₧█₧₧₧", "₧₧█₧₧₧█₧₧", "₧₧█₧₧₧█₧₧", "₧₧█▄₧₧█▄₧" },
                new string[] { "₧₧₧██₧₧₧₧", "₧₧₧██₧₧₧₧", "₧₧₧██₧₧₧₧", "₧₧₧██▄₧₧₧" }
            };
            for (int frame = 0; frame < 5; frame++)
            {
                // Rows 0 to 7 are the same head and body in every walking frame; a fresh array on
                // each pass keeps the frames from sharing one.
                string[] right = { "₧₧▄███▄₧₧", "₧₧█████₧₧", "₧₧█████₧₧", "₧₧₧▀█▀₧₧₧", "₧₧▄███▄₧₧", "₧₧█████₧₧", "₧₧▀███▀₧₧", "₧₧₧███₧₧₧",
                    strides[frame][0], strides[frame][1], strides[frame][2], strides[frame][3] };
                string[] left = new string[12];
                // Reversing a row's characters mirrors it because █, ▀ and ▄ look the same flipped
                // left to right: stride 0's bottom row ₧₧₧█▄█▄₧₧ becomes ₧₧▄█▄█₧₧₧.
                for (int line = 0; line < 12; line++)
                {
                    char[] mirrored = right[line].ToCharArray();
                    Array.Reverse(mirrored);
                    left[line] = new string(mirrored);
                }
                // Step k facing right lands at index 1 + k and its mirror at 6 + k, so frame 3
                // faces right and frame 8 is its left-facing copy.
                CHARACTER_FRAMES[1 + frame] = right;
                CHARACTER_FRAMES[6 + frame] = left;
            }
        }

        /// <summary>
        /// Writes only the character and front colour, leaving the back colour as filled; a tile
        /// outside 0 to 255 throws IndexOutOfRangeException.
        /// </summary>
        static void SetOnTile(short tile, char character, short frontColour)
        {
            ON_CHARACTERS[tile] = character;
            ON_FRONT_COLOURS[tile] = frontColour;
        }

        //A plant's seed, sprout and mature plant follow each other
        static void SetPlantTiles(short seed, char character, short frontColour)
        {
            // For the bubble plant this gives ∙ at the seed, then ¡, then ô at seed + 2, all in
            // colour 9.
            SetOnTile(seed, '∙', frontColour);
            SetOnTile((short)(seed + 1), '¡', frontColour);
            SetOnTile((short)(seed + 2), character, frontColour);
        }
    }
}
