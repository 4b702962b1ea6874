using System;
using UnityEngine;

/// <summary>
/// One step of a move pattern: where to go on x and z (each relative to self, the target, an
/// absolute value, or as a speed), how to face, and which weapon to use. A step with a duration
/// eases to its goal over that time and then ends; without one it ends once the goal is reached,
/// moving at most maxChange units a second when that is set.
/// </summary>
[Serializable]
public class MoveAction
{
	public WeaponChoice weapon;
	public float duration;
	/// <summary>
	/// The step may take the enemy far from the player (it is culled only much further behind).
	/// </summary>
	public bool unbounded;
	public TranslationAction xPosition = new TranslationAction();
	public TranslationAction zPosition = new TranslationAction();
	public RotationAction rotation = new RotationAction();

	Transform self;
	Transform target;
	float elapsed;
	Vector3 start;
	Vector3 startOffset;
	Quaternion startRotation;

	public static MoveAction DeepCopy(MoveAction action)
	{
		MoveAction copy = new MoveAction();
		copy.weapon = action.weapon;
		copy.duration = action.duration;
		copy.unbounded = action.unbounded;
		copy.xPosition = TranslationAction.DeepCopy(action.xPosition);
		copy.zPosition = TranslationAction.DeepCopy(action.zPosition);
		copy.rotation = RotationAction.DeepCopy(action.rotation);
		return copy;
	}

	public void Go(GameObject selfObject, GameObject targetObject)
	{
		self = selfObject.transform;
		target = targetObject != null ? targetObject.transform : null;
		elapsed = 0f;
		start = self.position;
		startOffset = target != null ? start - target.position : Vector3.zero;
		startRotation = self.rotation;
		xPosition.Initialize();
		zPosition.Initialize();
		rotation.Initialize();
	}

	/// <summary>
	/// Moves the actor one tick; true once the step is finished.
	/// </summary>
	public bool Step(float dt)
	{
		if (self == null) {
			return true;
		}
		elapsed += dt;
		bool reached = true;
		Vector3 position = self.position;
		bool hasTarget = target != null;
		position.x = StepAxis(xPosition, position.x, start.x, hasTarget ? target.position.x : start.x, startOffset.x, dt, ref reached);
		position.z = StepAxis(zPosition, position.z, start.z, hasTarget ? target.position.z : start.z, startOffset.z, dt, ref reached);
		self.position = position;
		StepRotation(dt);
		return duration > 0f ? elapsed >= duration : reached;
	}

	public void Stop()
	{
		self = null;
	}

	public WeaponChoice ActiveWeapon()
	{
		return weapon;
	}

	/// <summary>
	/// Turns the actor to this heading (degrees about y) unless the step sets its own facing.
	/// </summary>
	public void RotateTowards(float angle)
	{
		rotation.SetOverride(Relation.Absolute, new Vector3(0f, angle, 0f));
	}

	/// <summary>
	/// One coordinate: current value, value at the start of the step, the target's value (the
	/// start value without a target) and the start offset from the target.
	/// </summary>
	float StepAxis(TranslationAction axis, float current, float from, float targetValue, float keptOffset, float dt, ref bool reached)
	{
		float offset = axis.value + axis.valueOffset;
		float goal;
		switch (axis.relativeTo) {
		case Relation.Self:
			goal = from + offset;
			break;
		case Relation.Target:
			goal = targetValue + offset;
			break;
		case Relation.Absolute:
			goal = offset;
			break;
		case Relation.Maintain:
		case Relation.MaintainRobot:
		case Relation.MaintainAlt:
			goal = targetValue + keptOffset;
			break;
		case Relation.Speed:
			return current + axis.value * dt;
		default:
			return current;
		}

		float next = duration > 0f ? Ease(axis.tween, Mathf.Min(elapsed, duration), duration, from, goal) : goal;
		if (axis.maxChange > 0f) {
			next = Mathf.MoveTowards(current, next, axis.maxChange * dt);
		}
		if (Mathf.Abs(next - goal) > 0.05f) {
			reached = false;
		}
		return next;
	}

	void StepRotation(float dt)
	{
		Quaternion goal;
		switch (rotation.GetRelation()) {
		case Relation.Absolute:
			goal = Quaternion.Euler(rotation.GetValue());
			break;
		case Relation.Self:
			goal = startRotation * Quaternion.Euler(rotation.GetValue());
			break;
		case Relation.Target:
			if (target == null || target.position == self.position) {
				return;
			}
			goal = Quaternion.LookRotation(target.position - self.position) * Quaternion.Euler(rotation.GetValue());
			break;
		default:
			return;
		}
		self.rotation = rotation.maxChange > 0f ? Quaternion.RotateTowards(self.rotation, goal, rotation.maxChange * dt) : goal;
	}

	static float Ease(TweenMethod method, float t, float duration, float from, float to)
	{
		switch (method) {
		case TweenMethod.EaseIn:
			return SimpleEasing.EaseInCirc(t, duration, from, to);
		case TweenMethod.EaseOut:
			return SimpleEasing.EaseOutCirc(t, duration, from, to);
		default:
			return SimpleEasing.Linear(t, duration, from, to);
		}
	}
}
