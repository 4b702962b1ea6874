// Small replacement of the Thrift runtime: the collection a Thrift set maps to (elements compared by their own Equals).
using System.Collections.Generic;

namespace Thrift.Collections
{
	public class THashSet<T> : HashSet<T>
	{
	}
}
