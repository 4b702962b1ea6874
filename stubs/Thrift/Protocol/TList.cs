// Small replacement of the Thrift runtime: a list header (element type, count).
namespace Thrift.Protocol
{
	public struct TList
	{
		public TList(TType elementType, int count)
		{
			ElementType = elementType;
			Count = count;
		}

		public TType ElementType { get; }

		public int Count { get; }
	}
}
