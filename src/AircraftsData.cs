/*
 * Static catalogue of aircraft: string id constants, one AircraftData per listed aircraft with
 * capacities, display texts and store product id, and helpers that decide which aircraft can be
 * used and which failure types each can suffer. getAvailableAircraft keeps a dictionary entry only
 * when isAircraftPurchased approves it and aircraftNeedUpdate does not block it.
 * isAircraftPurchased checks hard-coded product ids through ProductScenarioInformations, and
 * aircraftNeedUpdate checks store item states in Master.StoreItems. Only nine of the fourteen id
 * constants have dictionary entries, so the other five are never returned by getAvailableAircraft.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class AircraftsData
{
	
	public const string R340 = "R340";
	public const string RN123 = "RN123";
	public const string RU145 = "RU145";
	public const string RBJ30 = "RBJ30";
	public const string OG60 = "OG60";
	/// <summary>
	/// The string value is "R380", which differs from the constant name; the dictionary keys and
	/// every comparison use the value.
	/// </summary>
	public const string R380JM = "R380";
	public const string R138 = "R138";
	public const string R47 = "R47";
	public const string R77 = "R77";
	public const string R57 = "R57";
	public const string R50 = "R50";
	public const string R87 = "R87";
	public const string R30 = "R30";
	public const string R320 = "R320";

	
	/// <summary>
	/// Per-aircraft record. Note that the constructor takes passengers before cargo load, and title
	/// and icon before the two description texts, which is not the field order.
	/// </summary>
	public class AircraftData
	{
		public string id, Title, Description, SubDecription, icon;
		public int productId;
		public int maxKgLoad, maxPax;
		public bool isNew;
		public bool isHD;
		public AircraftData(string id, int MaxPassengers, int MaxKgLoad, string title, string icon, string des, string sub_descr, int pid, bool _isNew, bool _isHD)
		{
			this.id = id;
			this.Title = title;
			this.icon = icon;
			this.Description = des;

			this.SubDecription = sub_descr;
			this.productId = pid;
			this.maxPax = MaxPassengers;
			this.maxKgLoad = MaxKgLoad;
			isNew = _isNew;
			this.isHD = _isHD;
		}
	}



	/// <summary>
	/// Keyed by each id constant, which is also stored as the entry's id. For every entry,
	/// productId equals the first product id isAircraftPurchased checks for that aircraft, except
	/// R340, which is always treated as purchased.
	/// </summary>
	public static Dictionary<string, AircraftData> Aircraft= new  Dictionary<string, AircraftData> {
		{R340, new AircraftData(R340,330,43000,"R-344P", "FS_AIRPLANE_ICON_R340","Civil Aircraft for 330 PAX\nLength: 62m\nWingspan: 61m\nHeight: 17.5m\nCargo Volume: 168 cubic metres\nRange: 13000 km","- [FFCC00]UHD POLY model and cockpit[FFFFFF]\n- Jet airliner\n- Four-engine\n- Long-range\n- Wide-body\n- Crew: 2",1,false,true)},
		{RU145, new AircraftData(RU145,98,5000,"R-145S","FS_AIRPLANE_ICON_RU145", "Supersonic Civil Aircraft for 98 PAX\nLength: 62m\nWingspan: 27m\nHeight: 11.5m\nRange: 8000 km","- HD POLY model and cockpit\n- [FFCC00]Droop-nose section[FFFFFF] for better landing visibility\n- Supersonic Passengers Civil Aircraft\n- Jet airliner\n- Four-engine\n- Long-range\n- Wide-body\n- Crew: 3 (2 pilots and 1 flight engineer)",19,false,false)},
		{RN123, new AircraftData(RN123,5,250000,"R-128C","FS_AIRPLANE_ICON_RN123","Cargo Aircraft for 250,000 kg (508,000 lb)\nLength: 70m\nWingspan: 75m\nHeight: 22.2m\nRange: 6000 km","- HD POLY model and cockpit\n- [FFCC00]Open/Close the nose and the rear cargo doors[FFFFFF]\n- Cargo Aircraft\n- Strategic airlift\n- Four turbofan engines\n- Crew: 4-6",20,false,false)},
		{RBJ30, new AircraftData(RBJ30,8,1225,"RBJ-30A","FS_AIRPLANE_ICON_RBJ30","Business Jet Aircraft for 8 PAX\nLength: 22m\nWingspan: 16m\nHeight: 5.85m\nRange: 4700 km","- HD POLY model and cockpit\n- [FFCC00]Wheeling[FFFFFF]\n- Business Jet Aircraft\n- Two turbofan engines\n- Crew: 2",21,false,false)},
		{OG60, new AircraftData(OG60,104,8600,"OG-60 VA","FS_AIRPLANE_ICON_OG60","Old Civil Aircraft for 104 PAX\nLength: 33m\nWingspan: 38m\nHeight: 7.32m\nRange: 8000 km","- HD POLY model and cockpit\n- [FFCC00]Manual engine startup[FFFFFF]\n- Old Passengers Civil Aircraft\n- Four turbo-compound engines\n- Crew: 4",22,false,false)},
		
		{R380JM, new AircraftData(R380JM,550,94000,"R-388JM","FS_AIRPLANE_ICON_R380","World's largest passenger airliner for 550 PAX\nLength: 72m\nWingspan: 79m\nHeight: 24m\nRange: 15.000 km","- [FFCC00]UHD POLY model and cockpit[FFFFFF]\n- [FFCC00]Double-deck[FFFFFF] jet airliner\n- Four-engines\n- Long-range\n- Wide-body\n- Crew: 2",10,false,true)},
		{R138, new AircraftData(R138,60,20000,"RS-138AP","FS_AIRPLANE_ICON_R138","Airmail transport service aircraft\nLength: 30m\nWingspan: 40m\nHeight: 11m\nRange: 5.000 km","- [FFCC00]UHD POLY model and cockpit[FFFFFF]\n- [FFCC00]Four Turbofan engines[FFFFFF]\n- Short-range\n- High-Visibility cockpit\n- Crew: 4",11,false,false)},
		{R47, new AircraftData(R47,524,52000,"R-D47","FS_AIRPLANE_ICON_R47","Civil Aircraft for 520 PAX\nLength: 69m\nWingspan: 63m\nHeight: 20.5m\nRange: 13000 km","- [FFCC00]DOUBLE DECK AIRPLANE[FFFFFF]",12,true,false)},
		{R77, new AircraftData(R77,400,52000,"R-WB77","FS_AIRPLANE_ICON_R77",	"Civil Aircraft for 400 PAX\nLength: 64m\nWingspan: 61m\nHeight: 18.5m\nRange: 14000 km","- [FFCC00]WIDE BODY AIRPLANE[FFFFFF]",13,true,false)}
			
	};

	public static List<string> getAvailableAircraft()
	{
		// Results follow the dictionary's enumeration order; the list is empty when nothing
		// qualifies.
		List<string> toRet = new List<string> ();
		foreach (KeyValuePair<string,AircraftData> d in Aircraft) {
			if (isAircraftPurchased(d.Key) && !aircraftNeedUpdate(d.Key)) {
				toRet.Add(d.Key);
			}
		}
		return toRet;
	}

	/// <summary>
	/// R340 never needs an update. Otherwise the store items whose logic resources contain this id
	/// are collected. Any PURCHASED_USABLE item returns false. Failing that, any item needing an
	/// application update or a restore returns true. No match at all also returns false.
	/// </summary>
	public static bool aircraftNeedUpdate (String air)
	{

		if (air.Equals (R340)) {
			return false;
		}
		
		List<StoreItem> items = Master.StoreItems.Where( a=> a.ContainLogicaResource(air)).ToList();
		
		if (items != null && items.Count >0)	
		{
			StoreItem s = items.Where(a=>a.StoreItemState == StoreItem.StoreItemStateEnum.PURCHASED_USABLE).FirstOrDefault();
			if (s != null) {
				return false;
			}
			foreach (StoreItem s1 in items) {
				if (s1.StoreItemState == StoreItem.StoreItemStateEnum.PURCHASED_NEED_APPLICATION_UPDATE || s1.StoreItemState == StoreItem.StoreItemStateEnum.PURCHASED_NEED_RESTORE)
				{
					return true;			
				}
			}	
		}
		return false;
	}

	public static bool isAircraftPurchased (String air)
	{
		// Comparisons are case-sensitive. R340 is always owned, RU145, RN123, RBJ30 and OG60
		// accept either of two product ids, the others need one id each, and unknown ids return
		// false.
		if (air.Equals (R340)) {
			return true;
		} else if (air.Equals (RU145)) {
			return ProductScenarioInformations.isProductPurchased(19) || ProductScenarioInformations.isProductPurchased(6);
		} else if (air.Equals (RN123)) {
			return ProductScenarioInformations.isProductPurchased(20) || ProductScenarioInformations.isProductPurchased(7);
		} else if (air.Equals (RBJ30)) {
			return ProductScenarioInformations.isProductPurchased(21) || ProductScenarioInformations.isProductPurchased(8);
		} else if (air.Equals (OG60)) {
			return ProductScenarioInformations.isProductPurchased(22) || ProductScenarioInformations.isProductPurchased(9);
		} else if (air.Equals (R380JM)) {
			return ProductScenarioInformations.isProductPurchased(10);
		} else if (air.Equals (R138)) {
			return ProductScenarioInformations.isProductPurchased(11);
		} else if (air.Equals (R47)) {
			return ProductScenarioInformations.isProductPurchased(12);
		} else if (air.Equals (R77)) {
			return ProductScenarioInformations.isProductPurchased(13);
		} else if (air.Equals (R57)) {
			return ProductScenarioInformations.isProductPurchased(14);
		} else if (air.Equals (R50)) {
			return ProductScenarioInformations.isProductPurchased(15);
		} else if (air.Equals (R87)) {
			return ProductScenarioInformations.isProductPurchased(16);
		} else if (air.Equals (R30)) {
			return ProductScenarioInformations.isProductPurchased(17);
		} else if (air.Equals (R320)) {
			return ProductScenarioInformations.isProductPurchased(18);
		}
		return false;
	}

	/// <summary>
	/// Builds the list in a fixed order and starts with the failure types every aircraft shares. An
	/// id not named in any condition gets every type except Gear.
	/// </summary>
	public static List<DamagesManager.DamageMask> getDamagesAvailableForAircraft(String aircraft)
	{
		List<DamagesManager.DamageMask> toRet = new List<DamagesManager.DamageMask> ();
		toRet.Add (DamagesManager.DamageMask.SpeedSensor);
		toRet.Add (DamagesManager.DamageMask.AltitudeSensor);
		toRet.Add (DamagesManager.DamageMask.ASM);
		toRet.Add (DamagesManager.DamageMask.LeftTank);
		toRet.Add (DamagesManager.DamageMask.RightTank);
		toRet.Add (DamagesManager.DamageMask.AirBrake);
		// Only the aircraft listed here can get a Gear failure.
		if (aircraft.Equals (R340) || aircraft.Equals(RBJ30) || aircraft.Equals (R380JM) || aircraft.Equals (R47) || aircraft.Equals (R77) || aircraft.Equals (R57) || aircraft.Equals (R50) || aircraft.Equals (R87) || aircraft.Equals (R30) || aircraft.Equals (R320)) {
			toRet.Add (DamagesManager.DamageMask.Gear);
		}
		toRet.Add (DamagesManager.DamageMask.Engine1);
		toRet.Add (DamagesManager.DamageMask.Engine2);
		// Aircraft outside this list get third and fourth engine failures; the listed ones,
		// including RBJ30 and R77, do not.
		if (!aircraft.Equals (RBJ30) && !aircraft.Equals (R77) && !aircraft.Equals (R57) && !aircraft.Equals (R50) && !aircraft.Equals (R87) && !aircraft.Equals (R30) && !aircraft.Equals (R320)) {
			toRet.Add (DamagesManager.DamageMask.Engine3);
		}
		if (!aircraft.Equals (RBJ30) && !aircraft.Equals (R77) && !aircraft.Equals (R57) && !aircraft.Equals (R50) && !aircraft.Equals (R87) && !aircraft.Equals (R30) && !aircraft.Equals (R320)) {
			toRet.Add (DamagesManager.DamageMask.Engine4);
		}
		// RU145 is the only aircraft without a Flaps failure.
		if (!aircraft.Equals (RU145)) {
			toRet.Add (DamagesManager.DamageMask.Flaps);
		}
		toRet.Add (DamagesManager.DamageMask.Turn);
		toRet.Add (DamagesManager.DamageMask.Inversor);
		toRet.Add (DamagesManager.DamageMask.Deflate);
		// OG60 is the only aircraft without a Rudder failure.
		if (!aircraft.Equals (OG60)) {
			toRet.Add (DamagesManager.DamageMask.Rudder);
		}
		toRet.Add (DamagesManager.DamageMask.Brake);
		toRet.Add (DamagesManager.DamageMask.Radar);
		return toRet;
	}

}




/*
 prod id
10 -> R388
11 -> R138
12 -> 47
13 -> R77
14 -> R57 
15	-> R50
16	-> R87
17	-> R30
18	-> R320
	
*/
