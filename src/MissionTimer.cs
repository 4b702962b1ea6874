/*
 * Counts the mission clock down, starting from the total set by MissionManager. Tick subtracts
 * frame time only after Started is set, and calls MissionManager.TimeUp on each frame once time is
 * exhausted. StartBufferTime switches to a shorter countdown, and PercentTimeRemaining keeps a
 * continuous percentage across the switch.
 */
using UnityEngine;

public class MissionTimer
{
    private float totalMissionTime;
    private float currentTime;
    private float bufferTime;
    private float bufferStartPerc;
    private bool bufferTimeOn;

    public float TotalMissionTime { get { return totalMissionTime; } set { totalMissionTime = value; } }
    public bool TimeUp { get { return currentTime > 0; } set { } }
    public float TimeRemaining { get { return currentTime; } set { } }
	public bool Started { get; set; }
    public float BufferTime { get { return bufferTime; } set { bufferTime = value; } }

	public void Tick()
	{
		if (!Started)
		{
			return;
		}

		currentTime -= Time.deltaTime;
		if (currentTime <= 0)
		{
			MissionManager.Instance.TimeUp();
		}
	}

    public void Reset()
    {
        // Restores the full duration and leaves the clock stopped until Started is set.
        currentTime = totalMissionTime; 
        bufferTimeOn = false;
        Started = false;
    }

    /// <summary>
    /// In buffer mode, the buffer fraction is scaled by the percentage captured at the switch. For
    /// example, 30 of 60 seconds left gives 0.5. A 10-second buffer with 5 seconds remaining then
    /// gives 0.25.
    /// </summary>
    public float PercentTimeRemaining()
    {
        if (bufferTimeOn)
        {
            float percentLeft = (currentTime / bufferTime);
            return percentLeft * bufferStartPerc;
        }
        else
            return currentTime / totalMissionTime;
    }

    public void AddBufferTime(float toAdd)
    {
        totalMissionTime += toAdd;
        // This replaces the remaining time with toAdd rather than adding to it.
        currentTime = toAdd;
    }

    public void StartBufferTime()
    {
        if (!bufferTimeOn)
        {
            bufferStartPerc = PercentTimeRemaining();
            currentTime = bufferTime;
            bufferTimeOn = true;
        }
    }
}
