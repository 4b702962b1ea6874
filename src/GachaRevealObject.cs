/*
 * Gear display object for the reveal, adding a next-gear position marker and a holographic proxy.
 */
using ThriftProtocol;
using UnityEngine;

public class GachaRevealObject : GearObject
{
	public Transform nextGearPos = null;
	public HolographicPrefabProxy proxy = null;
}
