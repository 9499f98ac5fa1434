namespace WindowsApplication1
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Asks whether a key is held down at this moment, whichever window has the focus.
    /// </summary>
    internal class KeyState
    {
        [DllImport("user32.dll")]
        private static extern short GetAsyncKeyState(int vKey);

        /// <summary>
        /// True while the virtual key is down (the high bit of GetAsyncKeyState).
        /// </summary>
        public static bool TestKey(uint vk)
        {
            return (GetAsyncKeyState((int)vk) & 0x8000) != 0;
        }
    }
}
