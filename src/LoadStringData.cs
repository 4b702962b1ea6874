/*
 * Holds a data state and string pairs; it has no methods.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadStringData : MonoBehaviour
{
	public FSM.State dataState;
	public List<KeyValuePair<string, string>> data;
	public Dictionary<string, string> dictData;
}
