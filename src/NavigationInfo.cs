/// <summary>
/// Six bit values for ground and head obstacles at left, center and right, combinable with OR.
/// </summary>
public enum NavigationInfo
{
	ObstacleGroundLeft = 0x01,
	ObstacleGroundCenter = 0x02,
	ObstacleGroundRight = 0x04,
	ObstacleHeadLeft = 0x08,
	ObstacleHeadCenter = 0x10,
	ObstacleHeadRight = 0x20
}
