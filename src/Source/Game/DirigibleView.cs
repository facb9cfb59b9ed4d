/*
 * Names the three views of the dirigible screen, stored as a byte in GameState.dirigibleView.
 */
namespace Game
{
    enum DirigibleView : byte
    {
        Info = 0,
        Components = 1,
        Inventory = 2
    }
}
