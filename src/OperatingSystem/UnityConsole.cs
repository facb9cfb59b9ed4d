namespace Game
{
    //The game's side of a Unity host: the host draws the latest screen kept here and stops its run once quit is set
    class UnityConsole
    {
        public static ColouredChar[,] screen;
        public static bool quit;

        public static void SetupConsole(int width, int height)
        {
            ProgramState.screenWidth = (short)width;
            ProgramState.screenHeight = (short)height;
            screen = new ColouredChar[width, height];
            quit = false;
        }

        public static void RenderScreen(ColouredChar[,] newScreen)
        {
            screen = (ColouredChar[,])newScreen.Clone();
        }

        public static void Quit()
        {
            quit = true;
        }
    }
}
