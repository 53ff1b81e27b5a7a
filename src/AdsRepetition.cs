/*
 * Decides whether an ad with a given tag may show now, following a schedule of stages written as
 * "minutes:count" pairs joined by semicolons. Each stage waits its minutes from a stored time,
 * then allows count shows. The last of those shows moves on to the next stage and restarts the
 * clock. Progress is kept in PlayerPrefs under keys that start with the tag, so it outlasts a
 * restart and is shared by every object with the same tag. A parse error is reported to
 * Crashlytics and gives null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdsRepetition
{
    /// <summary>
    /// Minutes that must pass from the stored time before this stage allows a show.
    /// </summary>
    public float minute = 30;
    /// <summary>
    /// Shows the stage allows; the last one advances the stage, and zero allows none.
    /// </summary>
    public int occurs = 1;

    /// <summary>
    /// Reads "minutes:count", e.g. "30:1" gives 30 minutes and one show; a missing count or a null
    /// string lands in the catch, which returns null.
    /// </summary>
    public static AdsRepetition Parse(string rep)
    {
        try
        {
            var sr = rep.Split(new []{':'},StringSplitOptions.RemoveEmptyEntries);
            return new AdsRepetition
            {
                minute = float.Parse(sr[0], Master.SysCulture),
                occurs = Int32.Parse(sr[1])
            };

        }
        catch (Exception e)
        {
            Fabric.Crashlytics.Crashlytics.RecordCustomException("AdsRepetition parse error", e.Message, e.StackTrace);
            return null;
        }
    }
}


public class AdsRepetitions
{

    public string tag;
    public List<AdsRepetition> repetitions = new List<AdsRepetition>();


    /// <summary>
    /// Default schedule: one show after 30 minutes, then one show on every call.
    /// </summary>
    public AdsRepetitions(string _tag)
    {
        tag = _tag;
        repetitions.Add(AdsRepetition.Parse("30:1"));
        repetitions.Add(AdsRepetition.Parse("0:1"));
    }

    public static AdsRepetitions Parse(string tag,string rep)
    {
        try
        {
            var sr = rep.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            // The constructor's defaults are discarded; the parsed list replaces them, and a bad
            // entry (reported by AdsRepetition.Parse) is left out.
            var repetition = new AdsRepetitions(tag);
            repetition.tag = tag;
            var repetitions = new List<AdsRepetition>();
            foreach (var s in sr)
            {
                var r = AdsRepetition.Parse(s);
                if (r != null)
                    repetitions.Add(r);
            }
            repetition.repetitions = repetitions;
            return repetition;
        }
        catch (Exception e)
        {
            Fabric.Crashlytics.Crashlytics.RecordCustomException("AdsRepetitions parse error", e.Message, e.StackTrace);
            return null;
        }
    }

    public bool canShow()
    {
        // Stage index; past the end of the list, the last stage repeats.
        var rep = PlayerPrefs.GetInt(tag + "current_repetition", 0);
        // An empty schedule never shows.
        if (repetitions.Count == 0)
            return false;
        AdsRepetition currentRep = repetitions[repetitions.Count-1];
        if (rep < repetitions.Count)
        {
            currentRep = repetitions[rep];
        }

        var curr_show = PlayerPrefs.GetInt(tag + "_current_show_in_repetition", 0);
        curr_show++;


        if (!PlayerPrefs.HasKey(tag+"_date_last_show"))
        {
            PlayerPrefs.SetString(tag+"_date_last_show", DateTime.Now.Ticks.ToString());
        }

        var date_last_show = new DateTime(long.Parse( PlayerPrefs.GetString(tag+"_date_last_show", DateTime.Now.Ticks.ToString())));

        // With "10:2", the first call only stores the time and returns false; after 10 minutes a
        // call returns true and saves the counter at 1, and the next call advances the stage,
        // resets counter and clock, and also returns true.
        if ( DateTime.Now >= date_last_show.AddMinutes(currentRep.minute  ) )
        {
            if (curr_show < currentRep.occurs)
            {
                PlayerPrefs.SetInt(tag + "_current_show_in_repetition", curr_show);
                Debug.LogFormat("REPETITION ADS - tag:{0} min:{1} rep:{2} TIME OK - REP:OK ", tag, currentRep.minute,currentRep.occurs);
                return true;
            }
            PlayerPrefs.SetInt(tag + "current_repetition", rep+1);
            PlayerPrefs.SetInt(tag + "_current_show_in_repetition", 0);
            PlayerPrefs.SetString(tag + "_date_last_show", DateTime.Now.Ticks.ToString());
            Debug.LogFormat("REPETITION ADS - tag:{0} min:{1} rep:{2} TIME OK - REP:{3} ", tag, currentRep.minute, currentRep.occurs, currentRep.occurs != 0);
            return currentRep.occurs != 0;
        }
        Debug.LogFormat("REPETITION ADS - tag:{0} min:{1} rep:{2} TIME:KO", tag, currentRep.minute, currentRep.occurs);
        return false;
    }

}
