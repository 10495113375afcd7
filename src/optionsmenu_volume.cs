/*
 * Volume row with step arrows: a click moves the linked slider by 0.5 world units in the direction
 * given by dir, while its local x is inside the slider's bounds, then applies and saves the
 * resulting volume.
 */
using UnityEngine;

public class optionsmenu_volume : optionsmenu_base {
	
	public slider_volume SliderSettings;
	public GameObject Slider;
	
	// Unity Start
	void Start() {
		hoverer = transform.parent.FindChild("Hoverer").gameObject;
	}
	
	// OnMouseOver
	public override void OnMouseOver()
		{ hoverer.transform.localPosition = (new Vector3(hoverer.transform.localPosition.x, transform.localPosition.y, hoverer.transform.localPosition.z)); }

	// OnMouseDown
	public override void OnMouseDown() {
		if(dir) { if(Slider.transform.localPosition.x < SliderSettings.max_local) {
				Slider.transform.position = new Vector3(Slider.transform.position.x + 0.5f, Slider.transform.position.y, Slider.transform.position.z);
				SetVolume();
		}} else { if(Slider.transform.localPosition.x > SliderSettings.min_local) {
				Slider.transform.position = new Vector3(Slider.transform.position.x - 0.5f, Slider.transform.position.y, Slider.transform.position.z);
				SetVolume();
		}}
	}

	// Sets volume levels
	private void SetVolume() {
		// The value saved is AudioListener.volume as it stands after SetVolumeLevel, not the
		// slider value itself.
		GameManager.SetVolumeLevel(SliderSettings.GetValue());
		SaveManager.SetFloat("Volume", AudioListener.volume);
	}
}
