/*
 * Declares P/Invoke entry points into two native libraries: one shows help for a window handle and
 * help id, and the rest return the base style and the style, highlight and text colours.
 */
namespace ToolBox
{
    using System;
    using System.Runtime.InteropServices;

    static class NativeMethods
    {
        /// <summary>
        /// The window handle and help id go unchanged to the native call, and nothing is returned.
        /// </summary>
        [DllImport("MfcUtl.dll")]
        public static extern void ShowHelp(IntPtr hwnd, uint id);

        [DllImport("Mwtutl.dll")]
        public static extern int GetBaseStyle();

        /// <summary>
        /// Colours come back as plain ints, so callers convert them.
        /// </summary>
        [DllImport("Mwtutl.dll")]
        public static extern int GetStyleColor1();

        [DllImport("Mwtutl.dll")]
        public static extern int GetStyleColor2();

        [DllImport("Mwtutl.dll")]
        public static extern int GetHighlightStyleColor1();

        [DllImport("Mwtutl.dll")]
        public static extern int GetHighlightStyleColor2();

        [DllImport("Mwtutl.dll")]
        public static extern int GetHighlightTextColor();

        [DllImport("Mwtutl.dll")]
        public static extern int GetNormalTextColor();
    }
}
