using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;

namespace Syritia.SafeOSProtocolParserImpl
{
	/// <summary>
	/// Fixed-size buffer with positional reads and writes. Reads fail soft and return zero, while
	/// writes out of range throw. Only AppendData grows the buffer.
	/// </summary>
	public class ProtocolStream : IDisposable
	{
		#region Public consts

		public const int DefaultBufferSize = 256;

		public const int InvalidStreamPosition = -1;
		#endregion

		#region Properties
		public long Length
		{
			get
			{
				long length = 0;

				if (memoryStream != null)
				{
					length = memoryStream.Length;
				}
				else
				{
					length = 0;
				}

				return length;
			}
		}
		#endregion

		#region Private fields

		private MemoryStream memoryStream;

		private byte[] readBuffer;

		#endregion

		#region Constructor

		/// <summary>
		/// Avoids that the protocol stream is used having been created without protocol buffer
		/// </summary>
		private ProtocolStream()
		{
		}

		/// <summary>
		/// A size of 0 leaves no stream, so every read returns 0 and every write returns
		/// InvalidStreamPosition.
		/// </summary>
		public ProtocolStream(uint protocolBufferSize)
		{
			if (protocolBufferSize > 0)
			{
				byte[] protocolBuffer = new byte[protocolBufferSize];
				Init(protocolBuffer);
			}
		}

		public ProtocolStream(byte[] protocolBuffer)
		{
			Init(protocolBuffer);
		}

		#endregion

		#region Public methods

		/// <summary>
		/// The stream wraps the caller's array, so writes change that array and the length can
		/// never grow past it.
		/// </summary>
		public void Init(byte[] protocolBuffer)
		{
			// in case protocol buffer is null, 
			// a default buffer is allocated tht can store DefaultBufferSize bytes
			if (protocolBuffer != null)
			{
				memoryStream = new MemoryStream(protocolBuffer);
			}
			else
			{
				byte[] defaultBuffer = new byte[ProtocolStream.DefaultBufferSize];
				memoryStream = new MemoryStream(defaultBuffer);
			}

			// initialize the read buffer with the default size
			readBuffer = new byte[ProtocolStream.DefaultBufferSize];
		}

		/// <summary>
		/// This fails on a stream wrapping a fixed array, but the exception is not caught here.
		/// </summary>
		public void Clear()
		{
			if (memoryStream != null)
			{
				memoryStream.Position = 0;
				memoryStream.SetLength(0);
			}
		}
		#endregion

		#region Read Methods

		public ushort ReadUInt16(long position)
		{
			return ReadUInt16(position, true);
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public ushort ReadUInt16(long position, bool isBigEndian)
		{
			ushort data = 0;

			try
			{
				if (memoryStream != null)
				{
					const int count = 2;
					if ((position >= 0) && ((position + count) <= memoryStream.Length))
					{
						// Clear the buffer
						Array.Clear(readBuffer, 0, readBuffer.Length);

						// Seek position and read data, if not End of stream
						memoryStream.Seek(position, SeekOrigin.Begin);
						memoryStream.Read(readBuffer, 0, count);
						// The whole 256-byte buffer is passed, so the conversion uses only its
						// first two bytes.
						data = Endianness.ToUInt16(readBuffer, isBigEndian);
					}
					else
					{
						// Position index is out of range
						data = 0;
					}
				}
				else
				{
					data = 0;
				}
			}
			catch (Exception)
			{
			}

			return data;
		}

		public uint ReadUInt32(long position)
		{
			return ReadUInt32(position, true);
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public uint ReadUInt32(long position, bool isBigEndian)
		{
			uint data = 0;

			try
			{
				if (memoryStream != null)
				{
					const int count = 4;
					if ((position >= 0) && ((position + count) <= memoryStream.Length))
					{
						// Clear the buffer
						Array.Clear(readBuffer, 0, readBuffer.Length);

						// Seek position and read data, if not End of stream
						memoryStream.Seek(position, SeekOrigin.Begin);
						memoryStream.Read(readBuffer, 0, count);
						data = Endianness.ToUInt32(readBuffer, isBigEndian);
					}
					else
					{
						// Position index is out of range
						data = 0;
					}
				}
				else
				{
					data = 0;
				}
			}
			catch (Exception)
			{
			}

			return data;
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public byte ReadByte(long position)
		{
			byte bytePer = 0x00;

			try
			{
				// Check if memeory stream is OK
				if (memoryStream != null)
				{
					// Seek and Read 1 Byte, if not endof Stream
					if (position >= 0 && ((position + 1) <= memoryStream.Length))
					{
						memoryStream.Seek(position, SeekOrigin.Begin);
						bytePer = (byte) memoryStream.ReadByte();
					}
					else
					{
						// Position is out of range, hence byte = 0x00;
						bytePer = 0x00;
					}
				}
			}
			catch (Exception)
			{
			}

			return bytePer;
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public byte[] ReadBytes(long position, int length)
		{
			byte[] dataBytes = { 0 };

			if ((position >= 0) && (length > 0))
			{
				try
				{
					// Check if memeory stream is OK
					if (memoryStream != null)
					{
						dataBytes = new byte[length];

						// Position check and End of Stream 
						if ((position + length) <= memoryStream.Length)
						{
							memoryStream.Seek(position, SeekOrigin.Begin);
							memoryStream.Read(dataBytes, 0, length);
						}
					}
				}
				catch (Exception)
				{
				}
			}

			// Return the result
			return dataBytes;
		}
		#endregion
		#region Write Methods


		public long WriteString(long position, string value, int length)
		{
			return WriteString(position, value, length, Encoding.UTF8);
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public long WriteString(long position, string value, int length, Encoding encoding)
		{
			long newPosition = InvalidStreamPosition;

			// Make string empty if it null
			if (string.IsNullOrEmpty(value))
			{
				value = string.Empty;
			}

			if (encoding != null)
			{
				if ((position >= 0) && (length > 0))
				{
					try
					{
						// Remove characters, if string length is more than required string length
						// Add NULL characters at end, if string length is less than required string length 
						if (value.Length > length)
						{
							value = value.Substring(0, length);
						}
						else
						{
							value = value.PadRight(length, '\0');
						}

						// Convert string to bytes
						byte[] dataBytes = encoding.GetBytes(value);

						// Write the data to stream
						newPosition = WriteData(position, dataBytes, length);
					}
					catch (Exception)
					{
					}
				}
				else
				{
					// Position index is out of range
					newPosition = InvalidStreamPosition;
				}
			}
			else
			{
				newPosition = InvalidStreamPosition;
			}

			return newPosition;
		}

		public long WriteUInt16(long position, ushort value)
		{
			return WriteUInt16(position, value, true);
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public long WriteUInt16(long position, ushort value, bool isBigEndian)
		{
			long newPosition = InvalidStreamPosition;

			const int count = 2;

			if (memoryStream != null)
			{
				// Range failures throw here, unlike the reads, which return 0.
				if ((position >= 0) && ((position + count) <= memoryStream.Length))
				{
					try
					{
						byte[] dataBytes = Endianness.GetBytes(value, isBigEndian);
						newPosition = WriteData(position, dataBytes, dataBytes.Length);
					}
					catch (Exception)
					{
					}
				}
				else
				{
					throw new ArgumentOutOfRangeException("position");
				}
			}
			else
			{
				newPosition = InvalidStreamPosition;
			}

			return newPosition;
		}

		public long WriteUInt32(long position, uint value)
		{
			return WriteUInt32(position, value, true);
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public long WriteUInt32(long position, uint value, bool isBigEndian)
		{
			long newPosition = InvalidStreamPosition;

			const int count = 4;

			if (memoryStream != null)
			{
				if ((position >= 0) && ((position + count) <= memoryStream.Length))
				{
					try
					{
						byte[] dataBytes = Endianness.GetBytes(value, isBigEndian);
						newPosition = WriteData(position, dataBytes, dataBytes.Length);
					}
					catch (Exception)
					{
					}
				}
				else
				{
					throw new ArgumentOutOfRangeException("position");
				}
			}
			else
			{
				newPosition = InvalidStreamPosition;
			}

			return newPosition;
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public long WriteByte(long position, byte data)
		{
			long newPosition = InvalidStreamPosition;

			if (memoryStream != null)
			{
				int count = 1;

				if ((position >= 0) && ((position + count) <= memoryStream.Length))
				{
					try
					{
						memoryStream.Seek(position, SeekOrigin.Begin);
						memoryStream.WriteByte(data);

						// Returns the position after the write, so calls can be chained by feeding
						// it into the next write.
						newPosition = memoryStream.Position;
						if (newPosition > memoryStream.Length)
						{
							newPosition = InvalidStreamPosition;
						}
					}
					catch (Exception)
					{
					}
				}
				else
				{
					throw new ArgumentOutOfRangeException("position");
				}
			}
			else
			{
				newPosition = InvalidStreamPosition;
			}

			return newPosition;
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public long WriteData(long position, byte[] data, int length)
		{
			long newPosition = InvalidStreamPosition;

			if (memoryStream != null)
			{
				if ((position >= 0) && (length > 0) && ((position + length) <= memoryStream.Length))
				{
					try
					{
						// Seek and write the data, if not End of Stream.
						memoryStream.Seek(position, SeekOrigin.Begin);
						memoryStream.Write(data, 0, length);

						// Get the new position. If its equal to length it means, previos length was greater/equal
						// than the current length, hence the new position will be set.
						newPosition = memoryStream.Position;
						if (newPosition > memoryStream.Length)
						{
							newPosition = InvalidStreamPosition;
						}
					}
					catch (Exception)
					{
					}
				}
				else
				{
					// Position index is out of range
					throw new ArgumentOutOfRangeException("position");
				}
			}
			else
			{
				newPosition = InvalidStreamPosition;
			}

			return newPosition;
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public long AppendData(long position, byte[] data, int length)
		{
			long newPosition = InvalidStreamPosition;

			if (memoryStream != null)
			{
				if (position >= 0 && length > 0)
				{
					// Check whether the length is more than available length.
					// If yes, create a new memory stream and set the new buffer
					if ((position + length) > memoryStream.Length)
					{
						try
						{
							// Allocation can throw here, but that error is swallowed, and
							// WriteData then throws on the old, shorter stream.
							byte[] newBuffer = new byte[(position + length)];
							byte[] oldBuffer = this.GetBuffer();
							if (oldBuffer != null)
							{
								oldBuffer.CopyTo(newBuffer, 0);
							}

							// dispose old memory stream and create a new
							memoryStream.Dispose();
							memoryStream = new MemoryStream(newBuffer);
						}
						catch (Exception)
						{
						}
					}

					// Write the data to stream
					newPosition = WriteData(position, data, length);
				}
				else
				{
					throw new ArgumentOutOfRangeException("position");
				}
			}
			else
			{
				newPosition = InvalidStreamPosition;
			}

			return newPosition;
		}
		#endregion

		#region Internat data accesses

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public byte[] GetBuffer()
		{
			byte[] buffer = null;

			try
			{
				if (memoryStream != null)
				{
					buffer = new byte[memoryStream.Length];
					memoryStream.Seek(0, SeekOrigin.Begin);
					memoryStream.Read(buffer, 0, (int)memoryStream.Length);
				}
			}
			catch (Exception)
			{
			}

			return buffer;
		}
		#endregion

		#region IDisposable Members
		public void Dispose()
		{
			Dispose(true);

			// Take yourself off the Finalization queue
			// to prevent finalization code from executing a second time.
			GC.SuppressFinalize(this);
		}


		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Dispose managed resources.
				if (memoryStream != null)
				{
					memoryStream.Close();
				}
			}

		}
		#endregion
	}
}
