/*
 * Restores defaults for every setting ReadUtil.LoadConfig can change, plus the player-data
 * setting: British English text, interface colours 3 and 1, window at (0, 0), beeper on.
 */
namespace Game
{
    class InitialisationUtil
    {
        public static void ResetSettings()
        {
            ProgramState.language = "en-gb";
            ProgramState.text = new TextEnGb();
            ProgramState.neutralInterfaceColour = 3;
            ProgramState.actionInterfaceColour = 1;
            ProgramState.refreshLinuxTerminalOnDraw = false;
            ProgramState.windowX = 0;
            ProgramState.windowY = 0;
            ProgramState.beeperOn = true;
            ProgramState.playerDataObfuscated = true;
        }
    }
}
