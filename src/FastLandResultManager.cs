using UnityEngine;

/// <summary>
/// The result box of a fast landing, on the Win and End views: the points of this landing (the
/// damage level's points, the time bonus and their total; all zero for a failed one), the last
/// ten landings (FastLand.getLandsPointReports, newest first), the best total and, after a landing
/// that raised it, the new-record mark.
/// </summary>
public class FastLandResultManager : MonoBehaviour {
	public UILabel levelPointLabel;
	public UILabel timeBonusLabel;
	public UILabel totalPointLabel;
	public UILabel lastLandsLabel1;
	public UILabel lastLandsLabel2;
	public UILabel bestScoreLabel;
	public GameObject newRecord;

	public void InitForSuccessLanding()
	{
		FastLand fastLand = Master.currentPlayBox.fastland;
		showPoints(fastLand, fastLand.levelPoint, fastLand.timeBonus, fastLand.totalPoint, fastLand.NewRecord);
	}

	public void InitForFailLanding()
	{
		FastLand fastLand = Master.currentPlayBox.fastland;
		showPoints(fastLand, 0, 0, 0, false);
	}

	private void showPoints(FastLand fastLand, int levelPoint, int timeBonus, int totalPoint, bool isNewRecord)
	{
		levelPointLabel.text = fastLand.formatPoint(levelPoint);
		timeBonusLabel.text = fastLand.formatPoint(timeBonus);
		totalPointLabel.text = fastLand.formatPoint(totalPoint);

		FastLand.FastLandReportStrings reports = fastLand.getLandsPointReports();
		lastLandsLabel1.text = reports.col1;
		lastLandsLabel2.text = reports.col2;

		bestScoreLabel.text = FastLand.getFormattedBestPoint();
		newRecord.SetActive(isNewRecord);
	}
}
