/*
 * Sets a section header's localized title and its tab colour. The index must be within the colors
 * array.
 */
using UnityEngine;

public class StoreSpace : MonoBehaviour
{
	public UILabel LblTitle;
	public UIWidget tab;
	public Color[] colors;
	
	public void LoadItem(string ID, int index)
	{
		this.LblTitle.text = Localization.Get(ID);
		this.tab.color = this.colors[index];
	}
}
