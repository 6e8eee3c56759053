/*
 * Public entry point that passes raw request frames to a protocol handler built from the PLC
 * status data.
 */
using System;
using Syritia.Components;
using Syritia.SafeOSProtocolParser;
using Syritia.VirtSafeOSManager;
using System.Diagnostics.CodeAnalysis;

namespace Syritia.SafeOSProtocolParserImpl
{
    [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", Justification = "The type name 'SafeOSProtocolParser' conflicts in whole or in part with the namespace name 'Syritia.SafeOSProtocolParser'.")]
    public class SafeOSProtocolParser : SyritiaComponent, ISafeOSProtocolParser
	{
		#region Private fields

		private SafeOSProtocolHandler safeOSProtocolHandler;

		#endregion

		#region Public methods

		public SafeOSProtocolParser ()
        {
        }

		/// <summary>
		/// Must run before ProcessRequest. A null argument throws before base initialization, and
		/// calling this again replaces the handler.
		/// </summary>
		public void Initialize (IPlcStatusData plcStatusData)
		{
			if (plcStatusData == null)
			{
				throw new ArgumentNullException("plcStatusData");
			}

			base.Initialize();

			safeOSProtocolHandler = new SafeOSProtocolHandler(plcStatusData);
		}

		public byte[] ProcessRequest(byte[] request)
		{
			byte[] response = null;

			// Before Initialize there is no handler, so the result is null rather than a negative
			// response.
			if (safeOSProtocolHandler != null)
			{
				response = safeOSProtocolHandler.ProcessRequest(request);
            }

			return response;
		}
		#endregion
	}
}
