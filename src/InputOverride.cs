/*
 * Lets other components plug in handlers for shoot, melee, jump, transform and special input
 * events, with one bool-returning delegate field per event. Each public On… method calls its field
 * if one is set and passes back the result, or returns false when nothing is assigned.
 */
using UnityEngine;

public class InputOverride : MonoBehaviour {

	public delegate bool OnShootStartDelegate();
	/// <summary>
	/// If several handlers are combined into one field with +=, invoking it runs them all but
	/// returns only the last handler's value.
	/// </summary>
	public OnShootStartDelegate onShootStart;
	public delegate bool OnShootEndDelegate();
	public OnShootEndDelegate onShootEnd;
	public delegate bool OnMeleeStartDelegate();
	public OnMeleeStartDelegate onMeleeStart;
	public delegate bool OnMeleeEndDelegate();
	public OnMeleeEndDelegate onMeleeEnd;
	public delegate bool OnJumpStartDelegate();
	public OnJumpStartDelegate onJumpStart;
	public delegate bool OnJumpEndDelegate();
	public OnJumpEndDelegate onJumpEnd;
	public delegate bool OnTransformStartDelegate();
	public OnTransformStartDelegate onTransformStart;
	public delegate bool OnTransformEndDelegate();
	public OnTransformEndDelegate onTransformEnd;
	public delegate bool OnTransformCancelDelegate();
	public OnTransformCancelDelegate onTransformCancel;
	public delegate bool OnSpecialStartDelegate();
	public OnSpecialStartDelegate onSpecialStart;
	public delegate bool OnSpecialEndDelegate();
	public OnSpecialEndDelegate onSpecialEnd;

	/// <summary>
	/// Every method below repeats this pattern. The null check keeps an unset field from throwing a
	/// NullReferenceException.
	/// </summary>
	public bool OnShootStart() {
		if (onShootStart != null){
			return onShootStart();
		}else
			return false;
	}

	public bool OnShootEnd() {
		if (onShootEnd != null){
			return onShootEnd();
		}else
			return false;
	}
	
	public bool OnMeleeStart() {
		if (onMeleeStart != null){
			return onMeleeStart();
		}else
			return false;
	}
	
	public bool OnMeleeEnd() {
		if (onMeleeEnd != null){
			return onMeleeEnd();
		}else
			return false;
	}
	
	public bool OnJumpStart() {
		if (onJumpStart != null){
			return onJumpStart();
		}else
			return false;
	}
	
	public bool OnJumpEnd() {
		if (onJumpEnd != null){
			return onJumpEnd();
		}else
			return false;
	}
	
	public bool OnTransformStart() {
		if (onTransformStart != null){
			return onTransformStart();
		}else
			return false;
	}
	
	public bool OnTransformEnd() {
		if (onTransformEnd != null){
			return onTransformEnd();
		}else
			return false;
	}
	
	public bool OnTransformCancel() {
		if (onTransformCancel != null){
			return onTransformCancel();
		}else
			return false;
	}

	public bool OnSpecialStart() {
		if (onSpecialStart != null){
			return onSpecialStart();
		}else
			return false;
	}
	
	public bool OnSpecialEnd() {
		if (onSpecialEnd != null){
			return onSpecialEnd();
		}else
			return false;
	}
}
