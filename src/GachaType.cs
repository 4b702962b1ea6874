/*
 * Gacha kinds with explicit values starting at 1: normal, box, one-offer.
 */
using UnityEngine;

public enum GachaType
{
	NormalGacha = 1,
	BoxGacha = 2,
	OneOfferGacha = 3,
}
