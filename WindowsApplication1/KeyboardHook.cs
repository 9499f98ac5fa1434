namespace WindowsApplication1
{
    using System;
    using System.Diagnostics;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Keyboard hook class for EliteTicker . Processes low level keyboard events
    /// </summary>
    internal class KeyboardHook
    {
        /// <summary>
        /// Define an interface used to call the hook procedure
        /// </summary>
        /// <param name="nCode">The code.</param>
        /// <param name="wParam">The w param.</param>
        /// <param name="lParam">The l param.</param>
        /// <returns>
        /// Whether we need to pass this on or not
        /// </returns>
        private delegate IntPtr LowLevelKeyboardProc(int nCode, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Define the structure we use to get detail about the keyboard event
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct KBDLLHOOKSTRUCT
        {
            /// <summary>
            /// The virtual-key code
            /// </summary>
            public uint vkCode;

            /// <summary>
            /// The hardware scan code
            /// </summary>
            public uint scanCode;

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
        /// Specifies the keyboard message to interpret
        /// </summary>
        private enum KeyboardMessages : int
        {
            /// <summary>
            /// Windows key down
            /// </summary>
            WM_KEYDOWN = 0x0100,

            /// <summary>
            /// Windows key up
            /// </summary>
            WM_KEYUP = 0x0101,

            /// <summary>
            /// Windows system key down (with Alt)
            /// </summary>
            WM_SYSKEYDOWN = 0x0104,

            /// <summary>
            /// Windows system key up (with Alt)
            /// </summary>
            WM_SYSKEYUP = 0x0105,
        }

        /// <summary>
        /// Windows code for WH_KEYBOARD_LL
        /// </summary>
        private const int WH_KEYBOARD_LL = 13;

        /// <summary>
        /// callback proc we use
        /// </summary>
        private static LowLevelKeyboardProc m_hookFunction = new LowLevelKeyboardProc(HookCallback);

        /// <summary>
        /// hook id
        /// </summary>
        private static IntPtr m_hookID = IntPtr.Zero;

        /// <summary>
        /// event handler for key down
        /// </summary>
        private static KeyDownHandler m_eventKeyDown;

        /// <summary>
        /// event handler for key up
        /// </summary>
        private static KeyUpHandler m_eventKeyUp;

        /// <summary>
        /// Sets the windows hook to the WH_KEYBOARD_LL
        /// </summary>
        /// <param name="idHook">id of the message</param>
        /// <param name="lpfn">function to call when a message is recieved</param>
        /// <param name="hInstance">instance of the application</param>
        /// <param name="threadId">thread id</param>
        /// <returns>
        /// result of the hook registration
        /// </returns>
        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr SetWindowsHookEx(int idHook, LowLevelKeyboardProc lpfn, IntPtr hInstance, int threadId);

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
                // get the information about the key
                KBDLLHOOKSTRUCT kbll = (KBDLLHOOKSTRUCT)Marshal.PtrToStructure(lParam, typeof(KBDLLHOOKSTRUCT));

                // wParam carries the keyboard message id; the Alt variants count as the plain ones.
                switch ((KeyboardMessages)(int)wParam)
                {
                    case KeyboardMessages.WM_KEYDOWN:
                    case KeyboardMessages.WM_SYSKEYDOWN:
                        fContinue = m_eventKeyDown?.Invoke((int)kbll.vkCode) ?? true;
                        break;

                    case KeyboardMessages.WM_KEYUP:
                    case KeyboardMessages.WM_SYSKEYUP:
                        fContinue = m_eventKeyUp?.Invoke((int)kbll.vkCode) ?? true;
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
        /// creator of the event handler for key down
        /// </summary>
        public static event KeyDownHandler OnKeyDown
        {
            add
            {
                m_eventKeyDown += value;
            }

            remove
            {
                m_eventKeyDown -= value;
            }
        }

        /// <summary>
        /// creator of the event handler for key up
        /// </summary>
        public static event KeyUpHandler OnKeyUp
        {
            add
            {
                m_eventKeyUp += value;
            }

            remove
            {
                m_eventKeyUp -= value;
            }
        }

        /// <summary>
        /// Sets the hook.
        /// </summary>
        public static void SetHook()
        {
            using (Process process = Process.GetCurrentProcess())
            {
                using (ProcessModule module = process.MainModule)
                {
                    // WH_KEYBOARD_LL with thread id 0 hooks keyboard input for the whole desktop.
                    m_hookID = SetWindowsHookEx(WH_KEYBOARD_LL, m_hookFunction, GetModuleHandle(module.ModuleName), 0);
                }
            }
        }

        /// <summary>
        /// Unsets the hook.
        /// </summary>
        public static void UnsetHook()
        {
            UnhookWindowsHookEx(m_hookID);
        }
    }
}
