/*
 * Delegate types for mouse and key input, which take a point or a virtual-key code and return a
 * bool, and for changes of opacity and scroll speed.
 */
using System.Windows.Forms;

namespace WindowsApplication1
{
    public delegate bool LButtonDownHandler(System.Drawing.Point pt);
    public delegate bool LButtonUpHandler(System.Drawing.Point pt);
    public delegate bool MouseMoveHandler(System.Drawing.Point pt);
    public delegate bool KeyDownHandler(int iVKCode);
    public delegate bool KeyUpHandler(int iVKCode);
    public delegate void TransparencyChanged(double dOpacity);
    public delegate void ScrollSpeedChanged(float fScrollSpeed);
}
