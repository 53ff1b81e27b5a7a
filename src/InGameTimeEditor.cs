using UnityEngine;
using System;

/// <summary>
/// Shows and edits the time of day on an analogue clock. It draws the hour and minute hands plus
/// UTC and local labels from the sky's current date and time, redraws on UpdateEvery and whenever a
/// rotor reports a change, and closes the panel after 2.5 seconds without changes.
/// </summary>
public class InGameTimeEditor : UpdateEveryBase {
	
	public Transform HourPivot;
	public Transform MinutePivot;
	public UILabel utcLabel;
	public UILabel lclLabel;
	public MenuViewInGame InGameView;
	
	public float timeFromCloseProposal = 0;
	
	protected override void OnEnable() {
		timeFromCloseProposal = 0;
		UpdateGraphics();
		base.OnEnable();
	}
	
	public void TimeChanged() {
		timeFromCloseProposal = 0;
		UpdateGraphics();
	}
	
	public void UpdateGraphics() {
		System.DateTime now = TOD_Sky.Instance.Cycle.DateTime;
		
		// The dial covers 12 hours, so hour 15 gives 450 degrees, which draws as 90; minutes do
		// not move the hour hand.
		HourPivot.localEulerAngles = Vector3.back * (((float)now.Hour / 12f) * 360f);
		float ammount = ((float)now.Minute / 60f) * 360f;
		// During the first 300 ms of a minute the minute hand is pushed 2 degrees further.
		if ( now.Second < 1 && now.Millisecond < 300 ) {
			ammount += 2;
		}
		MinutePivot.localEulerAngles = Vector3.back * ammount;
		
		utcLabel.text = string.Format("{0:HH:mm} UTC", TOD_Sky.Instance.Cycle.DateTime);
		// Local time adds longitude / 15 hours, truncated: longitude 37.5 adds 2 hours.
		lclLabel.text = string.Format("{0:HH:mm}", TOD_Sky.Instance.Cycle.DateTime.AddHours((int)(RW_WorldManager.instance.CurrentLongitude / 15)));
	}
	
	protected override void UpdateEvery () {
		UpdateGraphics();
	}
	
	public void EscZonePressed() {
		InGameView.HideTimeInterface();
	}
	
	void Update() {
		timeFromCloseProposal += Time.deltaTime;
		if ( timeFromCloseProposal > 2.5f ) {
			EscZonePressed();
		}
	}
	
}
