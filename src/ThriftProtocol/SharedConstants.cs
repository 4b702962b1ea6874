/*
 * Holds two public static values shared by the protocol types: the string "default" and the
 * integer -1.
 */
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;
	
namespace ThriftProtocol
{
  /// <summary>
  /// Constant values
  /// </summary>
  public static class SharedConstants
  {
    public static string DefaultGearId = "default";

    public static int NoCharacterSpecificRequirement = -1;
  }
}
