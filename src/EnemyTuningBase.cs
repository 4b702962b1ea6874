/*
 * Empty base shared by the components that apply enemy tuning values.
 */
using UnityEngine;

public abstract class EnemyTuningBase : MonoBehaviour
{
}
