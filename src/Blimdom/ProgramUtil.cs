/*
 * Small helpers shared across the game: a wall-clock millisecond count, status-line setters that
 * hold either a message or a warning (never both) for MESSAGE_TICKS ticks, an array lookup and a
 * full-circle angle.
 */
using System;

namespace Game
{
    class ProgramUtil
    {
        const int MESSAGE_TICKS = 30;

        public static bool isWindows;

        public static long GetMillis()
        {
            return DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
        }

        public static void SetMessage(string message)
        {
            ProgramState.message = message;
            ProgramState.warning = null;
            ProgramState.messageTick = MESSAGE_TICKS;
        }

        public static void SetWarning(string warning)
        {
            ProgramState.warning = warning;
            ProgramState.message = null;
            ProgramState.messageTick = MESSAGE_TICKS;
        }

        public static int GetPositionInArray(short[] array, short value)
        {
            return Array.IndexOf(array, value);
        }

        //Angle in degrees, anticlockwise from north, of the direction (dx, dz) on the map
        public static double ATanFull(double dx, double dz)
        {
            // Negating both arguments moves Atan2's zero to north: (0, -1) gives 0, (-1, 0) gives
            // 90, and (1, 0) gives -90, which is lifted to 270.
            double angle = Math.Atan2(-dx, -dz) * 180 / Math.PI;
            return angle < 0 ? angle + 360 : angle;
        }
    }
}
