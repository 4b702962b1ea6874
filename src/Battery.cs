using UnityEngine;

/// <summary>
/// An energy store of totalCapacity units, filled by a TimeCharger and emptied by a TimeDrainer.
/// It starts full.
/// </summary>
public class Battery : MonoBehaviour
{
	public float totalCapacity = 1f;

	float charge;

	void Awake()
	{
		charge = totalCapacity;
	}

	public float PercentCharge()
	{
		return totalCapacity > 0f ? charge / totalCapacity : 0f;
	}

	public bool HasEnergy()
	{
		return charge > 0f;
	}

	/// <summary>
	/// Compares the charge with an amount: 0 when equal (full, for totalCapacity), negative when
	/// less, positive when more.
	/// </summary>
	public int CompareCapacity(float amount)
	{
		return charge.CompareTo(amount);
	}

	/// <summary>
	/// Adds (or with a negative amount removes) energy, kept between empty and full.
	/// </summary>
	public void Add(float amount)
	{
		charge = Mathf.Clamp(charge + amount, 0f, totalCapacity);
	}
}
