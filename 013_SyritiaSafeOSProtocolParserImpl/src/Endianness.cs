/*
 * Converts unsigned 16- and 32-bit integers to and from byte arrays, using big-endian order when
 * no flag is given. Conversion goes through BitConverter, which uses the host byte order, and the
 * bytes are reversed when big-endian is requested. ProtocolStream reads and writes its UInt16 and
 * UInt32 fields through these methods.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Syritia.SafeOSProtocolParserImpl
{
	public sealed class Endianness
	{
		private Endianness ()
        {
        }

        public static byte[] GetBytes(ushort value)
		{
			return GetBytes(value, true);
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public static byte[] GetBytes(ushort value, bool isBigEndian)
		{
			// BitConverter yields host order, so on a little-endian host reversing turns 0x1234
			// from {0x34, 0x12} into {0x12, 0x34}.
			byte[] convertedBuffer = BitConverter.GetBytes(value);

			if (isBigEndian)
			{
				try
				{
					Array.Reverse(convertedBuffer);
				}
				catch(Exception)
				{ 
				}
			}

			return convertedBuffer;
		}

		public static byte[] GetBytes(uint value)
		{
			return GetBytes(value, true);
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public static byte[] GetBytes(uint value, bool isBigEndian)
		{
			byte[] convertedBuffer = BitConverter.GetBytes(value);

			if (isBigEndian)
			{
				try
				{
					Array.Reverse(convertedBuffer);
				}
				catch (Exception)
				{
				}
			}

			return convertedBuffer;
		}

		public static ushort ToUInt16(byte[] value)
		{
			return ToUInt16(value, true);
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public static ushort ToUInt16(byte[] value, bool isBigEndian)
		{
			ushort convertedValue = 0;

			try
			{
				if (value != null)
				{
					const int size = 2;
					byte[] byteBuffer = new byte[size];
					const int byteCount = size;

					// Copy value to buffer with known size
					int bytesToCopy = byteCount;
					// Input shorter than the field is zero-filled at the end before any reversal,
					// so in big-endian mode {0x12} becomes {0x00, 0x12} and reads as 0x1200 on a
					// little-endian host. Input longer than the field uses only its leading bytes,
					// which lets ProtocolStream pass its whole read buffer.
					if (value.Length < byteCount)
					{
						bytesToCopy = value.Length;
					}
					Array.Copy(value, byteBuffer, bytesToCopy);

					if (isBigEndian)
					{
						Array.Reverse(byteBuffer, 0, size);
					}

					convertedValue = BitConverter.ToUInt16(byteBuffer, 0);
				}
				else
				{
					convertedValue = 0;
				}
			}
			catch (Exception)
			{
			}

			// Null input, or an exception before the final conversion, gives 0.
			return convertedValue;
		}

		public static uint ToUInt32(byte[] value)
		{
			return ToUInt32(value, true);
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public static uint ToUInt32(byte[] value, bool isBigEndian)
		{
			uint convertedValue = 0;

			try
			{
				if (value != null)
				{
					const int size = 4;
					byte[] byteBuffer = new byte[size];
					const int byteCount = size;

					// Copy value to buffer with known size
					int bytesToCopy = byteCount;
					if (value.Length < byteCount)
					{
						bytesToCopy = value.Length;
					}
					Array.Copy(value, byteBuffer, bytesToCopy);

					if (isBigEndian)
					{
						Array.Reverse(byteBuffer, 0, size);
					}

					convertedValue = BitConverter.ToUInt32(byteBuffer, 0);
				}
				else
				{
					convertedValue = 0;
				}
			}
			catch (Exception)
			{
			}

			return convertedValue;
		}


	}
}
