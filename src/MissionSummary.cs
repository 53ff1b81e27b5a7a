/*
 * Describes each playable mission and keeps its progress in PlayerPrefs. The private constructors
 * fill in the indexes, scenario, weather and aircraft, build a four-digit id and the PlayerPrefs
 * keys from them, load the saved flags, and look up the title and airport. getAllMissions builds
 * the whole list once and keeps it in a static cache until ResetAll clears it. getMission and
 * getMissions filter that cached list. SaveSuccess and SaveTry update both the fields and
 * PlayerPrefs, then save straight away.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public class MissionSummary
{
    /// <summary>
    /// Group number of the mission. getMissions filters on it, and it gives the first two digits of
    /// missionId.
    /// </summary>
    public int scenarioIndex;
    public int missionIndex;

    /// <summary>
    /// Starts as the R340 constant. Init always overwrites it with the aircraft passed to the
    /// constructor.
    /// </summary>
    public string aircraft = R340;

    public ChallengerScenario scenario;
    public RW_Weather weatherCondition;

    public string missionId;
    /// <summary>
    /// Base PlayerPrefs key. Both flag keys below are built by appending a suffix to it.
    /// </summary>
    public string key;
    public string keySuccess;
    public string keyTriedAlmostOne;
    public string missionDescription;
    /// <summary>
    /// In-memory copies of the saved flags. Init loads them, and the save methods keep them matched
    /// with PlayerPrefs.
    /// </summary>
    public bool success;
    public bool triedAlmostOne;
    public RW_Airport airport;

    /// <summary>
    /// Both constructors are private, so instances exist only through getAllMissions. This overload
    /// uses the R340 aircraft.
    /// </summary>
    private MissionSummary(int _scenarioIndex, int _missionIndex, ChallengerScenario _scenario, RW_Weather _weatherCondition)
    {
        Init(_scenarioIndex, _missionIndex, _scenario, _weatherCondition, R340);
    }

    private MissionSummary(int _scenarioIndex, int _missionIndex, ChallengerScenario _scenario, RW_Weather _weatherCondition, string _aircraft)
    {
        Init(_scenarioIndex, _missionIndex, _scenario, _weatherCondition, _aircraft);
    }

    private void Init(int _scenarioIndex, int _missionIndex, ChallengerScenario _scenario, RW_Weather _weatherCondition, string _aircraft)
    {
        scenarioIndex = _scenarioIndex;
        missionIndex = _missionIndex;
        scenario = _scenario;
        weatherCondition = _weatherCondition;

        // Each index is zero-padded to two digits. For example, scenario 6, mission 0 gives "0600"
        // and key "el_mission_0600". An index of 100 or more would widen the id.
        missionId = String.Format("{0:00}{1:00}", scenarioIndex, missionIndex);
        key = "el_mission_" + missionId;
        keySuccess = key + "_Success";
        keyTriedAlmostOne = key + "_keyTriedAlmostOne";

        // A missing key reads as 0, so a mission never played counts as neither won nor tried. Any
        // stored value other than 1 also reads as false.
        success = PlayerPrefs.GetInt(keySuccess, 0) == 1;
        triedAlmostOne = PlayerPrefs.GetInt(keyTriedAlmostOne, 0) == 1;

        // The title is looked up by a key built from missionId, for example "mission0600_title".
        missionDescription = Localization.Get(String.Format("mission{0}_title", missionId));
        // The airport is found through the scenario's ident, so scenario must not be null when
        // Init runs.
        airport = RW_Main.getAirport(scenario.airportIdent);

        aircraft = _aircraft;
    }

    /// <summary>
    /// Null means the list has not been built yet. After the first build, every call returns this
    /// same list object.
    /// </summary>
    static List<MissionSummary> missionsCache = null;

    /// <summary>
    /// Clearing the cache makes the next getAllMissions build every entry again, which re-reads
    /// each mission's saved flags from PlayerPrefs.
    /// </summary>
    public static void ResetAll()
    {
        missionsCache = null;
    }

    public static List<MissionSummary> getAllMissions()
    {
        // Callers all receive the cached list itself, so changes made to the returned list show up
        // in later calls.
        if (missionsCache != null) return missionsCache;

        missionsCache = new List<MissionSummary>();
        // Entries are added scenario by scenario, with missions 0 to 5 in each. getMissions keeps
        // this insertion order.
        missionsCache.Add(new MissionSummary(0,0,
            new ChallengerScenario("LICJ", false, new ChallengerRelativePosition(true, 0, 700 + 15800, 0, -700)),
            new RW_Weather(4.9f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "LICJ", 0)));
        missionsCache.Add(new MissionSummary(0, 1,
            new ChallengerScenario("LICJ", false, new ChallengerRelativePosition(false, 0, 0, 0, 0)),
            new RW_Weather(6.5f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "LICJ", 0)));
        missionsCache.Add(new MissionSummary(0, 2,
            new ChallengerScenario("TNCM", false, new ChallengerRelativePosition(true, 0, 8000, 0, 0)),
            new RW_Weather(11f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "TNCM", 0)));
        missionsCache.Add(new MissionSummary(0, 3,
            new ChallengerScenario("TNCM", false, new ChallengerRelativePosition(true, 0, 8000, 0, 0)),
            new RW_Weather(9f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 3, 0, "TNCM", 0)));
        missionsCache.Add(new MissionSummary(0, 4,
            new ChallengerScenario("LXGB", false, new ChallengerRelativePosition(true, 0, 8000, 0, 0)),
            new RW_Weather(7f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 2, 0, "LXGB", 0)));
        missionsCache.Add(new MissionSummary(0, 5,
            new ChallengerScenario("EGBB", false, new ChallengerRelativePosition(true, 0, 8000, 0, 0)),
            new RW_Weather(7f, RW_WeatherType.Rain, RW_CloudType.Overcast, 3000, 7, 0, "EGBB", 1)));

        // Like scenario 0, scenarios 1 to 3 use the four-argument constructor and so fly the R340
        // aircraft.
        missionsCache.Add(new MissionSummary(1, 0,
            new ChallengerScenario("ENBO", false, new ChallengerRelativePosition(true, 0, 8000, 0, 0)),
            new RW_Weather(4f, RW_WeatherType.Snow, RW_CloudType.Overcast, 3000, 7, 0, "ENBO", 0, new DateTime(2015, 2, 12))));
        missionsCache.Add(new MissionSummary(1, 1,
            new ChallengerScenario("ENBO", false, new ChallengerRelativePosition(true, 0, 8000, 0, 0)),
            new RW_Weather(7.3f, RW_WeatherType.Clear, RW_CloudType.Broken, 3000, 1, 11, "ENBO", 0)));
        missionsCache.Add(new MissionSummary(1, 2,
            new ChallengerScenario("VTBD", false, new ChallengerRelativePosition(true, 0, 8000, 0, 0)),
            new RW_Weather(5f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 1, 349, "VTBD", 0)));
        missionsCache.Add(new MissionSummary(1, 3,
            new ChallengerScenario("VTBD", false, new ChallengerRelativePosition(true, 0, 8000, 0, 0)),
            new RW_Weather(9f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 1, 9, "VTBD", 0)));
        missionsCache.Add(new MissionSummary(1, 4,
            new ChallengerScenario("VRMM", false, new ChallengerRelativePosition(true, 0, 8000, 0, 0)),
            new RW_Weather(5, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 1, 354, "VRMM", 0)));
        missionsCache.Add(new MissionSummary(1, 5,
            new ChallengerScenario("VRMM", false, new ChallengerRelativePosition(true, 0, 8000, 0, 0)),
            new RW_Weather(17, RW_WeatherType.Clear, RW_CloudType.None, 3000, 1, 270, "VRMM", 0)));

        missionsCache.Add(new MissionSummary(2, 0,
            new ChallengerScenario("OEJN", true, new ChallengerRelativePosition(true, 0, 18000, 0, 0)),
            new RW_Weather(13, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "OEJN", 0)));
        missionsCache.Add(new MissionSummary(2, 1,
            new ChallengerScenario("OEJN", false, new ChallengerRelativePosition(true, 0, 4000, 180, 0)),
            new RW_Weather(5, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "OEJN", 0)));
        missionsCache.Add(new MissionSummary(2, 2,
            new ChallengerScenario("ENBO", false, new ChallengerRelativePosition(true, -15, 10000, 0, 0)),
            new RW_Weather(23, RW_WeatherType.Snow, RW_CloudType.Overcast, 3000, 0, 0, "ENBO", 0, new DateTime(2015, 1, 1))));
        missionsCache.Add(new MissionSummary(2, 3,
            new ChallengerScenario("SPIM", false, new ChallengerRelativePosition(true, 0, 17000, 0, 0)),
            new RW_Weather(2, RW_WeatherType.Rain, RW_CloudType.Overcast, 3000, 0, 0, "SPIM", 2)));
        missionsCache.Add(new MissionSummary(2, 4,
            new ChallengerScenario("RJBB", false, new ChallengerRelativePosition(true, 0, 8000, 0, 0)),
            new RW_Weather(6, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "RJBB", 0)));
        missionsCache.Add(new MissionSummary(2, 5,
            new ChallengerScenario("RJBB", false, new ChallengerRelativePosition(false, 0, 0, 0, 0)),
            new RW_Weather(16, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "RJBB", 0)));

        missionsCache.Add(new MissionSummary(3, 0,
            new ChallengerScenario("HKJK", false, new ChallengerRelativePosition(true, 30, 15000, 30, 0)),
            new RW_Weather(7, RW_WeatherType.Clear, RW_CloudType.Scattered, 3000, 15, 90, "HKJK", 0)));
        missionsCache.Add(new MissionSummary(3, 1,
            new ChallengerScenario("HKJK", false, new ChallengerRelativePosition(false, 0, 0, 0, 0)),
            new RW_Weather(23, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "HKJK", 0)));
        missionsCache.Add(new MissionSummary(3, 2,
            new ChallengerScenario("LEPA", false, new ChallengerRelativePosition(true, 0, 8000, 0, 0)),
            new RW_Weather(7, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "LEPA", 0)));
        missionsCache.Add(new MissionSummary(3, 3,
            new ChallengerScenario("KLAS", false, new ChallengerRelativePosition(true, 0, 2000, 0, 9000)),
            new RW_Weather(15, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "KLAS", 0)));
        missionsCache.Add(new MissionSummary(3, 4,
            new ChallengerScenario("VHHH", false, new ChallengerRelativePosition(true, 30, 13500, 30, 0)),
            new RW_Weather(6, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "VHHH", 0)));
        missionsCache.Add(new MissionSummary(3, 5,
            new ChallengerScenario("LEPA", false, new ChallengerRelativePosition(true, 35, 13000, 20, 0)),
            new RW_Weather(19, RW_WeatherType.Fog, RW_CloudType.Overcast, 3000, 0, 0, "LEPA", 0)));

        // Scenario 4 has no entries: getMissions(4) returns an empty list, and getMission(4, n)
        // logs an error and returns null. Scenario 5 passes RU145 as the aircraft.
        missionsCache.Add(new MissionSummary(5, 0,
            new ChallengerScenario("EPWA", false, new ChallengerRelativePosition(false, 0, 0, 0, 0)),
            new RW_Weather(10, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 90, "EPWA", 0), RU145));
        missionsCache.Add(new MissionSummary(5, 1,
            new ChallengerScenario("KSEA", false, new ChallengerRelativePosition(true, 35, 30000, 45, 6500)),
            new RW_Weather(6, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "KSEA", 0), RU145));
        missionsCache.Add(new MissionSummary(5, 2,
            new ChallengerScenario("KSEA", false, new ChallengerRelativePosition(false, 0, 0, 0, 0)),
            new RW_Weather(16.5f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "KSEA", 0), RU145));
        missionsCache.Add(new MissionSummary(5, 3,
            new ChallengerScenario("LFMN", true, new ChallengerRelativePosition(true, -34, 16000, 158 + 180, 1500)),
            new RW_Weather(15, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "LFMN", 0), RU145));
        missionsCache.Add(new MissionSummary(5, 4,
            new ChallengerScenario("LFMN", false, new ChallengerRelativePosition(false, 0, 0, 0, 0)),
            new RW_Weather(23, RW_WeatherType.Clear, RW_CloudType.None, 3000, 10, 80, "LFMN", 0), RU145));
        missionsCache.Add(new MissionSummary(5, 5,
            new ChallengerScenario("LXGB", false, new ChallengerRelativePosition(true, 35, 13000, 20, 0)),
            new RW_Weather(14, RW_WeatherType.Fog, RW_CloudType.Overcast, 3000, 0, 0, "LXGB", 0), RU145));

       // Scenario 6 passes RN123 as the aircraft.
       missionsCache.Add(new MissionSummary(6, 0,
            new ChallengerScenario("OOMS", false, new ChallengerRelativePosition(false, 186.3f, 2783.31f, 0, 0)),
            new RW_Weather(6.5f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 7, 90, "OOMS", 0), RN123));
        missionsCache.Add(new MissionSummary(6, 1,
            new ChallengerScenario("MIZONE4", true, new ChallengerRelativePosition(true, 45, 15000, 150, 0)),
            new RW_Weather(7, RW_WeatherType.Clear, RW_CloudType.None, 3000, 7, 88, "MIZONE4", 0), RN123));
        missionsCache.Add(new MissionSummary(6, 2,
            new ChallengerScenario("KSMF", false, new ChallengerRelativePosition(true, 0, 5500, 0, 0)),
            new RW_Weather(23, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "KSMF", 0), RN123));
        missionsCache.Add(new MissionSummary(6, 3,
            new ChallengerScenario("NCRG", false, new ChallengerRelativePosition(true, 0, 9000, 0, 0)),
            new RW_Weather(9, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "NCRG", 0), RN123));
        missionsCache.Add(new MissionSummary(6, 4,
            new ChallengerScenario("ENBO", false, new ChallengerRelativePosition(true, 30, 18500, 30, 0)),
            new RW_Weather(3, RW_WeatherType.Snow, RW_CloudType.Overcast, 3000, 13, 90, "ENBO", 0), RN123));
        missionsCache.Add(new MissionSummary(6, 5,
            new ChallengerScenario("LEPA", false, new ChallengerRelativePosition(false, 0, 0, 0, 0)),
            new RW_Weather(14, RW_WeatherType.Fog, RW_CloudType.Overcast, 3000, 0, 0, "LEPA", 0), RN123));
        
        return missionsCache;
    }

    public static MissionSummary getMission(int _scenario, int _mission)
    {
        try
        {
            // First throws InvalidOperationException when nothing matches, and the catch below
            // handles that. If two entries shared both indexes, the one added first would be
            // returned.
            return getAllMissions().Where(a => a.scenarioIndex == _scenario && a.missionIndex == _mission).First();
        }
        catch (InvalidOperationException)
        {
            // Reports the missing id in the same zero-padded form as missionId.
            Debug.LogError("Missione non trovata!:" + String.Format("{0:00}{1:00}", _scenario, _mission));
        }
        // Reached only when no mission matched, so callers must handle null for unknown index
        // pairs.
        return null;
    }

    public static List<MissionSummary> getMissions(int scenarioIndex)
    {
        // Builds a new list on each call, filtered and kept in insertion order. An unknown
        // scenario gives an empty list, not null.
        return getAllMissions().Where(a => a.scenarioIndex == scenarioIndex).ToList();
    }

    /// <summary>
    /// A success also counts as a try, so both flags and both keys are set.
    /// </summary>
    public void SaveSuccess()
    {
        this.success = true;
        this.triedAlmostOne = true;

        PlayerPrefs.SetInt(keySuccess, 1);
        PlayerPrefs.SetInt(keyTriedAlmostOne, 1);
        // Writes the changed prefs to storage now rather than leaving them to be written later.
        PlayerPrefs.Save();
    }

    public void SaveTry()
    {
        // Only the tried flag changes, so an earlier success stays stored.
        this.triedAlmostOne = true;
        PlayerPrefs.SetInt(keyTriedAlmostOne, 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Aircraft identifiers. R340 is also the default used by the field initializer and the
    /// four-argument constructor.
    /// </summary>
    const string R340 = "R340";
    const string RU145 = "RU145";
    const string RN123 = "RN123";
}
