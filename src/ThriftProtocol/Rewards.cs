// Only imported (MissionCompleteSceneModel.cs); no type of this namespace is used.
namespace ThriftProtocol.Rewards
{
}
