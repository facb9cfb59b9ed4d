/*
 * Fills the tables of Text with English display strings in one constructor, so the lookups return
 * these values and only ids left out here reach the fallbacks. Most id tables use contiguous
 * ranges, but onTiles is split into blocks with gaps. Several prompt strings name keys that
 * Input.Feed turns into flags.
 */
namespace Game {
    internal class TextEnGb : Text {
        /// <summary>
        /// Each Add throws ArgumentException if its key is already present, so a duplicate key
        /// anywhere here makes construction of the whole object fail.
        /// </summary>
        public TextEnGb() {
            text.Add("credits1", "Galnomex Zalreria");
            text.Add("credits2", "© 2023");

            // These keys are read through GetText. A key spelled differently at a call site gets
            // the "TEXT(key)" fallback instead of this value.
            text.Add("title", "Blimdom");
            text.Add("comingSoon", "Coming soon!");
            text.Add("oldVersion", "Map loaded from old version");

            // Colour ids run from 0 to 16 with no gaps. Id 16 is Transparent, which is also what
            // GetColourName returns for any id outside this range, such as 17 or -1.
            this.colour.Add(0, "Black");
            this.colour.Add(1, "Blue");
            this.colour.Add(2, "Green");
            this.colour.Add(3, "Turquoise");
            this.colour.Add(4, "Red");
            this.colour.Add(5, "Purple");
            this.colour.Add(6, "Gold");
            this.colour.Add(7, "Light grey");
            this.colour.Add(8, "Dark grey");
            this.colour.Add(9, "Cyan");
            this.colour.Add(10, "Mint");
            this.colour.Add(11, "Teal");
            this.colour.Add(12, "Pink");
            this.colour.Add(13, "Magenta");
            this.colour.Add(14, "Beige");
            this.colour.Add(15, "White");
            this.colour.Add(16, "Transparent");

            // The trailing spaces on some intro lines are part of the stored strings, so anything
            // that measures or pads these lines counts them.
            text.Add("intro0_0", "In the beginning was the old world.                                    ");
            text.Add("intro0_1", "Buildings towered into the skies and magical networks");
            text.Add("intro0_2", "sped people across the land.");
            
            text.Add("intro1_0", "All was well in the eyes of those who beheld such beauty.");
            text.Add("intro1_1", "But soon came the fire and the downfall...");
            
            text.Add("intro2_0", "A mighty storm ripped the world apart                                    ");
            text.Add("intro2_1", "and the once global civilisation stood in ruins.");
            
            text.Add("intro3_0", "That is where we come in,                                    ");
            text.Add("intro3_1", "the world born anew for us.                                    ");
            text.Add("intro3_2", "We are the guardians of the land now...");

            text.Add("on", "On");
            text.Add("off", "Off");

            // The keys here are the strings "en-gb" and "en-us" themselves, each mapped to a
            // display name.
            text.Add("en-gb", "English (UK)");
            text.Add("en-us", "English (US)");
            text.Add("devModeOn", "Developer mode on");
            text.Add("devModeOff", "Developer mode off");

            text.Add("play", "Play");
            text.Add("generate", "Generate world");
            text.Add("quit", "Quit");

            // The nine stage messages carry their stage numbers, 1 to 9, inside the text. Adding
            // or removing a stage means editing every one of them.
            text.Add("generateWorld", "Generating world... [stage 1 of 9]");
            text.Add("generateIslands", "Generating islands... [stage 2 of 9]");
            text.Add("generateSettlements", "Generating settlements... [stage 3 of 9]");
            text.Add("generateRocks", "Generating rocks... [stage 4 of 9]");
            text.Add("generateClouds", "Generating clouds... [stage 5 of 9]");
            text.Add("generatePoles", "Generating poles... [stage 6 of 9]");
            text.Add("generateScenery", "Generating scenery... [stage 7 of 9]");
            text.Add("generateRigs", "Generating mysteries... [stage 8 of 9]");
            text.Add("generateSaving", "Saving... [stage 9 of 9]");

            text.Add("upgrade", "Upgrade blimp");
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
            // The walk labels name the arrow keys. Input.Feed also sets leftKey and rightKey from
            // codes 65 and 68 when not typing.
            text.Add("walkLeft", "(←) Walk left");
            text.Add("walkRight", "Walk right (→)");
            text.Add("emptyInventory", "Nothing");
            text.Add("installComponent", "Install");
            text.Add("uninstallComponent", "Uninstall");
            text.Add("drop", "Drop");
            text.Add("viewCrafting", "Craft");
            text.Add("changeView", "Change view");

            text.Add("createCharacter", "Create your pilot");
            text.Add("name", "Name: ");
            text.Add("hairType", "Hair type: ");
            text.Add("eyeType", "Eye type: ");
            text.Add("mouthType", "Mouth type: ");
            text.Add("skinColour", "Skin colour:");
            text.Add("eyeColour", "Eye colour:");
            text.Add("hairColour", "Hair colour:");
            text.Add("mouthColour", "Mouth colour:");
            text.Add("continue", "Continue");

            // The prompt names Space, which Input.Feed turns into spaceKey from code 32.
            text.Add("place", "Place (Space)");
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

            // Input.Feed sets ctrlUpKey and ctrlDownKey for Ctrl with the up or down arrow, and
            // also for Ctrl with codes 87 and 83.
            text.Add("buildPrompt", "Ctrl+↑ / Ctrl+↓");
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

            // The arrows in the hut prompts name the keys Input.Feed records as upKey and downKey.
            text.Add("enterHut", "Enter (↑)");

            text.Add("searchBarrel", "Search (space)");

            text.Add("talk", "Talk (space)");

            text.Add("shop", "Shop (space)");
            text.Add("exitHut", "Exit (↓)");

            text.Add("mow", "Mow.");

            text.Add("foodShop", "Food & Co.");
            text.Add("suppliesShop", "Supplies n that");
            text.Add("glint", "Glint: δ");
            text.Add("onYou", "On you");
            text.Add("buy", "Buy");
            text.Add("sell", "Sell");
            // Input.Feed sets enterKey from codes 13, 10 or 229, and backSpaceKey from 8 or 127.
            text.Add("buyPrompt", "Buy with enter");
            text.Add("sellPrompt", "Sell with backspace");
            text.Add("leave", "Leave");

            text.Add("playing", "Entering world...");
            text.Add("generating", "Generating new world...");
            text.Add("saving", "Saving...");
            text.Add("musicPlayerNotReady", "Music player was not ready");
            text.Add("mapLoaded", "Map loaded from file");
            text.Add("noMapLoaded", "No map found, generating one now");
            text.Add("invalidDelimiter", "Invalid delimiter: ");
            text.Add("invalidTownObject", "Invalid town object: ");
            text.Add("configFileLoaded", "Config file loaded");
            text.Add("noConfigFileLoaded", "No config file loaded");

            // The separator spaces belong to the stored strings. Entries ending in ": " have
            // nothing after the colon, and entries starting with a space have nothing before it,
            // so text joined to them needs no extra space. For example, a name followed by " sank
            // to the bottom".
            text.Add("placed", "Placed: ");
            text.Add("harvested", "Harvested: ");
            text.Add("pickedUp", "Picked up: ");
            text.Add("dropped", "Dropped: ");
            text.Add("sank", " sank to the bottom");
            text.Add("burned", " burned up");
            text.Add("foundNothing", "Found nothing of interest");
            text.Add("found", "Found: ");
            text.Add("installed", " installed");
            text.Add("uninstalled", " uninstalled");
            text.Add("crafted", "Created: ");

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

            // Ground ids run from 1 to 13. Ids 1 and 13 share one name, so the name alone does not
            // tell them apart. Id 0 or any id above 13 reads as "Unknown".
            this.groundTiles.Add(1, "Deep sea");
            this.groundTiles.Add(2, "Shallow water");
            this.groundTiles.Add(3, "Fine sand");
            this.groundTiles.Add(4, "Arable soil");
            this.groundTiles.Add(5, "Rocks and boulders");
            this.groundTiles.Add(6, "Settled snow");
            this.groundTiles.Add(7, "Bubbling lava");
            this.groundTiles.Add(8, "Work yard");
            this.groundTiles.Add(9, "Wooden boards");
            this.groundTiles.Add(10, "Youth water");
            this.groundTiles.Add(11, "Shiny hard ground");
            this.groundTiles.Add(12, "Dusty hard ground");
            this.groundTiles.Add(13, "Deep sea");

            // onTile ids come in blocks with gaps between them, and any id in a gap, such as 19 to
            // 31, reads as "Unknown".
            this.onTiles.Add(1, "Tree sappling");
            this.onTiles.Add(2, "Woody sappling");
            this.onTiles.Add(3, "Spruce tree");
            this.onTiles.Add(4, "Oak tree");
            this.onTiles.Add(5, "Yew tree");
            this.onTiles.Add(6, "Poisonous tree");
            // From 7 to 18, each plant takes three consecutive ids for seed, sprout and mature
            // plant. For example, cotton is 13, 14 and 15.
            this.onTiles.Add(7, "Bubble plant seed");
            this.onTiles.Add(8, "Bubble plant sprout");
            this.onTiles.Add(9, "Mature bubble plant");
            this.onTiles.Add(10, "Oracot plant seed");
            this.onTiles.Add(11, "Oracot plant sprout");
            this.onTiles.Add(12, "Mature oracot plant");
            this.onTiles.Add(13, "Cotton plant seed");
            this.onTiles.Add(14, "Cotton plant sprout");
            this.onTiles.Add(15, "Mature cotton plant");
            this.onTiles.Add(16, "Garlic plant seed");
            this.onTiles.Add(17, "Garlic plant sprout");
            this.onTiles.Add(18, "Mature garlic plant");

            // Structures use 32 to 45, and id 43 has no entry. Windmill, watermill and heat pump
            // each have an on id followed by an off id: 33/34, 35/36 and 44/45.
            this.onTiles.Add(32, "Dwelling");
            this.onTiles.Add(33, "Windmill");
            this.onTiles.Add(34, "Windmill (off)");
            this.onTiles.Add(35, "Watermill");
            this.onTiles.Add(36, "Watermill (off)");
            this.onTiles.Add(37, "Water lift");
            this.onTiles.Add(38, "Plant picker");
            this.onTiles.Add(39, "Auger");
            this.onTiles.Add(40, "Diviner's hut");
            this.onTiles.Add(41, "Trade post");
            this.onTiles.Add(42, "Marker stone");
            this.onTiles.Add(44, "Heat pump");
            this.onTiles.Add(45, "Heat pump (off)");

            // Item ids run from 48 to 69 without gaps.
            this.onTiles.Add(48, "Bubble fruit");
            this.onTiles.Add(49, "Oracot fruit");
            this.onTiles.Add(50, "Quilting");
            this.onTiles.Add(51, "Clove of garlic");
            this.onTiles.Add(52, "Stack of wood");
            this.onTiles.Add(53, "Ceramic");
            this.onTiles.Add(54, "Toughened ceramic");
            this.onTiles.Add(55, "Gemstone");
            this.onTiles.Add(56, "Pottable water");
            this.onTiles.Add(57, "Poisonous spore");
            this.onTiles.Add(58, "Yellow orb");
            this.onTiles.Add(59, "Green orb");
            this.onTiles.Add(60, "Purple orb");
            this.onTiles.Add(61, "Red orb");
            this.onTiles.Add(62, "Blue orb");
            this.onTiles.Add(63, "Grey orb");
            this.onTiles.Add(64, "Seaweed");
            this.onTiles.Add(65, "Roasted seaweed");
            this.onTiles.Add(66, "Shellfish");
            this.onTiles.Add(67, "Roasted shellfish");
            this.onTiles.Add(68, "Roasted oracot");
            this.onTiles.Add(69, "Plank");

            // Ids 128 to 133 carry the same names, in the same order, as component ids 1 to 6
            // below. Each onTile id is the component id plus 127; for example, Anchor is 131 here
            // and 4 there.
            this.onTiles.Add(128, "Engine");
            this.onTiles.Add(129, "Propeller");
            this.onTiles.Add(130, "Balloon");
            this.onTiles.Add(131, "Anchor");
            this.onTiles.Add(132, "Saw table");
            this.onTiles.Add(133, "Furnace");

            this.onTiles.Add(251, "Huge shell");
            this.onTiles.Add(252, "Fountain");
            this.onTiles.Add(253, "Cairn");
            this.onTiles.Add(254, "Sand castle");
            this.onTiles.Add(255, "Snowman");

            // Air tile ids run from 1 to 6. Id 0 has no entry and reads as "Unknown".
            this.airTiles.Add(1, "Stratus cloud");
            this.airTiles.Add(2, "Unfriendly insects");
            this.airTiles.Add(3, "Bird");
            this.airTiles.Add(4, "Poisonous spores");
            this.airTiles.Add(5, "Thick smoke");
            this.airTiles.Add(6, "Dense cloud");

            // Object ids run from 1 to 17. Ids 15 and 16 share the name Shop keeper, and 11 to 13
            // are three blimp sizes.
            this.objects.Add(1, "Mountain");
            this.objects.Add(2, "Distant tree");
            this.objects.Add(3, "Near tree");
            this.objects.Add(4, "Distant poison tree");
            this.objects.Add(5, "Near poison tree");
            this.objects.Add(6, "Hut");
            this.objects.Add(7, "Food shop");
            this.objects.Add(8, "Supplies shop");
            this.objects.Add(9, "Notice board");
            this.objects.Add(10, "Cat");

            this.objects.Add(11, "Small blimp");
            this.objects.Add(12, "Medium blimp");
            this.objects.Add(13, "Large blimp");

            this.objects.Add(14, "Person");
            this.objects.Add(15, "Shop keeper");
            this.objects.Add(16, "Shop keeper");
            this.objects.Add(17, "Barrel");

            // Component id 0 has no entry, so GetComponentName reports it as "Empty slot".
            this.components.Add(1, "Engine");
            this.components.Add(2, "Propeller");
            this.components.Add(3, "Balloon");
            this.components.Add(4, "Anchor");
            this.components.Add(5, "Saw table");
            this.components.Add(6, "Furnace");

            // Chatter ids run from 0 to 4. A caller choosing one must stay in that range, because
            // 5 or above returns "I AM ERROR" from GetNpcChatter.
            this.npcChatter.Add(0, "Lovely weather we're having");
            this.npcChatter.Add(1, "A fine day for flying indeed");
            this.npcChatter.Add(2, "Watch out for trees");
            this.npcChatter.Add(3, "I wonder what's really out there");
            this.npcChatter.Add(4, "Don't drink the water from the rivers");
        }
    }
}
