/*
 * Scene model for friend invites; it adds no data of its own.
 */
using UnityEngine;

public class FriendInviteSceneModel : SceneModel
{
	public FriendInviteSceneModel()
	{
	}
}
