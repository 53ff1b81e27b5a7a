/*
 * On Start, parses the assigned text asset as JSON, reads its store, receipt_id and receipt
 * fields, and logs them along with the nested Payload.
 */
using System;
using UnityEngine;

using SimpleJSON;

public class JsonTest : MonoBehaviour {
	public TextAsset asset;

	void Start ()
	{
		var r = asset.text;
		JSONNode data = JSONNode.Parse(r);
		string store = data["store"];
		string receipt_id = data["receipt_id"];
		string receipt = data["receipt"];
		// The receipt value is itself a JSON string, so it is parsed a second time.
		JSONNode details = JSONNode.Parse(receipt);
		String payload = details["Payload"];

		Debug.LogFormat("r:{0}", r);
		Debug.LogFormat("store:{0}", store);
		Debug.LogFormat("receipt_id:{0}", receipt_id);
		Debug.LogFormat("receipt:{0}", receipt);
		Debug.LogFormat("details:{0}", details);
		Debug.LogFormat("payload:{0}", payload);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
