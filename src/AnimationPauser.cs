/*
 * Pauses or resumes the attached animation whenever the base class reports a pause or resume.
 */
using UnityEngine;

public class AnimationPauser : PausableUpdateMB
{
	protected override void OnPause ()
	{
		animation.Pause ();
		base.OnPause ();
	}

	protected override void OnResume ()
	{
		animation.Resume ();
		base.OnResume ();
	}
}
