namespace Game
{
    class Colour
    {
        //The opposite of one of the 16 console colours
        public static short Invert(short colour)
        {
            return (short)(15 - colour);
        }
    }
}
