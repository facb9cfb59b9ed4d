/*
 * Declares a character cell with front and back colour numbers, plus a P/Invoke binding to the C
 * library's setlocale function.
 */
using System.Buffers;
using System.Runtime.InteropServices;

namespace Game
{
#region Libc Constants and Data Structures

    public struct ColouredChar
    {
        public char Character;
        public short FrontColour;
        public short BackColour;
    }

    public static class Libc
    {

        public const int LC_ALL = 0;

        /// <summary>
        /// SetLastError lets callers read errno through Marshal after setlocale returns.
        /// </summary>
        [DllImport("libc.so.6", SetLastError=true)]
        public static extern System.IntPtr setlocale(int category, string locale);
    }
#endregion
}
