/*
 * Measures memory use for profiling. MemoryProf.GetFootprint reads the engine's allocation totals
 * and sums the runtime size of every loaded object of several kinds into a MemFootprint.
 * Subtracting two footprints gives the change between two moments, which the logging helpers
 * print. MemSnapshot holds static slots for footprints taken at named points of a minigame and at
 * game start, and DebugMinigameMemoryDisplay has no members.
 */
using UnityEngine;
using SimpleEditorProfiler;

namespace SimpleEditorProfiler
{
	public class DebugMinigameMemoryDisplay : MonoBehaviour {
		public DebugMinigameMemoryDisplay ()
		{
		}
	}
}
	
namespace SimpleEditorProfiler
{
	public class MemFootprint
	{
		public string label;
		public long totalSize = 0;
		public long heapSize = 0;
		public int textureSize = 0;
		public int audioSize = 0;
		public int meshSize = 0;
		public int animationSize = 0;
		public int materialSize = 0;
		public int scriptSize = 0;
		
		public override string ToString()
	    {
			return ToString(1, " bytes");
		}
		
		public string ToStringInKB()
	    {
			// Convert bytes to KB for display
			return ToString(1024, " KB");
		}
		
		/// <summary>
		/// Integer division truncates, so 1536 bytes with div 1024 show as 1 KB.
		/// </summary>
		public string ToString(int div, string postFix)
		{
			string footprintStr =  "(" + label + "):" + 
				"\n totalSize = " + totalSize/div + postFix +
				"\n texture = " + textureSize/div + postFix + 
				"\n audio = " + audioSize/div + postFix + 
				"\n mesh = " + meshSize/div + postFix + 
				"\n animation = " + animationSize/div + postFix + 
				"\n material = " + materialSize/div + postFix + 
				"\n script = " + scriptSize/div + postFix + 
				"\n heapSize = " + heapSize/div + postFix ;

			return footprintStr;
		}
		
		public static MemFootprint operator - (MemFootprint a, MemFootprint b)
		{
			MemFootprint f = new MemFootprint();
			// The label puts the subtrahend first: an end labelled "after" minus a start labelled
			// "before" gives "before - after".
			f.label = b.label + " - " + a.label;
			// Fields are subtracted one by one, so a negative value means memory went down.
			f.totalSize = a.totalSize - b.totalSize;
			f.textureSize = a.textureSize - b.textureSize;
			f.audioSize = a.audioSize - b.audioSize;
			f.meshSize = a.meshSize - b.meshSize;
			f.animationSize = a.animationSize - b.animationSize;
			f.materialSize = a.materialSize - b.materialSize;
			f.scriptSize = a.scriptSize - b.scriptSize;
			f.heapSize = a.heapSize - b.heapSize;
			return f;
		}
	}
	
	public class MemSnapshot
	{
		public static MemFootprint MINIGAME_START;
		public static MemFootprint MINIGAME_LOAD_ENEMIES;
		public static MemFootprint MINIGAME_LOAD_ENVIRONMENT;
		public static MemFootprint MINIGAME_LOAD_CHARACTER;
		public static MemFootprint MINIGAME_LOAD_TOTAL;
		public static MemFootprint MINIGAME_END;
		
		public static MemFootprint GAME_START;
		
		public MemSnapshot()
		{
		}
	}
	
	public class MemoryProf
	{
		public MemoryProf()
		{
		}
		
		/// <summary>
		/// The memory in use now, under the given label: the engine's totals and the sizes of the
		/// live objects of each kind.
		/// </summary>
		public static MemFootprint GetFootprint(string labelName)
		{
			MemFootprint m = new MemFootprint();
			m.label = labelName;
			m.totalSize = Profiler.GetTotalAllocatedMemory();
			m.heapSize = Profiler.usedHeapSize;
			m.textureSize = GetSizeOfAllObjectsOfType(typeof(Texture));
			m.audioSize = GetSizeOfAllObjectsOfType(typeof(AudioClip));
			m.meshSize = GetSizeOfAllObjectsOfType(typeof(Mesh));
			m.animationSize = GetSizeOfAllObjectsOfType(typeof(AnimationClip));
			m.materialSize = GetSizeOfAllObjectsOfType(typeof(Material));
			m.scriptSize = GetSizeOfAllObjectsOfType(typeof(MonoBehaviour));
			return m;
		}
		
		public static MemFootprint SizeBetweenFootprints(MemFootprint end, MemFootprint start)
		{
			return end - start;
		}
		
		public static void LogSizeFromFootprintTillNow(MemFootprint start, string name)
		{
			// A fresh footprint labelled with name serves as the end point.
			LogSizeBetweenFootprints(GetFootprint(name), start);
		}
		
		public static void LogSizeBetweenFootprints(MemFootprint end, MemFootprint start)
		{
			Debug.Log(SizeBetweenFootprints(end, start).ToString());
		}

		private static int GetSizeOfAllObjectsOfType(System.Type t)
		{
			int total = 0;
			// typeof(Texture) also counts derived texture types, since FindObjectsOfType includes
			// subclasses; likewise MonoBehaviour covers every script component.
			foreach (Object o in Object.FindObjectsOfType(t))
			{
				total += Profiler.GetRuntimeMemorySize(o);
			}
			return total;
		}
	}
}
