namespace WindowsApplication1
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Mouse hook class for EliteTicker . Processes low level mouse events
    /// </summary>
    internal class MouseHook
    {
        /// <summary>
        /// Defines an interface for the CallBack method
        /// </summary>
        /// <param name="point">The point where the mouse is</param>
        /// <returns>
        /// true if processing should continue
        /// </returns>
        public delegate bool LButtonDownHandler(Point point);

        /// <summary>
        /// Defines an interface for the CallBack method
        /// </summary>
        /// <param name="point">The point where the mouse is</param>
        /// <returns>
        /// true if processing should continue
        /// </returns>
        public delegate bool LButtonUpHandler(Point point);

        /// <summary>
        /// Defines an interface for the CallBack method
        /// </summary>
        /// <param name="point">The point where the mouse is</param>
        /// <returns>
        /// true if processing should continue
        /// </returns>
        public delegate bool MouseMoveHandler(Point point);

        /// <summary>
        /// Define an interface used to call the hook procedure
        /// </summary>
        /// <param name="nCode">The code.</param>
        /// <param name="wParam">The w param.</param>
        /// <param name="lParam">The l param.</param>
        /// <returns>
        /// Whether we need to pass this on or not
        /// </returns>
        private delegate IntPtr LowLevelMouseProc(int nCode, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Define the structure we use to get detail about the mouse event
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct MSLLHOOKSTRUCT
        {
            /// <summary>
            /// Point where the message occurred
            /// </summary>
            public POINT pt;

            /// <summary>
            /// The mouse data
            /// </summary>
            public uint mouseData;

            /// <summary>
            /// The flags
            /// </summary>
            public uint flags;

            /// <summary>
            /// The message time
            /// </summary>
            public uint time;

            /// <summary>
            /// Object extra information
            /// </summary>
            public IntPtr dwExtraInfo;
        }

        /// <summary>
        /// Specifies the mouse message to interpret
        /// </summary>
        private enum MouseMessages : int
        {
            /// <summary>
            /// Windows System Mouse button down
            /// </summary>
            WM_LBUTTONDOWN = 0x0201,

            /// <summary>
            /// Windows System Mouse button up
            /// </summary>
            WM_LBUTTONUP = 0x0202,

            /// <summary>
            /// Windows System Mouse move
            /// </summary>
            WM_MOUSEMOVE = 0x0200,

            /// <summary>
            /// Windows Mouse wheel rotate
            /// </summary>
            WM_MOUSEWHEEL = 0x020A,

            /// <summary>
            /// Windows Mouse right button down
            /// </summary>
            WM_RBUTTONDOWN = 0x0204,

            /// <summary>
            /// Windows Mouse right button up
            /// </summary>
            WM_RBUTTONUP = 0x0205,
        }

        /// <summary>
        /// POINT structure
        /// </summary>
        private struct POINT
        {
            /// <summary>
            /// The X
            /// </summary>
            public int x;

            /// <summary>
            /// The Y
            /// </summary>
            public int y;
        }
        
        /// <summary>
        /// Windows code for WH_MOUSE_LL
        /// </summary>
        private const int WH_MOUSE_LL = 14;

        /// <summary>
        /// callback proc we use
        /// </summary>
        private static LowLevelMouseProc m_hookFunction = new LowLevelMouseProc(HookCallback);

        /// <summary>
        /// hook id
        /// </summary>
        private static IntPtr m_hookID = IntPtr.Zero;

        /// <summary>
        /// event handler for left button down
        /// </summary>
        private static LButtonDownHandler m_eventLButtonDown;

        /// <summary>
        /// event handler for left button up
        /// </summary>
        private static LButtonUpHandler m_eventLButtonUp;

        /// <summary>
        /// event handler for mouse move  
        /// </summary>        
        private static MouseMoveHandler m_eventMouseMove;

        /// <summary>
        /// Sets the windows hook to the WH_MOUSE_LL 
        /// </summary>
        /// <param name="idHook">id of the message</param>
        /// <param name="lpfn">function to call when a message is recieved</param>
        /// <param name="hInstance">instance of the application</param>
        /// <param name="threadId">thread id</param>
        /// <returns>
        /// result of the hook registration
        /// </returns>
        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr SetWindowsHookEx(int idHook, LowLevelMouseProc lpfn, IntPtr hInstance, int threadId);

        /// <summary>
        /// Unhooks the windows hook.
        /// </summary>
        /// <param name="idHook">The id hook.</param>
        /// <returns>
        /// whether the unhook was successful
        /// </returns>
        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern bool UnhookWindowsHookEx(IntPtr idHook);

        /// <summary>
        /// Calls the next hook.
        /// </summary>
        /// <param name="idHook">The id hook.</param>
        /// <param name="nCode">The code.</param>
        /// <param name="wParam">The w param.</param>
        /// <param name="lParam">The l param.</param>
        /// <returns>
        /// okay to call next hook
        /// </returns>
        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr CallNextHookEx(IntPtr idHook, int nCode, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Gets the module handle.
        /// </summary>
        /// <param name="lpModuleName">Name of the module.</param>
        /// <returns>the module handle</returns>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr GetModuleHandle(string lpModuleName);

        /// <summary>
        /// Hook call back 
        /// </summary>
        /// <param name="nCode">The code.</param>
        /// <param name="wParam">The parameter for the system message.</param>
        /// <param name="lParam">The parameter for the system message.</param>
        /// <returns>
        /// whether processing should continue
        /// </returns>
        private static IntPtr HookCallback(int nCode, IntPtr wParam, IntPtr lParam)
        {
            // default to true 
            bool fContinue = true;
                
            // only pay attentions to messages greater than zero
            if (nCode >= 0)
            {
                // get the information about the message
                MSLLHOOKSTRUCT mllh = (MSLLHOOKSTRUCT)Marshal.PtrToStructure(lParam, typeof(MSLLHOOKSTRUCT));
                
                // This is reached only for nCode >= 0; negative codes go straight to
                // CallNextHookEx. For this hook wParam carries the mouse message id, and lParam
                // points to an MSLLHOOKSTRUCT whose layout must match the native one. Wheel,
                // right-button and all other messages pass through unchanged.
                switch ((MouseMessages)(int)wParam)
                {
                    case MouseHook.MouseMessages.WM_LBUTTONDOWN:
                        // With several subscribers, only the last handler's return value decides.
                        // Returning false makes the callback return 1, which stops the message
                        // reaching later hooks and windows. The point is in screen coordinates.
                        fContinue = m_eventLButtonDown?.Invoke(new Point(mllh.pt.x, mllh.pt.y)) ?? true;
                        break;

                    case MouseHook.MouseMessages.WM_LBUTTONUP:
                        fContinue = m_eventLButtonUp?.Invoke(new Point(mllh.pt.x, mllh.pt.y)) ?? true;
                        break;

                    case MouseMessages.WM_MOUSEMOVE:
                        // This fires for every movement anywhere on the desktop. Mouse input waits
                        // on this callback, so handlers must return quickly.
                        fContinue = m_eventMouseMove?.Invoke(new Point(mllh.pt.x, mllh.pt.y)) ?? true;
                        break;                
                }
            }
            
            // does the event handler want to stop further processing 
            if (fContinue == false)
            {
                // nope - return 1 to say we have handled it 
                return (IntPtr)1;
            }
            
            // return the call to the next hook
            return CallNextHookEx(m_hookID, nCode, wParam, lParam); 
        }
        
        /// <summary>
        /// creator of the event handler for LB down
        /// </summary>
        public static event LButtonDownHandler OnLButtonDown
        {
            add
            {
                // Handlers are held in a static delegate, so subscribers stay referenced until
                // they are removed.
                m_eventLButtonDown += value;
            }

            remove
            {
                m_eventLButtonDown -= value;
            }
        }

        /// <summary>
        /// creator of the event handler for LB up
        /// </summary>
        public static event LButtonUpHandler OnLButtonUp
        {
            add
            {
                m_eventLButtonUp += value;
            }

            remove
            {
                m_eventLButtonUp -= value;
            }
        }

        /// <summary>
        /// creator of the event handler for mouse moves
        /// </summary>
        public static event MouseMoveHandler OnMouseMove
        {
            add
            {
                m_eventMouseMove += value;
            }

            remove
            {
                m_eventMouseMove -= value;
            }
        }

        /// <summary>
        /// Sets the hook.
        /// </summary>
        public static void SetHook()
        {
            // Only the module name is needed for the handle; the process and module objects are
            // disposed right after.
            using (Process process = Process.GetCurrentProcess())
            {
                using (ProcessModule module = process.MainModule)
                {
                    // WH_MOUSE_LL with thread id 0 hooks mouse input for the whole desktop. The
                    // callback delegate is held in a static field so it is not collected while
                    // Windows still calls it. Callbacks arrive on the thread that calls SetHook,
                    // and that thread must run a message loop.
                    m_hookID = SetWindowsHookEx(WH_MOUSE_LL, m_hookFunction, GetModuleHandle(module.ModuleName), 0);
                }
            }
        }

        /// <summary>
        /// Unsets the hook.
        /// </summary>
        public static void UnsetHook()
        {
            // This must receive the handle returned by SetHook. Afterwards the static handlers
            // stay subscribed but are no longer called.
            UnhookWindowsHookEx(m_hookID);
        }
    }
}
