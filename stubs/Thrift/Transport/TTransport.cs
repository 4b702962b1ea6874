// Small replacement of the Thrift runtime: the byte channel under a protocol.
using Thrift.Protocol;

namespace Thrift.Transport
{
	public abstract class TTransport
	{
		public abstract int Read(byte[] buf, int off, int len);

		public abstract void Write(byte[] buf, int off, int len);

		public abstract void Flush();

		/// <summary>
		/// Reads exactly len bytes; a channel that ends first is a short message and raises a
		/// TProtocolException.
		/// </summary>
		public int ReadAll(byte[] buf, int off, int len)
		{
			int got = 0;
			while (got < len) {
				int n = Read(buf, off + got, len - got);
				if (n <= 0) {
					throw new TProtocolException(TProtocolException.INVALID_DATA, "Thrift data ended after " + got + " of " + len + " bytes");
				}
				got += n;
			}
			return got;
		}
	}
}
