//////////////////////////////////////////////////////////////////////////////////////////
// \info    UI TG Production Tool
// \file    UIAdaptation.cs
//////////////////////////////////////////////////////////////////////////////////////////

using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;

namespace Syritia.Utilities
{
    /// <summary>
    /// Represents the helper class which incapsulate native methods
    /// for the UI adaption to the Windows.
    /// </summary>
    public static class UIAdaptation
    {
        /// <summary>
        /// Gets the icon.
        /// </summary>
        /// <param name="resourceId">The resource id.</param>
        /// <param name="iconWidth">The icon width.</param>
        /// <param name="iconHeight">The icon height.</param>
        /// <returns>Icon.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static Icon GetIcon(int resourceId, int iconWidth, int iconHeight)
        {
            // Returns null when the native lookup or Icon.FromHandle throws, so callers must
            // handle a missing icon.
            Icon resultIcon = null;

            try
            {
                IntPtr iconHandle;
                NativeMethods.GetIconHandle(resourceId, iconWidth, iconHeight, out iconHandle);
                // An Icon created by FromHandle does not own the handle, so disposing it does not
                // destroy the native icon.
                resultIcon = Icon.FromHandle(iconHandle);
            }
            catch
            {
                // don't use any icon
            }

            return resultIcon;
        }
    }
}
