using UnityEngine;

/// <summary>
/// One play chosen in the menus: a campaign mission, a challenge, a fast landing or a free flight,
/// with the level prefab that plays it and the play that comes after it.
/// </summary>
public class PlayBox
{
	public enum PlayBoxType
	{
		Mission,
		Challenge,
		FastLand,
		FlightSimulator
	}

	public PlayBoxType playBoxType;

	public MissionSummary mission;
	public ChallengerBase challenge;
	public FastLand fastland;
	public FlightSimulator flightSimulator;

	/// <summary>
	/// Prefab under Resources/Levels/ that Manager instantiates.
	/// </summary>
	public string SelectedLevelName;

	/// <summary>
	/// Name of the play in the analytics events.
	/// </summary>
	public string PlayID;

	/// <summary>
	/// Scenario title shown before the airport name; empty for a fast landing.
	/// </summary>
	public string levelTitle;

	public string Title;
	public string TitleAndNumber;

	private int baseLevel;

	/// <summary>
	/// Mission and challenge: the scenario index (level). Fast landing: the damage level, as it is
	/// now. Free flight: the FlightSimulator.FlightSimulatorType.
	/// </summary>
	public int level
	{
		get
		{
			if (isFastLand)
			{
				return fastland.DamageLevel;
			}
			return baseLevel;
		}
	}

	/// <summary>
	/// Mission and challenge: the index inside the scenario. Free flight: 1 on the reversed runway.
	/// </summary>
	public int subLevel;

	// the play after this one, set by loadDataForNextPlay
	private PlayBox next;
	public bool hasNextLevel;
	/// <summary>
	/// The next play sits on another campaign tab or scenario, so it is started from the campaign
	/// menu (which checks its lock) rather than from the NextLevel view.
	/// </summary>
	public bool goToMenu;
	public string nextScenarioID;
	public int nextTabIndex;
	public int nextButtonIndex;

	/// <summary>
	/// The play after this one. After a fast landing it is drawn when first asked for (by the
	/// NextLevel view), because drawing it makes its aircraft Master.Aircraft, and a restart of
	/// this landing must still fly this one's aircraft.
	/// </summary>
	public PlayBox nextPlayBox
	{
		get
		{
			if (next == null && isFastLand && hasNextLevel)
			{
				next = GetFastLand(fastland.DamageLevel);
			}
			return next;
		}
	}

	public bool isMission
	{
		get { return playBoxType == PlayBoxType.Mission; }
	}

	public bool isChallenge
	{
		get { return playBoxType == PlayBoxType.Challenge; }
	}

	public bool isFastLand
	{
		get { return playBoxType == PlayBoxType.FastLand; }
	}

	public bool isFlightSimulator
	{
		get { return playBoxType == PlayBoxType.FlightSimulator; }
	}

	/// <summary>
	/// The weather of the play's catalogue entry, read each time, so a weather replaced on the
	/// entry (as the free flight does on load) is the one returned.
	/// </summary>
	public RW_Weather weather
	{
		get
		{
			switch (playBoxType)
			{
			case PlayBoxType.Mission:
				return mission.weatherCondition;
			case PlayBoxType.Challenge:
				return challenge.weatherCondition;
			case PlayBoxType.FastLand:
				return fastland.weatherCondition;
			default:
				return flightSimulator.weatherCondition;
			}
		}
	}

	private PlayBox(PlayBoxType type)
	{
		playBoxType = type;
	}

	/// <summary>
	/// Mission missionIndex (from 0) of scenario scenarioIndex; its level prefab is
	/// "EL_Mission" + the mission id, e.g. "EL_Mission0102".
	/// </summary>
	public static PlayBox GetMission(int scenarioIndex, int missionIndex)
	{
		PlayBox playBox = new PlayBox(PlayBoxType.Mission);
		playBox.mission = MissionSummary.getMission(scenarioIndex, missionIndex);
		playBox.baseLevel = scenarioIndex;
		playBox.subLevel = missionIndex;
		playBox.SelectedLevelName = "EL_Mission" + playBox.mission.missionId;
		playBox.PlayID = "MISSION_" + playBox.mission.missionId;
		playBox.levelTitle = ProductScenarioInformations.getCampaignInformations()[scenarioIndex].scenarioTitle;
		playBox.Title = playBox.mission.missionDescription;
		playBox.TitleAndNumber = string.Format("{0}. {1}", missionIndex + 1, playBox.Title);
		return playBox;
	}

	/// <summary>
	/// Challenge challengerIndex (from 0) of scenario scenarioIndex, played by Level_StandardChallenger.
	/// </summary>
	public static PlayBox GetChallenger(int scenarioIndex, int challengerIndex)
	{
		PlayBox playBox = new PlayBox(PlayBoxType.Challenge);
		playBox.challenge = ChallengerBase.getChallenger(scenarioIndex, challengerIndex);
		playBox.baseLevel = scenarioIndex;
		playBox.subLevel = challengerIndex;
		playBox.SelectedLevelName = "Level_StandardChallenger";
		playBox.PlayID = "CHALLENGE_" + playBox.challenge.challengerID;
		playBox.levelTitle = ProductScenarioInformations.getCampaignInformations()[scenarioIndex].scenarioTitle;
		playBox.Title = Localization.Get("CHALLENGER_TITLE_" + playBox.challenge.challengerType);
		playBox.TitleAndNumber = string.Format("{0}. {1}", challengerIndex + 1, playBox.Title);
		return playBox;
	}

	/// <summary>
	/// A random fast landing at damageLevel, played by Level_FastLand. The landing picks its
	/// aircraft, and it becomes Master.Aircraft here, since the level flies Master.Aircraft.
	/// </summary>
	public static PlayBox GetFastLand(int damageLevel)
	{
		PlayBox playBox = new PlayBox(PlayBoxType.FastLand);
		playBox.fastland = FastLand.GetRandomFastLand(damageLevel);
		Master.Aircraft = playBox.fastland.aircraft;
		playBox.SelectedLevelName = "Level_FastLand";
		playBox.PlayID = "FASTLAND";
		playBox.levelTitle = string.Empty;
		playBox.Title = playBox.fastland.airport.Name;
		playBox.TitleAndNumber = playBox.Title;
		return playBox;
	}

	/// <summary>
	/// A free flight of the given type over the flight plan, played by Level_FlightSimulator.
	/// </summary>
	public static PlayBox GetFlightSimulator(FlightSimulator.FlightSimulatorType type, bool reverse)
	{
		PlayBox playBox = new PlayBox(PlayBoxType.FlightSimulator);
		playBox.flightSimulator = FlightSimulator.GetFlightSimulator(type, reverse);
		playBox.baseLevel = (int)type;
		playBox.subLevel = reverse ? 1 : 0;
		playBox.SelectedLevelName = "Level_FlightSimulator";
		playBox.PlayID = "FLIGHTSIM_" + type;
		playBox.levelTitle = Localization.Get(Master.FreeFlightScenario);
		playBox.Title = playBox.flightSimulator.airport.Name;
		playBox.TitleAndNumber = playBox.Title;
		return playBox;
	}

	/// <summary>
	/// Works out the play after this one. A fast landing is followed by another one at the same
	/// damage level; a free flight by nothing. A campaign play is followed by the next mission,
	/// then the scenario's challenges in order, then the first play of the next scenario; the
	/// missions fill tab 0 and the challenges 6 per tab from challengerStartTab.
	/// </summary>
	public void loadDataForNextPlay()
	{
		next = null;
		hasNextLevel = false;
		goToMenu = false;

		if (isFastLand)
		{
			hasNextLevel = true;
			return;
		}
		if (isFlightSimulator)
		{
			return;
		}

		CampaignInformation[] infos = ProductScenarioInformations.getCampaignInformations();
		CampaignInformation info = infos[baseLevel];
		int tab = isMission ? 0 : info.challengerStartTab + subLevel / 6;

		if (isMission && subLevel < MissionSummary.getMissions(baseLevel).Count - 1)
		{
			setNext(info, GetMission(baseLevel, subLevel + 1), 0, subLevel + 1);
		}
		else if (isMission)
		{
			setNext(info, GetChallenger(baseLevel, 0), info.challengerStartTab, 0);
		}
		else if (subLevel < info.lastChallengeIndex)
		{
			int nextIndex = subLevel + 1;
			setNext(info, GetChallenger(baseLevel, nextIndex), info.challengerStartTab + nextIndex / 6, nextIndex % 6);
		}
		else if (baseLevel + 1 < infos.Length)
		{
			CampaignInformation nextInfo = infos[baseLevel + 1];
			if (nextInfo.hasMission)
			{
				setNext(nextInfo, GetMission(baseLevel + 1, 0), 0, 0);
			}
			else
			{
				setNext(nextInfo, GetChallenger(baseLevel + 1, 0), nextInfo.challengerStartTab, 0);
			}
		}
		else
		{
			// the last challenge of the last scenario
			return;
		}

		goToMenu = nextScenarioID != info.scenarioID || nextTabIndex != tab;
	}

	private void setNext(CampaignInformation info, PlayBox nextPlay, int tabIndex, int buttonIndex)
	{
		next = nextPlay;
		hasNextLevel = true;
		nextScenarioID = info.scenarioID;
		nextTabIndex = tabIndex;
		nextButtonIndex = buttonIndex;
	}
}
