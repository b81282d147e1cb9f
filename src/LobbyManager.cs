/*
 * Drives the lobby screen. The help buttons step an unbounded screen index and pass it to
 * backGround by SendMessage("SetTextN"), where LangSwitchSprites would wrap it. LoadGame3 shows a
 * splash ad and then loads Game3. Escape saves credits to PlayerPrefs and quits.
 */
using UnityEngine;

public class LobbyManager : MonoBehaviour {

	private int screenNumber;
	public Sprite[] helpScreens;
	public UI2DSprite backGround;
	
	public AudioSource clickSound;

	void Start () {
		AdMob.Start();
	}
	public void NextHelp() {
		screenNumber++;
		ChangeHelpScreen(screenNumber);
	}
	public void PrevHelp() {
			screenNumber--;
		ChangeHelpScreen(screenNumber);
	}
	
	public void LoadGame3() {
		
		
		AdMob.ShowSplashAd();


		Application.LoadLevel("Game3");
	}
	
	private void ChangeHelpScreen(int screenNumber) {
		clickSound.Play();		
		backGround.SendMessage("SetTextN", screenNumber);
	}
	
	// Update is called once per frame
	private void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			PlayerPrefs.SetInt("credits", SlotMemory.memory.credits);
			Application.Quit();
		}
	}
}
