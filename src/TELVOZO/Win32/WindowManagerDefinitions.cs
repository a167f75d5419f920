/*
 * Declares the Win32 structures, delegates and user32 imports used to enumerate a thread's windows
 * and read their rectangle, visibility, class name and title. The structs use C#'s default
 * sequential layout, so their fields must stay in the order the native API expects, since they are
 * marshalled by value to and from user32.dll. Window keeps the raw StringBuilder imports private
 * and wraps them in overloads that return a .NET string of the right length.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace TELVOZO.Win32
{
    /// <summary>
    /// Nice and easy delegates for windows definitions.
    /// </summary>
    public delegate bool EnumThreadDelegate(IntPtr Hwnd, IntPtr lParam);
    /// <summary>
    /// Signature of a hook callback that receives the message by reference as an MSG.
    /// </summary>
    public delegate IntPtr HookProc(int code, IntPtr wParam, ref MSG lParam);
    
    /// <summary>
    /// Point structure.
    /// </summary>
    public struct POINT
    {
        public int x;
        public int y;
        public POINT(int aX, int aY) { x = aX; y = aY; }
        public override string ToString()
        {
            // Formats the point as "(x, y)", for example "(3, -4)".
            return "(" + x + ", " + y + ")";
        }
    }

    /// <summary>
    /// Rect Structure.
    /// </summary>
    public struct RECT
    {
        /// <summary>
        /// Edge coordinates as Win32 fills them, so the width is Right - Left. For example, Left 10
        /// and Right 110 give a width of 100.
        /// </summary>
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public RECT(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }


        public override string ToString()
        {
            return "(" + Left + ", " + Top + ", " + Right + ", " + Bottom + ")";
        }
    }

    /// <summary>
    /// Window procedure message structure.
    /// </summary>
    public struct CWPSTRUCT
    {
        public IntPtr lParam;
        public IntPtr wParam;
        /// <summary>
        /// The message is typed as WM, a uint enum, so it keeps the 32-bit size of the native
        /// field.
        /// </summary>
        public WM message;
        public IntPtr hwnd;
    }

    /// <summary>
    /// Window message structure, in the field order of Win32's MSG.
    /// </summary>
    public struct MSG
    {
        public IntPtr hwnd;
        public WM message;
        public IntPtr wParam;
        public IntPtr lParam;
        public uint time;
        public POINT pt;
    }

    /// <summary>
    /// Window message identifiers.
    /// </summary>
    public enum WM : uint
    {
    }

    /// <summary>
    /// Managament class for windows.
    /// </summary>
    public static class Window
    {
        /// <summary>
        /// The function calls lpfn once for each top-level window of the thread. Returning false
        /// from the callback stops the enumeration early.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool EnumThreadWindows(uint dwThreadId, EnumThreadDelegate lpfn,
            IntPtr lParam);

        /// <summary>
        /// SetLastError lets a caller read the Win32 error through Marshal.GetLastWin32Error when
        /// this returns false.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool GetWindowRect(IntPtr hwnd, out RECT lpRect);

        [DllImport("user32.dll")]
        public static extern bool IsWindowVisible(IntPtr hWnd);

        /// <summary>
        /// These externs are private. The public overloads below, with the same names, call them
        /// with a buffer and trim the result.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern int GetWindowTextLength(IntPtr hWnd);

        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);


        public static string GetClassName(IntPtr hWnd)
        {
            // A 256-character buffer is passed. The return value is the number of characters
            // copied, so ToString(0, length) trims the unused capacity. A failed call returns 0,
            // which yields an empty string.
            StringBuilder lpClassName = new StringBuilder(256);
            int lpClassLength = GetClassName(hWnd, lpClassName, 256);
            return lpClassName.ToString(0, lpClassLength);
        }

        public static string GetWindowText(IntPtr hWnd)
        {
            // nMaxCount includes the terminating null, so the extra 2 leaves room for it. A
            // 5-character title gives a buffer of 7.
            int lpStringLength = GetWindowTextLength(hWnd) + 2;
            StringBuilder lpString = new StringBuilder(lpStringLength);
            int len = GetWindowText(hWnd, lpString, lpStringLength);
            // len is the count actually copied, so the trailing capacity is cut off.
            return lpString.ToString(0, len);
        }
    }
}
