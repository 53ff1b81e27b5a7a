/*
 * Tests that the mission catalogue gives one summary per mission of each scenario, with its id,
 * aircraft, title key and airport, and that its success and tried flags come from PlayerPrefs
 * keys. The first test seeds those keys before the catalogue is read. The second shows when the
 * keys are read. A result saved through an entry's SaveTry is visible at once. A key written
 * straight to PlayerPrefs after the catalogue is built is seen only after ResetAll rebuilds it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The campaign's mission catalogue and the progress that played missions saved.</summary>
public class MissionCatalogueTests : GameTest
{
    [Fact]
    public void EachScenarioListsItsMissionsWithTheirSavedSuccessAndTriedFlags()
    {
        // As earlier plays left them: 0001 and 0500 won, 0102 tried and lost.
        new[] { "el_mission_0001_Success", "el_mission_0001_keyTriedAlmostOne", "el_mission_0500_Success",
            "el_mission_0500_keyTriedAlmostOne", "el_mission_0102_keyTriedAlmostOne" }.ToList().ForEach(k => PlayerPrefs.SetInt(k, 1));

        // Scenario 4 has no missions, so its aircraft is null and the inner loop never runs for
        // it.
        int[] missions = { 6, 6, 6, 6, 0, 6, 6 };
        string[] aircraft = { "R340", "R340", "R340", "R340", null, "RU145", "RN123" };
        for (int scenario = 0; scenario < missions.Length; scenario++)
        {
            var list = MissionSummary.getMissions(scenario);
            Assert.Equal(Enumerable.Range(0, missions[scenario]), list.Select(m => m.missionIndex));
            foreach (MissionSummary m in list)
            {
                // The id is the two-digit scenario followed by the two-digit mission index, so
                // scenario 1, mission 2 gives "0102".
                string id = string.Format("{0:00}{1:00}", scenario, m.missionIndex);
                Assert.Equal(id, m.missionId);
                Assert.Equal(aircraft[scenario], m.aircraft);
                Assert.Equal("mission" + id + "_title", m.missionDescription);
                Assert.Equal(m.scenario.airportIdent, m.airport.Ident);
                // Only the keys seeded above with 1 count. Mission 0102 was tried without success,
                // so it is true only in the tried check.
                Assert.Equal(id == "0001" || id == "0500", m.success);
                Assert.Equal(id == "0001" || id == "0500" || id == "0102", m.triedAlmostOne);
            }
        }
        // Scenario 0 spans several airports, listed in mission order.
        Assert.Equal(new[] { "LICJ", "LICJ", "TNCM", "TNCM", "LXGB", "EGBB" }, MissionSummary.getMissions(0).Select(m => m.airport.Ident));
    }

    [Fact]
    public void TheFlagsAreReadWhenTheCatalogueIsBuiltAndOnlyASavedOneIsASuccess()
    {
        // A stored 2 is not a success, so only a saved 1 makes the flag true.
        PlayerPrefs.SetInt("el_mission_0003_Success", 2);
        MissionSummary third = MissionSummary.getMission(0, 3);
        Assert.False(third.success);

        // A result saved through the entry shows at once; one written past it, only in a new catalogue.
        PlayerPrefs.SetInt(third.keySuccess, 1);
        // SaveTry writes the tried key and updates the cached entry at once. It leaves success
        // untouched.
        MissionSummary.getMission(0, 4).SaveTry();
        // The success key written directly just above is not seen, because the cached catalogue
        // read its flags when it was built.
        Assert.False(MissionSummary.getMission(0, 3).success);
        Assert.True(MissionSummary.getMissions(0)[4].triedAlmostOne);
        Assert.False(MissionSummary.getMissions(0)[4].success);
        Assert.Equal(1, PlayerPrefs.GetInt("el_mission_0004_keyTriedAlmostOne"));
        // ResetAll drops the cached catalogue, so the next lookup rereads every flag from
        // PlayerPrefs.
        MissionSummary.ResetAll();
        Assert.True(MissionSummary.getMission(0, 3).success);
        Assert.True(MissionSummary.getMission(0, 4).triedAlmostOne);

        // Scenario 4 has no missions, so the lookup returns null and logs the id it looked for.
        Assert.Null(MissionSummary.getMission(4, 0));
        Assert.True(Logged("Missione non trovata!:0400"));
    }
}
