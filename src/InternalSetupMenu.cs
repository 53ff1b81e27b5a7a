/*
 * Handlers map UI slider values onto shadow bias, shadow distance and quality switches. The object
 * deactivates itself in Awake, before its first OnEnable, and destroys itself whenever it is
 * enabled later.
 */
using UnityEngine;

public class InternalSetupMenu : MonoBehaviour {

	[Header("SHADOW SETUP")]
	public Light lightTarget;
	
	
	public UILabel BiasText;
	public UILabel NormalBiasText;
	public UISlider BiasSlider;
	public UISlider NormalBiasSlider;
	public UISlider shadowdistance;
	public UILabel shadowdistanceLabel;
	public UISlider Blobshadow;
	public UISlider MultiCamera;
	public UISlider Aniso;
	public UISlider OceanSD;
	public UISlider OceanHD;
	public UISlider TextureReduction;
	void Awake(){
		gameObject.SetActive(false);
	}
	
	void OnEnable () {
		Destroy(gameObject); // always destroy
	}
	
	
	/////////////////  Shadow Setup ////////////
	
	public void ChangeBias(){
		float value = BiasSlider.value;
		// A 0–1 slider gives a bias of 0–2, and the label shows the same scaled value.
		lightTarget.shadowBias = value * 2;
		BiasText.text = string.Format("Shadow Bias:{0}",value*2);
	}
	
	
	public void ChangeNormalBias(){
		float value = NormalBiasSlider.value;
		lightTarget.shadowNormalBias = value * 3; //Max 3 max
		NormalBiasText.text = string.Format("Shadow Normal Bias:{0}",value*3);
	}
	
	public void ChangeShadowDistance(){
		float value = shadowdistance.value;
		// A 0–1 slider gives 0–400 units.
		QualitySettings.shadowDistance = value * 400;
		shadowdistanceLabel.text = string.Format("Shadow distance:{0}",value*400);
	}
	
	
	public void ChangeSwitch(){
		Master.MultiCamera = (MultiCamera.value > 0);
		// The level is the slider value truncated to an integer.
		QualitySet.BlobShadowLevel = (int)Blobshadow.value;
		QualitySettings.anisotropicFiltering = Aniso.value > 0? AnisotropicFiltering.Enable:AnisotropicFiltering.Disable;
		QualitySet.OceanLevelHD = (OceanHD.value > 0)? QualitySet.QualityLevel.HIGH:QualitySet.QualityLevel.LOW;
		QualitySet.OceanLevelSD = (OceanSD.value > 0)? QualitySet.QualityLevel.HIGH:QualitySet.QualityLevel.LOW;
		// Maps the slider onto limits 0–3; the added 0.1 stops a result like 0.6666 × 3 = 1.9998
		// from truncating to 1 instead of 2.
		QualitySettings.masterTextureLimit = (int)(TextureReduction.value*3+0.1f);
	}
	

	
}
