/*
 * Declares an enum with no named members; values arise only by casting.
 */
namespace ThriftProtocol
{
  public enum AffinityType
  {
  }
}
