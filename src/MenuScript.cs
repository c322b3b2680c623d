/*
 * Holds the menu's current state and plays the button sound when asked.
 */
using UnityEngine;

public class MenuScript : MonoBehaviour {
	public enum MenuState { MainMenu, TrackSelection }

	public MenuState menuState;
	public AudioSource buttonSFX;

	public void PlayButtonSFX () {
		buttonSFX.Play();
	}
}
