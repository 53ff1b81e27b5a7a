/*
 * Holds only inspector references to labels, a sprite and a GameObject, and has no behaviour.
 */
using UnityEngine;

public class GUI_Challenger : MonoBehaviour {
	
	public UILabel timeLabel;
	public UISprite capSprite;
	public UILabel targetValue;
	public UILabel currentValue;
	public UILabel addValue;
	public GameObject targetGUI;
	
}
