/*
 * Fills a challenge result panel: the three target labels, an optional last record, a message, and
 * the current record with its medal checks. When animated, the record is counted over
 * animationTime seconds while the checks recolour as it passes each target. Otherwise the record
 * and checks are set at once.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Just a simple scrip to control the results of the challenger.
/// </summary>
public class ChallengerResultManager : MonoBehaviour {
	public UILabelWriter goldLabel;
	public UILabelWriter silverLabel;
	public UILabelWriter bronzeLabel;
	public UILabelWriter currentRecordLabel;
	public UILabelWriter lastRecordLabel;

	public UIWidget goldCheck;
	public UIWidget silverCheck;
	public UIWidget BronzeCheck;
	
	public UILabelWriter message;

	private ChallengerBase challenger;
	private float animationTime=1f;
	private Color successCheckColor=Color.green;
	private Color failCheckColor=Color.gray;

	public void initFromChallenger(ChallengerBase _challenger, bool animated)
	{
		challenger=_challenger;

		goldLabel.setText(challenger.formatValue(challenger.targets.gold),animated);
		silverLabel.setText(challenger.formatValue(challenger.targets.silver),animated);
		bronzeLabel.setText(challenger.formatValue(challenger.targets.bronze),animated);

		if(lastRecordLabel!=null)
		{
			// A userRecord or lastRecord of -1 means none; the last record appears only when it
			// exists and differs from the current one.
			if((challenger.targets.lastRecord!=-1)&&
               (challenger.targets.lastRecord!=challenger.targets.userRecord))
			{
				lastRecordLabel.gameObject.SetActive(true);
                lastRecordLabel.setText(string.Format("{0}", challenger.formatValue(challenger.targets.lastRecord)),animated);
			}else
			{
				lastRecordLabel.gameObject.SetActive(false);
			}
		}

		if(challenger.targets.userRecord==-1)
		{
			message.setText(string.Empty,false);
		}else
		{
			if(challenger.hasGold())
			{
				message.setText(Localization.Get("challenge_perfect"),animated);
			}else
			{
				message.setText(Localization.Get("challenge_retry"),animated);
			}
		}

		// Starting and stopping the coroutine by name lets a later non-animated call cancel a
		// running count. With no record there is nothing to count.
		if((!animated)||(challenger.targets.userRecord==-1))
		{
			StopCoroutine("animate");
			currentRecordLabel.setText(challenger.formatValue(challenger.targets.userRecord),false);
            colorizeCheck(challenger.targets.userRecord);
		}else
		{
			StartCoroutine("animate");
		}
	}

	public IEnumerator animate()
	{
		float time=Time.realtimeSinceStartup;
		// When gold is below silver, the targets shrink toward gold, so the count starts 5% above
		// bronze and runs down. For example, bronze 50 gives a start of 52.5, counting to
		// userRecord. Otherwise it counts up from 0.
		float sign=Mathf.Sign(challenger.targets.gold-challenger.targets.silver);
		float start=0;
		if(sign<0)
		{
			start=challenger.targets.bronze*1.05f;
		}

		float basePos=0f;
		while(basePos<1f)
		{
			basePos=Mathf.Clamp01((Time.realtimeSinceStartup-time)/animationTime);

			float value=Mathf.Lerp(start,challenger.targets.userRecord,basePos);
			currentRecordLabel.setText(challenger.formatValue(value),false);
			colorizeCheck(value);
			yield return new WaitForSeconds(1/30f);
		}

		yield return null;
	}

	public void colorizeCheck(float value)
	{
		// A check turns green when compareValue of the value against that target is positive, and
		// grey otherwise.
		BronzeCheck.color=challenger.compareValue(value,challenger.targets.bronze)>0?successCheckColor:failCheckColor;
		silverCheck.color=challenger.compareValue(value,challenger.targets.silver)>0?successCheckColor:failCheckColor;
		goldCheck.color=challenger.compareValue(value,challenger.targets.gold)>0?successCheckColor:failCheckColor;
	}
}
