// Only imported (EnemySpawnDebugData.cs); no type of this namespace is used.
namespace ThriftProtocol.TrackGen
{
}
