// Small replacement of the Thrift runtime: a struct header.
namespace Thrift.Protocol
{
	public struct TStruct
	{
		public TStruct(string name)
		{
			Name = name;
		}

		public string Name { get; }
	}
}
