using UnityEngine;

/// <summary>
/// Gives its camera its own shadow distance: QualitySettings.shadowDistance is set to value while
/// this camera renders and put back afterwards (Level gives the far main camera 2000 and the near
/// detail camera 120).
/// </summary>
public class ShadowsQualityCamera : MonoBehaviour
{
	public float value = 120f;
	private float previousShadowDistance;

	void OnPreRender()
	{
		previousShadowDistance = QualitySettings.shadowDistance;
		QualitySettings.shadowDistance = value;
	}

	void OnPostRender()
	{
		QualitySettings.shadowDistance = previousShadowDistance;
	}
}
