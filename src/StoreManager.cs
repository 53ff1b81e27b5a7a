/*
 * Store facade reached through a static instance; each construction overwrites that instance, and
 * the item list passed in is not kept. Its purchase, busy and payment queries return false, and
 * its notice methods have empty bodies.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;


public class StoreManager
{
	[HideInInspector]
	public static StoreManager instance;

	public static bool isRestoring = false;

	public static List<string> assetBundlesInDownloads = new List<string>();

	/// <summary>
	/// Yields one frame and ends, so callers have to run it with StartCoroutine.
	/// </summary>
	public IEnumerator Restore()
	{
		yield return null;
	}
	
	public StoreManager(List<StoreItem> storeItems)
	{
		Debug.Log("Inizializing");
		StoreManager.instance = this;
	}
	
	public static void registerProductAcquired(string product)
	{
	}
	
	public bool PurchaseProduct(string ID)
	{
		return false;
	}
	
	public bool isBusy()
	{
		return false;
	}

	public static void ShowNoInternet()
	{
	}

	public bool CanMakePayments
	{
		get
		{
			return false;
		}
	}

	public static void ShowNoStore()
	{
	}
}
