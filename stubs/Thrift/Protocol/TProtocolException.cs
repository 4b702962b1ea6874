// Small replacement of the Thrift runtime: a malformed, short or unsupported encoding.
namespace Thrift.Protocol
{
	public class TProtocolException : TException
	{
		public const int INVALID_DATA = 1;
		public const int NEGATIVE_SIZE = 2;
		public const int DEPTH_LIMIT = 6;

		public TProtocolException(int type) : this(type, "Thrift protocol error " + type)
		{
		}

		public TProtocolException(int type, string message) : base(message)
		{
		}
	}
}
