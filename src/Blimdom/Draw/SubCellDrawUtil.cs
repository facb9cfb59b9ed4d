using System;

namespace Game
{
    //Drawing in half characters: each character holds an upper and a lower pixel
    class SubCellDrawUtil
    {
        //A ball of the given radius in pixels around character (x, y), lit from lightAngle (degrees anticlockwise from east);
        //the part turned away from the light by more than shade tenths of the radius takes the shade colour
        public static void DrawSphere(short colour, short shadeColour, int x, int y, int radius, int lightAngle, int shade)
        {
            double lightX = Math.Cos(lightAngle * Math.PI / 180);
            double lightY = -Math.Sin(lightAngle * Math.PI / 180);
            for (int column = x - radius; column <= x + radius; column++)
            {
                for (int pixelY = y * 2 - radius; pixelY <= y * 2 + radius; pixelY++)
                {
                    int dx = column - x;
                    int dy = pixelY - y * 2;
                    if (dx * dx + dy * dy <= radius * radius)
                    {
                        bool shaded = (dx * lightX + dy * lightY) * 10 < -shade * radius;
                        DrawPixel(shaded ? shadeColour : colour, column, (int)Math.Floor(pixelY / 2.0), pixelY % 2 != 0);
                    }
                }
            }
        }

        static void DrawPixel(short colour, int x, int y, bool lower)
        {
            if (x < 0 || x >= ProgramState.screenWidth || y < 0 || y >= ProgramState.screenHeight)
            {
                return;
            }
            ColouredChar cell = GeneralDrawUtil.screen[x, y];
            short upperColour = cell.Character == '▄' || cell.Character == ' ' ? cell.BackColour : cell.FrontColour;
            short lowerColour = cell.Character == '▀' || cell.Character == ' ' ? cell.BackColour : cell.FrontColour;
            if (lower)
            {
                lowerColour = colour;
            }
            else
            {
                upperColour = colour;
            }
            GeneralDrawUtil.DrawCharacter(upperColour, lowerColour, '▀', x, y);
        }
    }
}
