// Small replacement of the Thrift runtime: a transport over .NET streams (either may be null).
using System;
using System.IO;

namespace Thrift.Transport
{
	/// <summary>
	/// A null stream throws InvalidOperationException here and Flush skips it; the Thrift library
	/// throws TTransportException.
	/// </summary>
	public class TStreamTransport : TTransport
	{
		private readonly Stream inputStream;
		private readonly Stream outputStream;

		public TStreamTransport(Stream inputStream, Stream outputStream)
		{
			this.inputStream = inputStream;
			this.outputStream = outputStream;
		}

		public override int Read(byte[] buf, int off, int len)
		{
			if (inputStream == null) {
				throw new InvalidOperationException("TStreamTransport has no input stream");
			}
			return inputStream.Read(buf, off, len);
		}

		public override void Write(byte[] buf, int off, int len)
		{
			if (outputStream == null) {
				throw new InvalidOperationException("TStreamTransport has no output stream");
			}
			outputStream.Write(buf, off, len);
		}

		public override void Flush()
		{
			if (outputStream != null) {
				outputStream.Flush();
			}
		}
	}
}
