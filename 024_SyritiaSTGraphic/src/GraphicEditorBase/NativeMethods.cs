/*
 * Declares the Kernel32 high-resolution performance counter and its frequency for P/Invoke. Each
 * returns zero on failure and writes its value through the ref argument; the private constructor
 * prevents instances.
 */
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

namespace Syritia.ST.Graphic.GraphicEditorBase
{
    internal class NativeMethods
    {
		[DllImport("Kernel32.dll")]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		public static extern short QueryPerformanceCounter(ref long x);

		[DllImport("Kernel32.dll")]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		public static extern short QueryPerformanceFrequency(ref long x);

		private NativeMethods()
		{
		}
    }
}
