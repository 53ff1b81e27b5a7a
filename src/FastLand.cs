/*
 * Builds and scores the Fast Land challenge. GetRandomFastLand rolls a start position, airport,
 * runway direction and aircraft from a damage level, and getAirportsList limits the airports to
 * those unlocked by purchased products. After a landing, calculatePoint turns the damage level and
 * completion time into points. updateLandsPoints pushes that total into a ten-slot history kept in
 * PlayerPrefs and updates the best sum and the leaderboard, and getLandsPointReports reads the
 * same history back into two text columns. The static lastAircraftSelected is shared across calls,
 * so consecutive challenges use different aircraft when more than one is available.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// container della challenger Fast Land
/// </summary>
public class FastLand
{
	public ChallengerScenario scenario;
	public RW_Weather weatherCondition;
	public RW_Airport airport;
	/// <summary>
	/// Rebuilt by the DamageLevel setter, so it always matches the current damage level and
	/// aircraft.
	/// </summary>
	private ChallengerAircraftState aereoState;
    private int damageLevel;
	/// <summary>
	/// Static, so it survives between challenges and lets GetRandomFastLand avoid repeating the
	/// last aircraft.
	/// </summary>
	public static string lastAircraftSelected = "R340";
	public string aircraft = "R340";

	public ChallengerAircraftState AereoState
	{
		get{
			return aereoState;
		}
	}

	private FastLand(ChallengerScenario _scenario, RW_Weather _weatherCondition, ChallengerAircraftState _aircraftState, int _damageLevel,string _aircraft)
	{
		aereoState = _aircraftState;
		scenario = _scenario;
		weatherCondition = _weatherCondition;
		// The airport is resolved here from the scenario ident, which getAirportsList supplies.
		airport = RW_Main.getAirport(scenario.airportIdent);
		damageLevel = _damageLevel;
		aircraft = _aircraft;
    }
    

    /// <summary>
    /// estrae una fastLand a caso
    /// </summary>
    /// <returns></returns>
    public static FastLand GetRandomFastLand(int damageLevel)
    {
        // Higher damage levels widen the angle ranges: at level 0 both rolls fall in 0 to 9
        // degrees, at level 2 in 0 to 33, and the heading adds its roll on top of the position
        // angle.
        float positionAngle = UnityEngine.Random.Range(0, 10 + damageLevel * 12);
        float directionAngle = positionAngle + UnityEngine.Random.Range(0, 10 + damageLevel * 12);
        // At level 0 the roll is 0 to 999, so the start distance lies between 7001 and 8000.
        float distance = 8000 - UnityEngine.Random.Range(0, 1000 - (damageLevel * 7000/5));
        // Integer maths: level 0 gives a zero range and a ground-level start, level 5 gives 0 to
        // 7999.
        float altitude = UnityEngine.Random.Range(0, damageLevel * 8000 / 5);
        ChallengerRelativePosition position = new ChallengerRelativePosition(true,
            positionAngle,
            distance,
            directionAngle,
            altitude);

        string[] airportNames = getAirportsList();
        // Picks uniformly among the distinct unlocked airport idents.
        string airport = airportNames[UnityEngine.Random.Range(0, airportNames.Length)];
        // A roll of 51 to 99 out of 0 to 99 reverses the runway, about a 49 percent chance.
        ChallengerScenario scenario = new ChallengerScenario(airport,
                        UnityEngine.Random.Range(0, 100) > 50,
                        position);


        List<string> availableAircraft = AircraftsData.getAvailableAircraft();
        // Removing the previous pick when more than one aircraft is available keeps the same
        // aircraft from coming up twice in a row.
        if(availableAircraft.Count>1)
        availableAircraft.Remove(lastAircraftSelected);
        lastAircraftSelected = availableAircraft[UnityEngine.Random.Range(0, availableAircraft.Count)];
		ChallengerAircraftState aereoState = new ChallengerAircraftState(damageLevel, lastAircraftSelected);
		return new FastLand(scenario,
            RW_Weather.GetRandom(),
            aereoState,
            damageLevel,
			lastAircraftSelected);
    }

    /// <summary>
    /// imposta il damage in base al damagelevel
    /// </summary>
    public int DamageLevel
    {
        get
        {
            return damageLevel;
        }
        set
        {
            damageLevel = value;
			// Setting the level rebuilds the aircraft state for the stored aircraft, replacing any
			// earlier state.
			aereoState = new ChallengerAircraftState(damageLevel, aircraft);
        }
    }

	/// <summary>
	/// Return the list of airport based on owned product
	/// </summary>
	/// <returns></returns>
	public static string[] getAirportsList()
	{
		List<string> ngAirports = new List<string>();

        // Product 5 unlocks every loaded airport and skips all the per-product lists below.
        if (ProductScenarioInformations.isProductPurchased(5))
        {
            List<RW_Airport> airports = RW_Main.LoadAirports();
            foreach (RW_Airport airport in airports)
            {
                ngAirports.Add(airport.Ident);
            }
        }
        else
        {
			// These four airports are always available when product 5 is not owned.
			ngAirports.Add("LICJ");
			ngAirports.Add("TNCM");
			ngAirports.Add("LXGB");
			ngAirports.Add("EGBB");

            if (ProductScenarioInformations.isProductPurchased(4))
            {
                ngAirports.Add("LICJ");
                ngAirports.Add("TNCM");
                ngAirports.Add("LXGB");
                ngAirports.Add("EGBB");
                ngAirports.Add("ENBO");
                ngAirports.Add("VTBD");
                ngAirports.Add("VRMM");
                ngAirports.Add("RJBB");
                ngAirports.Add("SPIM");
                ngAirports.Add("OEJN");
                ngAirports.Add("VHHH");
                ngAirports.Add("KLAS");
                ngAirports.Add("LEPA");
                ngAirports.Add("HKJK");
            }
            else
            {
                if (ProductScenarioInformations.isProductPurchased(1))
                {
                    ngAirports.Add("ENBO");
                    ngAirports.Add("VTBD");
                    ngAirports.Add("VRMM");
                }
                if (ProductScenarioInformations.isProductPurchased(2))
                {
                    ngAirports.Add("RJBB");
                    ngAirports.Add("SPIM");
                    ngAirports.Add("OEJN");
                }
                if (ProductScenarioInformations.isProductPurchased(3))
                {
                    ngAirports.Add("VHHH");
                    ngAirports.Add("KLAS");
                    ngAirports.Add("LEPA");
                    ngAirports.Add("HKJK");
                }
            }

			if (ProductScenarioInformations.isProductPurchased(6))
			{
				ngAirports.Add("EPWA");
				ngAirports.Add("KSEA");
				ngAirports.Add("LFMN");
			}

			if (ProductScenarioInformations.isProductPurchased(7))
			{
				ngAirports.Add("OOMS");
				ngAirports.Add("MIZONE4");
				ngAirports.Add("KSMF");
				ngAirports.Add("NCRG");
				ngAirports.Add("ENBO");
				ngAirports.Add("LEPA");
			}

			if (ProductScenarioInformations.isProductPurchased(8))
			{
				ngAirports.Add("VRMM");
				ngAirports.Add("RJBB");
				ngAirports.Add("KLAS");
				ngAirports.Add("LFMN");
			}

			if (ProductScenarioInformations.isProductPurchased(9))
			{
				ngAirports.Add("VTBD");
				ngAirports.Add("SPIM");
				ngAirports.Add("NCRG");
				ngAirports.Add("VHHH");
				ngAirports.Add("EPWA");
			}
        }

        // Several products add the same idents, so Distinct removes duplicates and each airport
        // has an equal chance in the random pick.
        return ngAirports.Distinct().ToArray<string>();
	}

	//Point Calculation
	public int levelPoint;
	public int timeBonus;
	public int totalPoint;

	/// <summary>
	/// damageLevel indexes a seven-entry table, so it must be 0 to 6; the results are also kept in
	/// levelPoint, timeBonus and totalPoint.
	/// </summary>
	public int calculatePoint(float timeToComplete){

		Debug.Log("Calculate Point for level:"+damageLevel+" - timetocomplete:"+timeToComplete);
        int[] points = {
						   10,//0
						   20,//1
						   40,//2
						   80,//3
						   160,//4
						   320,//5
						   640//6
					   	};

		levelPoint = points[damageLevel];

		// Each minute under five minutes adds one levelPoint: level 2 (40 points) finished in 120
		// s gives 180 / 60 * 40 = 120 bonus, 160 in total; 300 s or more gives no bonus.
		timeBonus = (int)(Mathf.Clamp((300f - timeToComplete), 0, 300f) / 60f * ((float)levelPoint));

		totalPoint = levelPoint + timeBonus;

		return totalPoint;
	}

	public string formatPoint(int point)
	{
		return string.Format(Master.AppCulture, "{0:N0} pt", new object[] { point });
	}

	/// <summary>
	/// Shows the best ten-landing sum that updateLandsPoints stores.
	/// </summary>
	public static string getFormattedBestPoint()
	{
		return string.Format(Master.AppCulture,"{0:N0} pt",new object[]{PlayerPrefs.GetInt( "StatBestScore", 0 )});
	}

	/// <summary>
	/// return the visual string
	/// </summary>
	/// <returns></returns>
	public FastLandReportStrings getLandsPointReports(){

		FastLandReportStrings data = new FastLandReportStrings();
        data.col1 = string.Empty;
        data.col2 = string.Empty;

		// Counts the consecutive LandScore keys from 1 upward; a gap ends the count, so maxCounter
		// is the newest slot.
		int maxCounter = 0;
		for(int i=1; i<=10; i++){
			
			if(!PlayerPrefs.HasKey("LandScore" + i.ToString())){
				break;
			}
			maxCounter = i;
		}
		
		int labelCounter = 1;
		// Walks from the newest score to the oldest: the newest goes in the first column with a
		// green color tag, the next four in white, and any older ones in the second column. With
		// ten scores, 10 to 6 land in col1 and 5 to 1 in col2.
		for(int i=maxCounter; i>=1; i--){
			
			int score = PlayerPrefs.GetInt("LandScore" + i.ToString(),0);
			if(i==maxCounter){
                data.col1 += string.Format(Master.AppCulture, "[7CFC00]{0:00}: [b]{1:#,##0}[/b] pts\n", new object[] { i, score });
			}else if(labelCounter > 5){
                data.col2 += string.Format(Master.AppCulture, "{0:00}: [b]{1:#,##0}[/b] pts\n", new object[] { i, score });
			}else{
                data.col1 += string.Format(Master.AppCulture, "[FFFFFF]{0:00}: [b]{1:#,##0}[/b] pts\n", new object[] { i, score });
			}
			labelCounter ++;
		}
		
		return data;
	}
	
	/// <summary>
	/// Set by updateLandsPoints when the new ten-score sum beats the stored best.
	/// </summary>
	public bool NewRecord;
	
	public void updateLandsPoints(int totalPoint){

		//these records are stored for the current installation, not for the signed user.

		NewRecord = false;
		
		int maxCounter = 0;
		for(int i=1; i<=10; i++){
			
			if(!PlayerPrefs.HasKey("LandScore" + i.ToString())){
				break;
			}
			maxCounter = i;
		}
		
		// With all ten slots full, the scores shift down one slot, dropping slot 1, and the new
		// score takes slot 10; otherwise it fills the next free slot.
		if(maxCounter == 10){
			for(int i=1; i<10; i++){
				int val = PlayerPrefs.GetInt("LandScore" + (i+1).ToString(),0);
				PlayerPrefs.SetInt("LandScore" + (i).ToString(),val);
			}
			PlayerPrefs.SetInt("LandScore10",totalPoint);
		}else{

			PlayerPrefs.SetInt("LandScore" + ( maxCounter + 1 ).ToString(), totalPoint);
		}
		//calculate the total
		int total = 0;
		// Missing slots read as 0, so the sum covers however many landings are stored.
		for(int i=1; i<=10; i++){
			
			int val = PlayerPrefs.GetInt("LandScore" + i.ToString(),0);
			total+=val;
		}

		int prevTotal = PlayerPrefs.GetInt( "StatBestScore", 0 );
		if(total > prevTotal){
			//save an has new record status
			PlayerPrefs.SetInt( "StatBestScore", total );
			NewRecord = true;
		}

		// The leaderboard only receives the sum when a platform user is signed in, with no
		// completion callback.
		if (Social.localUser.authenticated)
		{
			Debug.Log(string.Format("Reporting score to leaderboad {0} {1}", "grp.extremelandings.challenge_fastland", total));
			Social.ReportScore(total, "grp.extremelandings.challenge_fastland", null);
		}
		
	}
	
	public struct FastLandReportStrings{
		public string col1;
		public string col2;
	}
}
