/*
 * Draws a scaled-down view of the whole 1024 by 1024 world across the full screen, taking one
 * ground tile per screen cell and showing only tiles the fog map reveals (dev mode shows all). The
 * player's blimp blinks at its scaled position on flash frames, and certain entities' icons blink
 * on the other frames. A small action panel is added when showUi is set.
 */
namespace Game
{
    internal class MapRenderer
    {
        public void Draw()
        {
            DrawMap();
            
            if(ProgramState.showUi)
                DrawUi();
        }


        private void DrawMap()
        {
            // Integer division: an 80-column screen gives step 12 and offset 6, so column x
            // samples map column x*12+6 and column 79 samples 954.
            var stepX = 1024 / ProgramState.screenWidth;
            var stepZ = 1024 / ProgramState.screenHeight;

            var stepXOffset = stepX / 2;
            var stepZOffset = stepZ / 2;

            // blimp grid position
            var blimpLocationX = GameState.playerX / stepX;
            var blimpLocationZ = GameState.playerZ / stepZ;

            // draw blimp left-right, up-down
            for (int x = 0; x < ProgramState.screenWidth; x++)
            for (int z = 0; z < ProgramState.screenHeight; z++)
                if (x == blimpLocationX && z == blimpLocationZ && ProgramState.flash)
                    GeneralDrawUtil.DrawCharacter(1, 13, '☻', x, z);
                else
                {
                    // Sampling each block's centre rather than its corner; the blimp cell takes
                    // priority on flash frames and skips the tile there.
                    var gridX = x * stepX + stepXOffset;
                    var gridZ = z * stepZ + stepZOffset;

                    if (GameState.fogMap[gridX, gridZ] || ProgramState.devMode)
                    {
                        // pick the icon
                        var groundTile = GameState.groundMap[gridX, gridZ];

                        // Ground ids 11, 12 and 13 take tile 1's icon and colours on this map.
                        if (groundTile == 11 || groundTile == 12 || groundTile == 13)
                            groundTile = 1;
                        
                        var character = Constant.GROUND_CHARACTERS[groundTile];
                        var foreground = Constant.GROUND_FRONT_COLOURS[groundTile];
                        var back = Constant.GROUND_BACK_COLOURS[groundTile];

                        // render icon
                        GeneralDrawUtil.DrawCharacter(foreground, back, character, x, z);
                    }
                }

            // sort off-map entity icons
            if (!ProgramState.flash)
                for (var i = 0; i < GameState.entityCount; i++)
                {
                    var entity = GameState.entities[i];

                    // Drawn after the grid so these icons overwrite the tile there, only on
                    // non-flash frames, which makes them alternate with the blimp's blink phase.
                    if (entity != null && entity.type == 2 && GameState.onMap[entity.x, entity.z] == 42)
                        GeneralDrawUtil.DrawCharacter(Constant.ON_FRONT_COLOURS[42], Constant.ON_BACK_COLOURS[42], Constant.ON_CHARACTERS[42], entity.x / stepX, entity.z / stepZ);
                }
        }

        
        private void DrawUi()
        {
            // action interface
            GeneralDrawUtil.DrawBox(ProgramState.actionInterfaceColour, 0, ProgramState.screenHeight - 5, 16, ProgramState.screenHeight);

            GeneralDrawUtil.DrawText(ProgramState.text.GetText("dirigible"),  0, ProgramState.screenHeight - 4, 'e');
            GeneralDrawUtil.DrawText(ProgramState.text.GetText("overhead"),  0, ProgramState.screenHeight - 3, 'o');
            GeneralDrawUtil.DrawText(ProgramState.text.GetText("quit"),   0, ProgramState.screenHeight - 1, 'q');
        }
    }
}
