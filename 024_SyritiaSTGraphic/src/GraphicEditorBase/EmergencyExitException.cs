using System;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Syritia.ST.Graphic.GraphicEditorBase {
	/// <summary>
	/// This Exception represents an exception in an Editor for which an emergency exit was performed.
	/// It is thrown, when the main process shuts down, but there is still an editing process running
	/// </summary>
	[Serializable()]
	public class EmergencyExitException : System.Exception {
		/// <summary>
		/// Initializes a new instance of the EmergencyExitException class.
		/// </summary>
		public EmergencyExitException ( ) {
		}

    /// <summary>
    /// Initializes a new instance of the EmergencyExitException class.
    /// </summary>
    /// <param name="message">The message for the exception</param>
    public EmergencyExitException(string message) : base(message) 
		{
    }

    /// <summary>
    /// Initializes a new instance of the EmergencyExitException class
    /// with a specified error message and a reference to the inner exception
    /// that is the cause of this exception.
    /// </summary>
    /// <param name="info">The message for the exception</param>
    /// <param name="ex">The nested exception</param>
    public EmergencyExitException(string info, Exception ex) : base(info, ex) {
    }

    /// <summary>
    /// Initializes a new instance of the EmergencyExitException class.
    /// </summary>
    /// <param name="info">The info for serialization</param>
    /// <param name="context">The streaming context for serialization</param>
    protected EmergencyExitException ( SerializationInfo info, StreamingContext context ) : base(info, context) {
    }
  }
}
