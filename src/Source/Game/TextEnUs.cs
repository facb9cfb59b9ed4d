/*
 * Fills the language tables, which are not declared in this class, with US English display
 * strings: free text under string keys, plus names for colours, ground, on-map and air tiles,
 * portrait objects, components and chatter lines, keyed by the shared constants or small integers.
 * All entries are added in the constructor, so an instance is complete as soon as it is built.
 * Keys are what lookups use while values are what the player reads, so reword values freely but
 * leave keys unchanged.
 */
using System.Collections.Generic;

namespace Game
{
	/// <summary>
	/// Only adds entries; it defines no behaviour of its own beyond the constructor.
	/// </summary>
	internal class TextEnUs : Text
	{
		/// <summary>
		/// Entries are grouped by the comment blocks below; the grouping only organises the source
		/// and plays no part in lookups.
		/// </summary>
		public TextEnUs()
		{
			// credits
			text.Add("credits1", "Sam Taylor");
			text.Add("credits2", "© 2023");
			
			// general
			text.Add("title", "Blimdom");
			text.Add("comingSoon", "Coming soon!");
			text.Add("oldVersion", "Map loaded from old version");
			
			// Colour names are keyed by the TC_ constants, and the shown names do not always
			// follow the constant names: TC_DARK_BLUE shows as Blue, TC_BLUE as Cyan, TC_RED as
			// Pink and TC_GOLD as Beige, so rename a colour by editing its value, not its key.
			colour.Add(Constants.TC_BLACK, "Black");
			colour.Add(Constants.TC_DARK_BLUE, "Blue");
			colour.Add(Constants.TC_DARK_GREEN, "Green");
			colour.Add(Constants.TC_DARK_TURQUOISE, "Turquoise");
			colour.Add(Constants.TC_DARK_RED, "Red");
			colour.Add(Constants.TC_DARK_PURPLE, "Purple");
			colour.Add(Constants.TC_DARK_GOLD, "Gold");
			colour.Add(Constants.TC_ULTRA_GREY, "Light grey");
			colour.Add(Constants.TC_DARK_GREY, "Dark grey");
			colour.Add(Constants.TC_BLUE, "Cyan");
			colour.Add(Constants.TC_GREEN, "Mint");
			colour.Add(Constants.TC_TURQUOISE, "Teal");
			colour.Add(Constants.TC_RED, "Pink");
			colour.Add(Constants.TC_PURPLE, "Magenta");
			colour.Add(Constants.TC_GOLD, "Beige");
			colour.Add(Constants.TC_WHITE, "White");
			// Transparent sits in the colour table so it can be looked up the same way as the
			// visible colours.
			colour.Add(Constants.TC_TRANSPARENT, "Transparent");
			
			// intro
			text.Add("intro0_0", "In the beginning was the old world.                                    ");
			// Intro keys follow the pattern intro<number>_<number>, with three lines under 0 and 3
			// and two under 1 and 2; several values end in a long run of spaces that belongs to
			// the stored string and would be lost if trimmed.
			text.Add("intro0_1", "Buildings towered into the skies and magical networks");
			text.Add("intro0_2", "sped people across the land.");
			text.Add("intro1_0", "All was well in the eyes of those who beheld such beauty.");
			text.Add("intro1_1", "But soon came the fire and the downfall...");
			text.Add("intro2_0", "A mighty storm ripped the world apart                                    ");
			text.Add("intro2_1", "and the once global civilization stood in ruins.");
			text.Add("intro3_0", "That is where we come in,                                    ");
			text.Add("intro3_1", "the world born anew for us.                                    ");
			text.Add("intro3_2", "We are the guardians of the land now...");

			// graphics setup
			text.Add("on", "On");
			// On and Off are generic labels for settings that take either value.
			text.Add("off", "Off");
			
			// language setup
			text.Add("en-gb", "English (UK)");
			// Language names are keyed by the culture-style codes en-gb and en-us.
			text.Add("en-us", "English (US)");

			// start
			text.Add("devModeOn", "Developer mode on");
			// The two developer mode messages pair with each other, one for each state.
			text.Add("devModeOff", "Developer mode off");
			
			// main menu
			text.Add("play", "Play");
			text.Add("generate", "Generate world");
			text.Add("quit", "Quit");

			// generation
			text.Add("generateWorld", "Generating world... [stage 1 of 9]");
			// The nine generation messages carry a literal "stage n of 9" counter; adding or
			// removing a stage means editing every total by hand. The generateRigs key shows as
			// "Generating mysteries".
			text.Add("generateIslands", "Generating islands... [stage 2 of 9]");
			text.Add("generateSettlements", "Generating settlements... [stage 3 of 9]");
			text.Add("generateRocks", "Generating rocks... [stage 4 of 9]");
			text.Add("generateClouds", "Generating clouds... [stage 5 of 9]");
			text.Add("generatePoles", "Generating poles... [stage 6 of 9]");
			text.Add("generateScenery", "Generating scenery... [stage 7 of 9]");
			text.Add("generateRigs", "Generating mysteries... [stage 8 of 9]");
			text.Add("generateSaving", "Saving... [stage 9 of 9]");
			
			// views and controls
			text.Add("upgrade", "Upgrade blimp");
			// Trim labels pair a direction letter with an arrow or sign placed on the side the
			// direction points, e.g. "← W" for west and "E →" for east.
			text.Add("overhead", "Overhead");
			text.Add("dirigible", "Dirigible");
			text.Add("manipulation", "Manipulation");
			text.Add("flying", "Flight control");
			text.Add("disembark", "Disembark");
			text.Add("dock", "Dock");
			text.Add("map", "Map");
			text.Add("trimNorth", "N ↑");
			text.Add("trimSouth", "S ↓");
			text.Add("trimEast", "E →");
			text.Add("trimWest", "← W");
			text.Add("trimUp", "U +");
			text.Add("trimDown", "D -");

			// walking
			text.Add("walkLeft", "(←) Walk left");
			// Each walk label puts its arrow key hint on the outer side of the text.
			text.Add("walkRight", "Walk right (→)");
			
			// crafting
			text.Add("emptyInventory", "Nothing");
			// "Nothing" under the key emptyInventory is the text for an empty inventory; the other
			// entries are short action verbs.
			text.Add("installComponent", "Install");
			text.Add("uninstallComponent", "Uninstall");
			text.Add("drop", "Drop");
			text.Add("viewCrafting", "Craft");
			text.Add("changeView", "Change view");

			// character creation
			text.Add("createCharacter", "Create your pilot");
			// Type labels end in a colon and a space, while the colour labels end in a colon with
			// no space; values use US spelling ("color") while the keys keep "Colour".
			text.Add("name", "Name: ");
			text.Add("hairType", "Hair type: ");
			text.Add("eyeType", "Eye type: ");
			text.Add("mouthType", "Mouth type: ");
			text.Add("skinColour", "Skin color:");
			text.Add("eyeColour", "Eye color:");
			text.Add("hairColour", "Hair color:");
			text.Add("mouthColour", "Mouth color:");
			text.Add("continue", "Continue");
			
			// manipulation
			text.Add("place", "Place (Space)");
			// Build and plant entries list what can be placed; the prompt entries hold only the
			// key hints "Ctrl+↑ / Ctrl+↓" and "↑ / ↓".
			text.Add("buildYard", "Build storage yard");
			text.Add("buildBoards", "Build boards");
			text.Add("buildWaterLift", "Build water lift");
			text.Add("buildPicker", "Build plant picker");
			text.Add("buildAuger", "Build auger");
			text.Add("buildWindmill", "Build windmill");
			text.Add("buildWatermill", "Build watermill");
			text.Add("buildHeatPump", "Build heat pump");
			text.Add("buildMarker", "Build marker stone");
			text.Add("buildBubble", "Plant bubble seed");
			text.Add("buildOracot", "Plant oracot seed");
			text.Add("buildCotton", "Plant cotton seed");
			text.Add("buildGarlic", "Plant garlic seed");
			text.Add("buildSappling", "Plant sappling");
			text.Add("collect", "Collect all");
			text.Add("harvest", "Harvest");
			text.Add("clear", "Clear");
			text.Add("turnOn", "Turn on");
			text.Add("turnOff", "Turn off");
			text.Add("plantSeed", "Plant seed");
			text.Add("buildPrompt", "Ctrl+↑ / Ctrl+↓");
			// Crafting entries follow the same pattern, with the action key in brackets on the
			// "craft" label.
			text.Add("craft", "Create (Space)");
			text.Add("craftPlanks", "Create planks");
			text.Add("craftAnchor", "Create anchor");
			text.Add("craftBalloon", "Create balloon");
			text.Add("craftPropeller", "Create propeller");
			text.Add("craftFurnace", "Create furnace");
			text.Add("craftCeramicPlate", "Create toughened ceramic");
			text.Add("craftRoastedSeaweed", "Cook seaweed");
			text.Add("craftRoastedShellfish", "Cook shellfish");
			text.Add("craftRoastedOracot", "Cook oracot");
			text.Add("craftPrompt", "↑ / ↓");

			// settlement
			text.Add("enterHut", "Enter (↑)");
			// Settlement actions show their key hint in brackets; the casing of "space" here
			// differs from "(Space)" in the manipulation labels.
			text.Add("searchBarrel", "Search (space)");
			text.Add("talk", "Talk (space)");
			text.Add("shop", "Shop (space)");
			text.Add("exitHut", "Exit (↓)");
			text.Add("mow", "Mow.");
			
			// shop
			text.Add("foodShop", "Food & Co.");
			// Shop strings include the shop names, the currency label with its δ symbol, and
			// prompts naming Enter to buy and Backspace to sell.
			text.Add("suppliesShop", "Supplies n that");
			text.Add("glint", "Glint: δ");
			text.Add("onYou", "On you");
			text.Add("buy", "Buy");
			text.Add("sell", "Sell");
			text.Add("buyPrompt", "Buy with enter");
			text.Add("sellPrompt", "Sell with backspace");
			text.Add("leave", "Leave");
			
			// Messages
			text.Add("playing", "Entering world...");
			// Status messages for entering a world, generating and saving.
			text.Add("generating", "Generating new world...");
			text.Add("saving", "Saving...");
			text.Add("musicPlayerNotReady", "Music player was not ready");
			text.Add("mapLoaded", "Map loaded from file");
			text.Add("noMapLoaded", "No map found, generating one now");
			// Messages ending in ": " are prefixes, and text is appended straight after them.
			text.Add("invalidDelimiter", "Invalid delimiter: ");
			text.Add("invalidTownObject", "Invalid town object: ");
			text.Add("configFileLoaded", "Config file loaded");
			text.Add("noConfigFileLoaded", "No config file loaded");
			text.Add("placed", "Placed: ");
			text.Add("harvested", "Harvested: ");
			text.Add("pickedUp", "Picked up: ");
			text.Add("dropped", "Dropped: ");
			// "sank" and "burned" begin with a space so they can follow another word directly.
			text.Add("sank", " sank to the bottom");
			text.Add("burned", " burned up");
			text.Add("foundNothing", "Found nothing of interest");
			text.Add("found", "Found: ");
			text.Add("installed", " installed");
			text.Add("uninstalled", " uninstalled");
			text.Add("crafted", "Created: ");
			// Warning keys begin with warn and error keys with error.
			text.Add("warnGenerate", "Generate a world to play in first");
			text.Add("warnToxicIslands", "No toxic islands were generated");
			text.Add("warnVolcanicIslands", "No volcanic islands were generated");
			text.Add("warnResources", "You don't have all the resources required");
			text.Add("warnGroundNotClear", "The site is not clear of obstructions");
			text.Add("warnGroundNotSuitable", "The ground is not suitable for this");
			text.Add("warnNeedsWater", "Must be built in shallow water");
			text.Add("warnNeedsHeat", "Must be built above a heat source");
			text.Add("warnHarvest", "There is nothing to pick up here");
			text.Add("warnNothingToDrop", "There is nothing to drop");
			text.Add("warnNoFunds", "You don't have enough glint");
			text.Add("warnNotAvailable", "That isn't available here");
			text.Add("warnNoneToSell", "You don't have any to sell");
			text.Add("warnCannotSell", "You cannot sell this");
			text.Add("warnNothingToUninstall", "There is nothing to uninstall");
			text.Add("warnInvalidComponent", "Invalid component");
			text.Add("warnSlotsFull", "Component slots are all full");
			text.Add("warnNoAnchor", "You need an anchor to dock");
			text.Add("warnOrbObtained", "You already own the yellow orb");
			text.Add("errorLoadingMap", "Error loading map");
			text.Add("errorLoadingImage", "Error loading image: ");
			
			// ground
			groundTiles.Add(Constants.GT_DEEP_SEA, "Deep sea");
			// Ground tile names are keyed by the GT_ constants.
			groundTiles.Add(Constants.GT_SHALLOW_WATER, "Shallow water");
			groundTiles.Add(Constants.GT_FINE_SAND, "Fine sand");
			groundTiles.Add(Constants.GT_ARABLE_SOIL, "Arable soil");
			groundTiles.Add(Constants.GT_ROCKS_AND_BOULDERS, "Rocks and boulders");
			groundTiles.Add(Constants.GT_SETTLED_SNOW, "Settled snow");
			groundTiles.Add(Constants.GT_BUBBLING_LAVA, "Bubbling lava");
			groundTiles.Add(Constants.GT_WORK_YARD_GROUND, "Work yard");
			groundTiles.Add(Constants.GT_BOARDS, "Wooden boards");
			groundTiles.Add(Constants.GT_YOUTH_WATER, "Youth water");
			groundTiles.Add(Constants.GT_SHINY_GROUND, "Shiny hard ground");
			groundTiles.Add(Constants.GT_DUSTY_GROUND, "Dusty hard ground");
			groundTiles.Add(Constants.GT_SHALLOW_WATER_WITH_CROP, "Deep sea");
			
			// on
			onTiles.Add(Constants.ON_TREE_SAPPLING, "Tree sappling");
			// Each growth stage of every plant, and the on and off state of each mill and heat
			// pump, has its own key, so adding a new stage or state needs a new entry here.
			onTiles.Add(Constants.ON_WOODY_SAPPLING, "Woody sappling");
			onTiles.Add(Constants.ON_SPRUCE_TREE, "Spruce tree");
			onTiles.Add(Constants.ON_OAK_TREE, "Oak tree");
			onTiles.Add(Constants.ON_YEW_TREE, "Yew tree");
			onTiles.Add(Constants.ON_POISONOUS_TREE, "Poisonous tree");
			onTiles.Add(Constants.ON_BUBBLE_PLANT_SEED, "Bubble plant seed");
			onTiles.Add(Constants.ON_BUBBLE_PLANT_SPROUT, "Bubble plant sprout");
			onTiles.Add(Constants.ON_BUBBLE_PLANT, "Mature bubble plant");
			onTiles.Add(Constants.ON_ORACOT_PLANT_SEED, "Oracot plant seed");
			onTiles.Add(Constants.ON_ORACOT_PLANT_SPROUT, "Oracot plant sprout");
			onTiles.Add(Constants.ON_ORACOT_PLANT, "Mature oracot plant");
			onTiles.Add(Constants.ON_COTTON_PLANT_SEED, "Cotton plant seed");
			onTiles.Add(Constants.ON_COTTON_PLANT_SPROUT, "Cotton plant sprout");
			onTiles.Add(Constants.ON_COTTON_PLANT, "Mature cotton plant");
			onTiles.Add(Constants.ON_GARLIC_PLANT_SEED, "Garlic plant seed");
			onTiles.Add(Constants.ON_GARLIC_PLANT_SPROUT, "Garlic plant sprout");
			onTiles.Add(Constants.ON_GARLIC_PLANT, "Mature garlic plant");
			onTiles.Add(Constants.ON_DWELLING, "Dwelling");
			onTiles.Add(Constants.ON_WINDMILL_ACTIVE, "Windmill");
			onTiles.Add(Constants.ON_WINDMILL_INACTIVE, "Windmill (off)");
			onTiles.Add(Constants.ON_WATERMILL_ACTIVE, "Watermill");
			onTiles.Add(Constants.ON_WATERMILL_INACTIVE, "Watermill (off)");
			onTiles.Add(Constants.ON_WATER_LIFT, "Water lift");
			onTiles.Add(Constants.ON_PLANT_PICKER, "Plant picker");
			onTiles.Add(Constants.ON_AUGER, "Auger");
			onTiles.Add(Constants.ON_DIVINER, "Diviner's hut");
			onTiles.Add(Constants.ON_TRADE_POST, "Trade post");
			onTiles.Add(Constants.ON_MARKER, "Marker stone");
			onTiles.Add(Constants.ON_HEAT_PUMP_ACTIVE, "Heat pump");
			onTiles.Add(Constants.ON_HEAT_PUMP_INACTIVE, "Heat pump (off)");
			onTiles.Add(Constants.ON_BUBBLE_FRUIT, "Bubble fruit");
			onTiles.Add(Constants.ON_ORACOT_FRUIT, "Oracot fruit");
			onTiles.Add(Constants.ON_QUILTING, "Quilting");
			onTiles.Add(Constants.ON_CLOVE_OF_GARLIC, "Clove of garlic");
			onTiles.Add(Constants.ON_STACK_OF_WOOD, "Stack of wood");
			onTiles.Add(Constants.ON_CERAMIC, "Ceramic");
			onTiles.Add(Constants.ON_TOUGHENED_CERAMIC, "Toughened ceramic");
			onTiles.Add(Constants.ON_GEMSTONE, "Gemstone");
			onTiles.Add(Constants.ON_POTTABLE_WATER, "Pottable water");
			onTiles.Add(Constants.ON_POISONOUS_SPORE, "Poisonous spore");
			onTiles.Add(Constants.ON_ORB_YELLOW, "Yellow orb");
			onTiles.Add(Constants.ON_ORB_GREEN, "Green orb");
			onTiles.Add(Constants.ON_ORB_PURPLE, "Purple orb");
			onTiles.Add(Constants.ON_ORB_RED, "Red orb");
			onTiles.Add(Constants.ON_ORB_BLUE, "Blue orb");
			onTiles.Add(Constants.ON_ORB_GREY, "Grey orb");
			onTiles.Add(Constants.ON_SEAWEED, "Seaweed");
			onTiles.Add(Constants.ON_ROASTED_SEAWEED, "Roasted seaweed");
			onTiles.Add(Constants.ON_SHELLFISH, "Shellfish");
			onTiles.Add(Constants.ON_ROASTED_SHELLFISH, "Roasted shellfish");
			onTiles.Add(Constants.ON_ROASTED_ORACOT, "Roasted oracot");
			onTiles.Add(Constants.ON_PLANK, "Plank");
			onTiles.Add(Constants.ON_ENGINE, "Engine");
			onTiles.Add(Constants.ON_PROPELLER, "Propeller");
			onTiles.Add(Constants.ON_BALLOON, "Balloon");
			onTiles.Add(Constants.ON_ANCHOR, "Anchor");
			onTiles.Add(Constants.ON_SAW_TABLE, "Saw table");
			onTiles.Add(Constants.ON_FURNACE, "Furnace");
			onTiles.Add(Constants.ON_HUGE_SHELL, "Huge shell");
			onTiles.Add(Constants.ON_FOUNTAIN, "Fountain");
			onTiles.Add(Constants.ON_CAIRN, "Cairn");
			onTiles.Add(Constants.ON_SAND_CASTLE, "Sand castle");
			onTiles.Add(Constants.ON_SNOWMAN, "Snowman");
			
			// air
			airTiles.Add(Constants.AT_STRATUS, "Stratus cloud");
			// Air tile names are keyed by the AT_ constants.
			airTiles.Add(Constants.AT_INSECTS, "Unfriendly insects");
			airTiles.Add(Constants.AT_BIRD, "Bird");
			airTiles.Add(Constants.AT_SPORES, "Poisonous spores");
			airTiles.Add(Constants.AT_SMOKE, "Thick smoke");
			airTiles.Add(Constants.AT_DENSE_CLOUD, "Dense cloud");
			
			// portrait
			objects.Add(Constants.Y_MOUNTAIN, "Mountain");
			// Portrait object names are keyed by the Y_ constants; Y_STORE_CLERK and
			// Y_STORE_CLERK_LARGE share the same text.
			objects.Add(Constants.Y_DISTANT_TREE, "Distant tree");
			objects.Add(Constants.Y_NEAR_TREE, "Near tree");
			objects.Add(Constants.Y_DISTANT_POISON_TREE, "Distant poison tree");
			objects.Add(Constants.Y_NEAR_POISON_TREE, "Near poison tree");
			objects.Add(Constants.Y_HUT, "Hut");
			objects.Add(Constants.Y_FOOD_SHOP, "Food shop");
			objects.Add(Constants.Y_SUPPLIES_SHOP, "Supplies shop");
			objects.Add(Constants.Y_NOTICE_BOARD, "Notice board");
			objects.Add(Constants.Y_CAT, "Cat");
			objects.Add(Constants.Y_SMALL_BLIMP, "Small blimp");
			objects.Add(Constants.Y_MEDIUM_BLIMP, "Medium blimp");
			objects.Add(Constants.Y_LARGE_BLIMP, "Large blimp");
			objects.Add(Constants.Y_PERSON, "Person");
			objects.Add(Constants.Y_STORE_CLERK, "Store clerk");
			objects.Add(Constants.Y_STORE_CLERK_LARGE, "Store clerk");
			objects.Add(Constants.Y_BARREL, "Barrel");
			
			// components
			components.Add(Constants.C_ENGINE, "Engine");
			// Component names are keyed by the C_ constants in a table of their own, apart from
			// the on-map items with the same names, so renaming one does not rename the other.
			components.Add(Constants.C_PROPELLER, "Propeller");
			components.Add(Constants.C_BALLOON, "Balloon");
			components.Add(Constants.C_ANCHOR, "Anchor");
			components.Add(Constants.C_SAW_TABLE, "Saw table");
			components.Add(Constants.C_FURNACE, "Furnace");

			// NPC chatter
			npcChatter.Add(0, "Lovely weather we're having");
			// Chatter lines use the integer keys 0 to 4 with no gaps.
			npcChatter.Add(1, "A fine day for flying indeed");
			npcChatter.Add(2, "Watch out for trees");
			npcChatter.Add(3, "I wonder what's really out there");
			npcChatter.Add(4, "Don't drink the water from the rivers");
		}
	}
}
