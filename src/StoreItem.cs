/*
 * Describes one store product and works out its purchase and download state. Both constructors
 * build the full product ID from Master.PRODUCT_BASE_STRING plus the short ID and call
 * RefreshDownloadableContentState, which compares the version text in the cached bundle with the
 * expected version and may register a purchase when a receipt file exists locally. StoreItemState
 * then combines purchase status from Master.PurchasedItems, download progress, active downloads in
 * StoreManager and the store's version to pick one state.
 */
using UnityEngine;
using System;
using System.Linq;

[System.Serializable]
public class StoreItem
{
	public enum StoreItemStateEnum
	{
		NO_PURCHASED_PURCHASABLE, 
		NO_PURCHASED_NEED_APPLICATION_UPDATE,
		DOWNLOADING, 
		PURCHASED_USABLE, 
		PURCHASED_NEED_RESTORE, 
		PURCHASED_NEED_APPLICATION_UPDATE
	}


	public string ShortID;
	public string FullProductID;
	public string FormattedPrice="-";
	public bool hasDownlodableContent;
	public string assetBundleName;
	public string[] logicalResourceIDs;
	public float DownloadProgress;
	public string aspectedVersion;
	public string currentVersion;
	public string storeVersion;
	public string productType;
	public bool AllFileExist;
	
	private StoreItem (string _id)
	{
		ShortID = _id;
		FullProductID = Master.PRODUCT_BASE_STRING+ShortID;
		hasDownlodableContent = false;
		logicalResourceIDs = new string[0];
		assetBundleName = null;
		// -1 means no download is in progress; any other value makes StoreItemState report
		// DOWNLOADING.
		DownloadProgress = -1;
		aspectedVersion=DynamicBuildCode.VersionCode;
		currentVersion=storeVersion=string.Empty;
		RefreshDownloadableContentState();
	}
	
	public StoreItem (string _id, string _producttype, bool _hasDownlodableContent, string _aspectedVersion, string _assetBundleName, string[] _logicarResourceIDs)
	{
		ShortID = _id;
		productType = _producttype;
		
		FullProductID = Master.PRODUCT_BASE_STRING + ShortID;
		// Downloadable content is kept only for the lite version on the Apple market; everywhere
		// else the item is treated as fully bundled.
		hasDownlodableContent = _hasDownlodableContent && Master.LiteVersion && Master.Market == eMarket.APPLE;
		assetBundleName = _assetBundleName;
		DownloadProgress = -1;
		
		aspectedVersion = _aspectedVersion;
		logicalResourceIDs = _logicarResourceIDs;
		currentVersion=storeVersion=string.Empty;

		RefreshDownloadableContentState();
	}
	
	public void RefreshDownloadableContentState()
	{
		// Items without downloadable content always count as complete: all three versions are set
		// equal to the expected one, so the state checks never see a mismatch.
		if(!hasDownlodableContent)
		{
			DownloadProgress = -1;
			AllFileExist = true;
			storeVersion=currentVersion = aspectedVersion;
			return;
		}
		
		
		currentVersion = null;
		// The text asset named after the bundle holds the installed version; if it is missing,
		// currentVersion stays null and AllFileExist stays false.
		TextAsset aspectedVersionFileLocalCache = (TextAsset)BundleCache.LoadFromResourcesOrBundle(string.Empty, assetBundleName, assetBundleName);
		if (aspectedVersionFileLocalCache != null)
			currentVersion = aspectedVersionFileLocalCache.text;
		
		AllFileExist = false;
		DownloadProgress = -1;
		if (!String.IsNullOrEmpty(currentVersion) && currentVersion.Equals(aspectedVersion))
		{
			AllFileExist = true;
			if (!isPurchased)
			{
				/// check if the product's receipt file exists in the filesystem
				string checkExisting = IOAccess.PathCombine(Application.persistentDataPath, FullProductID+".plist");
				
				if (IOAccess.FileExists(checkExisting))
				{
					// Registration happens only when the installed content matches the expected
					// version and the item is not yet purchased.
					StoreManager.registerProductAcquired(FullProductID);
				}
				
			}
			
		}
		
	}
	
	
	public bool isPurchased
	{
		get {
			return Master.PurchasedItems.Contains (FullProductID);
		}
	}
	
	public StoreItemStateEnum StoreItemState
	{
		get{
            if (isPurchased)
            {
                if (!hasDownlodableContent)
                {
                    return StoreItemStateEnum.PURCHASED_USABLE;
                }
                else
                {
                    if (DownloadProgress != -1)
                    {
                        return StoreItemStateEnum.DOWNLOADING;
                    }
                    else if ((!AllFileExist) || (!(aspectedVersion.Equals(currentVersion))))
                    {
                        if (StoreManager.assetBundlesInDownloads.Contains(assetBundleName))
                            return StoreItemStateEnum.DOWNLOADING;

                        if (String.IsNullOrEmpty(storeVersion))
                        {
                            return StoreItemStateEnum.PURCHASED_NEED_RESTORE;
                        }

                        if (!storeVersion.Equals(aspectedVersion))
                        {
                            return StoreItemStateEnum.PURCHASED_NEED_APPLICATION_UPDATE;
                        }

                        return StoreItemStateEnum.PURCHASED_NEED_RESTORE;
                    }
                    else
                    {
                        return StoreItemStateEnum.PURCHASED_USABLE;
                    }
                }
            }
            else
            {

                if (!hasDownlodableContent)
                {
                    return StoreItemStateEnum.NO_PURCHASED_PURCHASABLE;
                }
                else
                {
                    if (DownloadProgress != -1)
                    {
                        return StoreItemStateEnum.DOWNLOADING;
                    }
                    else if ((!String.IsNullOrEmpty(storeVersion) && !storeVersion.Equals(aspectedVersion)))
                    {
                        return StoreItemStateEnum.NO_PURCHASED_NEED_APPLICATION_UPDATE;
                    } 
                    else
                    {
                        return StoreItemStateEnum.NO_PURCHASED_PURCHASABLE;
                    }
                }
            }
		}
	}

	public override string ToString(){
		return string.Format("[StoreItem: ShortID={0} FullProductID={1} FormattedPrice={2} hasDownlodableContent={3} DownloadProgress={4} aspectedVersion={5} currentVersion={6} storeVersion={7}  isPurchased={8}, StoreItemState={9} _allFileExist={10}]", ShortID, FullProductID, FormattedPrice, hasDownlodableContent, DownloadProgress, aspectedVersion, currentVersion, storeVersion, isPurchased, StoreItemState, AllFileExist);
	}

	public bool ContainLogicaResource( string resourceID){
		// Exact, case-sensitive match against the item's logical resource IDs; the private
		// constructor starts this list empty.
		return logicalResourceIDs.Contains(resourceID);

	}
}
