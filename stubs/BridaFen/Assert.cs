// Small replacement of the BridaFen test-assert helper: checks that hold only where ASSERT is defined.
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace BridaFen
{
	public static class Assert
	{
		[Conditional("ASSERT")]
		public static void True(bool condition, [CallerFilePath] string file = "", [CallerLineNumber] int line = 0)
		{
			if (!condition) {
				throw new Exception("Assert.True failed at " + file + ":" + line);
			}
		}
	}
}
