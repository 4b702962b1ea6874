/*
 * Returns how much a spark collectible is worth in the current mission, choosing the data-model
 * lookup by spark colour.
 */
using ThriftDataModel;
using UnityEngine;

public class CollectibleValueManager : MonoBehaviour
{
    public static int ValueForCollectibleType(CollectibleType type)
    {
        int value = 0;
        Mission mission = Singleton<MissionManager>.Instance.missionDef;
        // Any type other than the three sparks falls through and is worth 0.
        switch (type)
        {
            case CollectibleType.SparkBlue:
                value = Singleton<DataModelManager>.Instance.DataModel.BlueValueForMission(mission);
                break;
            case CollectibleType.SparkGreen:
                value = Singleton<DataModelManager>.Instance.DataModel.GreenValueForMission(mission);
                break;
            case CollectibleType.SparkRed:
                value = Singleton<DataModelManager>.Instance.DataModel.RedValueForMission(mission);
                break;
        }

        return value;
    }
}
