/*
 * Holds only compile-time numbers, grouped by prefix: GT for ground tiles, ON for what stands on a
 * tile, AT for the air layer, Y for settlement scenery, C for blimp components and TC for the 16
 * console colours plus transparent. The GT, ON and AT numbers are shorts, matching the short[,]
 * ground, on and air maps that ReadUtil.LoadWorld fills. The Y and C numbers are bytes, so C
 * values fit the byte components array.
 */
namespace Game
{
    //Tile, object, component and colour numbers by name, as TextEnGb lists them
    class Constants
    {
        //Ground tiles
        public const short GT_DEEP_SEA = 1;
        /// <summary>
        /// Ground numbers run from 1 to 13 without gaps; 0 has no name here.
        /// </summary>
        public const short GT_SHALLOW_WATER = 2;
        public const short GT_FINE_SAND = 3;
        public const short GT_ARABLE_SOIL = 4;
        public const short GT_ROCKS_AND_BOULDERS = 5;
        public const short GT_SETTLED_SNOW = 6;
        public const short GT_BUBBLING_LAVA = 7;
        public const short GT_WORK_YARD_GROUND = 8;
        public const short GT_BOARDS = 9;
        public const short GT_YOUTH_WATER = 10;
        public const short GT_SHINY_GROUND = 11;
        public const short GT_DUSTY_GROUND = 12;
        public const short GT_SHALLOW_WATER_WITH_CROP = 13;

        //On tiles
        public const short ON_TREE_SAPPLING = 1;
        /// <summary>
        /// Plants come in seed, sprout and grown triples for bubble, oracot, cotton and garlic,
        /// numbered one after another, so each stage is one more than the last: bubble seed 7,
        /// sprout 8, plant 9.
        /// </summary>
        public const short ON_WOODY_SAPPLING = 2;
        public const short ON_SPRUCE_TREE = 3;
        public const short ON_OAK_TREE = 4;
        public const short ON_YEW_TREE = 5;
        public const short ON_POISONOUS_TREE = 6;
        public const short ON_BUBBLE_PLANT_SEED = 7;
        public const short ON_BUBBLE_PLANT_SPROUT = 8;
        public const short ON_BUBBLE_PLANT = 9;
        public const short ON_ORACOT_PLANT_SEED = 10;
        public const short ON_ORACOT_PLANT_SPROUT = 11;
        public const short ON_ORACOT_PLANT = 12;
        public const short ON_COTTON_PLANT_SEED = 13;
        public const short ON_COTTON_PLANT_SPROUT = 14;
        public const short ON_COTTON_PLANT = 15;
        public const short ON_GARLIC_PLANT_SEED = 16;
        public const short ON_GARLIC_PLANT_SPROUT = 17;
        public const short ON_GARLIC_PLANT = 18;
        /// <summary>
        /// Built structures start at 32, leaving 19 to 31 unnamed after the garlic plant's 18.
        /// </summary>
        public const short ON_DWELLING = 32;
        public const short ON_WINDMILL_ACTIVE = 33;
        public const short ON_WINDMILL_INACTIVE = 34;
        public const short ON_WATERMILL_ACTIVE = 35;
        public const short ON_WATERMILL_INACTIVE = 36;
        public const short ON_WATER_LIFT = 37;
        public const short ON_PLANT_PICKER = 38;
        public const short ON_AUGER = 39;
        public const short ON_DIVINER = 40;
        public const short ON_TRADE_POST = 41;
        public const short ON_MARKER = 42;
        public const short ON_HEAT_PUMP_ACTIVE = 44;
        public const short ON_HEAT_PUMP_INACTIVE = 45;
        /// <summary>
        /// Items run from 48 to 69 without gaps.
        /// </summary>
        public const short ON_BUBBLE_FRUIT = 48;
        public const short ON_ORACOT_FRUIT = 49;
        public const short ON_QUILTING = 50;
        public const short ON_CLOVE_OF_GARLIC = 51;
        public const short ON_STACK_OF_WOOD = 52;
        public const short ON_CERAMIC = 53;
        public const short ON_TOUGHENED_CERAMIC = 54;
        public const short ON_GEMSTONE = 55;
        public const short ON_POTTABLE_WATER = 56;
        public const short ON_POISONOUS_SPORE = 57;
        public const short ON_ORB_YELLOW = 58;
        public const short ON_ORB_GREEN = 59;
        public const short ON_ORB_PURPLE = 60;
        public const short ON_ORB_RED = 61;
        public const short ON_ORB_BLUE = 62;
        public const short ON_ORB_GREY = 63;
        public const short ON_SEAWEED = 64;
        public const short ON_ROASTED_SEAWEED = 65;
        public const short ON_SHELLFISH = 66;
        public const short ON_ROASTED_SHELLFISH = 67;
        public const short ON_ROASTED_ORACOT = 68;
        public const short ON_PLANK = 69;
        /// <summary>
        /// Placed components start at 128 in the same order as the C numbers below, so each ON
        /// value minus 127 is its C value: ON_FURNACE 133 gives C_FURNACE 6.
        /// </summary>
        public const short ON_ENGINE = 128;
        public const short ON_PROPELLER = 129;
        public const short ON_BALLOON = 130;
        public const short ON_ANCHOR = 131;
        public const short ON_SAW_TABLE = 132;
        public const short ON_FURNACE = 133;
        /// <summary>
        /// Landmarks count down from 255, the largest value a byte can hold.
        /// </summary>
        public const short ON_HUGE_SHELL = 251;
        public const short ON_FOUNTAIN = 252;
        public const short ON_CAIRN = 253;
        public const short ON_SAND_CASTLE = 254;
        public const short ON_SNOWMAN = 255;

        //Air tiles
        public const short AT_STRATUS = 1;
        /// <summary>
        /// Air numbers run from 1 to 6 without gaps.
        /// </summary>
        public const short AT_INSECTS = 2;
        public const short AT_BIRD = 3;
        public const short AT_SPORES = 4;
        public const short AT_SMOKE = 5;
        public const short AT_DENSE_CLOUD = 6;

        //Settlement objects
        public const byte Y_MOUNTAIN = 1;
        /// <summary>
        /// Settlement objects are numbered from 1 to 17 without gaps.
        /// </summary>
        public const byte Y_DISTANT_TREE = 2;
        public const byte Y_NEAR_TREE = 3;
        public const byte Y_DISTANT_POISON_TREE = 4;
        public const byte Y_NEAR_POISON_TREE = 5;
        public const byte Y_HUT = 6;
        public const byte Y_FOOD_SHOP = 7;
        public const byte Y_SUPPLIES_SHOP = 8;
        public const byte Y_NOTICE_BOARD = 9;
        public const byte Y_CAT = 10;
        public const byte Y_SMALL_BLIMP = 11;
        public const byte Y_MEDIUM_BLIMP = 12;
        public const byte Y_LARGE_BLIMP = 13;
        public const byte Y_PERSON = 14;
        public const byte Y_STORE_CLERK = 15;
        public const byte Y_STORE_CLERK_LARGE = 16;
        public const byte Y_BARREL = 17;

        //Components
        public const byte C_ENGINE = 1;
        /// <summary>
        /// Six components, from 1 to 6, matching ON_ENGINE to ON_FURNACE.
        /// </summary>
        public const byte C_PROPELLER = 2;
        public const byte C_BALLOON = 3;
        public const byte C_ANCHOR = 4;
        public const byte C_SAW_TABLE = 5;
        public const byte C_FURNACE = 6;

        //Terminal colours
        public const short TC_BLACK = 0;
        /// <summary>
        /// Numbered in ConsoleColor's order, so each value serves directly as a Windows attribute
        /// nibble and as an index into LinuxConsole's ANSI table; Colour.Invert maps each one to 15
        /// minus itself, so TC_DARK_BLUE becomes TC_GOLD.
        /// </summary>
        public const short TC_DARK_BLUE = 1;
        public const short TC_DARK_GREEN = 2;
        public const short TC_DARK_TURQUOISE = 3;
        public const short TC_DARK_RED = 4;
        public const short TC_DARK_PURPLE = 5;
        public const short TC_DARK_GOLD = 6;
        public const short TC_ULTRA_GREY = 7;
        public const short TC_DARK_GREY = 8;
        public const short TC_BLUE = 9;
        public const short TC_GREEN = 10;
        public const short TC_TURQUOISE = 11;
        public const short TC_RED = 12;
        public const short TC_PURPLE = 13;
        public const short TC_GOLD = 14;
        public const short TC_WHITE = 15;
        /// <summary>
        /// 16 lies outside the 16 colours; LoadImage pads images with it, and both console
        /// renderers mask colours with &amp; 15, so a 16 drawn as it stands shows as black.
        /// </summary>
        public const short TC_TRANSPARENT = 16;
    }
}
