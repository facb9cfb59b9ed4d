/*
 * Draws the build-mode overlay for the outward view: a flashing crosshair at the marker, coloured
 * highlights around certain tiles and towns under it, and the side panels for the tile readout,
 * build menu, resource costs and control hints. Draw checks the perspective and manipulate flags.
 * DrawMarker then paints into GeneralDrawUtil.screen, so it must run after the world has been
 * drawn. The UI panels each turn the marker's screen position into a map tile with the same
 * formula. They read GameState, ProgramState and Constant and never change them.
 */
using System.Diagnostics.CodeAnalysis;

namespace Game
{
    internal class ManipulationRenderer
    {
        /// <summary>
        /// Nothing is drawn unless the outward perspective and manipulate mode are both active; the
        /// panels also need showUi.
        /// </summary>
        public void Draw()
        {
            if (GameState.perspective == Constant.MAP_TYPE_OUTWARD && GameState.manipulate)
            {
                DrawMarker();

                if(ProgramState.showUi)
                    DrawUi();
            }
        }
       

        /// <summary>
        /// Changes only background colours already in the screen buffer, plus the crosshair glyph,
        /// so anything drawn before this call stays visible under the highlights.
        /// </summary>
        private void DrawMarker()
        {
            // The crosshair is drawn on every frame, switching between two glyphs with the flash
            // flag; the highlights below appear only on flash frames, so they blink.
            if (GameState.manipulate)
            {
                // cross hair marker always visible
                GeneralDrawUtil.DrawCharacter(13, ProgramState.flash ? '╬' : '┼', GameState.markerX, GameState.markerZ);

                // coords of maker on map
                var map_x = GameState.playerX + GameState.markerX - ProgramState.midScreenX;
                var map_y = GameState.playerZ + GameState.markerZ - ProgramState.midScreenY;

                // The marker's screen cell is offset from the screen centre and added to the
                // player position: playerX 500, markerX 45, midScreenX 40 gives map_x 505. The
                // highlights are skipped when the result falls outside this range.
                if (map_x >= 0 && map_x < 1023 && map_y >= 0 && map_y < 1023)
                {
                    // seed transplanting
                    if (ProgramState.flash && (GameState.onMap[map_x, map_y] == 33 || GameState.onMap[map_x, map_y] == 35))
                    {
                        // column
                        for (var x = GameState.markerX - 2; x <= GameState.markerX + 2; x++)
                            for (var y = GameState.markerZ - 2; y <= GameState.markerZ + 2; y++)
                                if (x >= 0 && x < ProgramState.screenWidth && y >= 0 && y < ProgramState.screenHeight)
                                    GeneralDrawUtil.screen[x, y].BackColour = 5; // magenta
                    }

                    // flower blooming 
                    if (ProgramState.flash && GameState.onMap[map_x, map_y] == 44)
                    {
                        // column
                        for (var x = GameState.markerX - 4; x <= GameState.markerX + 4; x++)
                            for (var y = GameState.markerZ - 4; y <= GameState.markerZ + 4; y++)
                                if (x >= 0 && x < ProgramState.screenWidth && y >= 0 && y < ProgramState.screenHeight)
                                    GeneralDrawUtil.screen[x, y].BackColour = 5; // magenta
                    }

                    // town landing
                    if (ProgramState.flash && GameState.markerOverTown != -1)
                    {
                        // markerOverTown holds an index into GameState.entities, with -1 meaning
                        // no town; it is only checked inside the map-range test above.
                        var town = GameState.entities[GameState.markerOverTown];

                        // Inverse of the marker formula: the town's map position minus the player
                        // position, plus the screen centre, gives its screen cell.
                        var town_x = ProgramState.midScreenX + town.x - GameState.playerX;
                        var town_y = ProgramState.midScreenY + town.z - GameState.playerZ;

                        // Red rectangle 17 cells wide and 9 tall, centred on the town and clipped
                        // to the screen.
                        for (var x = town_x - 8; x <= town_x + 8; x++)
                            for (var y = town_y - 4; y <= town_y + 4; y++)
                                if (x >= 0 && x < ProgramState.screenWidth && y >= 0 && y < ProgramState.screenHeight)
                                    GeneralDrawUtil.screen[x, y].BackColour = 4; // red
                    }
                }
            }
        }

        /// <summary>
        /// Drawing order matters where panels overlap: the readout, then the left build menu, then
        /// the right resource box for the selected option, then the bottom-right controls box.
        /// </summary>
        private void DrawUi()
        {
            // flying flag
            GeneralDrawUtil.DrawText(ProgramState.text.GetText("flying"), 0, ProgramState.screenHeight - 2, 'n');

            // on tile info
            var map_x = GameState.playerX + GameState.markerX - ProgramState.midScreenX;
            var map_y = GameState.playerZ + GameState.markerZ - ProgramState.midScreenY;

            // The readout is drawn only when showMarkerReadout is set and the marker is on the
            // map.
            if (GameState.showMarkerReadout && map_x >= 0 && map_x < 1023 && map_y >= 0 && map_y < 1023)
                DrawMarkerReadout(map_x, map_y);

            DrawBuildMenu();

            // build info 
            var buildTemplate = Constant.BUILD_MENU[GameState.buildOption];
            // buildOption indexes Constant.BUILD_MENU, the same index DrawBuildMenu uses to place
            // its selection arrows.
            DrawResourceListing(buildTemplate);
            DrawControls();
        }

        
        /// <summary>
        /// Shows the name of the topmost layer at the given tile, centred at the top of the screen,
        /// and reveals it outward from the middle as readoutUnfurlLevel rises.
        /// </summary>
        private void DrawMarkerReadout(int markerTileX, int markerTileZ)
        {
            // on tile info
            var onTile = GameState.onMap[markerTileX, markerTileZ];
            var groundTile = GameState.groundMap[markerTileX, markerTileZ];
            var airTile = GameState.airMap[markerTileX, markerTileZ];
            
            string title;

            // The air layer takes precedence, then the on layer, then the ground; a zero means the
            // layer is empty. The four planted-plot ids all share the plantSeed text.
            if (airTile == 0)
            {
                if (onTile == 0)
                    title = ProgramState.text.GetGroundTileName(groundTile);
                else if (onTile == 7 || onTile == 10 || onTile == 13 || onTile == 16) // planted plots
                    title = ProgramState.text.GetText("plantSeed"); 
                else
                    title = ProgramState.text.GetOnTileName(onTile);
            }
            else
            {
                title = ProgramState.text.GetAirTileName(airTile);
            }

            // unfurl text
            var titleLength = title.Length;
            // Integer halving: a 9-character title gives half 4. At unfurl level 2 the Substring
            // keeps 4 middle characters starting at index 2.
            var halfTitleLength = titleLength / 2;

            // Once the level reaches the half length the full title is shown. The last DrawButton
            // argument switches from 0 to 1 only when the level passes the half length, and that
            // case also moves the button one column further left.
            if (GameState.readoutUnfurlLevel < halfTitleLength)
                title = title.Substring(halfTitleLength - GameState.readoutUnfurlLevel, GameState.readoutUnfurlLevel * 2);

            // may show top text or bottom text
            if (GameState.readoutUnfurlLevel <= halfTitleLength)
                GeneralDrawUtil.DrawButton(title, ProgramState.neutralInterfaceColour, ProgramState.midScreenX - title.Length / 2 - 1, 0, 0);
            else
                GeneralDrawUtil.DrawButton(title, ProgramState.neutralInterfaceColour, ProgramState.midScreenX - title.Length / 2 - 2, 0, 1);
        }


        private void DrawBuildMenu()
        {
            var buildOptionCount = Constant.BUILD_MENU.Length;

            // The box is 25 columns wide and as tall as the menu plus 4 rows, leaving room for the
            // prompt two rows below the last entry.
            GeneralDrawUtil.DrawRoundedBox(ProgramState.neutralInterfaceColour, 0, 0, 25, buildOptionCount + 4);

            // build menu
            for (var i = 0; i < buildOptionCount; i++)
            {
                var buildTemplate = Constant.BUILD_MENU[i];
                var groundTile = buildTemplate.groundTile;
                var onTile = buildTemplate.onTile;
                  
                // A template's ground icon wins when both are set; -1 means the template has no
                // tile of that layer, and with neither set only the text is drawn.
                if (groundTile > -1)
                    GeneralDrawUtil.DrawCharacter(
                        Constant.GROUND_FRONT_COLOURS[groundTile],
                        Constant.GROUND_BACK_COLOURS[groundTile],
                        Constant.GROUND_CHARACTERS[groundTile],
                        2, 1 + i);
                else if (onTile > -1)
                {
                    var backColour = Constant.ON_BACK_COLOURS[onTile];
                    
                    // OverheadRenderer treats 16 as a transparent background that lets the ground
                    // colour show through; with no ground under a menu icon it is replaced with 0.
                    if (backColour == 16)
                        backColour = 0;
                    
                    GeneralDrawUtil.DrawCharacter(
                        Constant.ON_FRONT_COLOURS[onTile],
                        backColour,
                        Constant.ON_CHARACTERS[onTile],
                        2, 1 + i);
                }

                GeneralDrawUtil.DrawText(ProgramState.text.GetText(buildTemplate.listing), 4, 1 + i);
            }

            // The arrows bracket the selected row at columns 1 and 22, inside the 25-wide box.
            GeneralDrawUtil.DrawCharacter(15, '►', 1, 1 + GameState.buildOption);
            GeneralDrawUtil.DrawCharacter(15, '◄', 22, 1 + GameState.buildOption);
            
            GeneralDrawUtil.DrawText(ProgramState.text.GetText("buildPrompt"), 1, buildOptionCount + 2);
        }

        /// <summary>
        /// Lists each required resource in a box on the right, red when short, and greys out the
        /// place label unless every requirement is met.
        /// </summary>
        private void DrawResourceListing(BuildTemplate buildTemplate)
        {
            GeneralDrawUtil.DrawRoundedBox(ProgramState.neutralInterfaceColour, ProgramState.screenWidth - 25, 0, ProgramState.screenWidth, buildTemplate.resources.GetLength(0) + 4);

            bool allResourcesAvailable = true;

            // resources is an n-by-2 array: column 0 holds the item id, looked up in the inventory
            // and named via the on-tile names, and column 1 holds the required amount.
            for (int i = 0; i < buildTemplate.resources.GetLength(0); i++)
            {
                var available = InventoryUtil.GetAmount(GameState.inventory, buildTemplate.resources[i, 0]);
                var required = buildTemplate.resources[i, 1];

                // start measuring from right edge - 1
                var unitName = ProgramState.text.GetOnTileName(buildTemplate.resources[i, 0]) + " (" + available + "/" + required + ")";

                // Right-aligned to one column in from the screen edge: on an 80-wide screen a
                // 10-character entry starts at column 69.
                GeneralDrawUtil.DrawColouredText(unitName, (short)(available >= required ? 15 : 4), ProgramState.screenWidth - unitName.Length - 1, 1 + i);

                if (available < required)
                    allResourcesAvailable = false;
            }

            // allResourcesAvailable stays true only if no row was short, including when the
            // template lists no resources.
            GeneralDrawUtil.DrawColouredText(ProgramState.text.GetText("place"), (short)(allResourcesAvailable ? 15 : 8), ProgramState.screenWidth - 24, buildTemplate.resources.GetLength(0) + 2);
        }
        
        /// <summary>
        /// Fills a 16-wide, 6-tall box in the bottom-right corner; the collect and toggle lines
        /// depend on the tile under the marker, while harvest and clear always appear.
        /// </summary>
        private void DrawControls()
        {
            var map_x = GameState.playerX + GameState.markerX - ProgramState.midScreenX;
            var map_y = GameState.playerZ + GameState.markerZ - ProgramState.midScreenY;

            GeneralDrawUtil.DrawRoundedBox(ProgramState.neutralInterfaceColour, ProgramState.screenWidth - 16, ProgramState.screenHeight - 6, ProgramState.screenWidth, ProgramState.screenHeight);

            // only print marker-specific actions if we're in range of the map
            if (map_x >= 0 && map_x < 1024 && map_y >= 0 && map_y < 1024)
            {
                // Collect shows on the top row; the turnOff and turnOn checks below share the next
                // row and cannot both match, since they test different ids.
                if (GameState.groundMap[map_x, map_y] == 8)
                    GeneralDrawUtil.DrawRightText(ProgramState.text.GetText("collect"), ProgramState.screenWidth - 1, ProgramState.screenHeight - 5, 'l');

                // shift from lower to upper to display to player that shift is possible
                if ((GameState.onMap[map_x, map_y] == 33 || GameState.onMap[map_x, map_y] == 35 || GameState.onMap[map_x, map_y] == 44) || GameState.onMap[map_x, map_y] == 42) // light on
                    GeneralDrawUtil.DrawRightText(ProgramState.text.GetText("turnOff"), ProgramState.screenWidth - 1, ProgramState.screenHeight - 4, 'o');

                // shift from upper to lower to display to player that shift is possible
                if ((GameState.onMap[map_x, map_y] == 34 || GameState.onMap[map_x, map_y] == 36 || GameState.onMap[map_x, map_y] == 45) || GameState.onMap[map_x, map_y] == 43) // light off
                    GeneralDrawUtil.DrawRightText(ProgramState.text.GetText("turnOn"), ProgramState.screenWidth - 1, ProgramState.screenHeight - 4, 'o');
            }

            // These two rows sit below the marker-dependent ones and are drawn even when the
            // marker is off the map.
            GeneralDrawUtil.DrawRightText(ProgramState.text.GetText("harvest"), ProgramState.screenWidth - 1, ProgramState.screenHeight - 3, 'h');
            GeneralDrawUtil.DrawRightText(ProgramState.text.GetText("clear"), ProgramState.screenWidth - 1, ProgramState.screenHeight - 2, 'c');
        }
    }
}
