/*
 * Comparison operators, including Between for two-bound range checks.
 */
using UnityEngine;

public enum EventComparison
{
	EqualTo, NotEqual, LessThan, LessOrEqual, GreaterThan, GreaterOrEqual, Between
}
