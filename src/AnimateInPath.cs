/*
 * Reveals a mission path segment in dash-sized steps. PrepareAnimation hides the object, and
 * StartAnimating shows it at length zero. NextDash then chains HOTween sequences that wait
 * stepDelay, extend the segment and call NextDash again, until the full length is set and
 * DoneAnimating runs.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class AnimateInPath : AnimateIn
{
    public MissionPathSegment segment;

    public int dashLength;

    public float stepDelay;

    public override void PrepareAnimation()
    {
        base.PrepareAnimation();
        gameObject.SetActive(false);
    }

    public override void StartAnimating()
    {
        gameObject.SetActive(true);
        segment.SetSegmentLength(0);
        NextDash();
    }

    public void NextDash()
    {
        // With a total of 10 and a dashLength of 4 the length goes 0, 4, 8; then 8 + 4 ≥ 10, so it
        // snaps to 10 and finishes.
        if (segment.CurrentSegmentLength() + dashLength >= segment.TotalSegmentLength())
        {
            segment.SetSegmentLength(segment.TotalSegmentLength());
            DoneAnimating();
            return;
        }
        SequenceParms parms =  new SequenceParms().OnComplete(new TweenDelegate.TweenCallback(NextDash));
        Sequence seq =  new Sequence(parms);
        seq.AppendInterval(stepDelay);
        seq.AppendCallback(new TweenDelegate.TweenCallback(ExtendLine));
        seq.Play();
    }

    private void ExtendLine()
    {
        segment.SetSegmentLength(segment.CurrentSegmentLength() + dashLength);
    }
}
