/*
 * Appends timestamped protocol trace lines to a text file in the temporary folder, which the
 * service classes use for REQ and RESP dumps and field listings. The constructor deletes any
 * earlier file, so each instance starts a new log. Each write then reopens the file in append
 * mode.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;

namespace Syritia.SafeOSProtocolParserImpl
{
	public class ProtocolDebugObject
	{
		private const string debugFilename = "SafeOSProtocolDebugData.txt";

		private string completeDebugFilePath;

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public ProtocolDebugObject()
		{
			completeDebugFilePath = Path.Combine(Path.GetTempPath(), debugFilename);
	
			// init debugging by removing an existing old file
			try
			{
				File.Delete(completeDebugFilePath);
			}
			catch (Exception)
			{ 
			}
		}

		public bool WriteDebugData(string protocolHandler, string data)
		{
			return WriteDebugData(protocolHandler, data, string.Empty);
		}


		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public bool WriteDebugData(string protocolHandler, string data, string dataType)
		{
			bool retValue = false;

			string preparedData = string.Empty;

			// Null or empty data writes only a line break. Otherwise the line is the time,
			// handler, type tag and data, so the two-argument overload yields for example "handler
			// : data".
			if (string.IsNullOrEmpty(data))
			{
				preparedData = Environment.NewLine;
			}
			else
			{
				preparedData = string.Format(System.Globalization.CultureInfo.CurrentCulture,
					"{0} {1} {2}: {3} {4}", DateTime.Now.ToLongTimeString(), protocolHandler, dataType, data, Environment.NewLine);
			}

			try
			{
				using (FileStream debugFileStream = new FileStream(completeDebugFilePath, FileMode.Append))
				{
					if (debugFileStream != null)
					{
						if (debugFileStream.CanWrite)
						{
							byte[] preparedBytes = Encoding.UTF8.GetBytes(preparedData);
							debugFileStream.Write(preparedBytes, 0, preparedBytes.Length);
							retValue = true;
						}
					}
				}
			}
			catch (Exception)
			{
				// Any failure to open or write gives false and is not rethrown.
				retValue = false;
			}

			return retValue;
		}
	}
}
