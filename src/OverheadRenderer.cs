/*
 * Draws the outward world view centred on the player: a map layer built from ground, on and air
 * tiles under fog, then the blimp's shadow, then the air layer and the blimp in an order set by
 * its height, then an optional action panel. The map wraps east to west but not north to south,
 * where a patterned border fills the rows beyond the edge. Every pass converts screen cells to map
 * tiles by offsetting from the player position by the screen centre. The flash flag toggles glyphs
 * and colours on many tiles, so each frame alternates between two looks. Later passes write over
 * earlier ones in the shared screen buffer.
 */
using System;

namespace Game
{
    internal class OverheadRenderer
    {
        public void Draw()
        {
            DrawWorld();

            if (ProgramState.showUi && GameState.perspective == Constant.MAP_TYPE_OUTWARD)
                DrawUi();
        }


        /// <summary>
        /// At playerY 20 or higher the air layer goes down first so the blimp covers it; lower, the
        /// blimp is drawn first and air tiles cover it.
        /// </summary>
        private void DrawWorld()
        {
            DrawMap();
            DrawBlimpShadow();
            DrawNpcs();

            // draw blimp over air tiles
            if (GameState.playerY >= 20)
            {
                DrawAir();
                DrawBlimp();
            }

            // draw blimp under air tiles
            else
            {
                DrawBlimp();
                DrawAir();
            }
        }
        
        
        /// <summary>
        /// Fills every screen cell, choosing its background from the ground and on layers and its
        /// glyph from the topmost non-empty layer, then applies per-tile patterns and flashing.
        /// </summary>
        private void DrawMap()
        {
            for (short screen_x = 0; screen_x < ProgramState.screenWidth; screen_x++)
            for (short screen_z = 0; screen_z < ProgramState.screenHeight; screen_z++)
            {                
                // With playerX 10 and midScreenX 40, screen column 0 gives map_x -30, which the
                // wrap below turns into 994; one wrap of 1024 is applied.
                int map_x = GameState.playerX + screen_x - ProgramState.midScreenX;
                int map_z = GameState.playerZ + screen_z - ProgramState.midScreenY;

                // map is connected east to west
                if (map_x < 0)
                    map_x += 1024;
                else if (map_x >= 1024)
                    map_x -= 1024;

                bool isBeyondTopEdge = map_z < 0;
                bool isBeyondBottomEdge = map_z >= 1024;
                
                // Evaluated after the wrap, so the else-if branch below is reached only when map_x
                // is still outside 0..1023.
                bool isInMap = map_x < 1024 && map_x >= 0;

                // map is not connected north to south
                if (isBeyondBottomEdge || isBeyondTopEdge)
                {
                    // hide map edge
                    if (isBeyondTopEdge && GameState.fogMap[map_x, 0] || isBeyondBottomEdge && GameState.fogMap[map_x, 1023])
                    {
                        // Sparse icon pattern: an icon appears where |x| mod 7 and |z| mod 4 are
                        // both 0, or both 2. For example x 14 and z -4 give an icon, while x 15
                        // does not.
                        var xFade = Math.Abs(map_x) % 7;
                        var zFade = Math.Abs(map_z) % 4;
                        var mask = xFade == 0 && zFade == 0 || xFade == 2 && zFade == 2;

                        if (!mask)
                            // skip icon rendering by using ' '
                            GeneralDrawUtil.DrawCharacter(Constant.GROUND_FRONT_COLOURS[6], Constant.GROUND_BACK_COLOURS[6], ' ', screen_x, screen_z);
                        else
                            // mask point so draw the edge tile icon
                            GeneralDrawUtil.DrawCharacter(Constant.GROUND_FRONT_COLOURS[6], Constant.GROUND_BACK_COLOURS[6], Constant.GROUND_CHARACTERS[6], screen_x, screen_z);
                    }
                    
                    // out of connected map, so draw false tiles 
                    else if (!isInMap)
                    {
                        var xFade = Math.Abs(map_x) % 7;
                        var zFade = Math.Abs(map_z) % 4;

                        var mask = xFade == 0 && zFade == 0 || xFade == 2 && zFade == 2;
                        // Near the top and bottom rows this branch uses the edge tile's colours,
                        // and elsewhere tile 1's colours, with the same sparse pattern.
                        var isFirstLastRowOrOffset = map_z == 0 || map_z == 1 || map_z == 1023 || map_z == 1022;

                        if (!mask)
                        {
                            // skip icon rendering by using ' '
                            if (isFirstLastRowOrOffset)
                                GeneralDrawUtil.DrawCharacter(Constant.GROUND_FRONT_COLOURS[6], Constant.GROUND_BACK_COLOURS[6], ' ', screen_x, screen_z);
                            else  
                                GeneralDrawUtil.DrawCharacter(Constant.GROUND_FRONT_COLOURS[1], Constant.GROUND_BACK_COLOURS[1], ' ', screen_x, screen_z);
                        }
                        else
                        {
                            if (isFirstLastRowOrOffset)
                                GeneralDrawUtil.DrawCharacter(Constant.GROUND_FRONT_COLOURS[6], Constant.GROUND_BACK_COLOURS[6], Constant.GROUND_CHARACTERS[6], screen_x, screen_z);
                            else
                                GeneralDrawUtil.DrawCharacter(Constant.GROUND_FRONT_COLOURS[1], Constant.GROUND_BACK_COLOURS[1], Constant.GROUND_CHARACTERS[1], screen_x, screen_z);
                        }
                    }
                    
                    
                    // Edge cells never fall through to the fog and tile lookup below, which would
                    // index past the map's rows.
                    continue;
                }

                // draw main body if top layer and fog map allow
                if (GameState.fogMap[map_x, map_z])
                {
                    // get map tiles
                    var rawGroundTile = GameState.groundMap[map_x, map_z];
                    var rawOnTile = GameState.onMap[map_x, map_z];
                    var rawAirTile = GameState.airMap[map_x, map_z];

                    // fill in background if exists
                    var backColour = (short)9; // default black background (dark grey)

                    // The background starts at 9 and is replaced by the ground colour, then by the
                    // on-tile colour unless that is 16, so the on layer wins when it has a colour
                    // of its own.
                    if (rawGroundTile > 0)
                        backColour = Constant.GROUND_BACK_COLOURS[rawGroundTile]; 

                    if (rawOnTile > 0)
                    {
                        var possibleColour = Constant.ON_BACK_COLOURS[rawOnTile];

                        if (possibleColour != 16) // transparent
                            backColour = possibleColour;
                    }

                    // topmost tile is the foreground
                    var topTileChar = ' ';
                    var topTileForeground = (short)15; // default white foreground
                    var topTileBackground = backColour;
                    
                    // Glyph precedence is air, then on, then ground; air tile 1 is passed over
                    // here so the tile beneath keeps its glyph.
                    if (rawAirTile > 0 && rawAirTile != 1) // dither grey
                    {
                        topTileChar = Constant.AIR_CHARACTERS[rawAirTile];
                        topTileForeground = Constant.AIR_COLOURS[rawAirTile];
                    }
                    else if (rawOnTile > 0)
                    {
                        topTileChar = Constant.ON_CHARACTERS[rawOnTile];
                        topTileForeground = Constant.ON_FRONT_COLOURS[rawOnTile];
                    }
                    else if (rawGroundTile > 0)
                    {
                        topTileChar = Constant.GROUND_CHARACTERS[rawGroundTile];
                        topTileForeground = Constant.GROUND_FRONT_COLOURS[rawGroundTile];

                        // flip background and foreground
                        if (topTileForeground == 16) // void tile 
                        {
                            // A ground foreground of 16 draws a blank in the background colour
                            // rather than a glyph.
                            topTileChar = ' ';
                            topTileForeground = backColour;
                        }
                        else
                        {
                            // Ground patterns keep the tile's glyph only at certain coordinates
                            // and blank or shade the rest, so large areas are not one solid glyph.
                            switch (rawGroundTile)
                            {
                                case 1:
                                case 5:
                                case 6: // lots of curly grass
                                    // Same 7-by-4 pattern as the map edge: x 7, z 8 keeps the
                                    // glyph; x 8, z 8 becomes blank.
                                    if ((map_x % 7 != 0 || map_z % 4 != 0) && (map_x % 7 != 2 || map_z % 4 != 2))
                                        topTileChar = ' ';

                                    break;
                                case 4: // spaced out curly grass, heavier than grass
                                    // Here the glyph stays where x mod 4 and z mod 3 are both 0 or
                                    // both 1; every other cell gets a shading block instead of a
                                    // blank.
                                    if ((map_x % 4 != 0 || map_z % 3 != 0) && (map_x % 4 != 1 || map_z % 3 != 1))
                                        topTileChar = '░';

                                    break;
                                case 3: // spaced out curly grass
                                    if ((map_x % 4 != 0 || map_z % 3 != 0) && (map_x % 4 != 1 || map_z % 3 != 1))
                                        topTileChar = '▒';

                                    break;
                                case 11: // dense grain tufts
                                    // Glyph kept only where x and z are both even, one cell in
                                    // four.
                                    if (map_x % 2 != 0 || map_z % 2 != 0)
                                        topTileChar = ' ';
                                    break;
                                case 7: // small waves
                                    // Water tiles show a wave glyph only where waveMap is
                                    // positive, so the pattern follows that separate array.
                                    if (GameState.waveMap[map_x, map_z] > 0)
                                        topTileChar = '≈';
                                    break;
                                case 2: // large waves
                                    if (GameState.waveMap[map_x, map_z] > 0)
                                    {
                                        topTileChar = '▒';
                                        topTileForeground = 15; // white
                                    }

                                    break;
                            }
                        }
                    }

                    // draw topmost tile first
                    if (rawAirTile == 0 || rawAirTile == 1)
                    {
                        // Air tiles 0 and 1 leave the on-layer switch in charge; any other air
                        // tile is drawn by the air switch in the else branch.
                        var characterColour = topTileForeground;

                        switch (rawOnTile)
                        {
                            // special rendering for the text overlay machines 3x3 structure
                            case 56:
                                // The glyph is kept only at the same 7-by-4 pattern positions used
                                // for grass.
                                var localX = map_x % 7;
                                var localZ = map_z % 4;

                                if (localX != 0 || localZ != 0)
                                    if (localX != 2 || localZ != 2)
                                        topTileChar = ' ';

                                GeneralDrawUtil.DrawCharacter(characterColour, topTileBackground, topTileChar, screen_x, screen_z);

                                break;

                            case 4:
                                // Where both intervals match, 48/24 is tested first: x 96, z 48
                                // gets colour 4, while x 34, z 18 gets colour 6.
                                if (map_x % 48 == 0 && map_z % 24 == 0)
                                    characterColour = 4;
                                else if (map_x % 34 == 0 && map_z % 18 == 0)
                                    characterColour = 6;

                                GeneralDrawUtil.DrawCharacter(characterColour, topTileBackground, topTileChar, screen_x, screen_z);

                                break;

                            case 6:
                                // Same intervals as the colour case above, applied to the glyph
                                // instead.
                                if (map_x % 48 == 0 && map_z % 24 == 0)
                                    topTileChar = 'δ';
                                else if (map_x % 34 == 0 && map_z % 18 == 0)
                                    topTileChar = 'ß';

                                GeneralDrawUtil.DrawCharacter(characterColour, topTileBackground, topTileChar, screen_x, screen_z);

                                break;

                            // seed transplanting
                            case 33:
                                GeneralDrawUtil.DrawCharacter(characterColour, topTileBackground, ProgramState.flash ? 'X' : '┼', screen_x, screen_z);

                                break;
                            case 35:
                                GeneralDrawUtil.DrawCharacter(characterColour, topTileBackground, ProgramState.flash ? 'Φ' : 'Θ', screen_x, screen_z);

                                break;

                            // flower blooming
                            case 44:
                                GeneralDrawUtil.DrawCharacter(characterColour, topTileBackground, ProgramState.flash ? 'Σ' : 'E', screen_x, screen_z);

                                break;

                            // light on
                            case 42:
                                // Alternates between the tile's colour and 15 with the flash flag.
                                GeneralDrawUtil.DrawCharacter(ProgramState.flash ? characterColour : (short)15, topTileBackground, topTileChar, screen_x, screen_z);

                                break;

                            // machines flashing when unpowered
                            case 37:
                            case 38:
                            case 39:
                                // Powered machines draw normally; unpowered ones switch their
                                // background to 4 on non-flash frames.
                                if (GameUtil.TileIsPowered(map_x, map_z))
                                    GeneralDrawUtil.DrawCharacter(characterColour, topTileBackground, topTileChar, screen_x, screen_z);
                                else
                                    GeneralDrawUtil.DrawCharacter(characterColour, ProgramState.flash ? topTileBackground : (short)4, topTileChar, screen_x, screen_z);
                                break;
                        
                            // all other tiles
                            default:
                                GeneralDrawUtil.DrawCharacter(characterColour, topTileBackground, topTileChar, screen_x, screen_z);

                                break;
                        }
                    }
                    else
                    {
                        switch (rawAirTile)
                        {
                            // air elevator activated
                            case 3:
                                // The glyph colour is derived from the background with
                                // Colour.Invert, and the arrow alternates direction with the flash
                                // flag.
                                GeneralDrawUtil.DrawCharacter(Colour.Invert(topTileBackground), topTileBackground, ProgramState.flash ? 'v' : '^', screen_x, screen_z);

                                break;
                            case 2:
                                // Alternates the foreground between the tile's colour and 5.
                                GeneralDrawUtil.DrawCharacter(ProgramState.flash ? topTileForeground : (short)5, topTileBackground, topTileChar, screen_x, screen_z);

                                break;
                            default:
                                GeneralDrawUtil.DrawCharacter(topTileForeground, topTileBackground, topTileChar, screen_x, screen_z);

                                break;
                        }
                    }
                }

                // draw fake border
                else
                {
                    // next to a visible tile
                    if (GameUtil.FogVisible(map_x - 1, map_z) || GameUtil.FogVisible(map_x + 1, map_z) || GameUtil.FogVisible(map_x, map_z - 1) || GameUtil.FogVisible(map_x, map_z + 1))
                        GeneralDrawUtil.DrawCharacter(8, 8, ' ', screen_x, screen_z);
                }
            }
        }


        /// <summary>
        /// The shadow stays at the screen centre whatever the blimp's height, and faces left when
        /// the last horizontal move was negative.
        /// </summary>
        private void DrawBlimpShadow()
        {
            BlimpDrawUtil.DrawBlimpShadow(GameState.playerBlimp, GameState.lastMovementX < 0, ProgramState.midScreenX, ProgramState.midScreenY);
        }


        private void DrawNpcs()
        {
        }        
        

        /// <summary>
        /// Draws the air layer over the screen buffer; cloud tile 1 is drawn ten rows higher than
        /// its map cell and shades the cell itself.
        /// </summary>
        private void DrawAir()
        {
            // blimp graphic is 10 chars high
            var balloonTail = 10;
            
            // Rows run ten past the bottom so clouds on map rows just below the view can still
            // show their raised glyph on screen.
            for (short screen_x = 0; screen_x < ProgramState.screenWidth; screen_x++)
            for (var screen_y = 0; screen_y < ProgramState.screenHeight + balloonTail; screen_y++)
            {
                var map_x = GameState.playerX + screen_x - ProgramState.midScreenX;
                var map_y = GameState.playerZ + screen_y - ProgramState.midScreenY;

                // out of bounds (blimp tail high above map) skip rendering
                if (map_y < 0 || map_y >= 1024)
                    continue;
                
                if (map_x < 0)
                    map_x += 1024;
                else if (map_x >= 1024)
                    map_x -= 1024;

                var airTile = GameState.airMap[map_x, map_y];

                // render each tile
                if (airTile > 0)
                {
                    var airChar = Constant.AIR_CHARACTERS[airTile];
                    var airTileColour = Constant.AIR_COLOURS[airTile];

                    switch (airTile)
                    {
                        // air elevator activated
                        case 3:
                            GeneralDrawUtil.DrawCharacter(ProgramState.flash ? 'v' : '^', screen_x, screen_y);

                            break;
                        case 2:
                            GeneralDrawUtil.DrawCharacter(ProgramState.flash ? airTileColour : (short)5, airChar, screen_x, screen_y);

                            break;

                        // light grey dither cloud 
                        case 1:
                            // detect booster
                            if (map_x > 0 && map_x < 1023 && map_y > 0 && map_y < 1023)
                                if (GameState.airMap[map_x - 1, map_y] == 1 && GameState.airMap[map_x + 1, map_y] == 1 && GameState.airMap[map_x, map_y - 1] == 1 && GameState.airMap[map_x, map_y + 1] == 1)
                                    airChar = '▓';

                            // Raised ten rows to match the balloon height; at screen_y below 10
                            // the target row is negative.
                            GeneralDrawUtil.DrawCharacter(airTileColour, airChar, screen_x, screen_y - 10);

                            // The cloud's own cell gets a shadow colour from GeneralDrawUtil; rows
                            // past the bottom get no shadow.
                            if (screen_y < ProgramState.screenHeight)
                                GeneralDrawUtil.screen[screen_x, screen_y].BackColour = GeneralDrawUtil.GetShadowColour(screen_x, screen_y);

                            break;
                        
                        // standard handling
                        default:
                            GeneralDrawUtil.DrawCharacter(airTileColour, airChar, screen_x, screen_y);

                            break;
                    }
                }
            }
        }


        /// <summary>
        /// Lift is half of playerY, truncated: playerY 25 gives 12, so the blimp is drawn 12 rows
        /// above the centre.
        /// </summary>
        private void DrawBlimp()
        {
            // blimp height off ground
            var blimpLift = (int)(GameState.playerY * 0.5f);

            if (GameState.manipulate)
            {
                // target drawing line
                if (blimpLift > 0)
                    GeneralDrawUtil.DrawLine(0, ProgramState.midScreenX, ProgramState.midScreenY + 1 - blimpLift, ProgramState.midScreenX, ProgramState.midScreenY);

                // target marker line
                GeneralDrawUtil.DrawLine(0, ProgramState.midScreenX, ProgramState.midScreenY, GameState.markerX, GameState.markerZ);
            }

            // Drawn after the lines so the blimp covers their upper ends.
            BlimpDrawUtil.DrawBlimp(GameState.playerBlimp, GameState.lastMovementX < 0, ProgramState.midScreenX, ProgramState.midScreenY - blimpLift);
        }
        
        
        /// <summary>
        /// Three labels stack in a bottom-left box, with the second-to-last row left empty.
        /// </summary>
        private void DrawUi()
        {
            // action interface
            GeneralDrawUtil.DrawBox(ProgramState.actionInterfaceColour, 0, ProgramState.screenHeight - 5, 16, ProgramState.screenHeight);

            GeneralDrawUtil.DrawText(ProgramState.text.GetText("map"),  0, ProgramState.screenHeight - 4, 'p');
            GeneralDrawUtil.DrawText(ProgramState.text.GetText("dirigible"),  0, ProgramState.screenHeight - 3, 'e');
            GeneralDrawUtil.DrawText(ProgramState.text.GetText("quit"),   0, ProgramState.screenHeight - 1, 'q');
        }
    }
}
