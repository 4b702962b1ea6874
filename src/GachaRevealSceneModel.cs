/*
 * Holds what the gacha reveal scene shows: ranged, melee and tech ids as strings, gifted ones as
 * ints, bonus items, and the pedestal glow shader parameter name.
 */
using System.Collections.Generic;
using UnityEngine;
using ThriftProtocol;

public class GachaRevealSceneModel : SceneModel
{
    public List<string> rangedIds;
    public List<string> meleeIds;
    public List<string> techIds;
    public List<GachaExtraItem> bonusItems;

    public List<int> giftedRangeIds;
    public List<int> giftedMeleeIds;
    public List<int> giftedTechIds;

    public const string SHADER_GLOW_PARAM_PEDESTAL = "_Glow";

    public GachaRevealSceneModel() : base()
    {
    }
}
