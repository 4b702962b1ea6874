// Small replacement of the Thrift runtime: a map header (key type, value type, count).
namespace Thrift.Protocol
{
	public struct TMap
	{
		public TMap(TType keyType, TType valueType, int count)
		{
			KeyType = keyType;
			ValueType = valueType;
			Count = count;
		}

		public TType KeyType { get; }

		public TType ValueType { get; }

		public int Count { get; }
	}
}
