// Small stand-in of NGUI: UICamera, with the game's input-blocking counter (there is no input to route here).
using UnityEngine;

public class UICamera : MonoBehaviour {
	static int blockCount;

	/// <summary>Blocks input until a matching StopBlockingInput; calls nest.</summary>
	public static void StartBlockingInput() { blockCount++; }

	public static void StopBlockingInput() { if (blockCount > 0) blockCount--; }

	public static bool IsBlockingInput() { return blockCount > 0; }
}
