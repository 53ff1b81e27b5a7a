/*
 * Defines a fixed catalogue of flight challenges and the rules for ranking, showing and scoring a
 * player's result on each. getAllChallengers builds every challenge once into a static cache. Each
 * constructor runs Init, which takes a numeric index from the ID, reads the stored personal record
 * from PlayerPrefs under a key made from the ID, and looks up the airport. A record is a raw float
 * where -1 means no attempt; the challenge type decides whether lower or higher wins, how the
 * value is displayed and how it becomes an integer leaderboard score. Stars come from comparing a
 * value with three targets, and SaveLastValue writes a record locally and, for online challenges
 * with a signed-in user, to Unity's Social leaderboard. ResetAll drops the cache so the next
 * lookup rebuilds every instance and rereads stored records.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

#pragma warning disable CS0618

/// <summary>
/// One challenge: its type, time limit, starting aircraft state, scenario, weather, medal targets
/// and the player's stored record, plus static helpers over the whole catalogue. All four
/// constructors delegate to Init with the same argument order, so any field Init sets is ready once
/// construction returns. A challenger's numbers are raw simulation values (seconds, meters, meters
/// per second or points), and unit conversion happens only when formatting or scoring.
/// </summary>
public class ChallengerBase
{
    /// <summary>
    /// Kind of task a challenge sets. The type alone selects the display unit in formatValue, the
    /// integer scaling in scoredValue and, in compareValue and getBestOf, whether the lower or the
    /// higher value wins. The integers are fixed explicitly, so reordering the members would not
    /// change their numeric values.
    /// </summary>
    public enum ChallengerType
    {
        /// <summary>
        /// Lower wins; meters shown as feet (value / 0.3048) and scored in hundredths of a foot.
        /// </summary>
        HitPoint = 0,
        /// <summary>
        /// Lower wins; handled exactly like HitPoint in every switch here.
        /// </summary>
        ShorterLand = 1,
        /// <summary>
        /// Lower wins; the value is seconds, shown as mm:ss.fff and scored as whole seconds times
        /// 100.
        /// </summary>
        FastLand = 2,
        /// <summary>
        /// Lower wins; shown with an ft/s label after dividing by 0.3048, but scored in the same
        /// branch as the feet types.
        /// </summary>
        SoftLand = 3,
        /// <summary>
        /// Lower wins; a time type, formatted and scored like FastLand.
        /// </summary>
        FastTimeTakeOff = 4,
        /// <summary>
        /// Lower wins; a distance in meters shown as feet.
        /// </summary>
        FastTakeOff = 5,
        /// <summary>
        /// Higher wins; meters shown as feet, so the targets for this type are listed in descending
        /// order.
        /// </summary>
        HighPoint = 6,
        /// <summary>
        /// Higher wins; meters per second shown as knots (value / 0.514444) and scored in
        /// hundredths of a knot.
        /// </summary>
        FastSpeed = 7,
        /// <summary>
        /// Higher wins; meters shown as feet.
        /// </summary>
        LateTakeOff = 8,
        /// <summary>
        /// Higher wins; plain points, shown with N0 and scored as the truncated value with no extra
        /// scaling.
        /// </summary>
        FlyPath = 9,
        /// <summary>
        /// Higher wins; meters shown as nautical miles (value / 1852) and scored in hundredths of a
        /// nautical mile.
        /// </summary>
        LowFly = 10,
        /// <summary>
        /// Higher wins; handled exactly like LowFly.
        /// </summary>
        Planing = 11,
        /// <summary>
        /// Lower wins; a time type.
        /// </summary>
        TakeOffAndLanding = 12,
        /// <summary>
        /// Lower wins; meters shown as feet.
        /// </summary>
        HedgeHopping = 13,
        /// <summary>
        /// Higher wins; plain points, handled like FlyPath.
        /// </summary>
        LandingCompetition = 14,
        /// <summary>
        /// Lower wins; a time type, used with the longest time limit in the catalogue.
        /// </summary>
        Airport2Airport = 15,
        /// <summary>
        /// Lower wins; a time type.
        /// </summary>
        StopHere = 16,
        /// <summary>
        /// Higher wins; meters shown as feet.
        /// </summary>
        Wheeling = 17,
        /// <summary>
        /// Lower wins; a time type.
        /// </summary>
        Slalom = 18,
        /// <summary>
        /// Lower wins; meters shown as feet, with the same targets HedgeHopping uses.
        /// </summary>
        CloseCall = 19,
    }

    /// <summary>
    /// Four-character ID such as "0412": the first two digits pick the group that getChallengers
    /// and getChallenger match on, the digits after them become index, and the whole ID forms the
    /// PlayerPrefs key.
    /// </summary>
    public string challengerID;
    /// <summary>
    /// Number parsed from the ID after its first two characters, so "0412" gives 12 and "0007"
    /// gives 7.
    /// </summary>
    public int index;
    /// <summary>
    /// Field default is always overwritten by Init; the three shorter constructors pass "R340"
    /// themselves, and only the full constructor lets a catalogue entry choose another aircraft.
    /// </summary>
    public string aircraft = "R340";
    /// <summary>
    /// Drives the branch taken in compareValue, formatValue and scoredValue for this instance.
    /// </summary>
    public ChallengerType challengerType;
    /// <summary>
    /// Variant number stored exactly as passed; catalogue entries use values from 0 to 3.
    /// </summary>
    public int subType;
    /// <summary>
    /// When true, Init picks a leaderboard entry for the ID and SaveLastValue reports scores
    /// through Social; every other catalogue entry passes false or takes the default false.
    /// </summary>
    public bool isOnline;
    /// <summary>
    /// Field default is replaced by Init; catalogue entries use values from 40 up to 960.
    /// </summary>
    public float timeLimit = 10;
    /// <summary>
    /// Field initializers run before any constructor body, so this default state exists only until
    /// Init assigns the passed state over it.
    /// </summary>
    public ChallengerAircraftState aircraftState = new ChallengerAircraftState(true);
    /// <summary>
    /// RW_Weather.GetRandom() runs for every new instance as a field initializer, before Init
    /// replaces the field with the weather passed in.
    /// </summary>
    public RW_Weather weatherCondition = RW_Weather.GetRandom();
    /// <summary>
    /// PlayerPrefs key for the stored record: a fixed prefix plus challengerID. SaveLastValue also
    /// uses it as the leaderboard ID given to Social.ReportScore.
    /// </summary>
    private string challengerSign;
    /// <summary>
    /// Set by Init only when isOnline is true; an online ID without a case in Init's switch leaves
    /// it null.
    /// </summary>
    private string googleLeaderboardId;

    /// <summary>
    /// Holds at least the airport ident that Init uses to look up airport.
    /// </summary>
    public ChallengerScenario scenario;
    /// <summary>
    /// Medal thresholds plus the player's values: userRecord (the stored best, -1 if none),
    /// lastRecord (the stored value at construction) and lastPlay (read by
    /// startsAcquiredForLastPlay).
    /// </summary>
    public ChallengerTargets targets;
    /// <summary>
    /// Looked up once in Init from scenario.airportIdent; it is not refreshed if the scenario
    /// changes later.
    /// </summary>
    public RW_Airport airport;
    static Dictionary<string, int> kx;

    /// <summary>
    /// Shortest form: subtype 0, offline and aircraft "R340"; used by most of the early catalogue
    /// entries.
    /// </summary>
    public ChallengerBase(ChallengerType _challengerType, float _timeLimit,
                          ChallengerAircraftState _aircraftState,
                          ChallengerScenario _scenario, RW_Weather _weatherCondition,
                          ChallengerTargets _targets, String _id)
    {
        Init(_challengerType, _timeLimit, _aircraftState, _scenario, _weatherCondition,
             _targets, _id, 0, false, "R340");

    }
    /// <summary>
    /// Adds the subtype; the challenger stays offline with aircraft "R340".
    /// </summary>
    public ChallengerBase(ChallengerType _challengerType, float _timeLimit,
                          ChallengerAircraftState _aircraftState,
                          ChallengerScenario _scenario, RW_Weather _weatherCondition,
                          ChallengerTargets _targets, String _id, int _subtype)
    {
        Init(_challengerType, _timeLimit, _aircraftState, _scenario, _weatherCondition,
             _targets, _id, _subtype, false, "R340");
    }

    /// <summary>
    /// Adds the online flag; the six catalogue entries that pass true go through this form, all
    /// with aircraft "R340".
    /// </summary>
    public ChallengerBase(ChallengerType _challengerType, float _timeLimit,
                          ChallengerAircraftState _aircraftState,
                          ChallengerScenario _scenario, RW_Weather _weatherCondition,
                          ChallengerTargets _targets, String _id, int _subtype, bool _isOnline)
    {
        Init(_challengerType, _timeLimit, _aircraftState, _scenario, _weatherCondition,
             _targets, _id, _subtype, _isOnline, "R340");
    }

    /// <summary>
    /// Full form, which later catalogue groups use to name a different aircraft; subType and
    /// isOnline must be spelled out even when they are 0 and false.
    /// </summary>
    public ChallengerBase(ChallengerType _challengerType, float _timeLimit,
                          ChallengerAircraftState _aircraftState,
                          ChallengerScenario _scenario, RW_Weather _weatherCondition,
                          ChallengerTargets _targets, String _id, int _subtype, bool _isOnline, string _aircraft)
    {
        Init(_challengerType, _timeLimit, _aircraftState, _scenario, _weatherCondition,
             _targets, _id, _subtype, _isOnline, _aircraft);
    }

    /// <summary>
    /// Shared static catalogue: null means not built yet. Every caller of getAllChallengers
    /// receives this same list, so a change to one challenger's targets is visible everywhere until
    /// ResetAll clears the field.
    /// </summary>
    static List<ChallengerBase> challengerCache = null;

    /// <summary>
    /// Fills every field from its arguments, in an order that matters: index, challengerSign and
    /// the PlayerPrefs read all depend on challengerID, and the airport lookup needs scenario to be
    /// set first. _id must be longer than two characters with only digits after the first two, or
    /// Int32.Parse throws; _scenario and _targets must not be null.
    /// </summary>
    public void Init(ChallengerType _challengerType, float _timeLimit,
                     ChallengerAircraftState _aircraftState,
                     ChallengerScenario _scenario, RW_Weather _weatherCondition,
                     ChallengerTargets _targets, String _id, int _subtype, bool _isOnline, string _aircraft)
    {
        aircraft = _aircraft;
        challengerID = _id;
        // Invariant culture keeps the parse independent of the device locale; "0412" becomes "12"
        // and then 12.
        index = Int32.Parse(challengerID.Substring(2), CultureInfo.InvariantCulture);
        challengerType = _challengerType;
        timeLimit = _timeLimit;
        aircraftState = _aircraftState;
        scenario = _scenario;
        weatherCondition = _weatherCondition;
        targets = _targets;
        subType = _subtype;
        isOnline = _isOnline;
        // The key depends only on the ID, so two challengers built with the same ID would read and
        // write the same stored record.
        challengerSign = "grp.extremelandings.challenge_" + challengerID;
        // PlayerPrefs returns -1 when the key has never been written, which is the no-attempt
        // marker that compareValue, formatValue and triedAlmostOne test for. userRecord and
        // lastRecord both start from the same stored value.
        targets.lastRecord = targets.userRecord = PlayerPrefs.GetFloat(challengerSign, -1);
        // Runs once per construction, so every getAllChallengers rebuild repeats each airport
        // lookup.
        airport = RW_Main.getAirport(scenario.airportIdent);
        // Leaderboard IDs are chosen only for online challengers; offline ones keep
        // googleLeaderboardId at its default null.
        if (isOnline)
        {
            // Six IDs have a case here, and they are exactly the six catalogue entries built with
            // isOnline true; any other online ID falls to default and gets null.
            switch (challengerID)
            {
                case "0100":
                    googleLeaderboardId = "LEADERBOARD_ID_0100";
                    break;
                case "0200":
                    googleLeaderboardId = "LEADERBOARD_ID_0200";
                    break;
                case "0300":
                    googleLeaderboardId = "LEADERBOARD_ID_0300";
                    break;
                case "0400":
                    googleLeaderboardId = "LEADERBOARD_ID_0400";
                    break;
                case "0401":
                    googleLeaderboardId = "LEADERBOARD_ID_0401";
                    break;
                case "0402":
                    googleLeaderboardId = "LEADERBOARD_ID_0402";
                    break;
                default:
                    googleLeaderboardId = null;
                    break;
            }
        }
    }

    /// <summary>
    /// Formats with this challenger's own type; the static overload does the work.
    /// </summary>
    public String formatValue(float value)
    {
        return formatValue(value, challengerType);
    }

    /// <summary>
    /// Best stored record across all challengers of one type, as display text. Lower-is-better
    /// types take the minimum and the rest the maximum, using the same twelve-type split as
    /// compareValue. Example: two FastLand records, 95 and 88, give 88, shown as "01:28.000". If no
    /// challenger of the type has a record, best stays -1 and the type's dash placeholder comes
    /// back.
    /// </summary>
    public static String getBestOf(ChallengerType challengerType)
    {
        float best = -1f;
        // Goes through getAllChallengers, so the first call builds the cache and reads
        // PlayerPrefs; triedAlmostOne drops every challenger whose userRecord is still -1.
        var list = ChallengerBase.getAllChallengers().Where(a => a.challengerType == challengerType && a.triedAlmostOne);
        // Where never returns null, so the Count() test is what separates the empty case; Count()
        // walks the filtered sequence once and the foreach below walks it again.
        if (list != null && list.Count() > 0)
        {
            // The case labels match the lower-is-better list in compareValue; HighPoint,
            // FastSpeed, LateTakeOff, FlyPath, LowFly, Planing, LandingCompetition and Wheeling
            // reach default.
            switch (challengerType)
            {
                case ChallengerType.HitPoint:
                case ChallengerType.ShorterLand:
                case ChallengerType.FastLand:
                case ChallengerType.SoftLand:
                case ChallengerType.FastTimeTakeOff:
                case ChallengerType.FastTakeOff:
                case ChallengerType.TakeOffAndLanding:
                case ChallengerType.HedgeHopping:
                case ChallengerType.Airport2Airport:
                case ChallengerType.StopHere:
                case ChallengerType.Slalom:
                case ChallengerType.CloseCall:
                    // Starting at float.MaxValue means the first real record always replaces it;
                    // the list is known to be non-empty here.
                    best = float.MaxValue;
                    foreach (var aa in list)
                    {
                        if (aa.targets.userRecord < best)
                        {
                            best = aa.targets.userRecord;
                        }
                    }
                    break;
                default:
                    // float.MinValue is the most negative float, so any record, even a negative
                    // one, replaces it.
                    best = float.MinValue;
                    foreach (var aa in list)
                    {
                        if (aa.targets.userRecord > best)
                        {
                            best = aa.targets.userRecord;
                        }
                    }
                    break;
            }

        }

        // Formatting happens on every path, including the -1 left in place when nothing qualified.
        return formatValue(best, challengerType);
    }

    /// <summary>
    /// Turns a raw record into display text. Each branch first maps exactly -1 to a dash
    /// placeholder, then converts: seconds to mm:ss.fff, meters per second to knots, meters to
    /// nautical miles or feet, and points to a whole number. Every named ChallengerType has a case,
    /// so default is reached only by an integer cast to the enum outside its members, which prints
    /// the raw value with two decimals.
    /// </summary>
    public static String formatValue(float value, ChallengerType challengerType)
    {
        switch (challengerType)
        {
            case ChallengerType.FastLand:
            case ChallengerType.FastTimeTakeOff:
            case ChallengerType.TakeOffAndLanding:
            case ChallengerType.Airport2Airport:
            case ChallengerType.StopHere:
            case ChallengerType.Slalom:
                // Only exactly -1 shows the placeholder; any other negative value goes through the
                // arithmetic below.
                if (value == -1)
                {
                    return "--:--.--";
                }
                // Example 75.5: minutes = 1, seconds = 75.5 % 60 = 15, milliseconds = 0.5 × 1000 =
                // 500, giving "01:15.500". The casts truncate rather than round, and minutes are
                // not capped, so 3600 shows as "60:00.000".
                int minutes = (int)(value / 60);
                int seconds = (int)(value % 60);
                int milliseconds = (int)((value % 1) * 1000);
                // No culture is passed here; the placeholders hold integers padded with zeros, and
                // the colon and dot sit outside them as literal text, so the result looks the same
                // in every locale.
                return String.Format("{0:00}:{1:00}.{2:000}", minutes, seconds, milliseconds);
            case ChallengerType.FastSpeed:
                if (value == -1)
                {
                    return "--.-- kn";
                }
                // Divides by 0.514444 meters per second per knot: 128.61 gives about 250.00 kn. N2
                // adds group separators and two decimals in Master.AppCulture's style.
                return String.Format(Master.AppCulture, "{0:N2} kn", value / 0.514444f);
            case ChallengerType.LowFly:
            case ChallengerType.Planing:
                if (value == -1)
                {
                    return "--.-- nm";
                }
                // 1852 meters per nautical mile: 18520 gives "10.00 nm" and 9260 gives "5.00 nm",
                // with separators from Master.AppCulture.
                return String.Format(Master.AppCulture, "{0:N2} nm", value / 1852f);
            case ChallengerType.HitPoint:
            case ChallengerType.ShorterLand:            
            case ChallengerType.FastTakeOff:
            case ChallengerType.HighPoint:
            case ChallengerType.LateTakeOff:
            case ChallengerType.HedgeHopping:
            case ChallengerType.Wheeling:
            case ChallengerType.CloseCall:
                if (value == -1)
                {
                    return "--.-- ft";
                }
                // 0.3048 meters per foot: 30.48 gives "100.00 ft" and 9144 gives 30000 ft with the
                // culture's group separator.
                return String.Format(Master.AppCulture, "{0:N2} ft", value / 0.3048f);
            case ChallengerType.SoftLand:
                if (value == -1)
                {
                    return "--.-- ft/s";
                }
                // Same division as the feet branch under a per-second label: 3.048 gives "10.00
                // ft/s".
                return String.Format(Master.AppCulture, "{0:N2} ft/s", value / 0.3048f);
            case ChallengerType.FlyPath:
            case ChallengerType.LandingCompetition:
                if (value == -1)
                {
                    return "------ pt";
                }
                // N0 rounds to a whole number and keeps group separators; points are never
                // converted.
                return String.Format(Master.AppCulture, "{0:N0} pt", value);
            default:
                // Values outside the named members print the raw number with two decimals and no
                // unit or placeholder.
                return String.Format(Master.AppCulture, "{0:N2}", value);
        }
    }

    /// <summary>
    /// Integer form of a record for leaderboard reporting, in hundredths of the display unit for
    /// most types. Time types truncate to whole seconds before multiplying, so 75.9 gives 7500, not
    /// 7590; unit types convert, scale by 100 and then truncate. Point types keep the truncated raw
    /// value. Every non-time branch maps -1 to 0.
    /// </summary>
    public static long scoredValue(float value, ChallengerType challengerType)
    {
        switch (challengerType)
        {
            case ChallengerType.FastLand:
            case ChallengerType.FastTimeTakeOff:
            case ChallengerType.TakeOffAndLanding:
            case ChallengerType.Airport2Airport:
            case ChallengerType.StopHere:
            case ChallengerType.Slalom:
                // The time branch has no -1 test, so a -1 record becomes -100 here.
                return ((long)value) * 100;
            case ChallengerType.FastSpeed:
                if (value == -1)
                {
                    return 0;
                }
                // 100 m/s: 100 / 0.514444 = 194.384..., times 100 = 19438.4, cast to 19438.
                return (long)(value / 0.514444f * 100);
            case ChallengerType.LowFly:
            case ChallengerType.Planing:
                if (value == -1)
                {
                    return 0;
                }
                // 9260 m: 9260 / 1852 = 5, times 100 = 500.
                return (long)(value / 1852f * 100);
            case ChallengerType.HitPoint:
            case ChallengerType.ShorterLand:
            case ChallengerType.SoftLand:
            case ChallengerType.FastTakeOff:
            case ChallengerType.HighPoint:
            case ChallengerType.LateTakeOff:
            case ChallengerType.HedgeHopping:
            case ChallengerType.Wheeling:
            case ChallengerType.CloseCall:
                if (value == -1)
                {
                    return 0;
                }
                // SoftLand is scored here with the feet types even though formatValue gives it its
                // own label; 30.48 becomes about 100 ft and about 10000, and the cast truncates
                // any float error downward.
                return (long)(value / 0.3048f * 100);
            case ChallengerType.FlyPath:
            case ChallengerType.LandingCompetition:
                if (value == -1)
                {
                    return 0;
                }
                // The cast truncates toward zero: 18000.7 points reports as 18000.
                return (long)(value);
            default:
                // Same handling as the time types for values outside the named members.
                return ((long)value) * 100;
        }
    }

    /// <summary>
    /// Stars (0 to 3) earned by targets.lastPlay rather than by the stored record. Gold is tested
    /// first, so a value better than gold returns 3 without testing the lower tiers.
    /// </summary>
    public int startsAcquiredForLastPlay
    {
        get
        {
            if (hasGold(targets.lastPlay))
                return 3;
            if (hasSilver(targets.lastPlay))
                return 2;
            if (hasBronze(targets.lastPlay))
                return 1;

            // Also the result when lastPlay is -1, because compareValue ranks -1 below any target.
            return 0;
        }
    }

    /// <summary>
    /// Same ladder applied to targets.userRecord. Example: FastLand targets 90/100/120 and a record
    /// of 95: 95 does not beat 90, it does beat 100, so the result is 2.
    /// </summary>
    public int starsAcquired
    {
        get
        {
            if (hasGold())
                return 3;
            if (hasSilver())
                return 2;
            if (hasBronze())
                return 1;

            return 0;
        }
    }

    /// <summary>
    /// Uses compareValue, so a record beats a threshold only when it is strictly better: a value
    /// equal to the target returns false because CompareTo gives 0.
    /// </summary>
    public bool hasBronze()
    {
        return compareValue(targets.userRecord, targets.bronze) > 0;
    }
    public bool hasSilver()
    {
        return compareValue(targets.userRecord, targets.silver) > 0;
    }
    public bool hasGold()
    {
        return compareValue(targets.userRecord, targets.gold) > 0;
    }

    /// <summary>
    /// Overloads that test a given value, such as lastPlay, instead of the stored record, with the
    /// same strict comparison.
    /// </summary>
    public bool hasBronze(float last)
    {
        return compareValue(last, targets.bronze) > 0;
    }
    public bool hasSilver(float last)
    {
        return compareValue(last, targets.silver) > 0;
    }
    public bool hasGold(float last)
    {
        return compareValue(last, targets.gold) > 0;
    }

    /// <summary>
    /// Returns a positive number when a beats b for this challenger's type, a negative one when it
    /// loses and zero when they are equal. A -1 in a is tested first and always loses, so two -1
    /// values give -1; a -1 in b against any real a gives 1. For the twelve lower-is-better types
    /// the operands are swapped: a = 95, b = 100 gives 100.CompareTo(95) = 1, so 95 wins.
    /// </summary>
    public int compareValue(float a, float b)
    {
        if (a == -1)
            return -1;
        if (b == -1)
            return 1;
        switch (challengerType)
        {
            case ChallengerType.HitPoint:
            case ChallengerType.ShorterLand:
            case ChallengerType.FastLand:
            case ChallengerType.SoftLand:
            case ChallengerType.FastTimeTakeOff:
            case ChallengerType.FastTakeOff:
            case ChallengerType.TakeOffAndLanding:
            case ChallengerType.HedgeHopping:
            case ChallengerType.Airport2Airport:
            case ChallengerType.StopHere:
            case ChallengerType.Slalom:
            case ChallengerType.CloseCall:
                // Swapping the operands turns "smaller is better" into a positive result, so
                // callers can test "> 0" for every type.
                return b.CompareTo(a);
            default:
                // HighPoint, FastSpeed, LateTakeOff, FlyPath, LowFly, Planing, LandingCompetition
                // and Wheeling land here, where the larger value wins.
                return a.CompareTo(b);
        }
    }

    /// <summary>
    /// Throws away the in-memory userRecord and reloads the stored one, or -1 if nothing was ever
    /// saved; lastRecord and lastPlay are left as they are.
    /// </summary>
    public void InvalidLastPlay()
    {
        targets.userRecord = PlayerPrefs.GetFloat(challengerSign, -1);
    }

    /// <summary>
    /// Saves finalValue as the new record without comparing it with the previous one, so the caller
    /// decides whether it is an improvement. The order is PlayerPrefs write, flush, then the
    /// in-memory update, so star and best-of queries see the new value as soon as this returns.
    /// </summary>
    public void SaveLastValue(float finalValue)
    {
        Debug.Log("Saving record for " + challengerSign + " -> " + finalValue + " device:" + SystemInfo.deviceType);
        PlayerPrefs.SetFloat(challengerSign, finalValue);
        // Forces the write now rather than leaving it to Unity's own save at application exit.
        PlayerPrefs.Save();
        targets.userRecord = finalValue;

        // Reporting needs both the online flag and an authenticated local user on Unity's Social
        // platform; otherwise the record stays on the device only.
        if (isOnline && UnityEngine.Social.localUser.authenticated)
        {
            Debug.Log(String.Format("Reporting score to leaderboad {0} {1}", challengerSign, scoredValue(targets.userRecord, challengerType)));
            // The score reported is scoredValue's integer for the new record, and the leaderboard
            // ID passed is challengerSign; the null callback means the result of the report is
            // never checked.
            UnityEngine.Social.ReportScore(scoredValue(targets.userRecord, challengerType), challengerSign, null);
        }
    }

    /// <summary>
    /// True once the stored record is anything but -1; getBestOf uses it to skip challengers that
    /// were never attempted.
    /// </summary>
    public bool triedAlmostOne
    {
        get
        {
            return !(targets.userRecord == -1);
        }
    }

    /// <summary>
    /// After this call the next getAllChallengers builds fresh instances, rerunning every Init and
    /// rereading every stored record. Old instances held by callers keep their data and are no
    /// longer in the catalogue.
    /// </summary>
    public static void ResetAll()
    {
        challengerCache = null;
    }

    /// <summary>
    /// Returns the cached catalogue and builds it on first use. Building constructs every
    /// challenger, so each Init reads PlayerPrefs and looks up its airport. Aircraft states and
    /// start positions are declared once and passed to several entries, and the entries are added
    /// in ID order, group by group.
    /// </summary>
    public static List<ChallengerBase> getAllChallengers()
    {
        // Later calls skip the whole build and return the same list instance.
        if (challengerCache != null)
            return challengerCache;

        // The list is created empty and filled by the Add calls below before being returned.
        challengerCache = new List<ChallengerBase>();

        // Baseline state; every variant below is a fresh ChallengerAircraftState whose constructor
        // arguments and a few fields differ from this one.
        ChallengerAircraftState normal = new ChallengerAircraftState(true);
        // Gear marked damaged with gearInvolved Front; rightGearDamaged below is built the same
        // way with Right.
        ChallengerAircraftState frontGearDamaged = new ChallengerAircraftState(true);
        frontGearDamaged.damageStatus.gear.isCurrentyDamaged = true;
        frontGearDamaged.damageStatus.gearInvolved = DamagesManager.GearInvolved.Front;
        // Rudder marked damaged, with its damageAmount set to -1.
        ChallengerAircraftState rudderBrokenAmount100 = new ChallengerAircraftState(true);
        rudderBrokenAmount100.damageStatus.rudder.isCurrentyDamaged = true;
        rudderBrokenAmount100.damageStatus.rudder.damageAmount = -1;
        // wheeOneDeflated, airbreakDamaged and speedSensorDamage each set exactly one
        // isCurrentyDamaged flag on an otherwise default state.
        ChallengerAircraftState wheeOneDeflated = new ChallengerAircraftState(true);
        wheeOneDeflated.damageStatus.wheelDeflated.isCurrentyDamaged = true;
        ChallengerAircraftState airbreakDamaged = new ChallengerAircraftState(true);
        airbreakDamaged.damageStatus.airBrake.isCurrentyDamaged = true;
        ChallengerAircraftState speedSensorDamage = new ChallengerAircraftState(true);
        speedSensorDamage.damageStatus.speedSensor.isCurrentyDamaged = true;
        ChallengerAircraftState rightGearDamaged = new ChallengerAircraftState(true);
        rightGearDamaged.damageStatus.gear.isCurrentyDamaged = true;
        rightGearDamaged.damageStatus.gearInvolved = DamagesManager.GearInvolved.Right;

        // Engine efficiencies are set per engine: here engine1 alone is at 0, twoEngine sets
        // engines 3 and 4 to 0, and twoEngine1and2 sets engines 1 and 2 to 0.
        ChallengerAircraftState oneEngine = new ChallengerAircraftState(true);
        oneEngine.engine1Efficency = 0f;

        ChallengerAircraftState twoEngine = new ChallengerAircraftState(true);
        twoEngine.engine3Efficency = 0f;
        twoEngine.engine4Efficency = 0f;


        ChallengerAircraftState twoEngine1and2 = new ChallengerAircraftState(true);
        twoEngine1and2.engine1Efficency = 0f;
        twoEngine1and2.engine2Efficency = 0f;


        // Both start tanks at 1f and the left gear damaged; tanksNotTopped2 below sets the same
        // tanks without the gear damage.
        ChallengerAircraftState tanksNotTopped = new ChallengerAircraftState(true);
        tanksNotTopped.startTankLeft = 1f;
        tanksNotTopped.startTankRight = 1f;
        tanksNotTopped.damageStatus.gear.isCurrentyDamaged = true;
        tanksNotTopped.damageStatus.gearInvolved = DamagesManager.GearInvolved.Left;

        // Front gear and the asm flag damaged; haveingBadYear below differs only in gearInvolved
        // being Left.
        ChallengerAircraftState landingShit = new ChallengerAircraftState(true);
        landingShit.damageStatus.gear.isCurrentyDamaged = true;
        landingShit.damageStatus.gearInvolved = DamagesManager.GearInvolved.Front;
        landingShit.damageStatus.asm.isCurrentyDamaged = true;

        ChallengerAircraftState haveingBadYear = new ChallengerAircraftState(true);
        haveingBadYear.damageStatus.gear.isCurrentyDamaged = true;
        haveingBadYear.damageStatus.gearInvolved = DamagesManager.GearInvolved.Left;
        haveingBadYear.damageStatus.asm.isCurrentyDamaged = true;

        // Differs from normal only in the single false passed to the constructor.
        ChallengerAircraftState noBrakes = new ChallengerAircraftState(false);

        // Built with (false, false) and nothing else changed; notTopped2 adds speed sensor damage
        // to the same arguments.
        ChallengerAircraftState notTopped = new ChallengerAircraftState(false, false);

        ChallengerAircraftState notTopped2 = new ChallengerAircraftState(false, false);
        notTopped2.damageStatus.speedSensor.isCurrentyDamaged = true;

        // setEfficencyForAllEngines puts every engine at 0.7, and startPotenza starts at 0.2f.
        ChallengerAircraftState normalish = new ChallengerAircraftState(true);
        normalish.setEfficencyForAllEngines(0.7f);
        normalish.startPotenza = 0.2f;

        // (true, false) with every engine at 0 and the front gear damaged.
        ChallengerAircraftState criticEngine = new ChallengerAircraftState(true, false);
        criticEngine.setEfficencyForAllEngines(0);
        criticEngine.damageStatus.gear.isCurrentyDamaged = true;
        criticEngine.damageStatus.gearInvolved = DamagesManager.GearInvolved.Front;

        // engineOff sets every engine to 0; engineStart has the same engines plus startSpeed 180f.
        ChallengerAircraftState engineOff = new ChallengerAircraftState(true, false);
        engineOff.setEfficencyForAllEngines(0);

        ChallengerAircraftState engineStart = new ChallengerAircraftState(true, false);
        engineStart.setEfficencyForAllEngines(0);
        engineStart.startSpeed = 180f;

        // Engines 1, 3 and 4 at 0 and engine2 left at its default; twoEngineStart below repeats
        // this with startSpeed 170f.
        ChallengerAircraftState criticEngine2 = new ChallengerAircraftState(true, false);
        criticEngine2.engine1Efficency = 0f;
        criticEngine2.engine3Efficency = 0f;
        criticEngine2.engine4Efficency = 0f;

        ChallengerAircraftState twoEngineStart = new ChallengerAircraftState(true, false);
        twoEngineStart.engine1Efficency = 0f;
        twoEngineStart.engine3Efficency = 0f;
        twoEngineStart.engine4Efficency = 0f;
        twoEngineStart.startSpeed = 170f;

        // All four engine efficiencies are set to 0, with asm and airBrake damaged. The two
        // restart states below repeat exactly this and add startSpeed 180f and 230f.
        ChallengerAircraftState twoEngines1and2 = new ChallengerAircraftState(true, false);
        twoEngines1and2.engine1Efficency = 0f;
        twoEngines1and2.engine2Efficency = 0f;
        twoEngines1and2.engine3Efficency = 0f;
        twoEngines1and2.engine4Efficency = 0f;
        twoEngines1and2.damageStatus.asm.isCurrentyDamaged = true;
        twoEngines1and2.damageStatus.airBrake.isCurrentyDamaged = true;

        ChallengerAircraftState twoEnginesRestart = new ChallengerAircraftState(true, false);
        twoEnginesRestart.engine1Efficency = 0f;
        twoEnginesRestart.engine2Efficency = 0f;
        twoEnginesRestart.engine3Efficency = 0f;
        twoEnginesRestart.engine4Efficency = 0f;
        twoEnginesRestart.damageStatus.asm.isCurrentyDamaged = true;
        twoEnginesRestart.damageStatus.airBrake.isCurrentyDamaged = true;
        twoEnginesRestart.startSpeed = 180f;

        ChallengerAircraftState twoEnginesRestart2 = new ChallengerAircraftState(true, false);
        twoEnginesRestart2.engine1Efficency = 0f;
        twoEnginesRestart2.engine2Efficency = 0f;
        twoEnginesRestart2.engine3Efficency = 0f;
        twoEnginesRestart2.engine4Efficency = 0f;
        twoEnginesRestart2.damageStatus.asm.isCurrentyDamaged = true;
        twoEnginesRestart2.damageStatus.airBrake.isCurrentyDamaged = true;
        twoEnginesRestart2.startSpeed = 230f;

        // Only engine3 is set to 0, on a (true, false) state.
        ChallengerAircraftState engineStart2 = new ChallengerAircraftState(true, false);
        engineStart2.engine3Efficency = 0f;

        // Sets the asm flag, not airBrake; airbreakDamaged above is the one that sets airBrake.
        ChallengerAircraftState airbreakSticky = new ChallengerAircraftState(true);
        airbreakSticky.damageStatus.asm.isCurrentyDamaged = true;

        ChallengerAircraftState tanksNotTopped2 = new ChallengerAircraftState(true);
        tanksNotTopped2.startTankLeft = 1f;
        tanksNotTopped2.startTankRight = 1f;

        // Only the altitude sensor is marked damaged.
        ChallengerAircraftState altSensorDamaged = new ChallengerAircraftState(true);
        altSensorDamaged.damageStatus.altitudeSensor.isCurrentyDamaged = true;

        // Altitude and speed sensors damaged plus the front gear; noInstruments2 below has the
        // same sensors without the gear.
        ChallengerAircraftState noInstruments = new ChallengerAircraftState(true);
        noInstruments.damageStatus.altitudeSensor.isCurrentyDamaged = true;
        noInstruments.damageStatus.speedSensor.isCurrentyDamaged = true;
        noInstruments.damageStatus.gear.isCurrentyDamaged = true;
        noInstruments.damageStatus.gearInvolved = DamagesManager.GearInvolved.Front;

        ChallengerAircraftState noInstruments2 = new ChallengerAircraftState(true);
        noInstruments2.damageStatus.altitudeSensor.isCurrentyDamaged = true;
        noInstruments2.damageStatus.speedSensor.isCurrentyDamaged = true;

        // (false, true) with both start tanks at 1f.
        ChallengerAircraftState tankreOn = new ChallengerAircraftState(false, true);
        tankreOn.startTankLeft = 1f;
        tankreOn.startTankRight = 1f;

        // Left tank at 0.8 and right empty; fuelLeft44 below uses 0.44 on the left, and
        // unbalancedTanks mirrors the 0.8 onto the right tank.
        ChallengerAircraftState fuelLeft80 = new ChallengerAircraftState(false, false);
        fuelLeft80.startTankLeft = 0.8f;
        fuelLeft80.startTankRight = 0f;

        ChallengerAircraftState fuelLeft44 = new ChallengerAircraftState(false, false);
        fuelLeft44.startTankLeft = 0.44f;
        fuelLeft44.startTankRight = 0f;

        // noBreaksAndMaxTank, noFlaps and maxTankneOneEngine share the (false, true) arguments and
        // each change one thing: airBrake damage, flaps damage, or engine3 at 0.
        ChallengerAircraftState noBreaksAndMaxTank = new ChallengerAircraftState(false, true);
        noBreaksAndMaxTank.damageStatus.airBrake.isCurrentyDamaged = true;

        ChallengerAircraftState noFlaps = new ChallengerAircraftState(false, true);
        noFlaps.damageStatus.flaps.isCurrentyDamaged = true;

        ChallengerAircraftState maxTankneOneEngine = new ChallengerAircraftState(false, true);
        maxTankneOneEngine.engine3Efficency = 0f;

        // Every engine at 0.998 with startPotenza 0; back20kt below uses 0.96 with the same
        // startPotenza.
        ChallengerAircraftState moreThanMax = new ChallengerAircraftState(false, true);
        moreThanMax.setEfficencyForAllEngines(0.998f);
        moreThanMax.startPotenza = 0f;

        ChallengerAircraftState back20kt = new ChallengerAircraftState(false, true);
        back20kt.setEfficencyForAllEngines(0.96f);
        back20kt.startPotenza = 0f;

        ChallengerAircraftState unbalancedTanks = new ChallengerAircraftState(false, false);
        unbalancedTanks.startTankLeft = 0f;
        unbalancedTanks.startTankRight = 0.8f;

        // Start positions passed to ChallengerScenario. Most are built with true as the first
        // argument; gergovia and the three declared after it use false. The variable names are
        // labels only, and the numbers are passed to the constructor unchanged.
        ChallengerRelativePosition at8kFInAMileTower_MtU = new ChallengerRelativePosition(true, 0, 8000, 0, 0);
        ChallengerRelativePosition at8kFInAMileO28La = new ChallengerRelativePosition(true, 0, 8000, 180, 0);
        ChallengerRelativePosition twoMilesDownWindTower = new ChallengerRelativePosition(true, 0, 0, 0, 9000);
        ChallengerRelativePosition twomilesDownwind8KTower = new ChallengerRelativePosition(true, -90, 8000, 90, 9000);
        ChallengerRelativePosition angleRight234200feetClose = new ChallengerRelativePosition(true, 15, 8000, 45, 0);
        ChallengerRelativePosition angleLeft130200feetClose = new ChallengerRelativePosition(true, 15, 8000, 130, 0);
        ChallengerRelativePosition landJonMOisOVier = new ChallengerRelativePosition(true, 38, 8000, 200, 5000);
        ChallengerRelativePosition scenario22bisstart = new ChallengerRelativePosition(true, 0, 0, 180, 100);
        ChallengerRelativePosition scenario22bisend = new ChallengerRelativePosition(true, 0, 0, 0, 70);
        ChallengerRelativePosition narHifi123TheOne = new ChallengerRelativePosition(true, 180, 12500, 0, -1050);
        ChallengerRelativePosition bg27 = new ChallengerRelativePosition(true, 90, 12000, 0, -500);
        ChallengerRelativePosition crosingExit1Centra = new ChallengerRelativePosition(true, 90, 1000, 180, 0);
        ChallengerRelativePosition postUnicornN = new ChallengerRelativePosition(true, 0, 8000, -90, -200);
        ChallengerRelativePosition scenario30AdanaAndFriends = new ChallengerRelativePosition(true, 14, 24000, 180, 2500);
        ChallengerRelativePosition gergovia = new ChallengerRelativePosition(false, 53.55f, 1285, 90, 0);
        // All zeros with false; the take-off entries and the Airport2Airport entries start from
        // this position.
        ChallengerRelativePosition ACentUnOPrismStandingInBravo = new ChallengerRelativePosition(false, 0, 0, 0, 0);
        ChallengerRelativePosition aJDAirstripStart = new ChallengerRelativePosition(false, 115, 200, 80, 0);
        ChallengerRelativePosition aJDAirstripEnd = new ChallengerRelativePosition(false, -90, 25, 290, 0);

        // The first entry shows the layout used throughout: type, time limit, aircraft state,
        // scenario (airport ident, a flag, start position), weather ending with the same ident,
        // targets, then the ID. In every entry the three target values run from strictest to
        // loosest for the type's direction; here 90/100/120 seconds, lower winning for FastLand.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastLand, 240,
                normal,
                new ChallengerScenario("LICJ", false, at8kFInAMileTower_MtU),
                new RW_Weather(7, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "LICJ"),
                               new ChallengerTargets(90, 100, 120), "0000"));

        // HitPoint targets are meters: 30.48/60.96/91.44 display as 100/200/300 ft, and a result
        // must be strictly below a target to earn it.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HitPoint, 240,
                normal,
                new ChallengerScenario("TNCM", false, at8kFInAMileTower_MtU),
                new RW_Weather(12, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "TNCM"),
                               new ChallengerTargets(30.48f, 60.96f, 91.44f), "0001"));

        // 609.6/762/1066.8 meters display as 2000/2500/3500 ft.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.ShorterLand, 240,
                normal,
                new ChallengerScenario("LXGB", true, at8kFInAMileTower_MtU),
                new RW_Weather(22, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "LXGB"),
                               new ChallengerTargets(609.6f, 762, 1066.8f), "0002"));

        // 3.048/4.572/6.858 display as 10/15/22.5 ft/s; lower wins.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.SoftLand, 240,
                normal,
                new ChallengerScenario("EGBB", true, at8kFInAMileTower_MtU),
                new RW_Weather(7.1f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "EGBB"),
                               new ChallengerTargets(3.048f, 4.572f, 6.858f), "0003"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastLand, 240,
                normal,
                new ChallengerScenario("LICJ", false, twoMilesDownWindTower),
                new RW_Weather(7.2f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "LICJ"),
                               new ChallengerTargets(90, 100, 120), "0004"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HitPoint, 240,
                normal,
                new ChallengerScenario("TNCM", true, at8kFInAMileTower_MtU),
                new RW_Weather(13f, RW_WeatherType.Clear, RW_CloudType.Scattered, 3000, 9, 90, "TNCM"),
                               new ChallengerTargets(30.48f, 60.96f, 91.44f), "0005"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastLand, 240,
                normal,
                new ChallengerScenario("LXGB", false, at8kFInAMileO28La),
                new RW_Weather(7.3f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "LXGB"),
                               new ChallengerTargets(90, 100, 120), "0006"));

        // The eighth argument, 3, is the subtype; the challenger stays offline with aircraft
        // "R340".
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HitPoint, 240,
                airbreakDamaged,
                new ChallengerScenario("EGBB", true, at8kFInAMileTower_MtU),
                new RW_Weather(14f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "EGBB"),
                               new ChallengerTargets(30.48f, 60.96f, 91.44f), "0007", 3));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.ShorterLand, 240,
                airbreakDamaged,
                new ChallengerScenario("LICJ", true, at8kFInAMileTower_MtU),
                new RW_Weather(9f, RW_WeatherType.Clear, RW_CloudType.Broken, 3000, 0, 0, "LICJ"),
                               new ChallengerTargets(701.04f, 838.2f, 1066.8f), "0008"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.SoftLand, 240,
                speedSensorDamage,
                new ChallengerScenario("TNCM", false, at8kFInAMileTower_MtU),
                new RW_Weather(7.4f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "TNCM"),
                               new ChallengerTargets(3.048f, 4.572f, 6.858f), "0009"));

        // FlyPath is higher-is-better, so the point targets descend: 20000/15000/10000, shown with
        // N0 and no unit conversion.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FlyPath, 240,
                normal,
                new ChallengerScenario("LXGB", false, angleLeft130200feetClose),
                new RW_Weather(15f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "LXGB"),
                               new ChallengerTargets(20000, 15000, 10000), "0010", 1));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastLand, 240,
                normalish,
                new ChallengerScenario("EGBB", true, at8kFInAMileTower_MtU),
                new RW_Weather(7.5f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "EGBB"),
                               new ChallengerTargets(90, 100, 120), "0011"));

        // Tighter HitPoint targets, 18.288/24.384/30.48 meters, shown as 60/80/100 ft; most later
        // HitPoint entries reuse them.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HitPoint, 240,
                normal,
                new ChallengerScenario("LICJ", true, at8kFInAMileTower_MtU),
                new RW_Weather(10f, RW_WeatherType.Clear, RW_CloudType.Overcast, 3000, 10, 180, "LICJ"),
                               new ChallengerTargets(18.288f, 24.384f, 30.48f), "0012"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.SoftLand, 240,
                normal,
                new ChallengerScenario("TNCM", true, at8kFInAMileTower_MtU),
                new RW_Weather(7.6f, RW_WeatherType.Clear, RW_CloudType.Scattered, 3000, 18, 90, "TNCM"),
                               new ChallengerTargets(3.048f, 4.572f, 6.858f), "0013"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FlyPath, 240,
                airbreakDamaged,
                new ChallengerScenario("LXGB", true, angleLeft130200feetClose),
                new RW_Weather(16f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "LXGB"),
                               new ChallengerTargets(23000, 18000, 14000), "0014", 1));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastLand, 240,
                airbreakDamaged,
                new ChallengerScenario("EGBB", true, at8kFInAMileTower_MtU),
                new RW_Weather(11f, RW_WeatherType.Clear, RW_CloudType.Broken, 3000, 0, 0, "EGBB"),
                               new ChallengerTargets(90, 100, 120), "0015"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HitPoint, 240,
                normal,
                new ChallengerScenario("LICJ", false, at8kFInAMileTower_MtU),
                new RW_Weather(17, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "LICJ"),
                               new ChallengerTargets(18.288f, 24.384f, 30.48f), "0016", 1));

        // SoftLand targets 1.8288/3.048/4.572 display as 6/10/15 ft/s.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.SoftLand, 240,
                normal,
                new ChallengerScenario("TNCM", false, at8kFInAMileTower_MtU),
                new RW_Weather(7.7f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 9, 90, "TNCM"),
                               new ChallengerTargets(1.8288f, 3.048f, 4.572f), "0017"));

        // First online entry, and the first of group 01: isOnline true makes Init give it a
        // leaderboard entry, and SaveLastValue reports to Social. HighPoint is higher-is-better,
        // so 9144/8534.4/7620 meters descend and display as 30000/28000/25000 ft.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HighPoint, 120,
                normal,
                new ChallengerScenario("ENBO", false, at8kFInAMileTower_MtU),
                new RW_Weather(7.8f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "ENBO"),
                               new ChallengerTargets(9144, 8534.4f, 7620), "0100", 0, true
            ));

        // FastTakeOff is lower-is-better; 4267.2/4572/5181.6 meters display as 14000/15000/17000
        // ft.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastTakeOff, 240,
                noBrakes,
                new ChallengerScenario("VTBD", false, ACentUnOPrismStandingInBravo),
                new RW_Weather(18, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "VTBD"),
                               new ChallengerTargets(4267.2f, 4572, 5181.6f), "0101"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastTimeTakeOff, 240,
                noBrakes,
                new ChallengerScenario("VRMM", true, ACentUnOPrismStandingInBravo),
                new RW_Weather(7.9f, RW_WeatherType.Clear, RW_CloudType.Scattered, 3000, 0, 0, "VRMM"),
                               new ChallengerTargets(90, 100, 120), "0102"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FlyPath, 240,
                normal,
                new ChallengerScenario("ENBO", false, angleRight234200feetClose),
                new RW_Weather(8f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "ENBO"),
                               new ChallengerTargets(12000, 10000, 7000), "0103"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastLand, 240,
                twoEngine,
                new ChallengerScenario("VTBD", false, at8kFInAMileTower_MtU),
                new RW_Weather(20, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "VTBD"),
                               new ChallengerTargets(90, 100, 120), "0104"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HitPoint, 240,
                airbreakSticky,
                new ChallengerScenario("VRMM", true, at8kFInAMileTower_MtU),
                new RW_Weather(19f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "VRMM"),
                               new ChallengerTargets(18.288f, 24.384f, 30.48f), "0105"));

        // 0.914/1.524/2.743 display as about 3/5/9 ft/s, because 0.914 / 0.3048 ≈ 2.999 rounds to
        // "3.00" under N2.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.SoftLand, 240,
                altSensorDamaged,
                new ChallengerScenario("ENBO", false, at8kFInAMileTower_MtU),
                new RW_Weather(12f, RW_WeatherType.Clear, RW_CloudType.Overcast, 3000, 0, 0, "ENBO"),
                               new ChallengerTargets(0.914f, 1.524f, 2.743f), "0106"));

        // TakeOffAndLanding entries use a time limit of 480, and their targets of 180/240/360
        // seconds show as "03:00.000", "04:00.000" and "06:00.000".
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.TakeOffAndLanding, 480,
                noBrakes,
                new ChallengerScenario("VTBD", true, ACentUnOPrismStandingInBravo),
                new RW_Weather(20f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "VTBD"),
                               new ChallengerTargets(180, 240, 360), "0107"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastLand, 240,
                tanksNotTopped,
                new ChallengerScenario("VRMM", false, at8kFInAMileTower_MtU),
                new RW_Weather(21f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "VRMM"),
                               new ChallengerTargets(90, 100, 120), "0108"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastTakeOff, 240,
                noBrakes,
                new ChallengerScenario("ENBO", true, ACentUnOPrismStandingInBravo),
                new RW_Weather(23f, RW_WeatherType.Rain, RW_CloudType.Overcast, 3000, 6, 180, "ENBO"),
                               new ChallengerTargets(3657.6f, 4267.2f, 4876.8f), "0109"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastTimeTakeOff, 240,
                notTopped,
                new ChallengerScenario("VTBD", true, ACentUnOPrismStandingInBravo),
                new RW_Weather(13f, RW_WeatherType.Clear, RW_CloudType.Broken, 3000, 0, 0, "VTBD"),
                               new ChallengerTargets(90, 100, 120), "0110"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FlyPath, 240,
                twoEngine,
                new ChallengerScenario("VRMM", false, angleRight234200feetClose),
                new RW_Weather(20.1f, RW_WeatherType.Clear, RW_CloudType.Scattered, 3000, 0, 0, "VRMM"),
                               new ChallengerTargets(12000, 10000, 7000), "0111"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HighPoint, 120,
                engineStart2,
                new ChallengerScenario("ENBO", false, at8kFInAMileTower_MtU),
                new RW_Weather(20.2f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "ENBO"),
                               new ChallengerTargets(7315.2f, 7010.4f, 6400.8f), "0112"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HitPoint, 240,
                tanksNotTopped2,
                new ChallengerScenario("VTBD", true, at8kFInAMileTower_MtU),
                new RW_Weather(9, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "VTBD"),
                               new ChallengerTargets(18.288f, 24.384f, 30.48f), "0113", 2));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.SoftLand, 240,
                airbreakSticky,
                new ChallengerScenario("VRMM", false, at8kFInAMileTower_MtU),
                new RW_Weather(20.3f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "VRMM"),
                               new ChallengerTargets(0.914f, 1.524f, 2.743f), "0114"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.TakeOffAndLanding, 480,
                notTopped2,
                new ChallengerScenario("ENBO", false, ACentUnOPrismStandingInBravo),
                new RW_Weather(23f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "ENBO"),
                               new ChallengerTargets(180, 240, 360), "0115"));

        // HighPoint with twoEngine: 4572/4267.2/3657.6 meters show as 15000/14000/12000 ft,
        // descending because higher wins.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HighPoint, 120,
                twoEngine,
                new ChallengerScenario("VTBD", true, at8kFInAMileTower_MtU),
                new RW_Weather(10, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "VTBD"),
                               new ChallengerTargets(4572f, 4267.2f, 3657.6f), "0116"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HitPoint, 240,
                normal,
                new ChallengerScenario("VRMM", true, at8kFInAMileTower_MtU),
                new RW_Weather(0, RW_WeatherType.Rain, RW_CloudType.Overcast, 3000, 12, 0, "VRMM"),
                               new ChallengerTargets(18.288f, 24.384f, 30.48f), "0117", 1));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.SoftLand, 240,
                airbreakDamaged,
                new ChallengerScenario("ENBO", false, at8kFInAMileTower_MtU),
                new RW_Weather(20.4f, RW_WeatherType.Clear, RW_CloudType.Scattered, 3000, 0, 0, "ENBO"),
                               new ChallengerTargets(0.914f, 1.524f, 2.743f), "0118"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.TakeOffAndLanding, 480,
                noBreaksAndMaxTank,
                new ChallengerScenario("VTBD", true, ACentUnOPrismStandingInBravo),
                new RW_Weather(11, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "VTBD"),
                               new ChallengerTargets(180, 240, 360), "0119"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HighPoint, 120,
                criticEngine2,
                new ChallengerScenario("VRMM", false, at8kFInAMileTower_MtU),
                new RW_Weather(20.5f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 15, 90, "VRMM"),
                               new ChallengerTargets(1828.8f, 1676.4f, 1524), "0120"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.TakeOffAndLanding, 480,
                fuelLeft80,
                new ChallengerScenario("ENBO", true, ACentUnOPrismStandingInBravo),
                new RW_Weather(20.6f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "ENBO"),
                               new ChallengerTargets(160, 220, 280), "0121"));

        // The smallest time limit in the catalogue, 40, with every engine at 0; the targets
        // 9448.8/9296.4/9174.48 meters show as 31000/30500/30100 ft.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HighPoint, 40,
                engineOff,
                new ChallengerScenario("VTBD", true, twoMilesDownWindTower),
                new RW_Weather(14f, RW_WeatherType.Clear, RW_CloudType.Overcast, 3000, 30, 180, "VTBD"),
                               new ChallengerTargets(9448.8f, 9296.4f, 9174.48f), "0122"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HighPoint, 120,
                normalish,
                new ChallengerScenario("VRMM", true, at8kFInAMileTower_MtU),
                new RW_Weather(0, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "VRMM"),
                               new ChallengerTargets(3352.8f, 3048, 2438.4f), "0123"));

        // First entry of group 02 and the second online one. FastSpeed targets are meters per
        // second: 308.666/257.22/205.78 divided by 0.514444 show as about 600/500/400 kn.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastSpeed, 120,
                normal,
                new ChallengerScenario("RJBB", false, at8kFInAMileTower_MtU),
                new RW_Weather(12f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "RJBB"),
                               new ChallengerTargets(308.666f, 257.22f, 205.78f), "0200", 0, true));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastTakeOff, 240,
                noBrakes,
                new ChallengerScenario("SPIM", true, ACentUnOPrismStandingInBravo),
                new RW_Weather(20.7f, RW_WeatherType.Clear, RW_CloudType.Scattered, 3000, 17, 0, "SPIM"),
                               new ChallengerTargets(3657.6f, 4267.2f, 4876.8f), "0201"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastTimeTakeOff, 240,
                notTopped2,
                new ChallengerScenario("OEJN", false, ACentUnOPrismStandingInBravo),
                new RW_Weather(13f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "OEJN"),
                               new ChallengerTargets(90, 100, 120), "0202"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FlyPath, 240,
                airbreakSticky,
                new ChallengerScenario("RJBB", false, angleRight234200feetClose),
                new RW_Weather(1, RW_WeatherType.Rain, RW_CloudType.Overcast, 3000, 0, 0, "RJBB"),
                               new ChallengerTargets(12000, 10000, 7000), "0203"));

        // HedgeHopping is lower-is-better; 3.6576/5.4864/7.62 meters show as 12/18/25 ft, and the
        // CloseCall entries later reuse the same three values.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HedgeHopping, 240,
                normal,
                new ChallengerScenario("SPIM", false, at8kFInAMileTower_MtU),
                new RW_Weather(20.8f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "SPIM"),
                               new ChallengerTargets(3.6576f, 5.4864f, 7.62f), "0204"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HitPoint, 240,
                airbreakDamaged,
                new ChallengerScenario("OEJN", true, at8kFInAMileTower_MtU),
                new RW_Weather(1, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "OEJN"),
                               new ChallengerTargets(18.288f, 24.384f, 30.48f), "0205"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.TakeOffAndLanding, 480,
                notTopped,
                new ChallengerScenario("RJBB", false, ACentUnOPrismStandingInBravo),
                new RW_Weather(20.9f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "RJBB"),
                               new ChallengerTargets(180, 240, 360), "0206"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastSpeed, 120,
                engineStart2,
                new ChallengerScenario("SPIM", true, at8kFInAMileTower_MtU),
                new RW_Weather(14f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "SPIM"),
                               new ChallengerTargets(295.805f, 257.22f, 205.78f), "0207"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastTakeOff, 240,
                maxTankneOneEngine,
                new ChallengerScenario("OEJN", false, ACentUnOPrismStandingInBravo),
                new RW_Weather(15f, RW_WeatherType.Clear, RW_CloudType.Broken, 3000, 0, 0, "OEJN"),
                               new ChallengerTargets(4724.4f, 5029.2f, 5334f), "0208"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastTimeTakeOff, 240,
                fuelLeft80,
                new ChallengerScenario("RJBB", true, ACentUnOPrismStandingInBravo),
                new RW_Weather(21f, RW_WeatherType.Clear, RW_CloudType.Scattered, 3000, 0, 0, "RJBB"),
                               new ChallengerTargets(90, 100, 120), "0209"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FlyPath, 240,
                engineStart,
                new ChallengerScenario("SPIM", true, angleRight234200feetClose),
                new RW_Weather(7, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "SPIM"),
                               new ChallengerTargets(12000, 10000, 7000), "0210"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HedgeHopping, 240,
                airbreakSticky,
                new ChallengerScenario("OEJN", true, at8kFInAMileTower_MtU),
                new RW_Weather(7.1f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "OEJN"),
                               new ChallengerTargets(3.6576f, 5.4864f, 7.62f), "0211"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HitPoint, 240,
                normal,
                new ChallengerScenario("RJBB", true, at8kFInAMileTower_MtU),
                new RW_Weather(16, RW_WeatherType.Clear, RW_CloudType.Overcast, 3000, 10, 180, "RJBB"),
                               new ChallengerTargets(18.288f, 24.384f, 30.48f), "0212"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.TakeOffAndLanding, 480,
                moreThanMax,
                new ChallengerScenario("SPIM", true, ACentUnOPrismStandingInBravo),
                new RW_Weather(7.2f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "SPIM"),
                               new ChallengerTargets(180, 240, 360), "0213"));

        // 231.5/195.49/180.055 m/s show as about 450/380/350 kn.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastSpeed, 120,
                twoEngine1and2,
                new ChallengerScenario("OEJN", false, at8kFInAMileTower_MtU),
                new RW_Weather(17, RW_WeatherType.Clear, RW_CloudType.Broken, 3000, 0, 0, "OEJN"),
                               new ChallengerTargets(231.5f, 195.49f, 180.055f), "0214"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastTakeOff, 240,
                moreThanMax,
                new ChallengerScenario("RJBB", false, ACentUnOPrismStandingInBravo),
                new RW_Weather(2, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "RJBB"),
                               new ChallengerTargets(4724.4f, 5029.2f, 5334f), "0215"));

        // First use of aJDAirstripStart, a position built with false as its first argument.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastTimeTakeOff, 240,
                notTopped,
                new ChallengerScenario("SPIM", true, aJDAirstripStart),
                new RW_Weather(7.3f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "SPIM"),
                               new ChallengerTargets(90, 100, 120), "0216"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FlyPath, 240,
                twoEngine1and2,
                new ChallengerScenario("OEJN", true, angleLeft130200feetClose),
                new RW_Weather(18f, RW_WeatherType.Clear, RW_CloudType.Overcast, 3000, 0, 0, "OEJN"),
                               new ChallengerTargets(20000, 15000, 10000), "0217", 1));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HedgeHopping, 240,
                normal,
                new ChallengerScenario("RJBB", false, at8kFInAMileTower_MtU),
                new RW_Weather(15, RW_WeatherType.Clear, RW_CloudType.Scattered, 3000, 11, -90, "RJBB"),
                               new ChallengerTargets(3.6576f, 5.4864f, 7.62f), "0218"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.TakeOffAndLanding, 480,
                unbalancedTanks,
                new ChallengerScenario("SPIM", false, aJDAirstripEnd),
                new RW_Weather(7.4f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "SPIM"),
                               new ChallengerTargets(180, 240, 360), "0219"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastSpeed, 120,
                engineOff,
                new ChallengerScenario("OEJN", true, twoMilesDownWindTower),
                new RW_Weather(7.5f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 19, 180, "OEJN"),
                               new ChallengerTargets(282.944f, 205.78f, 180.055f), "0220"));

        // Both of these FastSpeed entries use 180.055/154.333/128.61, which show as about
        // 350/300/250 kn.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastSpeed, 120,
                twoEngineStart,
                new ChallengerScenario("RJBB", true, at8kFInAMileTower_MtU),
                new RW_Weather(7.6f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 6, -90, "RJBB"),
                               new ChallengerTargets(180.055f, 154.333f, 128.61f), "0221"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastSpeed, 120,
                normalish,
                new ChallengerScenario("SPIM", false, at8kFInAMileTower_MtU),
                new RW_Weather(7.7f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "SPIM"),
                               new ChallengerTargets(180.055f, 154.333f, 128.61f), "0222"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FlyPath, 240,
                airbreakSticky,
                new ChallengerScenario("OEJN", false, angleLeft130200feetClose),
                new RW_Weather(16f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "OEJN"),
                               new ChallengerTargets(20000, 15000, 10000), "0223", 1));

        // First entry of group 03, online, and a higher-is-better LateTakeOff:
        // 3657.6/3505.2/3352.8 meters show as 12000/11500/11000 ft.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.LateTakeOff, 240,
                noBrakes,
                new ChallengerScenario("VHHH", true, ACentUnOPrismStandingInBravo),
                new RW_Weather(7.8f, RW_WeatherType.Clear, RW_CloudType.Scattered, 3000, 0, 0, "VHHH"),
                               new ChallengerTargets(3657.6f, 3505.2f, 3352.8f), "0300", 0, true));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FlyPath, 240,
                normal,
                new ChallengerScenario("KLAS", true, angleRight234200feetClose),
                new RW_Weather(17f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 8, 90, "KLAS"),
                               new ChallengerTargets(12000, 10000, 7000), "0301"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HedgeHopping, 240,
                normal,
                new ChallengerScenario("LEPA", true, at8kFInAMileTower_MtU),
                new RW_Weather(3f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 12, 180, "LEPA"),
                               new ChallengerTargets(3.6576f, 5.4864f, 7.62f), "0302"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastLand, 240,
                normal,
                new ChallengerScenario("HKJK", true, twomilesDownwind8KTower),
                new RW_Weather(0, RW_WeatherType.Snow, RW_CloudType.Overcast, 3000, 0, 0, "HKJK"),
                               new ChallengerTargets(95, 110, 140), "0303"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.ShorterLand, 240,
                normal,
                new ChallengerScenario("VHHH", true, at8kFInAMileTower_MtU),
                new RW_Weather(18, RW_WeatherType.Clear, RW_CloudType.None, 3000, 7, 0, "VHHH"),
                               new ChallengerTargets(609.6f, 762, 1066.8f), "0304"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.SoftLand, 240,
                noInstruments2,
                new ChallengerScenario("KLAS", false, at8kFInAMileTower_MtU),
                new RW_Weather(19f, RW_WeatherType.Clear, RW_CloudType.Broken, 3000, 0, 0, "KLAS"),
                               new ChallengerTargets(0.914f, 1.524f, 2.743f), "0305"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.TakeOffAndLanding, 480,
                noFlaps,
                new ChallengerScenario("LEPA", false, ACentUnOPrismStandingInBravo),
                new RW_Weather(4f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "LEPA"),
                               new ChallengerTargets(180, 240, 360), "0306"));

        // This RW_Weather call passes an extra integer after the ident; entries 0318, 0322, 0418,
        // 0714 and 0814 do the same with other values.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastLand, 240,
                normal,
                new ChallengerScenario("HKJK", true, at8kFInAMileTower_MtU),
                new RW_Weather(19f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "HKJK", 2),
                               new ChallengerTargets(90, 100, 120), "0307"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FlyPath, 240,
                airbreakDamaged,
                new ChallengerScenario("VHHH", false, angleRight234200feetClose),
                new RW_Weather(7.9f, RW_WeatherType.Clear, RW_CloudType.Scattered, 3000, 0, 0, "VHHH"),
                               new ChallengerTargets(12000, 10000, 7000), "0308"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HedgeHopping, 240,
                airbreakDamaged,
                new ChallengerScenario("KLAS", true, at8kFInAMileTower_MtU),
                new RW_Weather(20f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "KLAS"),
                               new ChallengerTargets(3.6576f, 5.4864f, 7.62f), "0309"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.LateTakeOff, 240,
                noBrakes,
                new ChallengerScenario("LEPA", false, ACentUnOPrismStandingInBravo),
                new RW_Weather(8f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 12, 0, "LEPA"),
                               new ChallengerTargets(2895.6f, 2743.2f, 2590.8f), "0310"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.ShorterLand, 240,
                rightGearDamaged,
                new ChallengerScenario("HKJK", true, at8kFInAMileTower_MtU),
                new RW_Weather(21, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "HKJK"),
                               new ChallengerTargets(609.6f, 762, 1066.8f), "0311"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.SoftLand, 240,
                normal,
                new ChallengerScenario("VHHH", false, at8kFInAMileTower_MtU),
                new RW_Weather(20f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 9, 90, "VHHH"),
                               new ChallengerTargets(0.914f, 1.524f, 2.743f), "0312"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.TakeOffAndLanding, 480,
                notTopped,
                new ChallengerScenario("KLAS", false, aJDAirstripStart),
                new RW_Weather(9f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "KLAS"),
                               new ChallengerTargets(180, 240, 360), "0313"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastLand, 240,
                airbreakDamaged,
                new ChallengerScenario("LEPA", true, at8kFInAMileTower_MtU),
                new RW_Weather(20f, RW_WeatherType.Clear, RW_CloudType.Overcast, 3000, 0, 0, "LEPA"),
                               new ChallengerTargets(90, 100, 120), "0314"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FlyPath, 240,
                normal,
                new ChallengerScenario("HKJK", false, angleLeft130200feetClose),
                new RW_Weather(20.1f, RW_WeatherType.Clear, RW_CloudType.Scattered, 3000, 8, 90, "HKJK"),
                               new ChallengerTargets(22000, 16000, 12000), "0315", 1));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HedgeHopping, 240,
                normal,
                new ChallengerScenario("VHHH", false, at8kFInAMileTower_MtU),
                new RW_Weather(21f, RW_WeatherType.Clear, RW_CloudType.Broken, 3000, 13, 0, "VHHH"),
                               new ChallengerTargets(3.6576f, 5.4864f, 7.62f), "0316"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.LateTakeOff, 240,
                moreThanMax,
                new ChallengerScenario("KLAS", false, ACentUnOPrismStandingInBravo),
                new RW_Weather(20.2f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "KLAS"),
                               new ChallengerTargets(3810, 3657.6f, 3505.2f), "0317"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.SoftLand, 240,
                normal,
                new ChallengerScenario("LEPA", false, at8kFInAMileTower_MtU),
                new RW_Weather(5, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "LEPA", 3),
                               new ChallengerTargets(0.914f, 1.524f, 2.743f), "0318"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.TakeOffAndLanding, 480,
                noBrakes,
                new ChallengerScenario("HKJK", false, ACentUnOPrismStandingInBravo),
                new RW_Weather(9f, RW_WeatherType.Clear, RW_CloudType.Overcast, 3000, 11, 180, "HKJK"),
                               new ChallengerTargets(180, 240, 360), "0319"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastLand, 240,
                tanksNotTopped2,
                new ChallengerScenario("VHHH", false, at8kFInAMileTower_MtU),
                new RW_Weather(10, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "VHHH"),
                               new ChallengerTargets(90, 100, 120), "0320"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FlyPath, 240,
                engineStart,
                new ChallengerScenario("KLAS", false, angleLeft130200feetClose),
                new RW_Weather(20.3f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "KLAS"),
                               new ChallengerTargets(12000, 10000, 7000), "0321", 1));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.TakeOffAndLanding, 480,
                noBrakes,
                new ChallengerScenario("LEPA", true, ACentUnOPrismStandingInBravo),
                new RW_Weather(11f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "LEPA", 4),
                               new ChallengerTargets(180, 240, 360), "0322"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.TakeOffAndLanding, 480,
                tankreOn,
                new ChallengerScenario("HKJK", true, ACentUnOPrismStandingInBravo),
                new RW_Weather(20.4f, RW_WeatherType.Clear, RW_CloudType.Scattered, 3000, 0, 0, "HKJK"),
                               new ChallengerTargets(180, 240, 360), "0323"));

        // First entry of group 04 and the fourth online one. LandingCompetition is scored in
        // points, higher winning, so 18000/12000/10000 descend and show through N0.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.LandingCompetition, 240,
                tanksNotTopped2,
                new ChallengerScenario("LICJ", true, landJonMOisOVier),
                new RW_Weather(20.5f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 10, 90, "LICJ"),
                               new ChallengerTargets(18000, 12000, 10000), "0400", 0, true));

        // Online LowFly: 18520/12964/9260 meters show as 10/7/5 nm, and scoredValue reports
        // hundredths, so 18520 becomes 1000.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.LowFly, 120,
                normal,
                new ChallengerScenario("ENBO", true, scenario22bisstart),
                new RW_Weather(22f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "ENBO"),
                               new ChallengerTargets(18520, 12964, 9260), "0401", 0, true));

        // Last online entry, a Planing challenge with time limit 115 and every engine at 0; its
        // distance targets match LowFly's.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.Planing, 115,
                engineOff,
                new ChallengerScenario("LXGB", true, twoMilesDownWindTower),
                new RW_Weather(20.6f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "LXGB"),
                               new ChallengerTargets(18520, 12964, 9260), "0402", 0, true));


        // From here on, no entry passes isOnline true, so later records stay on the device.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.ShorterLand, 240,
                normal,
                new ChallengerScenario("EGBB", true, at8kFInAMileTower_MtU),
                new RW_Weather(12f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 23, 0, "EGBB"),
                               new ChallengerTargets(609.6f, 762, 1066.8f), "0403"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastLand, 240,
                normal,
                new ChallengerScenario("ENBO", true, at8kFInAMileTower_MtU),
                new RW_Weather(20.7f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 25, 45, "ENBO"),
                               new ChallengerTargets(90, 100, 120), "0404"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastTimeTakeOff, 240,
                moreThanMax,
                new ChallengerScenario("VTBD", true, ACentUnOPrismStandingInBravo),
                new RW_Weather(13, RW_WeatherType.Clear, RW_CloudType.Scattered, 3000, 0, 0, "VTBD"),
                               new ChallengerTargets(90, 100, 120), "0405"));

        // Subtype 2 FlyPath targets of 25000/18000/14000 points; most later subtype 2 FlyPath
        // entries use the same three values or higher ones.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FlyPath, 240,
                normal,
                new ChallengerScenario("VRMM", true, landJonMOisOVier),
                new RW_Weather(9f, RW_WeatherType.Fog, RW_CloudType.Broken, 3000, 7, 90, "VRMM"),
                               new ChallengerTargets(25000, 18000, 14000), "0406", 2));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HedgeHopping, 240,
                normal,
                new ChallengerScenario("RJBB", true, at8kFInAMileTower_MtU),
                new RW_Weather(14, RW_WeatherType.Clear, RW_CloudType.None, 3000, 23, -90, "RJBB"),
                               new ChallengerTargets(3.6576f, 5.4864f, 7.62f), "0407"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HitPoint, 240,
                normal,
                new ChallengerScenario("SPIM", true, at8kFInAMileTower_MtU),
                new RW_Weather(20.8f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 24, 90, "SPIM"),
                               new ChallengerTargets(18.288f, 24.384f, 30.48f), "0408"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.LowFly, 120,
                airbreakSticky,
                new ChallengerScenario("VHHH", true, scenario22bisend),
                new RW_Weather(15, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "VHHH"),
                               new ChallengerTargets(18520, 12964, 9260), "0409"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.Planing, 115,
                engineOff,
                new ChallengerScenario("OEJN", true, twoMilesDownWindTower),
                new RW_Weather(20.9f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 22, 180, "OEJN"),
                               new ChallengerTargets(18520, 12964, 9260), "0410"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.ShorterLand, 240,
                noInstruments2,
                new ChallengerScenario("KLAS", true, at8kFInAMileTower_MtU),
                new RW_Weather(16f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "KLAS"),
                               new ChallengerTargets(609.6f, 762, 1066.8f), "0411"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastLand, 240,
                engineStart,
                new ChallengerScenario("LEPA", true, at8kFInAMileTower_MtU),
                new RW_Weather(21f, RW_WeatherType.Clear, RW_CloudType.Scattered, 3000, 0, 0, "LEPA"),
                               new ChallengerTargets(95, 110, 140), "0412"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastTimeTakeOff, 240,
                noBrakes,
                new ChallengerScenario("HKJK", true, aJDAirstripEnd),
                new RW_Weather(22f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 11, 180, "HKJK"),
                               new ChallengerTargets(90, 100, 120), "0413"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FlyPath, 240,
                twoEngine,
                new ChallengerScenario("LICJ", true, landJonMOisOVier),
                new RW_Weather(7f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "LICJ"),
                               new ChallengerTargets(25000, 18000, 14000), "0414", 2));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HedgeHopping, 240,
                normal,
                new ChallengerScenario("TNCM", true, at8kFInAMileTower_MtU),
                new RW_Weather(7.1f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 22, 0, "TNCM"),
                               new ChallengerTargets(3.6576f, 5.4864f, 7.62f), "0415"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HitPoint, 240,
                normal,
                new ChallengerScenario("LXGB", true, at8kFInAMileTower_MtU),
                new RW_Weather(10f, RW_WeatherType.Clear, RW_CloudType.Broken, 3000, 23, 0, "LXGB"),
                               new ChallengerTargets(18.288f, 24.384f, 30.48f), "0416"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.LowFly, 120,
                altSensorDamaged,
                new ChallengerScenario("EGBB", true, narHifi123TheOne),
                new RW_Weather(7.2f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "EGBB"),
                               new ChallengerTargets(18520, 12964, 9260), "0417"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.Planing, 115,
                engineOff,
                new ChallengerScenario("ENBO", true, twoMilesDownWindTower),
                new RW_Weather(18f, RW_WeatherType.Rain, RW_CloudType.Overcast, 3000, 0, 0, "ENBO", 5),
                               new ChallengerTargets(18520, 12964, 9260), "0418"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FlyPath, 240,
                engineStart,
                new ChallengerScenario("VTBD", true, landJonMOisOVier),
                new RW_Weather(1, RW_WeatherType.Snow, RW_CloudType.Overcast, 3000, 0, 0, "VTBD"),
                               new ChallengerTargets(25000, 18000, 14000), "0419", 2));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FlyPath, 240,
                airbreakDamaged,
                new ChallengerScenario("VRMM", true, landJonMOisOVier),
                new RW_Weather(7.3f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "VRMM"),
                               new ChallengerTargets(26000, 18000, 14000), "0420", 2));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastTimeTakeOff, 240,
                unbalancedTanks,
                new ChallengerScenario("RJBB", true, aJDAirstripEnd),
                new RW_Weather(17f, RW_WeatherType.Clear, RW_CloudType.Scattered, 3000, 0, 0, "RJBB"),
                               new ChallengerTargets(90, 100, 120), "0421"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HedgeHopping, 240,
                normal,
                new ChallengerScenario("SPIM", true, at8kFInAMileTower_MtU),
                new RW_Weather(7.4f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 18, 180, "SPIM"),
                               new ChallengerTargets(3.6576f, 5.4864f, 7.62f), "0422"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HitPoint, 240,
                normal,
                new ChallengerScenario("OEJN", true, at8kFInAMileTower_MtU),
                new RW_Weather(0, RW_WeatherType.Clear, RW_CloudType.None, 3000, 23, 180, "OEJN"),
                               new ChallengerTargets(18.288f, 24.384f, 30.48f), "0423"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.LowFly, 120,
                noInstruments2,
                new ChallengerScenario("RJBB", true, bg27),
                new RW_Weather(18f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "RJBB"),
                               new ChallengerTargets(18520, 12964, 9260), "0424"));

        // Subtype 3 FlyPath entries use twoEnginesRestart or twoEnginesRestart2 with targets
        // 16000/14000/8000.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FlyPath, 240,
                twoEnginesRestart,
                new ChallengerScenario("VHHH", true, angleRight234200feetClose),
                new RW_Weather(19f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "VHHH"),
                               new ChallengerTargets(16000, 14000, 8000), "0425", 3));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HedgeHopping, 240,
                tanksNotTopped2,
                new ChallengerScenario("LEPA", true, at8kFInAMileTower_MtU),
                new RW_Weather(7.5f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "LEPA"),
                               new ChallengerTargets(3.6576f, 5.4864f, 7.62f), "0426"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FlyPath, 240,
                normal,
                new ChallengerScenario("HKJK", true, landJonMOisOVier),
                new RW_Weather(7.6f, RW_WeatherType.Clear, RW_CloudType.Scattered, 3000, 0, 0, "HKJK"),
                               new ChallengerTargets(25000, 18000, 14000), "0427", 2));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.ShorterLand, 240,
                haveingBadYear,
                new ChallengerScenario("LICJ", true, at8kFInAMileTower_MtU),
                new RW_Weather(7.7f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "LICJ"),
                               new ChallengerTargets(609.6f, 762f, 1066.8f), "0428"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FlyPath, 240,
                airbreakSticky,
                new ChallengerScenario("TNCM", true, landJonMOisOVier),
                new RW_Weather(11, RW_WeatherType.Clear, RW_CloudType.Overcast, 3000, 0, 0, "TNCM"),
                               new ChallengerTargets(25000, 18000, 14000), "0429", 2));

        // First entry of group 05, using the full constructor to pass aircraft "RU145".
        // Airport2Airport has a time limit of 960, and its targets of 540/560/700 seconds show as
        // "09:00.000" to "11:40.000".
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.Airport2Airport, 960,
                noBrakes,
                new ChallengerScenario("EPWA", false, ACentUnOPrismStandingInBravo),
                new RW_Weather(20, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "EPWA"),
                               new ChallengerTargets(540, 560, 700), "0500", 0, false, "RU145"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HitPoint, 240,
                normal,
                new ChallengerScenario("KSEA", false, at8kFInAMileTower_MtU),
                new RW_Weather(21, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "KSEA"),
                               new ChallengerTargets(30.48f, 60.96f, 91.44f), "0501", 0, false, "RU145"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.ShorterLand, 240,
                normal,
                new ChallengerScenario("LFMN", true, at8kFInAMileTower_MtU),
                new RW_Weather(1, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "LFMN"),
                               new ChallengerTargets(609.6f, 762f, 1066.8f), "0502", 0, false, "RU145"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastLand, 240,
                normal,
                new ChallengerScenario("LXGB", false, at8kFInAMileTower_MtU),
                new RW_Weather(7.8f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "LXGB"),
                               new ChallengerTargets(70, 80, 100), "0503", 0, false, "RU145"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.SoftLand, 240,
                normal,
                new ChallengerScenario("EPWA", true, at8kFInAMileTower_MtU),
                new RW_Weather(7.9f, RW_WeatherType.Clear, RW_CloudType.Scattered, 3000, 0, 0, "EPWA"),
                               new ChallengerTargets(3.048f, 4.572f, 6.858f), "0504", 0, false, "RU145"));

        // FastTimeTakeOff targets of 30/35/40 seconds; a result must be strictly under 30 for
        // three stars.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastTimeTakeOff, 240,
                noBrakes,
                new ChallengerScenario("KSEA", true, ACentUnOPrismStandingInBravo),
                new RW_Weather(8, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "KSEA"),
                               new ChallengerTargets(30, 35, 40), "0505", 0, false, "RU145"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastTakeOff, 240,
                noBrakes,
                new ChallengerScenario("LFMN", false, ACentUnOPrismStandingInBravo),
                new RW_Weather(9, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "LFMN"),
                               new ChallengerTargets(2438.4f, 2743.2f, 3352.8f), "0506", 0, false, "RU145"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.Airport2Airport, 960,
                noBrakes,
                new ChallengerScenario("LXGB", false, ACentUnOPrismStandingInBravo),
                new RW_Weather(20f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "LXGB"),
                               new ChallengerTargets(300, 330, 500), "0507", 0, false, "RU145"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FlyPath, 240,
                normal,
                new ChallengerScenario("EPWA", false, angleRight234200feetClose),
                new RW_Weather(20.1f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "EPWA"),
                               new ChallengerTargets(15000, 12000, 9000), "0508", 0, false, "RU145"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.TakeOffAndLanding, 480,
                fuelLeft80,
                new ChallengerScenario("KSEA", true, ACentUnOPrismStandingInBravo),
                new RW_Weather(20.2f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "KSEA"),
                               new ChallengerTargets(110, 140, 180), "0509", 0, false, "RU145"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HedgeHopping, 240,
                normal,
                new ChallengerScenario("LFMN", false, at8kFInAMileTower_MtU),
                new RW_Weather(20.3f, RW_WeatherType.Clear, RW_CloudType.Scattered, 3000, 0, 0, "LFMN"),
                               new ChallengerTargets(5.4864f, 7.62f, 12.192f), "0510", 0, false, "RU145"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HitPoint, 240,
                normal,
                new ChallengerScenario("LXGB", false, at8kFInAMileTower_MtU),
                new RW_Weather(10f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "LXGB"),
                               new ChallengerTargets(18.288f, 24.384f, 30.48f), "0511", 0, false, "RU145"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.ShorterLand, 240,
                airbreakDamaged,
                new ChallengerScenario("EPWA", true, at8kFInAMileTower_MtU),
                new RW_Weather(12, RW_WeatherType.Clear, RW_CloudType.Broken, 3000, 0, 0, "EPWA"),
                               new ChallengerTargets(701.04f, 838.2f, 1066.8f), "0512", 0, false, "RU145"));

        // First use of rudderBrokenAmount100, with lower FastLand targets of 80/100/120 seconds.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastLand, 240,
                rudderBrokenAmount100,
                new ChallengerScenario("KSEA", false, at8kFInAMileO28La),
                new RW_Weather(20.4f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "KSEA"),
                               new ChallengerTargets(80, 100, 120), "0513", 0, false, "RU145"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.Airport2Airport, 960,
                noBrakes,
                new ChallengerScenario("LFMN", false, ACentUnOPrismStandingInBravo),
                new RW_Weather(4, RW_WeatherType.Clear, RW_CloudType.None, 3000, 7, 0, "LFMN"),
                               new ChallengerTargets(300, 330, 500), "0514", 0, false, "RU145"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.SoftLand, 240,
                airbreakDamaged,
                new ChallengerScenario("LXGB", false, at8kFInAMileTower_MtU),
                new RW_Weather(20.5f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "LXGB"),
                               new ChallengerTargets(0.914f, 1.524f, 2.743f), "0515", 0, false, "RU145"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastTimeTakeOff, 240,
                notTopped,
                new ChallengerScenario("EPWA", true, ACentUnOPrismStandingInBravo),
                new RW_Weather(13, RW_WeatherType.Clear, RW_CloudType.Overcast, 3000, 0, 0, "EPWA"),
                               new ChallengerTargets(35, 40, 45), "0516", 0, false, "RU145"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastTakeOff, 240,
                noBrakes,
                new ChallengerScenario("KSEA", true, ACentUnOPrismStandingInBravo),
                new RW_Weather(22f, RW_WeatherType.Rain, RW_CloudType.Overcast, 3000, 6, 180, "KSEA"),
                               new ChallengerTargets(2438.4f, 2743.2f, 3352.8f), "0517", 0, false, "RU145"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FlyPath, 240,
                airbreakDamaged,
                new ChallengerScenario("LFMN", false, angleRight234200feetClose),
                new RW_Weather(20.6f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "LFMN"),
                               new ChallengerTargets(16000, 14000, 10000), "0518", 0, false, "RU145"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.TakeOffAndLanding, 480,
                notTopped,
                new ChallengerScenario("LXGB", false, ACentUnOPrismStandingInBravo),
                new RW_Weather(20.7f, RW_WeatherType.Clear, RW_CloudType.Scattered, 3000, 0, 0, "LXGB"),
                               new ChallengerTargets(110, 140, 180), "0519", 0, false, "RU145"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HedgeHopping, 240,
                airbreakSticky,
                new ChallengerScenario("EPWA", true, at8kFInAMileTower_MtU),
                new RW_Weather(20.8f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "EPWA"),
                               new ChallengerTargets(3.6576f, 5.4864f, 7.62f), "0520", 0, false, "RU145"));

        // This Airport2Airport entry uses much lower targets of 100/110/150 seconds, shown as
        // "01:40.000" to "02:30.000".
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.Airport2Airport, 960,
                noBrakes,
                new ChallengerScenario("KSEA", false, ACentUnOPrismStandingInBravo),
                new RW_Weather(22, RW_WeatherType.Clear, RW_CloudType.None, 3000, 10, 0, "KSEA"),
                               new ChallengerTargets(100, 110, 150), "0521", 0, false, "RU145"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HitPoint, 240,
                airbreakSticky,
                new ChallengerScenario("LFMN", true, at8kFInAMileTower_MtU),
                new RW_Weather(11, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "LFMN"),
                               new ChallengerTargets(18.288f, 24.384f, 30.48f), "0522", 0, false, "RU145"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.ShorterLand, 240,
                rudderBrokenAmount100,
                new ChallengerScenario("LXGB", true, at8kFInAMileTower_MtU),
                new RW_Weather(23, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "LXGB"),
                               new ChallengerTargets(701.04f, 838.2f, 1066.8f), "0523", 0, false, "RU145"));

        // First entry of group 06, aircraft "RN123", and the first StopHere: a time type where
        // lower wins, 70/80/110 showing as "01:10.000" to "01:50.000".
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.StopHere, 240,
                normal,
                new ChallengerScenario("LXGB", true, at8kFInAMileTower_MtU),
                new RW_Weather(0, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "LXGB"),
                               new ChallengerTargets(70, 80, 110), "0600", 0, false, "RN123"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.ShorterLand, 240,
                normal,
                new ChallengerScenario("OOMS", true, at8kFInAMileTower_MtU),
                new RW_Weather(12, RW_WeatherType.Clear, RW_CloudType.Scattered, 3000, 7, 0, "OOMS"),
                               new ChallengerTargets(609.6f, 762f, 1066.8f), "0601", 0, false, "RN123"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HitPoint, 240,
                tanksNotTopped2,
                new ChallengerScenario("KSMF", true, at8kFInAMileTower_MtU),
                new RW_Weather(13, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "KSMF"),
                               new ChallengerTargets(18.288f, 24.384f, 30.48f), "0602", 2, false, "RN123"));

        // The ident "MIZONE4" is longer than the others and is passed unchanged to both the
        // scenario and the weather.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.ShorterLand, 240,
                rudderBrokenAmount100,
                new ChallengerScenario("MIZONE4", true, at8kFInAMileTower_MtU),
                new RW_Weather(14, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "MIZONE4"),
                               new ChallengerTargets(609.6f, 762f, 1066.8f), "0603", 0, false, "RN123"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastLand, 240,
                normal,
                new ChallengerScenario("NCRG", false, twoMilesDownWindTower),
                new RW_Weather(20.9f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "NCRG"),
                               new ChallengerTargets(90, 100, 120), "0604", 0, false, "RN123"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.SoftLand, 240,
                altSensorDamaged,
                new ChallengerScenario("ENBO", false, at8kFInAMileTower_MtU),
                new RW_Weather(14, RW_WeatherType.Clear, RW_CloudType.Broken, 3000, 0, 0, "ENBO"),
                               new ChallengerTargets(0.914f, 1.524f, 2.743f), "0605", 0, false, "RN123"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastTimeTakeOff, 240,
                notTopped,
                new ChallengerScenario("LEPA", true, aJDAirstripStart),
                new RW_Weather(21f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "LEPA"),
                               new ChallengerTargets(60, 70, 110), "0606", 0, false, "RN123"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastTakeOff, 240,
                noBrakes,
                new ChallengerScenario("OOMS", true, ACentUnOPrismStandingInBravo),
                new RW_Weather(7, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 17, 0, "OOMS"),
                               new ChallengerTargets(4572f, 4876.8f, 5486.4f), "0607", 0, false, "RN123"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.StopHere, 240,
                airbreakDamaged,
                new ChallengerScenario("NCRG", true, at8kFInAMileTower_MtU),
                new RW_Weather(15, RW_WeatherType.Clear, RW_CloudType.Overcast, 3000, 0, 0, "NCRG"),
                               new ChallengerTargets(90, 100, 120), "0608", 1, false, "RN123"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FlyPath, 240,
                airbreakSticky,
                new ChallengerScenario("KSMF", false, angleRight234200feetClose),
                new RW_Weather(23f, RW_WeatherType.Rain, RW_CloudType.Overcast, 3000, 0, 0, "KSMF"),
                               new ChallengerTargets(16000, 14000, 12000), "0609", 0, false, "RN123"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.TakeOffAndLanding, 480,
                noBrakes,
                new ChallengerScenario("MIZONE4", false, ACentUnOPrismStandingInBravo),
                new RW_Weather(16, RW_WeatherType.Clear, RW_CloudType.Broken, 3000, 11, 180, "MIZONE4"),
                               new ChallengerTargets(120, 140, 180), "0610", 0, false, "RN123"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HedgeHopping, 240,
                normal,
                new ChallengerScenario("ENBO", false, at8kFInAMileTower_MtU),
                new RW_Weather(17, RW_WeatherType.Clear, RW_CloudType.Overcast, 3000, 13, 0, "ENBO"),
                               new ChallengerTargets(3.6576f, 5.4864f, 7.62f), "0611", 0, false, "RN123"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HitPoint, 240,
                normal,
                new ChallengerScenario("LEPA", true, at8kFInAMileTower_MtU),
                new RW_Weather(18, RW_WeatherType.Clear, RW_CloudType.Broken, 3000, 10, 180, "LEPA"),
                               new ChallengerTargets(18.288f, 24.384f, 30.48f), "0612", 0, false, "RN123"));

        // ShorterLand targets 883.92/914.4/975.36 meters show as 2900/3000/3200 ft, a narrow
        // spread.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.ShorterLand, 240,
                wheeOneDeflated,
                new ChallengerScenario("OOMS", true, at8kFInAMileTower_MtU),
                new RW_Weather(1, RW_WeatherType.Clear, RW_CloudType.Scattered, 3000, 0, 0, "OOMS"),
                               new ChallengerTargets(883.92f, 914.4f, 975.36f), "0613", 0, false, "RN123"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastLand, 240,
                airbreakDamaged,
                new ChallengerScenario("MIZONE4", true, at8kFInAMileTower_MtU),
                new RW_Weather(19, RW_WeatherType.Clear, RW_CloudType.Overcast, 3000, 0, 0, "MIZONE4"),
                               new ChallengerTargets(80, 90, 110), "0614", 0, false, "RN123"));

        // StopHere with subtype 2 and targets 85/90/95 seconds.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.StopHere, 240,
                rudderBrokenAmount100,
                new ChallengerScenario("KSMF", true, at8kFInAMileTower_MtU),
                new RW_Weather(2, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "KSMF"),
                               new ChallengerTargets(85, 90, 95), "0615", 2, false, "RN123"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.SoftLand, 240,
                normal,
                new ChallengerScenario("NCRG", false, at8kFInAMileTower_MtU),
                new RW_Weather(7.1f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 9, 90, "NCRG"),
                               new ChallengerTargets(0.914f, 1.524f, 2.743f), "0616", 0, false, "RN123"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastTimeTakeOff, 240,
                fuelLeft44,
                new ChallengerScenario("ENBO", true, ACentUnOPrismStandingInBravo),
                new RW_Weather(7.2f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "ENBO"),
                               new ChallengerTargets(70, 75, 80), "0617", 0, false, "RN123"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastTakeOff, 240,
                moreThanMax,
                new ChallengerScenario("LEPA", false, ACentUnOPrismStandingInBravo),
                new RW_Weather(3f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "LEPA"),
                               new ChallengerTargets(5943.6f, 6400.8f, 7010.4f), "0618", 0, false, "RN123"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FlyPath, 240,
                normal,
                new ChallengerScenario("OOMS", true, angleRight234200feetClose),
                new RW_Weather(15, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 8, 90, "OOMS"),
                               new ChallengerTargets(16000, 14000, 12000), "0619", 0, false, "RN123"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.TakeOffAndLanding, 480,
                noFlaps,
                new ChallengerScenario("MIZONE4", false, ACentUnOPrismStandingInBravo),
                new RW_Weather(22, RW_WeatherType.Clear, RW_CloudType.Scattered, 3000, 0, 0, "MIZONE4"),
                               new ChallengerTargets(120, 130, 180), "0620", 0, false, "RN123"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HedgeHopping, 240,
                tanksNotTopped2,
                new ChallengerScenario("KSMF", true, at8kFInAMileTower_MtU),
                new RW_Weather(7.3f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "KSMF"),
                               new ChallengerTargets(3.6576f, 5.4864f, 7.62f), "0621", 0, false, "RN123"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.StopHere, 240,
                normal,
                new ChallengerScenario("NCRG", true, at8kFInAMileTower_MtU),
                new RW_Weather(16, RW_WeatherType.Clear, RW_CloudType.None, 3000, 7, 0, "NCRG"),
                               new ChallengerTargets(80, 90, 110), "0622", 3, false, "RN123"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HitPoint, 240,
                airbreakDamaged,
                new ChallengerScenario("ENBO", true, at8kFInAMileTower_MtU),
                new RW_Weather(23, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "ENBO"),
                               new ChallengerTargets(18.288f, 24.384f, 30.48f), "0623", 0, false, "RN123"));

        // First entry of group 07, aircraft "RBJ30". Wheeling is higher-is-better, so
        // 91.44/60.96/30.48 descend and show as 300/200/100 ft.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.Wheeling, 240,
                frontGearDamaged,
                new ChallengerScenario("VRMM", true, at8kFInAMileTower_MtU),
                new RW_Weather(7.4f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 90, "VRMM"),
                               new ChallengerTargets(91.44f, 60.96f, 30.48f), "0700", 0, false, "RBJ30"));

        // Slalom is a lower-is-better time type: 105/130/150 seconds show as "01:45.000" to
        // "02:30.000".
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.Slalom, 240,
                normal,
                new ChallengerScenario("RJBB", true, crosingExit1Centra),
                new RW_Weather(7.5f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "RJBB"),
                               new ChallengerTargets(105, 130, 150), "0701", 0, false, "RBJ30"));

        // ShorterLand targets 274.32/396.24/548.64 meters show as 900/1300/1800 ft.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.ShorterLand, 240,
                normal,
                new ChallengerScenario("LFMN", false, at8kFInAMileTower_MtU),
                new RW_Weather(17, RW_WeatherType.Clear, RW_CloudType.Scattered, 3000, 12, 0, "LFMN"),
                               new ChallengerTargets(274.32f, 396.24f, 548.64f), "0702", 0, false, "RBJ30"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastLand, 240,
                normal,
                new ChallengerScenario("LICJ", true, at8kFInAMileTower_MtU),
                new RW_Weather(7.6f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 10, 45, "LICJ"),
                               new ChallengerTargets(70, 80, 100), "0703", 0, false, "RBJ30"));

        // Uses gergovia, the only position built with a fractional first number, together with
        // back20kt's 0.96 engine efficiency.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastTimeTakeOff, 240,
                back20kt,
                new ChallengerScenario("RJBB", true, gergovia),
                new RW_Weather(18, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "RJBB"),
                               new ChallengerTargets(50, 56, 60), "0704", 0, false, "RBJ30"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FlyPath, 240,
                normal,
                new ChallengerScenario("VRMM", true, landJonMOisOVier),
                new RW_Weather(10f, RW_WeatherType.Fog, RW_CloudType.Overcast, 3000, 3, 90, "VRMM"),
                               new ChallengerTargets(25000, 18000, 14000), "0705", 2, false, "RBJ30"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HedgeHopping, 240,
                normal,
                new ChallengerScenario("KLAS", true, at8kFInAMileTower_MtU),
                new RW_Weather(19, RW_WeatherType.Clear, RW_CloudType.None, 3000, 6, -90, "KLAS"),
                               new ChallengerTargets(3.6576f, 5.4864f, 7.62f), "0706", 0, false, "RBJ30"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HitPoint, 240,
                normal,
                new ChallengerScenario("LFMN", true, at8kFInAMileTower_MtU),
                new RW_Weather(7.7f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 8, 90, "LFMN"),
                               new ChallengerTargets(18.288f, 24.384f, 30.48f), "0707", 0, false, "RBJ30"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.ShorterLand, 240,
                noInstruments2,
                new ChallengerScenario("RJBB", true, at8kFInAMileTower_MtU),
                new RW_Weather(20, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "RJBB"),
                               new ChallengerTargets(335.28f, 365.76f, 457.2f), "0708", 0, false, "RBJ30"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastLand, 240,
                engineOff,
                new ChallengerScenario("KLAS", true, twoMilesDownWindTower),
                new RW_Weather(7.8f, RW_WeatherType.Clear, RW_CloudType.Scattered, 3000, 0, 0, "KLAS"),
                               new ChallengerTargets(95, 110, 140), "0709", 0, false, "RBJ30"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastTimeTakeOff, 240,
                noBrakes,
                new ChallengerScenario("LFMN", true, aJDAirstripEnd),
                new RW_Weather(0, RW_WeatherType.Clear, RW_CloudType.None, 3000, 5, 180, "LFMN"),
                               new ChallengerTargets(32, 33, 35), "0710", 0, false, "RBJ30"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FlyPath, 240,
                oneEngine,
                new ChallengerScenario("LICJ", true, landJonMOisOVier),
                new RW_Weather(7.9f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "LICJ"),
                               new ChallengerTargets(30000, 28000, 20000), "0711", 2, false, "RBJ30"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HedgeHopping, 240,
                normal,
                new ChallengerScenario("VRMM", true, at8kFInAMileTower_MtU),
                new RW_Weather(8, RW_WeatherType.Clear, RW_CloudType.None, 3000, 11, 0, "VRMM"),
                               new ChallengerTargets(3.6576f, 5.4864f, 7.62f), "0712", 0, false, "RBJ30"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HitPoint, 240,
                normal,
                new ChallengerScenario("RJBB", true, at8kFInAMileTower_MtU),
                new RW_Weather(20, RW_WeatherType.Clear, RW_CloudType.Broken, 3000, 12, 0, "RJBB"),
                               new ChallengerTargets(18.288f, 24.384f, 30.48f), "0713", 0, false, "RBJ30"));

        // Wheeling with time limit 115 and criticEngine; 152.4/91.44/60.96 meters show as
        // 500/300/200 ft.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.Wheeling, 115,
                criticEngine,
                new ChallengerScenario("LFMN", true, twoMilesDownWindTower),
                new RW_Weather(19f, RW_WeatherType.Rain, RW_CloudType.Overcast, 3000, 0, 0, "LFMN", 5),
                               new ChallengerTargets(152.4f, 91.44f, 60.96f), "0714", 0, false, "RBJ30"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FlyPath, 240,
                engineStart,
                new ChallengerScenario("LICJ", true, landJonMOisOVier),
                new RW_Weather(2, RW_WeatherType.Snow, RW_CloudType.Overcast, 3000, 0, 0, "LICJ"),
                               new ChallengerTargets(30000, 28000, 20000), "0715", 2, false, "RBJ30"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastTimeTakeOff, 240,
                unbalancedTanks,
                new ChallengerScenario("RJBB", true, aJDAirstripEnd),
                new RW_Weather(21, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "RJBB"),
                               new ChallengerTargets(48, 55, 70), "0716", 0, false, "RBJ30"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HedgeHopping, 240,
                normal,
                new ChallengerScenario("KLAS", true, at8kFInAMileTower_MtU),
                new RW_Weather(20, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 9, 180, "KLAS"),
                               new ChallengerTargets(3.6576f, 5.4864f, 7.62f), "0717", 0, false, "RBJ30"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HitPoint, 240,
                normal,
                new ChallengerScenario("LFMN", true, at8kFInAMileTower_MtU),
                new RW_Weather(1, RW_WeatherType.Clear, RW_CloudType.Scattered, 3000, 11, 180, "LFMN"),
                               new ChallengerTargets(18.288f, 24.384f, 30.48f), "0718", 0, false, "RBJ30"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.Wheeling, 120,
                noInstruments,
                new ChallengerScenario("RJBB", true, at8kFInAMileTower_MtU),
                new RW_Weather(9, RW_WeatherType.Clear, RW_CloudType.None, 3000, 5, 90, "RJBB"),
                               new ChallengerTargets(152.4f, 91.44f, 60.96f), "0719", 0, false, "RBJ30"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FlyPath, 240,
                twoEnginesRestart,
                new ChallengerScenario("VRMM", true, angleRight234200feetClose),
                new RW_Weather(10, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "VRMM"),
                               new ChallengerTargets(16000, 14000, 8000), "0720", 3, false, "RBJ30"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HedgeHopping, 240,
                tanksNotTopped2,
                new ChallengerScenario("LEPA", true, at8kFInAMileTower_MtU),
                new RW_Weather(20.1f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "LEPA"),
                               new ChallengerTargets(3.6576f, 5.4864f, 7.62f), "0721", 0, false, "RBJ30"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FlyPath, 240,
                normal,
                new ChallengerScenario("HKJK", true, landJonMOisOVier),
                new RW_Weather(20.2f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "HKJK"),
                               new ChallengerTargets(30000, 28000, 20000), "0722", 2, false, "RBJ30"));

        // ShorterLand targets 292.608/304.8/335.28 meters show as 960/1000/1100 ft.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.ShorterLand, 240,
                landingShit,
                new ChallengerScenario("LICJ", true, at8kFInAMileTower_MtU),
                new RW_Weather(20.3f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "LICJ"),
                               new ChallengerTargets(292.608f, 304.8f, 335.28f), "0723", 0, false, "RBJ30"));

        // First entry of group 08, aircraft "OG60". CloseCall is lower-is-better and reuses the
        // HedgeHopping targets of 12/18/25 ft.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.CloseCall, 240,
                normal,
                new ChallengerScenario("KEWR", true, postUnicornN),
                new RW_Weather(20.4f, RW_WeatherType.Clear, RW_CloudType.Scattered, 3000, 0, 90, "KEWR"),
                               new ChallengerTargets(3.6576f, 5.4864f, 7.62f), "0800", 0, false, "OG60"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.Slalom, 240,
                normal,
                new ChallengerScenario("RJBB", true, crosingExit1Centra),
                new RW_Weather(2, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "RJBB"),
                               new ChallengerTargets(120, 135, 150), "0801", 1, false, "OG60"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.ShorterLand, 240,
                normal,
                new ChallengerScenario("VTBD", true, at8kFInAMileTower_MtU),
                new RW_Weather(11, RW_WeatherType.Clear, RW_CloudType.None, 3000, 12, 0, "VTBD"),
                               new ChallengerTargets(274.32f, 335.28f, 365.76f), "0802", 0, false, "OG60"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastLand, 240,
                normal,
                new ChallengerScenario("SPIM", true, at8kFInAMileTower_MtU),
                new RW_Weather(20.5f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 10, 45, "SPIM"),
                               new ChallengerTargets(90, 100, 120), "0803", 0, false, "OG60"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastTimeTakeOff, 240,
                moreThanMax,
                new ChallengerScenario("VHHH", true, ACentUnOPrismStandingInBravo),
                new RW_Weather(12, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "VHHH"),
                               new ChallengerTargets(85, 95, 105), "0804", 0, false, "OG60"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FlyPath, 240,
                normal,
                new ChallengerScenario("EPWA", true, landJonMOisOVier),
                new RW_Weather(11f, RW_WeatherType.Fog, RW_CloudType.Broken, 3000, 3, 90, "EPWA"),
                               new ChallengerTargets(25000, 18000, 14000), "0805", 2, false, "OG60"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HedgeHopping, 240,
                normal,
                new ChallengerScenario("NCRG", true, at8kFInAMileTower_MtU),
                new RW_Weather(13, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 6, -90, "NCRG"),
                               new ChallengerTargets(3.6576f, 5.4864f, 7.62f), "0806", 0, false, "OG60"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HitPoint, 240,
                normal,
                new ChallengerScenario("VTBD", true, at8kFInAMileTower_MtU),
                new RW_Weather(20.6f, RW_WeatherType.Clear, RW_CloudType.Scattered, 3000, 8, 90, "VTBD"),
                               new ChallengerTargets(18.288f, 24.384f, 30.48f), "0807", 0, false, "OG60"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.ShorterLand, 240,
                noInstruments2,
                new ChallengerScenario("SPIM", true, at8kFInAMileTower_MtU),
                new RW_Weather(14, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "SPIM"),
                               new ChallengerTargets(274.32f, 335.28f, 365.76f), "0808", 0, false, "OG60"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastLand, 240,
                engineStart,
                new ChallengerScenario("VHHH", true, at8kFInAMileTower_MtU),
                new RW_Weather(20.7f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "VHHH"),
                               new ChallengerTargets(95, 110, 140), "0809", 0, false, "OG60"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastTimeTakeOff, 240,
                noBrakes,
                new ChallengerScenario("EPWA", true, aJDAirstripEnd),
                new RW_Weather(3, RW_WeatherType.Clear, RW_CloudType.None, 3000, 5, 180, "EPWA"),
                               new ChallengerTargets(60, 65, 75), "0810", 0, false, "OG60"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FlyPath, 240,
                oneEngine,
                new ChallengerScenario("NCRG", true, landJonMOisOVier),
                new RW_Weather(20.8f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "NCRG"),
                               new ChallengerTargets(25000, 18000, 14000), "0811", 2, false, "OG60"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HedgeHopping, 240,
                normal,
                new ChallengerScenario("VTBD", true, at8kFInAMileTower_MtU),
                new RW_Weather(20.9f, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 11, 0, "VTBD"),
                               new ChallengerTargets(3.6576f, 5.4864f, 7.62f), "0812", 0, false, "OG60"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HitPoint, 240,
                normal,
                new ChallengerScenario("SPIM", true, at8kFInAMileTower_MtU),
                new RW_Weather(21, RW_WeatherType.Clear, RW_CloudType.Overcast, 3000, 12, 0, "SPIM"),
                               new ChallengerTargets(18.288f, 24.384f, 30.48f), "0813", 0, false, "OG60"));

        // CloseCall with time limit 115, twoEnginesRestart and the scenario30AdanaAndFriends
        // position, with an extra weather integer of 5.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.CloseCall, 115,
                twoEnginesRestart,
                new ChallengerScenario("HECA", false, scenario30AdanaAndFriends),
                new RW_Weather(20, RW_WeatherType.Rain, RW_CloudType.Overcast, 3000, 0, 0, "HECA", 5),
                               new ChallengerTargets(3.6576f, 5.4864f, 7.62f), "0814", 0, false, "OG60"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FlyPath, 240,
                engineStart,
                new ChallengerScenario("VHHH", true, landJonMOisOVier),
                new RW_Weather(3, RW_WeatherType.Snow, RW_CloudType.Overcast, 3000, 0, 0, "VHHH"),
                               new ChallengerTargets(25000, 18000, 14000), "0815", 2, false, "OG60"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FastTimeTakeOff, 240,
                unbalancedTanks,
                new ChallengerScenario("EPWA", true, aJDAirstripEnd),
                new RW_Weather(15, RW_WeatherType.Clear, RW_CloudType.Scattered, 3000, 0, 0, "EPWA"),
                               new ChallengerTargets(90, 100, 120), "0816", 0, false, "OG60"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HedgeHopping, 240,
                normal,
                new ChallengerScenario("NCRG", true, at8kFInAMileTower_MtU),
                new RW_Weather(21, RW_WeatherType.Clear, RW_CloudType.None, 3000, 9, 180, "NCRG"),
                               new ChallengerTargets(3.6576f, 5.4864f, 7.62f), "0817", 0, false, "OG60"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HitPoint, 240,
                normal,
                new ChallengerScenario("VTBD", true, at8kFInAMileTower_MtU),
                new RW_Weather(22, RW_WeatherType.Clear, RW_CloudType.None, 3000, 11, 180, "VTBD"),
                               new ChallengerTargets(18.288f, 24.384f, 30.48f), "0818", 0, false, "OG60"));

        // CloseCall with time limit 120 and noInstruments, the same state used by the 0719
        // Wheeling entry.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.CloseCall, 120,
                noInstruments,
                new ChallengerScenario("RJBB", false, at8kFInAMileTower_MtU),
                new RW_Weather(16, RW_WeatherType.Clear, RW_CloudType.None, 3000, 5, 0, "RJBB"),
                               new ChallengerTargets(3.6576f, 5.4864f, 7.62f), "0819", 0, false, "OG60"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FlyPath, 240,
                twoEnginesRestart2,
                new ChallengerScenario("SPIM", true, angleRight234200feetClose),
                new RW_Weather(17, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "SPIM"),
                               new ChallengerTargets(16000, 14000, 8000), "0820", 3, false, "OG60"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.HedgeHopping, 240,
                tanksNotTopped2,
                new ChallengerScenario("VHHH", true, at8kFInAMileTower_MtU),
                new RW_Weather(8, RW_WeatherType.Clear, RW_CloudType.Few, 3000, 0, 0, "VHHH"),
                               new ChallengerTargets(3.6576f, 5.4864f, 7.62f), "0821", 0, false, "OG60"));

        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.FlyPath, 240,
                normal,
                new ChallengerScenario("EPWA", true, landJonMOisOVier),
                new RW_Weather(20, RW_WeatherType.Clear, RW_CloudType.Scattered, 3000, 0, 0, "EPWA"),
                               new ChallengerTargets(25000, 18000, 14000), "0822", 2, false, "OG60"));

        // Last entry: ID 0823, the end of group 08.
        challengerCache.Add(new ChallengerBase(ChallengerBase.ChallengerType.ShorterLand, 240,
                twoEngine,
                new ChallengerScenario("NCRG", true, at8kFInAMileTower_MtU),
                new RW_Weather(7.5f, RW_WeatherType.Clear, RW_CloudType.None, 3000, 0, 0, "NCRG"),
                               new ChallengerTargets(274.32f, 335.28f, 365.76f), "0823", 0, false, "OG60"));
        // The list is complete here; later calls return this same instance until ResetAll.
        return challengerCache;
    }

    /// <summary>
    /// Builds the ID from two two-digit numbers, for example (4, 12) gives "0412", and returns that
    /// challenger from the cache. First() throws InvalidOperationException when no ID matches, as
    /// for (0, 18), since group 00 ends at 0017. Numbers above 99 format to three digits and
    /// produce IDs that never match.
    /// </summary>
    public static ChallengerBase getChallenger(int scenarioIndex, int challengerIndex)
    {
        string id = String.Format("{0:00}{1:00}", scenarioIndex, challengerIndex);

        return getAllChallengers().Where(a => a.challengerID == id).First();
    }

    /// <summary>
    /// Every challenger whose first two ID characters equal the two-digit group number: 7 gives
    /// "07" and returns 0700 through 0723 in catalogue order. A group with no entries gives an
    /// empty list rather than an exception.
    /// </summary>
    public static List<ChallengerBase> getChallengers(int scenarioIndex)
    {
        string ScenarioId = String.Format("{0:00}", scenarioIndex);
        List<ChallengerBase> list = getAllChallengers();

        // ToList copies the matches into a new list, so callers can reorder or trim it without
        // touching the cache; the challenger objects themselves are still the cached ones.
        return list.Where(p => p.challengerID.Substring(0, 2) == ScenarioId).ToList();
    }

    /// <summary>
    /// Total stars over a set of challengers, 0 to 3 each: a group of 24 all beaten past gold gives
    /// 72. A null argument returns 0 rather than throwing.
    /// </summary>
    public static int getSumOfStarsOf(IEnumerable<ChallengerBase> lists)
    {
        int r = 0;
        if (lists == null)
            return 0;
        foreach (var l in lists)
        {
            // starsAcquired reads the stored userRecord, not lastPlay, so an attempt that was
            // never saved does not count.
            r += l.starsAcquired;
        }

        return r;
    }
}
