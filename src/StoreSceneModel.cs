/*
 * Scene model with no data; its constructor, Start and Update have empty bodies.
 */
using UnityEngine;

public class StoreSceneModel : SceneModel
{
	public StoreSceneModel()
	{
	}

	private void Start()
    {
    }

    private void Update ()
    {
    }

}
