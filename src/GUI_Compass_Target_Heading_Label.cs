/*
 * On each UpdateEvery tick, shows the ILS orientation's Y truncated and padded to three digits, so
 * 47.9 becomes "047", and hides the label when no ILS is available.
 */
using UnityEngine;
public class GUI_Compass_Target_Heading_Label : UpdateEveryBase {
	UILabel label;
	void Awake(){
		label = GetComponent<UILabel>();
	}
	protected override void UpdateEvery() {
		if (RW_NavigationManager.instance.NavigationState.isILSAvailable){
			if (label.alpha != 1) label.alpha = 1;
			int v = (int)RW_NavigationManager.instance.NavigationState.Orientation.y;
			label.text = v.ToString("000");
		}else{
			if (label.alpha != 0) label.alpha = 0;
		}
	}
}
