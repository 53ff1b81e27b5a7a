using UnityEngine;

/// <summary>
/// Start panel shown before a play (by Loading and by the NextLevel view): the airport on the map,
/// and the mission text or the challenge with its medal targets.
/// </summary>
public class StartPanelManager : MonoBehaviour {

	public MenuMapManager menuMapManager;

	public GameObject challengerInfoBox;
	public GameObject missionInfoBox;

	public ChallengerResultManager challengerResultManager;

	public UILabelWriter challengerTitle;
	public UILabelWriter challengerText;

	public UILabelWriter missionText;

	public void initFromMission(string scenario, MissionSummary mission, bool animated)
	{
		menuMapManager.initFromAirport(scenario, mission.airport, animated);

		challengerInfoBox.SetActive(false);
		missionInfoBox.SetActive(true);

		missionText.setText(mission.missionDescription, animated);
	}

	public void initFromChallenger(string scenario, ChallengerBase challenger, bool animated)
	{
		menuMapManager.initFromAirport(scenario, challenger.airport, animated);

		challengerInfoBox.SetActive(true);
		missionInfoBox.SetActive(false);

		challengerTitle.setText(Localization.Get("CHALLENGER_TITLE_" + challenger.challengerType), animated);
		challengerText.setText(Localization.Get("CHALLENGER_DESCR_" + challenger.challengerType), animated);

		challengerResultManager.initFromChallenger(challenger, animated);
	}

	/// <summary>
	/// A fast landing shows only its airport; the damage level is picked on the panel around it.
	/// </summary>
	public void initFromFastLand(FastLand fastLand, bool animated)
	{
		menuMapManager.initFromAirport(null, fastLand.airport, animated);

		challengerInfoBox.SetActive(false);
		missionInfoBox.SetActive(false);
	}
}
