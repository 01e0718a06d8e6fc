/*
 * Two ints in declared order, matching the native point layout for marshalling.
 */
using System.Runtime.InteropServices;

namespace Elderel.Controls.Editor.Hook
{
    [StructLayout(LayoutKind.Sequential)]
    public struct POINT
    {
        public int X;
        public int Y;
    }
}
