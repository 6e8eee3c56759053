/*
 * Holds the GDI+ brushes and pens that the graphic editor's drawing code paints with:
 * function-block colors and their transparent variants, connection markers, online-state and trace
 * highlights, and the selection frame. InitBrushesAndPens builds these objects from the colors
 * exposed by the attached Controller's EditorProperties, so EditController must be set before it
 * runs. PropertiesRepaint later pushes changed colors into the same objects in place, so it needs
 * initialisation to have happened first. The objects are exposed through plain get/set properties,
 * some of them virtual. Dispose releases every non-null one it tracks and clears its field, so a
 * second call does nothing.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using Syritia.GraphicData;
using Northwoods.Go;

namespace Syritia.ST.Graphic.GraphicEditorBase {
	/// <summary>
	/// Abstract base for editor-specific drawing managers that owns the drawing objects it creates
	/// and releases them through the IDisposable pattern at the end. Derived classes can override
	/// InitBrushesAndPens, PropertiesRepaint, the virtual generic and connection properties, and
	/// Dispose(bool) to add or redirect objects.
	/// </summary>
	abstract class DrawingManager : IDisposable {

		#region Private members
		/// <summary>
		/// Source of every configurable color: both InitBrushesAndPens and PropertiesRepaint read
		/// EditController.EditorProperties on their first statement, so a null controller makes
		/// either method throw NullReferenceException before any object is touched.
		/// </summary>
		private Controller editController;

		#region Drawing managament members
		///<summary>The firmware FB brushes.</summary>
		[NonSerialized()]
		private Brush fbFirmwareBrush;
		/// <summary>
		/// Each FB category (firmware, user, library, undefined) has a header brush, a body brush
		/// and a parameter brush, each fed by its own EditorProperties color.
		/// </summary>
		[NonSerialized()]
		private Brush fbFirmwareBodyBrush;
		/// <summary>
		/// The firmware category alone has a second body brush, fed by SafeFBFirmwareBodyColor;
		/// there is no matching second header or parameter brush.
		/// </summary>
		[NonSerialized()]
		private Brush safeFbFirmwareBodyBrush;
		[NonSerialized()]
		private Brush fbFirmwareParameterBrush;
		///<summary>The user FB brushes.</summary>
		[NonSerialized()]
		private Brush fbUserBrush;
		[NonSerialized()]
		private Brush fbUserBodyBrush;
		[NonSerialized()]
		private Brush fbUserParameterBrush;
		///<summary>The library FB brushes.</summary>
		[NonSerialized()]
		private Brush fbLibraryBrush;
		[NonSerialized()]
		private Brush fbLibraryBodyBrush;
		[NonSerialized()]
		private Brush fbLibraryParameterBrush;
		///<summary>The undefined FB brushes.</summary>
		[NonSerialized()]
		private Brush fbUndefinedBrush;
		[NonSerialized()]
		private Brush fbUndefinedBodyBrush;
		[NonSerialized()]
		private Brush fbUndefinedParameterBrush;
		///<summary>The transparent firmware FB brushes.</summary>
		[NonSerialized()]
		private Brush fbFirmwareTransparentBrush;
		/// <summary>
		/// The transparent set mirrors the opaque set one to one and is built from the same
		/// EditorProperties colors, with the alpha replaced by 96 out of 255.
		/// </summary>
		[NonSerialized()]
		private Brush fbFirmwareBodyTransparentBrush;
		[NonSerialized()]
		private Brush safeFbFirmwareBodyTransparentBrush;
		[NonSerialized()]
		private Brush fbFirmwareParameterTransparentBrush;
		///<summary>The transparent user FB brushes.</summary>
		[NonSerialized()]
		private Brush fbUserTransparentBrush;
		[NonSerialized()]
		private Brush fbUserBodyTransparentBrush;
		[NonSerialized()]
		private Brush fbUserParameterTransparentBrush;
		///<summary>The transparent library FB brushes.</summary>
		[NonSerialized()]
		private Brush fbLibraryTransparentBrush;
		[NonSerialized()]
		private Brush fbLibraryBodyTransparentBrush;
		[NonSerialized()]
		private Brush fbLibraryParameterTransparentBrush;
		///<summary>The transparent undefined FB brushes.</summary>
		[NonSerialized()]
		private Brush fbUndefinedTransparentBrush;
		[NonSerialized()]
		private Brush fbUndefinedBodyTransparentBrush;
		[NonSerialized()]
		private Brush fbUndefinedParameterTransparentBrush;
		///<summary>Error FB brushes.</summary>
		[NonSerialized()]
		private Brush fbOnlineErrorBrush;
		///<summary>OnLine brushes.</summary>
		[NonSerialized()]
		private Brush onlineTrueBrush;
		/// <summary>
		/// The online brushes fill objects by live state (true, false or numeric); each takes a
		/// separate ObjectColor or numeric color from EditorProperties.
		/// </summary>
		[NonSerialized()]
		private Brush onlineFalseBrush;
		[NonSerialized()]
		private Brush onlineNumericBrush;
		[NonSerialized()]
		private Brush traceBrush;
		///<summary>FB pens for editing lines.</summary>
		[NonSerialized()]
		private Pen fbLinesPen;
		/// <summary>
		/// markedLinesPen and the three online pens below are created 1 pixel wide and recolored
		/// from EditorProperties. fbLinesPen is created and repainted in black only.
		/// </summary>
		[NonSerialized()]
		private Pen markedLinesPen;
		///<summary>OnLine pens.</summary>
		[NonSerialized()]
		private Pen onlineTruePen;
		[NonSerialized()]
		private Pen onlineFalsePen;
		[NonSerialized()]
		private Pen onlineNumericPen;

		//----------- Connection pen and brushes --------------//
		[NonSerialized()]
		private Brush blackBrush;
		/// <summary>
		/// blackBrush, blackPen and whiteBrush are not created by InitBrushesAndPens; they hold a
		/// value only once something is assigned through the BlackBrush, BlackPen or WhiteBrush
		/// setters. Dispose releases whatever they then hold.
		/// </summary>
		[NonSerialized()]
		private Pen blackPen;
		[NonSerialized()]
		private Brush whiteBrush;
		[NonSerialized()]
		private Brush leftConnectionBrush;
		[NonSerialized()]
		private Brush rightConnectionBrush;
		[NonSerialized()]
		private Brush topConnectionBrush;
		[NonSerialized()]
		private Brush autoConnectorBrush;
		[NonSerialized()]
		private Brush bottomConnectionBrush;
		/// <summary>
		/// Auto-connector brushes use fixed named colors, MintCream and MistyRose, instead of
		/// EditorProperties values, so PropertiesRepaint leaves them unchanged.
		/// </summary>
		[NonSerialized()]
		private Brush fixedAutoConnectorBrush;
		[NonSerialized()]
		private Brush transparentBrush;
		[NonSerialized()]
		private Pen transparentPen;
		/// <summary>
		/// Outline pen for the selection frame, created from FrameColor. It is the only pen
		/// PropertiesRepaint reaches through its property rather than its field, so an override of
		/// FramePen decides which pen gets recolored.
		/// </summary>
		[NonSerialized()]
		private Pen framePen;
		//----------- Connection pen and brushes --------------//

		[NonSerialized()]
		private Pen ladderLinesPen;
		#endregion
		#endregion

		#region Internal properties

		#region Drawing management properties
		///<summary>Controller class using this accessor.</summary>
		internal Controller EditController {
			// Plain accessor with no checks. Swapping the controller after initialisation does not
			// rebuild anything: the existing objects take the new controller's colors only on the
			// next PropertiesRepaint or InitBrushesAndPens call.
			get { return editController; }
			set { editController = value;}
		}

		/// <summary>
		/// The CA1811 suppression only silences the code-analysis warning about uncalled code on
		/// this and the following accessors; it has no effect at run time.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Pen MarkedLinesPen
		{
			get { return this.markedLinesPen; }
			// Setters like this one swap the reference without disposing the object previously
			// held. Dispose later releases whatever object the field holds at that moment.
			set { this.markedLinesPen = value; }
		}
		#region onLine properties

		//  onLine - OnLineTruePen
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Pen OnlineTruePen {
			// PropertiesRepaint recolors the very instance returned here, so a caller that kept
			// this pen sees the new OnlineTrueLineColor without fetching it again.
			get {return this.onlineTruePen;}
			set {this.onlineTruePen = value;}
		}
		//  onLine - OnLineFalsePen
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Pen OnlineFalsePen {
			get {return this.onlineFalsePen;}
			set {this.onlineFalsePen = value;}
		}
		//  onLine - OnLineNumericPen
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Pen OnlineNumericPen {
			// Shares OnlineNumericColor with OnlineNumericBrush, so numeric lines and numeric
			// fills always come out in the same color.
			get {return this.onlineNumericPen;}
			set {this.onlineNumericPen = value;}
		}

		#endregion onLine properties

		#region FB object-related

		#region FB firmware
		/// <summary>Brush for FBFirmware.</summary>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Brush FbFirmwareBrush {
			// Any brush assigned through this or the other FB setters must be a SolidBrush,
			// because PropertiesRepaint casts each field to SolidBrush and would throw
			// InvalidCastException for another Brush type.
			get { return this.fbFirmwareBrush; }
			set { this.fbFirmwareBrush = value; }
		}
		/// <summary>Brush for FBFirmware body.</summary>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Brush FbFirmwareBodyBrush {
			get { return this.fbFirmwareBodyBrush; }
			set { this.fbFirmwareBodyBrush = value; }
		}
		/// <summary>Brush for Safe FBFirmware body.</summary>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Brush SafeFbFirmwareBodyBrush {
			// Differs from FbFirmwareBodyBrush only in reading SafeFBFirmwareBodyColor; init and
			// repaint treat both in the same way.
			get { return this.safeFbFirmwareBodyBrush; }
			set { this.safeFbFirmwareBodyBrush = value; }
		}
		/// <summary>Brush for FBFirmware parameter.</summary>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Brush FbFirmwareParameterBrush {
			get { return this.fbFirmwareParameterBrush; }
			set { this.fbFirmwareParameterBrush = value; }
		}
		#endregion FB firmware

		#region FB user
		/// <summary>Brush for FBUser.</summary>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Brush FbUserBrush {
			get { return this.fbUserBrush; }
			set { this.fbUserBrush = value; }
		}
		/// <summary>Brush for FBUser body.</summary>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Brush FbUserBodyBrush {
			get { return this.fbUserBodyBrush; }
			set { this.fbUserBodyBrush = value; }
		}
		/// <summary>Brush for FBUser parameter.</summary>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Brush FbUserParameterBrush {
			get { return this.fbUserParameterBrush; }
			set { this.fbUserParameterBrush = value; }
		}
		#endregion FB user

		#region Library FB
		/// <summary>Brush for FBLibrary.</summary>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Brush FbLibraryBrush {
			get { return this.fbLibraryBrush; }
			set { this.fbLibraryBrush = value; }
		}
		/// <summary>Brush for FBLibrary body.</summary>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Brush FbLibraryBodyBrush {
			get { return this.fbLibraryBodyBrush; }
			set { this.fbLibraryBodyBrush = value; }
		}
		/// <summary>Brush for FBLibrary parameter.</summary>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Brush FbLibraryParameterBrush {
			get { return this.fbLibraryParameterBrush; }
			set { this.fbLibraryParameterBrush = value; }
		}
		#endregion Library FB

		#region Undefined FB
		/// <summary>Brush for FBUndefined.</summary>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Brush FbUndefinedBrush {
			get { return this.fbUndefinedBrush; }
			set { this.fbUndefinedBrush = value; }
		}
		/// <summary>Brush for FBUndefined body.</summary>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Brush FbUndefinedBodyBrush {
			get { return this.fbUndefinedBodyBrush; }
			set { this.fbUndefinedBodyBrush = value; }
		}
		/// <summary>Brush for FBUndefined parameter.</summary>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Brush FbUndefinedParameterBrush {
			get { return this.fbUndefinedParameterBrush; }
			set { this.fbUndefinedParameterBrush = value; }
		}
		#endregion Undefined FB

		#region Transparent FB
		#region Transparent FB firmware

		/// <summary>Brush for FBFirmware.</summary>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    	internal Brush FbFirmwareTransparentBrush {
			get { return this.fbFirmwareTransparentBrush; }
			set { this.fbFirmwareTransparentBrush = value; }
		}

		/// <summary>Brush for FBFirmware body.</summary>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Brush FbFirmwareBodyTransparentBrush {
			get { return this.fbFirmwareBodyTransparentBrush; }
			set { this.fbFirmwareBodyTransparentBrush = value; }
		}

		/// <summary>Brush for Safe FBFirmware body.</summary>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Brush SafeFbFirmwareBodyTransparentBrush {
			get { return this.safeFbFirmwareBodyTransparentBrush; }
			set { this.safeFbFirmwareBodyTransparentBrush = value; }
		}

		/// <summary>Brush for FBFirmware parameter.</summary>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Brush FbFirmwareParameterTransparentBrush {
			get { return this.fbFirmwareParameterTransparentBrush; }
			set { this.fbFirmwareParameterTransparentBrush = value; }
		}
		#endregion Transparent FB firmware

		#region Transparent FB user

		/// <summary>Brush for FBUser.</summary>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Brush FbUserTransparentBrush {
			get { return this.fbUserTransparentBrush; }
			set { this.fbUserTransparentBrush = value; }
		}

		/// <summary>Brush for FBUser body.</summary>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Brush FbUserBodyTransparentBrush {
			get { return this.fbUserBodyTransparentBrush; }
			set { this.fbUserBodyTransparentBrush = value; }
		}

		/// <summary>Brush for FBUser parameter.</summary>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Brush FbUserParameterTransparentBrush {
			get { return this.fbUserParameterTransparentBrush; }
			set { this.fbUserParameterTransparentBrush = value; }
		}
		#endregion Transparent FB user

		#region Transparent Library FB

		/// <summary>Brush for FBLibrary.</summary>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Brush FbLibraryTransparentBrush {
			get { return this.fbLibraryTransparentBrush; }
			set { this.fbLibraryTransparentBrush = value; }
		}

		/// <summary>Brush for FBLibrary body.</summary>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Brush FbLibraryBodyTransparentBrush {
			get { return this.fbLibraryBodyTransparentBrush; }
			set { this.fbLibraryBodyTransparentBrush = value; }
		}

		/// <summary>Brush for FBLibrary parameter.</summary>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Brush FbLibraryParameterTransparentBrush {
			get { return this.fbLibraryParameterTransparentBrush; }
			set { this.fbLibraryParameterTransparentBrush = value; }
		}
		#endregion Transparent Library FB

		#region Transparent Undefined FB

		/// <summary>Brush for FBUndefined.</summary>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Brush FbUndefinedTransparentBrush {
			// Each transparent brush gets its alpha forced to 96 both at creation and on every
			// repaint. An alpha carried by the EditorProperties color itself is therefore
			// discarded.
			get { return this.fbUndefinedTransparentBrush; }
			set { this.fbUndefinedTransparentBrush = value; }
		}

		/// <summary>Brush for FBUndefined body.</summary>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Brush FbUndefinedBodyTransparentBrush {
			get { return this.fbUndefinedBodyTransparentBrush; }
			set { this.fbUndefinedBodyTransparentBrush = value; }
		}

		/// <summary>Brush for FBUndefined parameter.</summary>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Brush FbUndefinedParameterTransparentBrush {
			get { return this.fbUndefinedParameterTransparentBrush; }
			set { this.fbUndefinedParameterTransparentBrush = value; }
		}
		#endregion Transparent Undefined FB
		#endregion Transparent FB
		#region Errors and OnLine properties
		/// <summary>Brush for error FB body.</summary>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		public Brush FbOnlineErrorBrush {
			// The error fill is hard-coded to Color.Red in both InitBrushesAndPens and
			// PropertiesRepaint, and no EditorProperties value affects it. A SolidBrush of another
			// color assigned here is turned red again at the next repaint.
			get { return this.fbOnlineErrorBrush; }
			set { this.fbOnlineErrorBrush = value; }
		}
		// onLine driving colors
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Brush OnlineTrueBrush {
			get {return this.onlineTrueBrush;}
			set {this.onlineTrueBrush = value;}
		}
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Brush OnlineFalseBrush {
			get {return this.onlineFalseBrush;}
			set {this.onlineFalseBrush = value;}
		}
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Brush OnlineNumericBrush {
			get {return this.onlineNumericBrush;}
			set {this.onlineNumericBrush = value;}
		}
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Brush TraceBrush {
			// Trace marks take TraceColor, separate from the three online-state brushes, and are
			// recolored on every repaint.
			get {return this.traceBrush;}
			set {this.traceBrush = value;}
		}

		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Pen FbLinesPen
		{
			// PropertiesRepaint sets this pen back to black every time, so a color change made
			// directly on the returned pen lasts only until the next repaint.
			get { return this.fbLinesPen; }
			set { this.fbLinesPen = value; }
		}
		#endregion Errors and onLine properties
		#endregion FB object-related
		#region Generic
		/// <summary>Brush for black.</summary>
		internal virtual Brush BlackBrush {
			// The generic and connection properties are virtual. InitBrushesAndPens assigns the
			// connection, auto-connector and transparent objects and the frame pen through these
			// properties rather than the fields, so a derived class overriding a setter receives
			// those new objects.
			get { return this.blackBrush; }
			set { this.blackBrush = value; }
		}

		/// <summary>Brush for white.</summary>
		internal virtual Brush WhiteBrush {
			get { return this.whiteBrush; }
			set { this.whiteBrush = value; }
		}

		/// <summary>Pen for black.</summary>
		internal virtual Pen BlackPen {
			get { return this.blackPen; }
			set { this.blackPen = value; }
		}
		#endregion Generic
		#region Connections

		/// <summary>
		/// Left connections take InConnectionColor and right ones OutConnectionColor; both brushes
		/// are recolored by PropertiesRepaint through these properties and must therefore be
		/// SolidBrush instances.
		/// </summary>
		internal virtual Brush LeftConnectionBrush {
			get { return this.leftConnectionBrush; }
			set { this.leftConnectionBrush = value; }
		}


		internal virtual Brush RightConnectionBrush {
			get { return this.rightConnectionBrush; }
			set { this.rightConnectionBrush = value; }
		}

		internal virtual Brush TopConnectionBrush {
			get { return this.topConnectionBrush; }
			set { this.topConnectionBrush = value; }
		}

		/// <summary>
		/// Top and bottom connection brushes get no color from InitBrushesAndPens or
		/// PropertiesRepaint; they hold only what is assigned here.
		/// </summary>
		internal virtual Brush BottomConnectionBrush {
			get { return this.bottomConnectionBrush; }
			set { this.bottomConnectionBrush = value; }
		}
		internal virtual Brush AutoConnectorBrush{
			get{ return this.autoConnectorBrush;}
			set{this.autoConnectorBrush = value;}
		}

		internal virtual Brush FixedAutoConnectorBrush{
			get{ return this.fixedAutoConnectorBrush;}
			set{this.fixedAutoConnectorBrush = value;}
		}
		/// <summary>
		/// TransparentBrush and TransparentPen use Color.Transparent, whose alpha is 0. With the
		/// default source-over compositing, anything drawn with them leaves the pixels beneath
		/// unchanged.
		/// </summary>
		internal virtual Brush TransparentBrush{
			get{ return this.transparentBrush;}
			set{this.transparentBrush = value;}
		}

		internal virtual Pen TransparentPen {
			get {return this.transparentPen;}
			set {this.transparentPen = value;}
		}
		/// <summary>
		/// PropertiesRepaint sets FramePen.Color with no null check, so an override must return a
		/// non-null Pen once initialisation has run.
		/// </summary>
		internal virtual Pen FramePen {
			get {return this.framePen;}
			set {this.framePen = value;}
		}
		#endregion Connections
		#region Ladder
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Pen LadderLinesPen {
			// The ladder pen gets no value from initialisation or repaint in this class; it holds
			// only what is assigned through this setter.
			get { return this.ladderLinesPen; }
			set { this.ladderLinesPen = value; }
		}
		#endregion Ladder
		#endregion
		#endregion Internal properties

		#region Public Methods
		#region Drawing graphics management
		/// <summary>
		/// Reassign the colors of the pens and brushes from the properties set into Controller
		/// </summary>
		internal virtual void PropertiesRepaint() {
			// FBs Data
			((SolidBrush)fbFirmwareBrush).Color = this.editController.EditorProperties.FBFirmwareColor;
			((SolidBrush)fbFirmwareBodyBrush).Color = this.editController.EditorProperties.FBFirmwareBodyColor;
			((SolidBrush)safeFbFirmwareBodyBrush).Color = this.editController.EditorProperties.SafeFBFirmwareBodyColor;
			((SolidBrush)fbFirmwareParameterBrush).Color = this.editController.EditorProperties.FBFirmwareParameterColor;

			((SolidBrush)fbUserBrush).Color = this.editController.EditorProperties.FBUserColor;
			((SolidBrush)fbUserBodyBrush).Color = this.editController.EditorProperties.FBUserBodyColor;
			((SolidBrush)fbUserParameterBrush).Color = this.editController.EditorProperties.FBUserParameterColor;

			((SolidBrush)fbLibraryBrush).Color = this.editController.EditorProperties.FBLibraryColor;
			((SolidBrush)fbLibraryBodyBrush).Color = this.editController.EditorProperties.FBLibraryBodyColor;
			((SolidBrush)fbLibraryParameterBrush).Color = this.editController.EditorProperties.FBLibraryParameterColor;

			((SolidBrush)fbUndefinedBrush).Color = this.editController.EditorProperties.FBUndefinedColor;
			((SolidBrush)fbUndefinedBodyBrush).Color = this.editController.EditorProperties.FBUndefinedBodyColor;
			((SolidBrush)fbUndefinedParameterBrush).Color = this.editController.EditorProperties.FBUndefinedParameterColor;

			((SolidBrush)fbFirmwareTransparentBrush).Color = Color.FromArgb(96, this.editController.EditorProperties.FBFirmwareColor);
			((SolidBrush)fbFirmwareBodyTransparentBrush).Color = Color.FromArgb(96, this.editController.EditorProperties.FBFirmwareBodyColor);
			((SolidBrush)safeFbFirmwareBodyTransparentBrush).Color = Color.FromArgb(96, this.editController.EditorProperties.SafeFBFirmwareBodyColor);
			((SolidBrush)fbFirmwareParameterTransparentBrush).Color = Color.FromArgb(96, this.editController.EditorProperties.FBFirmwareParameterColor);

			((SolidBrush)fbUserTransparentBrush).Color = Color.FromArgb(96, this.editController.EditorProperties.FBUserColor);
			((SolidBrush)fbUserBodyTransparentBrush).Color = Color.FromArgb(96, this.editController.EditorProperties.FBUserBodyColor);
			((SolidBrush)fbUserParameterTransparentBrush).Color = Color.FromArgb(96, this.editController.EditorProperties.FBUserParameterColor);

			((SolidBrush)fbLibraryTransparentBrush).Color = Color.FromArgb(96, this.editController.EditorProperties.FBLibraryColor);
			((SolidBrush)fbLibraryBodyTransparentBrush).Color = Color.FromArgb(96, this.editController.EditorProperties.FBLibraryBodyColor);
			((SolidBrush)fbLibraryParameterTransparentBrush).Color = Color.FromArgb(96, this.editController.EditorProperties.FBLibraryParameterColor);

			((SolidBrush)fbUndefinedTransparentBrush).Color = Color.FromArgb(96, this.editController.EditorProperties.FBUndefinedColor);
			((SolidBrush)fbUndefinedBodyTransparentBrush).Color = Color.FromArgb(96, this.editController.EditorProperties.FBUndefinedBodyColor);
			((SolidBrush)fbUndefinedParameterTransparentBrush).Color = Color.FromArgb(96, this.editController.EditorProperties.FBUndefinedParameterColor);

			((SolidBrush)fbOnlineErrorBrush).Color = Color.Red;

			// Connections
			((SolidBrush)LeftConnectionBrush).Color = this.editController.EditorProperties.InConnectionColor;
			((SolidBrush)RightConnectionBrush).Color = this.editController.EditorProperties.OutConnectionColor;

			// OnLine
			((SolidBrush)onlineTrueBrush).Color = this.editController.EditorProperties.OnlineTrueObjectColor;
			((SolidBrush)onlineFalseBrush).Color = this.editController.EditorProperties.OnlineFalseObjectColor;
			((SolidBrush)onlineNumericBrush).Color = this.editController.EditorProperties.OnlineNumericColor;
			((SolidBrush)traceBrush).Color = this.editController.EditorProperties.TraceColor;

			// Selection frame
			this.FramePen.Color = this.editController.EditorProperties.FrameColor;

			// Pens
			fbLinesPen.Color = Color.Black;
			// Like every statement in PropertiesRepaint, this needs InitBrushesAndPens to have
			// run, because each field is cast or dereferenced with no null check and a null one
			// throws NullReferenceException. Colors are changed in place rather than by creating
			// objects, so references handed out by the getters stay valid and no new GDI+ objects
			// are allocated.
			this.markedLinesPen.Color = this.editController.EditorProperties.MarkedLinesColor;
			// The online pens take the LineColor properties, while the online brushes above take
			// the ObjectColor ones. Lines and filled objects for the same state can thus differ in
			// color.
			this.onlineTruePen.Color = this.editController.EditorProperties.OnlineTrueLineColor;
			this.onlineFalsePen.Color = this.editController.EditorProperties.OnlineFalseLineColor;
			// Same OnlineNumericColor as onlineNumericBrush above. Each assignment in this method
			// is independent of the others, so their order carries no meaning.
			this.onlineNumericPen.Color = this.editController.EditorProperties.OnlineNumericColor;
		}
		/// <summary>
		/// Initiate the pens and brushes used by the drawing algorithms.
		/// </summary>
		[SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
		internal virtual void InitBrushesAndPens() {
			// FBs Data
			fbFirmwareBrush = new SolidBrush(this.editController.EditorProperties.FBFirmwareColor);
			// Each object from here on is built from the EditorProperties value current at this
			// moment; later color changes reach it only through PropertiesRepaint. CA2000 is
			// suppressed because the new objects are kept in fields and released by Dispose, not
			// within this method.
			fbFirmwareBodyBrush = new SolidBrush(this.editController.EditorProperties.FBFirmwareBodyColor);
			safeFbFirmwareBodyBrush = new SolidBrush(this.editController.EditorProperties.SafeFBFirmwareBodyColor);
			fbFirmwareParameterBrush = new SolidBrush(this.editController.EditorProperties.FBFirmwareParameterColor);

			// Body and parameter brushes read separate EditorProperties colors, so each part of a
			// block can be recolored on its own.
			fbUserBrush = new SolidBrush(this.editController.EditorProperties.FBUserColor);
			fbUserBodyBrush = new SolidBrush(this.editController.EditorProperties.FBUserBodyColor);
			fbUserParameterBrush = new SolidBrush(this.editController.EditorProperties.FBUserParameterColor);

			fbLibraryBrush = new SolidBrush(this.editController.EditorProperties.FBLibraryColor);
			fbLibraryBodyBrush = new SolidBrush(this.editController.EditorProperties.FBLibraryBodyColor);
			fbLibraryParameterBrush = new SolidBrush(this.editController.EditorProperties.FBLibraryParameterColor);

			fbUndefinedBrush = new SolidBrush(this.editController.EditorProperties.FBUndefinedColor);
			fbUndefinedBodyBrush = new SolidBrush(this.editController.EditorProperties.FBUndefinedBodyColor);
			fbUndefinedParameterBrush = new SolidBrush(this.editController.EditorProperties.FBUndefinedParameterColor);

			// Color.FromArgb(96, c) keeps the red, green and blue of c and replaces only its
			// alpha. For example, an opaque (255, 200, 40, 40) becomes (96, 200, 40, 40), the same
			// hue drawn at about 38 percent opacity.
			fbFirmwareTransparentBrush = new SolidBrush(Color.FromArgb(96, this.editController.EditorProperties.FBFirmwareColor));
			fbFirmwareBodyTransparentBrush = new SolidBrush(Color.FromArgb(96, this.editController.EditorProperties.FBFirmwareBodyColor));
			safeFbFirmwareBodyTransparentBrush = new SolidBrush(Color.FromArgb(96, this.editController.EditorProperties.SafeFBFirmwareBodyColor));
			fbFirmwareParameterTransparentBrush = new SolidBrush(Color.FromArgb(96, this.editController.EditorProperties.FBFirmwareParameterColor));

			fbUserTransparentBrush = new SolidBrush(Color.FromArgb(96, this.editController.EditorProperties.FBUserColor));
			fbUserBodyTransparentBrush = new SolidBrush(Color.FromArgb(96, this.editController.EditorProperties.FBUserBodyColor));
			fbUserParameterTransparentBrush = new SolidBrush(Color.FromArgb(96, this.editController.EditorProperties.FBUserParameterColor));

			fbLibraryTransparentBrush = new SolidBrush(Color.FromArgb(96, this.editController.EditorProperties.FBLibraryColor));
			fbLibraryBodyTransparentBrush = new SolidBrush(Color.FromArgb(96, this.editController.EditorProperties.FBLibraryBodyColor));
			fbLibraryParameterTransparentBrush = new SolidBrush(Color.FromArgb(96, this.editController.EditorProperties.FBLibraryParameterColor));

			fbUndefinedTransparentBrush = new SolidBrush(Color.FromArgb(96, this.editController.EditorProperties.FBUndefinedColor));
			fbUndefinedBodyTransparentBrush = new SolidBrush(Color.FromArgb(96, this.editController.EditorProperties.FBUndefinedBodyColor));
			fbUndefinedParameterTransparentBrush = new SolidBrush(Color.FromArgb(96, this.editController.EditorProperties.FBUndefinedParameterColor));

			fbOnlineErrorBrush = new SolidBrush(Color.Red);

			// Connections
			LeftConnectionBrush = new SolidBrush(this.editController.EditorProperties.InConnectionColor);
			RightConnectionBrush = new SolidBrush(this.editController.EditorProperties.OutConnectionColor);

			// OnLine
			onlineTrueBrush = new SolidBrush(this.editController.EditorProperties.OnlineTrueObjectColor);
			onlineFalseBrush = new SolidBrush(this.editController.EditorProperties.OnlineFalseObjectColor);
			onlineNumericBrush = new SolidBrush(this.editController.EditorProperties.OnlineNumericColor);
			traceBrush = new SolidBrush(this.editController.EditorProperties.TraceColor);

			// --- Connection AutoMode
			AutoConnectorBrush = new SolidBrush(Color.MintCream);
			FixedAutoConnectorBrush = new SolidBrush(Color.MistyRose);

			AutoConnectorBrush = new SolidBrush(Color.MintCream);
			FixedAutoConnectorBrush = new SolidBrush(Color.MistyRose);

			TransparentBrush = new SolidBrush(Color.Transparent);


			// Pens
			fbLinesPen = new Pen(Color.Black, 1f);
			// All pens are created 1 pixel wide. PropertiesRepaint changes only their Color, so
			// the width stays 1 unless someone changes it on the object itself.
			this.markedLinesPen = new Pen(this.editController.EditorProperties.MarkedLinesColor, 1f);
			this.onlineTruePen = new Pen(this.editController.EditorProperties.OnlineTrueLineColor, 1f);
			this.onlineFalsePen = new Pen(this.editController.EditorProperties.OnlineFalseLineColor, 1f);
			this.onlineNumericPen = new Pen(this.editController.EditorProperties.OnlineNumericColor, 1f);

			TransparentPen = new Pen(Color.Transparent, 1f);

			// FramePen is created last; PropertiesRepaint needs it non-null because it sets
			// FramePen.Color directly.
			FramePen = new Pen(editController.EditorProperties.FrameColor, 1f);
		}
		#endregion Drawing graphics management

		#region Dispose
		/// <summary>
		/// Dispose pattern: with disposing true, each brush and pen listed below that is still
		/// referenced is disposed and its field set to null. The null checks then make repeated
		/// calls no-ops. With disposing false nothing is released, since this class holds only
		/// managed references and no handle of its own.
		/// </summary>
		protected virtual void Dispose(bool disposing) {
			// Derived classes that add drawing objects can override this method, release their own
			// objects when disposing is true, and then call the base version so the objects below
			// are released as well.
			if(disposing) {
				#region Dispose brushes
				// Clearing each field after disposing it makes the getters return null rather than
				// a disposed object. A later PropertiesRepaint call then throws
				// NullReferenceException.
				if(blackBrush != null) {
					blackBrush.Dispose();
					blackBrush = null;
				}

				if(blackPen != null) {
					blackPen.Dispose();
					blackPen = null;
				}

				if(whiteBrush != null) {
					whiteBrush.Dispose();
					whiteBrush = null;
				}

				if(fbFirmwareBrush != null) {
					fbFirmwareBrush.Dispose();
					fbFirmwareBrush = null;
				}

				if(fbFirmwareBodyBrush != null) {
					fbFirmwareBodyBrush.Dispose();
					fbFirmwareBodyBrush = null;
				}
				if(safeFbFirmwareBodyBrush != null) {
					safeFbFirmwareBodyBrush.Dispose();
					safeFbFirmwareBodyBrush = null;
				}

				if(fbFirmwareParameterBrush != null) {
					fbFirmwareParameterBrush.Dispose();
					fbFirmwareParameterBrush = null;
				}

				if(fbUserBrush != null) {
					fbUserBrush.Dispose();
					fbUserBrush = null;
				}

				if(fbUserBodyBrush != null) {
					fbUserBodyBrush.Dispose();
					fbUserBodyBrush = null;
				}

				if(fbUserParameterBrush != null) {
					fbUserParameterBrush.Dispose();
					fbUserParameterBrush = null;
				}

				if(fbLibraryBrush != null) {
					fbLibraryBrush.Dispose();
					fbLibraryBrush = null;
				}

				if(fbLibraryBodyBrush != null) {
					fbLibraryBodyBrush.Dispose();
					fbLibraryBodyBrush = null;
				}

				if(fbLibraryParameterBrush != null) {
					fbLibraryParameterBrush.Dispose();
					fbLibraryParameterBrush = null;
				}

				if(fbUndefinedBrush != null) {
					fbUndefinedBrush.Dispose();
					fbUndefinedBrush = null;
				}

				if(fbUndefinedBodyBrush != null) {
					fbUndefinedBodyBrush.Dispose();
					fbUndefinedBodyBrush = null;
				}

				if(fbUndefinedParameterBrush != null) {
					fbUndefinedParameterBrush.Dispose();
					fbUndefinedParameterBrush = null;
				}

				if(fbFirmwareTransparentBrush != null) {
					fbFirmwareTransparentBrush.Dispose();
					fbFirmwareTransparentBrush = null;
				}

				if(fbFirmwareBodyTransparentBrush != null) {
					fbFirmwareBodyTransparentBrush.Dispose();
					fbFirmwareBodyTransparentBrush = null;
				}
				if(safeFbFirmwareBodyTransparentBrush != null) {
					safeFbFirmwareBodyTransparentBrush.Dispose();
					safeFbFirmwareBodyTransparentBrush = null;
				}

				if(fbFirmwareParameterTransparentBrush != null) {
					fbFirmwareParameterTransparentBrush.Dispose();
					fbFirmwareParameterTransparentBrush = null;
				}

				if(fbUserTransparentBrush != null) {
					fbUserTransparentBrush.Dispose();
					fbUserTransparentBrush = null;
				}

				if(fbUserBodyTransparentBrush != null) {
					fbUserBodyTransparentBrush.Dispose();
					fbUserBodyTransparentBrush = null;
				}

				if(fbUserParameterTransparentBrush != null) {
					fbUserParameterTransparentBrush.Dispose();
					fbUserParameterTransparentBrush = null;
				}

				if(fbLibraryTransparentBrush != null) {
					fbLibraryTransparentBrush.Dispose();
					fbLibraryTransparentBrush = null;
				}

				if(fbLibraryBodyTransparentBrush != null) {
					fbLibraryBodyTransparentBrush.Dispose();
					fbLibraryBodyTransparentBrush = null;
				}

				if(fbLibraryParameterTransparentBrush != null) {
					fbLibraryParameterTransparentBrush.Dispose();
					fbLibraryParameterTransparentBrush = null;
				}

				if(fbUndefinedTransparentBrush != null) {
					fbUndefinedTransparentBrush.Dispose();
					fbUndefinedTransparentBrush = null;
				}

				if(fbUndefinedBodyTransparentBrush != null) {
					fbUndefinedBodyTransparentBrush.Dispose();
					fbUndefinedBodyTransparentBrush = null;
				}

				if(fbUndefinedParameterTransparentBrush != null) {
					fbUndefinedParameterTransparentBrush.Dispose();
					fbUndefinedParameterTransparentBrush = null;
				}

				if(fbOnlineErrorBrush != null) {
					fbOnlineErrorBrush.Dispose();
					fbOnlineErrorBrush = null;
				}
				if(leftConnectionBrush != null) {
					leftConnectionBrush.Dispose();
					leftConnectionBrush = null;
				}

				if(RightConnectionBrush != null) {
					rightConnectionBrush.Dispose();
					rightConnectionBrush = null;
				}

				if(onlineTrueBrush != null) {
					onlineTrueBrush.Dispose();
					onlineTrueBrush = null;
				}

				if(onlineFalseBrush != null) {
					onlineFalseBrush.Dispose();
					onlineFalseBrush = null;
				}

				if(onlineNumericBrush != null) {
					onlineNumericBrush.Dispose();
					onlineNumericBrush = null;
				}

				if(traceBrush != null) {
					traceBrush.Dispose();
					traceBrush = null;
				}

				if(autoConnectorBrush != null) {
					autoConnectorBrush.Dispose();
					autoConnectorBrush = null;
				}

				if(fixedAutoConnectorBrush != null) {
					fixedAutoConnectorBrush.Dispose();
					fixedAutoConnectorBrush = null;
				}

				if(transparentBrush != null) {
					transparentBrush.Dispose();
					transparentBrush = null;
				}
				#endregion Dispose brushes

				#region Dispose pens
				// Pens are released after brushes; the order has no effect, because no object here
				// refers to another.
				if(fbLinesPen != null) {
					fbLinesPen.Dispose();
					fbLinesPen = null;
				}

				if(markedLinesPen != null) {
					markedLinesPen.Dispose();
					markedLinesPen = null;
				}

				if(onlineTruePen != null) {
					onlineTruePen.Dispose();
					onlineTruePen = null;
				}

				if(onlineFalsePen != null) {
					onlineFalsePen.Dispose();
					onlineFalsePen = null;
				}
				if(onlineNumericPen != null) {
					onlineNumericPen.Dispose();
					onlineNumericPen = null;
				}
				if(transparentPen != null) {
					transparentPen.Dispose();
					transparentPen = null;
				}
				if(framePen != null) {
					framePen.Dispose();
					framePen = null;
				}
				#endregion Dispose pens
			}
		}

		/// <summary>
		/// Public entry point. It runs the managed cleanup through Dispose(true), then
		/// GC.SuppressFinalize tells the runtime not to run a finalizer for this object. The class
		/// shown defines none, so the call matters only for derived classes that add one.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion Dispose
    	#endregion Public Methods
    }
}
