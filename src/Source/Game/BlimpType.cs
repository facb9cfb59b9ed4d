/*
 * Numbers for the three blimp types, as their names give them.
 */
namespace Game
{
    class BlimpType
    {
        public const byte DART = 0;
        public const byte DERIGIBLE = 1;
        public const byte COMMERCIAL = 2;
    }
}
