// Small stand-in of NGUI: UIAtlas, a sprite atlas referenced by name only.
using UnityEngine;

public class UIAtlas : MonoBehaviour {}
