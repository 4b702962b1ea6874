/*
 * Serializable sprite definition with an objective type and description text.
 */
using ThriftProtocol;
using System; 
using ThriftDataModel;

[Serializable]
public class ObjectiveInfo: SpriteImageDef
{
    public ThriftProtocol.ObjectiveType objectiveType;
    public string objectiveDesc;
}
