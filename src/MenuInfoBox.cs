using UnityEngine;

/// <summary>
/// Slides a message box between three heights: hidden, message only and fully expanded with
/// details. ShowMessage, reached through the static instance helper, sets the texts, shows the
/// detail button only when a detail string exists, and schedules a hide ten seconds later. Update
/// eases the box toward currentTarget until it is within one unit of it.
/// </summary>
public class MenuInfoBox : MonoBehaviour {


	private bool moving;
	private float currentTarget;
	/// <summary>
	/// Local y targets for the hidden, message-only and expanded states.
	/// </summary>
	private const float HIDE = -200;
	private const float MESSAGE = -75;
	private const float ALL = 0;
	public static MenuInfoBox instance;
	
	public UIPanel panel;
	public GameObject DetailButton;
	public UILabel message;
	public UILabel detailMessage;
	
	private float hideAt = 0;
	
	void Awake() {
		instance = this;
		hideAt = 0;
		DetailButton.SetActive(false);
		moving = false;
		currentTarget = HIDE;
		transform.localPosition = Vector3.up * HIDE;
	}
	
	void OnDestroy() {
		instance = null;
	}
	
	// Update is called once per frame
	void Update () {
		// hideAt of 0 turns off the timed hide; Detail clears it so an expanded box stays open.
		if ( hideAt > 0 && Time.time > hideAt ) {
			Hide();
		}
		if ( moving == false ) return;
		// Eases a fraction of the gap each frame and stops once within 1 unit, without snapping to
		// the target.
		transform.localPosition = Vector3.up * ( Mathf.Lerp( transform.localPosition.y, currentTarget, Time.deltaTime * 4 ) );
		if ( Mathf.Abs(transform.localPosition.y - currentTarget) < 1 ) {
			moving = false;
		}
	}
	
	public static void showMessageIfInstanceAvailable(string messageString, string detailString) {
		if ( instance != null ) {
			instance.ShowMessage(messageString, detailString);
		} else {
			Debug.Log("Message Info not available");
		}
	}
	
	public void ShowMessage(string messageString, string detailString) {
		message.text = messageString;
		if ( string.IsNullOrEmpty(detailString) ) {
			DetailButton.SetActive(false);
		} else {
			DetailButton.SetActive(true);
			detailMessage.text = detailString;
		}
		hideAt = Time.time + 10f; //SHOW for 10s only.
		Show();
	}
	
	public void Hide() {
		currentTarget = HIDE;
		moving = true;
	}
	
	private void Show() {
		currentTarget = MESSAGE;
		moving = true;
	}
	private void Detail() {
		hideAt = 0;
		currentTarget = ALL;
		moving = true;
	}
	
	public void DetailButtonClicked() {
		// Toggles between the expanded and message heights; from any other target it shows the
		// message height.
		if ( currentTarget == MESSAGE ) {
			Detail();
		} else {
			Show();
		}
	}
	
}
