using System;
using UnityEngine;

/// <summary>
/// Measures one challenge (ChallengerBase) while it is flown. Level_StandardChallenger makes the
/// controller of the challenge's type, calls Init and runs it as the level's only step
/// (LevelStep_Challenger), which calls Update on every fixed step. A subclass measures in Measure:
/// it keeps the value so far in currentValue, shown on the challenge GUI, and calls Success once
/// the result is known, which ends the step list and so leads to Win, or Fail, which ends the
/// level in GameOver. Results are in the units ChallengerBase stores and formats: seconds,
/// metres, m/s or points. Save, called by the level's Win, records the result.
/// </summary>
public abstract class ChallengerController
{
	/// <summary>
	/// A takeoff is done at 35 ft (10.668 m) over the ground, the usual takeoff screen height.
	/// </summary>
	protected const float TAKEOFFHEIGHT = 10.668f;

	protected ChallengerBase challenger;
	protected GUI_Challenger gui;

	/// <summary>
	/// LevelTime at Init: the challenge's clock, and its time limit, count from here.
	/// </summary>
	protected float startTime;

	/// <summary>
	/// The value measured so far; -1 shows the dashes.
	/// </summary>
	protected float currentValue = -1;

	/// <summary>
	/// The result, -1 until Success.
	/// </summary>
	private float result = -1;
	private bool accomplished;
	private bool failed;

	/// <summary>
	/// Starts the clock and sets up the challenge GUI: the gold target, the value and the time
	/// left. Subclasses find here the scene objects they measure against.
	/// </summary>
	public virtual void Init(ChallengerBase _challenger)
	{
		challenger = _challenger;
		startTime = Level.ActiveLevel.LevelTime;

		gui = Manager.instance.guiChallenger;
		gui.gameObject.SetActive(true);
		gui.targetGUI.SetActive(true);
		gui.targetValue.text = challenger.formatValue(challenger.targets.gold);
		gui.addValue.text = string.Empty;
		ShowState();
	}

	/// <summary>
	/// One fixed step: measure, then, if the challenge is still open when its time limit is over,
	/// TimeOut.
	/// </summary>
	public void Update()
	{
		if (isOver)
		{
			return;
		}
		Measure();
		if (!isOver && elapsedTime >= challenger.timeLimit)
		{
			TimeOut();
		}
		ShowState();
	}

	protected abstract void Measure();

	/// <summary>
	/// Out of time: the challenge fails, as a mission does (Level.MissionTimeOut). The challenges
	/// that measure the best value reached within the time override it with Success.
	/// </summary>
	protected virtual void TimeOut()
	{
		failed = true;
		Level.ActiveLevel.MissionTimeOut();
	}

	protected void Success(float value)
	{
		result = currentValue = value;
		accomplished = true;
	}

	/// <summary>
	/// Ends the level in GameOver with the localized message of messageKey.
	/// </summary>
	protected void Fail(string messageKey)
	{
		failed = true;
		Level.ActiveLevel.GameOver(Localization.Get(messageKey));
	}

	public bool isAccomplished()
	{
		return accomplished;
	}

	protected bool isOver
	{
		get { return accomplished || failed; }
	}

	/// <summary>
	/// Called on Win: the result becomes the last play, the record held until now its last record,
	/// and the result is saved as the new record when it is better (compareValue).
	/// </summary>
	public virtual void Save()
	{
		challenger.targets.lastRecord = challenger.targets.userRecord;
		challenger.targets.lastPlay = result;
		if (challenger.compareValue(result, challenger.targets.userRecord) > 0)
		{
			challenger.SaveLastValue(result);
		}
	}

	protected void ShowState()
	{
		int secondsLeft = Mathf.CeilToInt(Mathf.Max(0f, challenger.timeLimit - elapsedTime));
		// For example 125 seconds show "02:05".
		gui.timeLabel.text = String.Format("{0:00}:{1:00}", secondsLeft / 60, secondsLeft % 60);
		gui.currentValue.text = challenger.formatValue(currentValue);
	}

	protected Aircraft aircraft
	{
		get { return Level.ActiveLevel.ActiveAircraft; }
	}

	protected float elapsedTime
	{
		get { return Level.ActiveLevel.LevelTime - startTime; }
	}

	/// <summary>
	/// On its wheels: from the first touch (ATTERRAGGIO) to standing still (ATTERRATOBASE).
	/// </summary>
	protected bool isOnGround
	{
		get
		{
			return aircraft.Stato == eAereoState.ATTERRAGGIO || aircraft.Stato == eAereoState.ATERRA ||
				aircraft.Stato == eAereoState.ATTERRATOBASE || aircraft.Stato == eAereoState.ATTERRATOHANGAR;
		}
	}

	/// <summary>
	/// Standing still on the ground: a wheel touch below 2 m/s sets ATTERRATOBASE.
	/// </summary>
	protected bool isStopped
	{
		get { return aircraft.Stato == eAereoState.ATTERRATOBASE; }
	}

	/// <summary>
	/// The aircraft samples its height over the ground (Altitude) every AltitudeUpdateInterval,
	/// the first time in the first played step; until then Altitude is not its height.
	/// </summary>
	protected bool isAltitudeSampled
	{
		get { return elapsedTime >= aircraft.AltitudeUpdateInterval; }
	}

	/// <summary>
	/// Distance on the ground plane, heights left out.
	/// </summary>
	protected static float groundDistance(Vector3 a, Vector3 b)
	{
		a.y = b.y = 0f;
		return Vector3.Distance(a, b);
	}
}
