using UnityEngine;

/// <summary>
/// A vertical list for rows of different heights (the shop's product rows and section headers):
/// Reposition stacks the active children in their order, each taking the height of the widget on
/// it (cellHeight when it has none), with spacing between rows. The first row is centred on 0.
/// </summary>
public class UIGridCustom : MonoBehaviour {

	public float cellHeight = 100f;
	public float spacing = 0f;

	public void Reposition()
	{
		float y = 0f;
		float previousHalf = -1f;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (!child.gameObject.activeSelf)
			{
				continue;
			}

			UIWidget widget = child.GetComponent<UIWidget>();
			float half = ((widget != null) ? widget.height : cellHeight) / 2f;
			if (previousHalf >= 0f)
			{
				y -= previousHalf + spacing + half;
			}
			child.localPosition = new Vector3(0f, y, 0f);
			previousHalf = half;
		}
	}
}
