using System;
using UnityEngine;

public class SolarZenith
{
    /// <summary>
    /// Returns degrees from the vertical for the current UTC moment; latitude and longitude are in
    /// degrees, longitude positive east. Near 90 the sun is on the horizon, above 90 it is below
    /// it.
    /// </summary>
    public static float ComputeSolarZenith(float Latitude, float Longitude)
    {
        // [i] Compute the solar zenith angle
        DateTime DtNow = DateTime.UtcNow;
        int DayOfYear = DtNow.DayOfYear;
        int HourOfDay = DtNow.Hour;
        // Fractional year in radians, centred on noon: on day 1 at 12:00 UTC this is 0, and on day
        // 183 at 18:00 it is about 3.14.
        float DayAngle = Mathf.PI * 2f / 365f * (DayOfYear - 1 + (HourOfDay - 12) / 24f);

        //  [1] Compute the equation of time (EoT) in minutes
        float _EoT = 229.18f * (.000075f + .001868f * Mathf.Cos(DayAngle) - .032077f * Mathf.Sin(DayAngle) - .014615f * Mathf.Cos(2 * DayAngle) - .040849f * Mathf.Sin(2 * DayAngle));

        // [2] Compute the solar declination in radians
        float declination = 0.006918f - 0.399912f * Mathf.Cos(DayAngle) + 0.070257f * Mathf.Sin(DayAngle) - 0.006758f * Mathf.Cos(2 * DayAngle) + 0.000907f * Mathf.Sin(2 * DayAngle) - 0.002697f * Mathf.Cos(3 * DayAngle) + 0.00148f * Mathf.Sin(3 * DayAngle);

        // [3] Determine Time Offset in minutes
        // GMT = local + 4 x longitude east  OR local = GMT  + 4 x longitude west
        // Local = GMT - TimeOffset Hence TimeOffset = -4 x (Longitude west)
        float _Offset = _EoT - 4 * -Longitude;

        // [4] Compute current time in minutes
        float _Time = HourOfDay * 60 + DtNow.Minute + DtNow.Second / 60f + _Offset;

        // [5] Compute the hour angle [in degrees]
        float _H = _Time / 4 - 180;

        // [6] Compute zenith angle
        float zenith = Mathf.Rad2Deg * Mathf.Acos(Mathf.Sin(Latitude * Mathf.Deg2Rad) * Mathf.Sin(declination) + Mathf.Cos(Latitude * Mathf.Deg2Rad) * Mathf.Cos(declination) * Mathf.Cos(_H * Mathf.Deg2Rad));

        // The Acos argument is not clamped, so float rounding just past ±1 would yield NaN.
        return zenith;
    } // End of ComputeSolarZenith method

    // Converts the given date to Julian days since J2000
    public static float ConvertToJulian2000(DateTime Date)
    {
        int Month = Date.Month;
        int Day = Date.Day;
        int Year = Date.Year;
        if (Month < 3)
        {
            Month += 12;
            Year--;
        }
        // Months are shifted so March is month 3 and January/February count as 13/14 of the year
        // before, which puts the leap day at the end of the year. The integer divisions truncate
        // on purpose.
        float _j = (float)Date.Hour / 24 + Day + (153 * Month - 457) / 5 + 365 * Year + Year / 4 - Year / 100 + Year / 400 + 1721119;
        // 2451545 is the day number of the J2000 epoch, so the result is days since then. For
        // example, noon on 1 January 2000 gives 0.5 with this formula.
        return _j - 2451545;
    } // End of ConvertToJulian2000 method
} // End of SolarZenith class
