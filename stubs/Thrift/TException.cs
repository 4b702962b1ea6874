// Small replacement of the Thrift runtime: the base of every Thrift error.
using System;

namespace Thrift
{
	public class TException : Exception
	{
		public TException(string message) : base(message)
		{
		}
	}
}
