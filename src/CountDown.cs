/*
 * PlayMaker action that counts down from countDownTime and writes the remaining minutes, seconds
 * and hundredths to a UILabel every frame. It finishes once no time remains.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("GUI")]
public class CountDown : FsmStateAction
{
	public FsmFloat countDownTime = (FsmFloat)0f;
	public UILabel countDownLabel;
	private float countDownStartTime;
	private float time;

	public override void OnEnter()
	{
		countDownStartTime = Time.time;
	}

	public override void OnUpdate()
	{
		// Elapsed time is measured from the entry time, so re-entering the state restarts the
		// count.
		time = countDownTime.Value - (Time.time - countDownStartTime);
		if (time > 0f)
		{

			countDownLabel.text = string.Format("{0:00}", (int)(time / 60f));
			countDownLabel.text += ":";
			time = time % 60;
			countDownLabel.text += string.Format("{0:00}", (int)time);
			countDownLabel.text += ":";
			// The third field holds hundredths: with 75.25 s left, the label reads 01:15:25.
			countDownLabel.text += string.Format("{0:00}", (time - (int)time) * 100);
		}
		else
		{
			countDownLabel.text = "00:00:00";
			Finish();
		}
	}
}
