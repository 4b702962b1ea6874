/*
 * Scene model holding a Gacha definition and a texture for it.
 */
using UnityEngine;

public class StoreGachaOfferSceneModel : SceneModel
{
	public ThriftDataModel.Gacha gacha;
	public Texture gachaTypeImage;
}
