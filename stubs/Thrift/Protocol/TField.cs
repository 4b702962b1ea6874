// Small replacement of the Thrift runtime: a field header (name, type, id).
namespace Thrift.Protocol
{
	public struct TField
	{
		public string Name { get; set; }

		public TType Type { get; set; }

		public short ID { get; set; }
	}
}
