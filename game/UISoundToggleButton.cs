/*
 * Toggles mute for one AudioMixer parameter through SoundManager. Start reads the stored volume to
 * pick the sprite, and each click flips the volume between 1 and 0, writes it back and swaps the
 * sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using SolreVio.SoundControl;

public class UISoundToggleButton : MonoBehaviour
{
	private Button button;
	public AudioMixer mixer;
	public string volumeParameter;
	public Sprite onSprite;
	public Sprite offSprite;

	private bool volumeEnabled;
	private string key;

	void Awake(){
		this.button = gameObject.GetComponentInChildren<Button>();
		this.button.onClick.AddListener(ToggleClicked);
	}

	void Start(){
		this.CheckVolume();
	}

	void CheckVolume(){
		this.key = SoundManager.GetKey(this.mixer, this.volumeParameter);
		// Any stored volume above 0 counts as on.
		this.volumeEnabled = SoundManager.GetVolumeByKey(this.mixer, this.key) > 0;
		this.button.image.sprite = this.volumeEnabled ? this.onSprite : this.offSprite;
	}

	void ToggleClicked(){
		this.volumeEnabled = !this.volumeEnabled;
		// The volume is only ever set to full or zero; partial levels are not kept by the toggle.
		float v = (this.volumeEnabled ? 1f : 0);
		SoundManager.SetVolume(mixer, volumeParameter, v);
		this.UpdateVolume(v);
	}

	void UpdateVolume(float v){
		this.volumeEnabled = v > 0;
		this.button.image.sprite = this.volumeEnabled ? this.onSprite : this.offSprite;
	}
}
