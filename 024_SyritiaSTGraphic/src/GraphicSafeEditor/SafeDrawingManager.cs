/*
 * Holds the solid brushes the safe editor paints with, on top of the base drawing manager's
 * resources. Each brush starts with a built-in color. PropertiesRepaint recolors the existing
 * brush objects from the controller's SafeEditorProperties, while InitBrushesAndPens replaces them
 * with new brushes built from the same properties. Both overrides call the base version first, and
 * Dispose releases these brushes before handing off to the base.
 */
using System.Drawing;

namespace Syritia.ST.Graphic.GraphicSafeEditor
{
	internal class SafeDrawingManager : Graphic.GraphicEditorBase.DrawingManager
	{
		#region Controller
		internal SafeEditorController SafeController
		{
			// The as-cast gives null instead of throwing when EditController is not a
			// SafeEditorController. The constructor stores a SafeEditorController, and both
			// refresh methods rely on that to reach SafeEditorProperties.
			get { return EditController as SafeEditorController; }
		}
		#endregion

		// BackColors
		private Brush safeNetworkBottomBrush				= new SolidBrush(Color.LightBlue);
		/// <summary>
		/// The colors given to these fields are only starting values. PropertiesRepaint or
		/// InitBrushesAndPens replaces them with the colors held in SafeEditorProperties.
		/// </summary>
		private Brush safeNetworkCertifiedBrush				= new SolidBrush(Color.Yellow);
		private Brush safeNetworkLockedBrush				= new SolidBrush(Color.FromArgb(240, 198, 24));
		private Brush safeNetworkOpenBrush					= new SolidBrush(Color.LimeGreen);
		/// <summary>
		/// Alpha 255 makes this brush fully opaque; the other three arguments are red, green and
		/// blue.
		/// </summary>
		private Brush paperBackgroundBrush					= new SolidBrush(Color.FromArgb(255, 144, 153, 174));
		private Brush paperShadowBrush						= new SolidBrush(Color.Black);
		private Brush safeNetworkCertifiedBackgroundBrush	= new SolidBrush(Color.LightYellow);
		private Brush safeNetworkLockedBackgroundBrush		= new SolidBrush(Color.FromArgb(250, 235, 215));
		private Brush safeNetworkOpenBackgroundBrush		= new SolidBrush(Color.FromArgb(235, 254, 235));
		/// <summary>
		/// Alpha 72 out of 255 makes this gray translucent. Neither refresh method touches this
		/// brush, so it keeps this color until Dispose releases it.
		/// </summary>
		private Brush signalDescriptionBrush				= new SolidBrush(Color.FromArgb(72, Color.Gray));

		#region Properties
		internal Brush SafeNetworkCertifiedBackgroundBrush
		{
			get { return safeNetworkCertifiedBackgroundBrush; }
		}

		internal Brush SafeNetworkLockedBackgroundBrush
		{
			get { return safeNetworkLockedBackgroundBrush; }
		}

		internal Brush SafeNetworkOpenBackgroundBrush
		{
			get { return safeNetworkOpenBackgroundBrush; }
		}
		
		internal Brush PaperShadowBrush
		{
			get { return paperShadowBrush; }
		}

		internal Brush PaperBackgroundBrush
		{
			get { return paperBackgroundBrush; }
		}

		internal Brush SafeNetworkCertifiedBrush
		{
			get { return safeNetworkCertifiedBrush; }
		}

		internal Brush SafeNetworkLockedBrush
		{
			get { return safeNetworkLockedBrush; }
		}

		internal Brush SafeNetworkOpenBrush
		{
			get { return safeNetworkOpenBrush; }
		}
		public Brush SignalDescriptionBrush
		{
			get { return signalDescriptionBrush; }
		}
        #endregion

		#region Constructors

		internal SafeDrawingManager(SafeEditorController controller)
		{
			// This must be set before any refresh runs, because PropertiesRepaint and
			// InitBrushesAndPens both read their colors through
			// SafeController.SafeEditorProperties.
			EditController = controller;
		}

		#endregion Constructor

		#region Overridden methods
		internal override void PropertiesRepaint()
		{
			// The base refresh runs first, then each local brush is recolored in place. The
			// SolidBrush casts hold because every field is only ever assigned a SolidBrush in this
			// class. Since the brush objects stay the same, references already taken through the
			// properties above show the new colors.
			base.PropertiesRepaint();

			((SolidBrush)safeNetworkBottomBrush).Color = SafeController.SafeEditorProperties.SafeNetworkBottomColor;
			((SolidBrush)paperBackgroundBrush).Color = SafeController.SafeEditorProperties.PaperBackgroundColor;
            ((SolidBrush)paperShadowBrush).Color = SafeController.SafeEditorProperties.PaperShadowColor;
			((SolidBrush)safeNetworkCertifiedBrush).Color = SafeController.SafeEditorProperties.SafeNetworkCertifiedColor;
            ((SolidBrush)safeNetworkCertifiedBackgroundBrush).Color = SafeController.SafeEditorProperties.SafeNetworkCertifiedBackgroundColor;
            ((SolidBrush)safeNetworkLockedBrush).Color = SafeController.SafeEditorProperties.SafeNetworkLockedColor;
			((SolidBrush)safeNetworkLockedBackgroundBrush).Color = SafeController.SafeEditorProperties.SafeNetworkLockedBackgroundColor;
			((SolidBrush)safeNetworkOpenBrush).Color = SafeController.SafeEditorProperties.SafeNetworkOpenColor;
			((SolidBrush)safeNetworkOpenBackgroundBrush).Color = SafeController.SafeEditorProperties.SafeNetworkOpenBackgroundColor;
		}

		internal override void InitBrushesAndPens()
		{
			// Unlike PropertiesRepaint, this assigns new brush objects to the fields. A caller
			// still holding a brush taken from a property before this call keeps the old object
			// and its old color.
			base.InitBrushesAndPens();
			safeNetworkBottomBrush = new SolidBrush(SafeController.SafeEditorProperties.SafeNetworkBottomColor);
			paperBackgroundBrush = new SolidBrush(SafeController.SafeEditorProperties.PaperBackgroundColor);
            paperShadowBrush = new SolidBrush(SafeController.SafeEditorProperties.PaperShadowColor);
			safeNetworkCertifiedBrush = new SolidBrush(SafeController.SafeEditorProperties.SafeNetworkCertifiedColor);
            safeNetworkCertifiedBackgroundBrush = new SolidBrush(SafeController.SafeEditorProperties.SafeNetworkCertifiedBackgroundColor);
            safeNetworkLockedBrush = new SolidBrush(SafeController.SafeEditorProperties.SafeNetworkLockedColor);
			safeNetworkLockedBackgroundBrush = new SolidBrush(SafeController.SafeEditorProperties.SafeNetworkLockedBackgroundColor);
			safeNetworkOpenBrush = new SolidBrush(SafeController.SafeEditorProperties.SafeNetworkOpenColor);
			safeNetworkOpenBackgroundBrush = new SolidBrush(SafeController.SafeEditorProperties.SafeNetworkOpenBackgroundColor);
		}
		#endregion

		#region IDisposable
		protected override void Dispose
			(
			bool disposing
			)
		{
			// Dispose of the owned resources only if we are disposing(not 
			// called from the finalizer)
			if (disposing)
			{
				// Each brush is disposed and then set to null, so a second Dispose(true) call
				// skips it instead of disposing it again.
				if (safeNetworkBottomBrush != null)
				{
					safeNetworkBottomBrush.Dispose();
					safeNetworkBottomBrush = null;
				}

				if (safeNetworkCertifiedBrush != null)
				{
					safeNetworkCertifiedBrush.Dispose();
					safeNetworkCertifiedBrush = null;
				}

				if (safeNetworkLockedBrush != null)
				{
					safeNetworkLockedBrush.Dispose();
					safeNetworkLockedBrush = null;
				}

				if (safeNetworkOpenBrush != null)
				{
					safeNetworkOpenBrush.Dispose();
					safeNetworkOpenBrush = null;
				}

				if (paperBackgroundBrush != null)
				{
					paperBackgroundBrush.Dispose();
					paperBackgroundBrush = null;
				}

				if (paperShadowBrush != null)
				{
					paperShadowBrush.Dispose();
					paperShadowBrush = null;
				}

				if (safeNetworkCertifiedBackgroundBrush != null)
				{
					safeNetworkCertifiedBackgroundBrush.Dispose();
					safeNetworkCertifiedBackgroundBrush = null;
				}

				if (safeNetworkLockedBackgroundBrush != null)
				{
					safeNetworkLockedBackgroundBrush.Dispose();
					safeNetworkLockedBackgroundBrush = null;
				}

				if (safeNetworkOpenBackgroundBrush != null)
				{
					safeNetworkOpenBackgroundBrush.Dispose();
					safeNetworkOpenBackgroundBrush = null;
				}

				// The signal description brush is released here too, although the refresh methods
				// never recreate it.
				if (signalDescriptionBrush != null)
				{
					signalDescriptionBrush.Dispose();
					signalDescriptionBrush = null;
				}
			}
			// Release the Base Class's owned resources
			base.Dispose(disposing);
		}
		#endregion
	}
}
