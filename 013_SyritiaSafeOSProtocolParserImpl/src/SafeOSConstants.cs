/*
 * Holds the protocol identifier, the header and frame sizes, the service codes and the result
 * codes shared by the parser classes.
 */
namespace Syritia.SafeOSProtocolParserImpl
{
	internal class SafeOSConstants
	{
		public const ushort SafeOSId = 0x03A1;

		public const ushort SafeOSRequestProtocolHeaderSize = 16;

		public const ushort SafeOSResponseProtocolHeaderSize = 18;

		/// <summary>
		/// A negative response is four 16-bit fields, so its additional data length is 8 - 6 = 2.
		/// </summary>
		public const int SafeOSNegativeResponseProtocolSize = 8;

		public const uint MaxSafeOSProtocolSize = 1024;

		/// <summary>
		/// ORed into the request's service code for negative responses, so for example 0x03C4
		/// becomes 0x83C4.
		/// </summary>
		public const ushort ServiceCodeAnswerBitMask = 0x8000;


		public const ushort CommRightsService = 0x03C0;

		public const ushort SafeOSToSafePcosService = 0x3C1;

		public const ushort ReadValueService = 0x03C4;


		public const ushort PositiveResultCode = 0;

		public const ushort CrcFailedResultCode = 0x1110;

		public const ushort InvalidUserIdResultCode = 0x111A;

		public const ushort DifferentUserIdResultCode = 0x1138;

		public const ushort InvalidMessageCounterResultCode = 0x1111;

		public const ushort InvalidByteCounterResultCode = 0x1114;

		public const ushort InvalidParameterLengthInServiceResultCode = 0x111E;

		private SafeOSConstants()
		{
		}
	}
}
