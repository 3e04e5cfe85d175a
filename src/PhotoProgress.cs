using UnityEngine;

public class PhotoProgress : MonoBehaviour {
	
	
	private UISlider _slider;
	private UILabel _label;
	
	// Use this for initialization
	void Start () {
		_slider = GetComponent<UISlider>();
		_label = GetComponentInChildren<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {
		// A slider value from 0 to 1 is shown as a percent, so 0.456 becomes "46%".
		_label.text = "Uploading photo ... " + (_slider.sliderValue * 100).ToString("F0") + "%";
		
	}
}
