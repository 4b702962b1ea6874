using UnityEngine;

/// <summary>
/// Describes how a property is set relative to a Relation and tweened, with an optional random
/// offset. S is not used by the shown members.
/// </summary>
public class PropertyAction<T,S>
{
    public Relation relativeTo;
    public T value;
    public T plusMinus;
    public T valueOffset;
    public TweenMethod tween;
    public float maxChange;
}

[System.Serializable]
public class TranslationAction : PropertyAction<float,float>
{
    public void Initialize()
    {
        // Draws a float offset between -plusMinus and plusMinus.
        this.valueOffset = Random.Range(-plusMinus, plusMinus);
    }

    public static TranslationAction DeepCopy(TranslationAction action)
    {
        // The copy leaves valueOffset at 0, so Initialize must run on it to get a random offset.
        return new TranslationAction()
        {
            relativeTo = action.relativeTo,
            value = action.value,
            plusMinus = action.plusMinus,
            tween = action.tween,
            maxChange = action.maxChange
        };
    }
}

[System.Serializable]
public class RotationAction : PropertyAction<Vector3,Quaternion> 
{
    private Relation relativeOverride;
    private Vector3 valueOverride;

    public void Initialize()
    {
        relativeOverride = Relation.Unused;
    }

    public static RotationAction DeepCopy(RotationAction action)
    {
        // Only relativeTo, value, tween and maxChange are copied. plusMinus and the override
        // fields keep their defaults.
        return new RotationAction()
        {
            relativeTo = action.relativeTo,
            value = action.value,
            tween = action.tween,
            maxChange = action.maxChange
        };
    }

    public void SetOverride(Relation relative_, Vector3 value_)
    {
        relativeOverride = relative_;
        valueOverride = value_;
    }

    /// <summary>
    /// When relativeTo is Unused, this returns the override. That is still Unused after Initialize
    /// unless SetOverride has run.
    /// </summary>
    public Relation GetRelation()
    {
        switch (relativeTo)
        {
        case Relation.Unused:
            return relativeOverride;
        default:
            return relativeTo;
        }
    }

    public Vector3 GetValue()
    {
        switch (relativeTo)
        {
        case Relation.Unused:
            return valueOverride;
        default:
            return value;
        }
    }
}
