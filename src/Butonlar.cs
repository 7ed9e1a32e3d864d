using UnityEngine;
using UnityEngine.UI;
public class Butonlar : MonoBehaviour {

	//ses bari
	public Slider sesbari;
	public Toggle MusicToogle;
	//canvas lara bagla
	public Canvas SettingCanvas;
	public Canvas MainCanvas;
	public Canvas PauseCanvas;
	public Canvas WinCanvas;
	public Canvas LoseCanvas;
	public GameObject joystick;
	public bool dokunma = false;

	// Use this for initialization
	void Start () {

		if(Application.loadedLevelName == "Level1")
		{
			joystick = GameObject.Find ("CF-Stick-And-4-Buttons");
		}


		//sound control
		if (!PlayerPrefs.HasKey ("sesdurum")) {
			PlayerPrefs.SetInt("sesdurum",1);
		}
		if (!PlayerPrefs.HasKey ("musicVol")) {
			PlayerPrefs.SetFloat("musicVol", 1f);
			
		}

		sesbari.value = PlayerPrefs.GetFloat ("musicVol");
		if(PlayerPrefs.GetInt("sesdurum")==1){
			MusicToogle.isOn = true;
			AudioListener.volume = sesbari.value;
		}
		else{
			
			MusicToogle.isOn = false;
			AudioListener.volume =0;
		}
	}
	

	//Game Pause islemleri
	public void pausebutton()
	{
		Time.timeScale =0;
		MainCanvas.enabled = false;
		PauseCanvas.enabled = true;
		dokunma = true;
	}
	public void resumebutton()
	{
		Time.timeScale =1;
		PauseCanvas.enabled = false;
		MainCanvas.enabled = true;
		dokunma = false;
	}
	//ses ayarları
	public void settingbutton()
	{
		PauseCanvas.enabled = false;
		SettingCanvas.enabled = true;
	}
	public void settingback()
	{
		SettingCanvas.enabled = false;
		PauseCanvas.enabled = true;
	}

	//win lose islemleri
	public void winbutton()
	{
		MainCanvas.enabled = false;
		WinCanvas.enabled = true;
	}
	public void losbutton()
	{
		MainCanvas.enabled = false;
		LoseCanvas.enabled = true;
	}

	//bölümü baştan başlatma
	public void resetgame()
	{
		Time.timeScale =1;
		Application.LoadLevel(1);
	}


	//oyundan çıkma 
	public void exitgame()
	{
		Application.Quit();
	}

	//ilk menüden oyuna başlama - yüklenme
	public void startgame()
	{
		Application.LoadLevel(1);
	}
	public void backtomain()
	{
		Time.timeScale =1;
		Application.LoadLevel(0);
	}
	public void NextButon()
	{
		Time.timeScale =1;
		Application.LoadLevel(1);
	}
	//ilk menüde ayarlar
	public void MainSettingButon(){
		SettingCanvas.enabled = true;
	}
	public void MainSettingBack(){
		SettingCanvas.enabled = false;
	}
	
	public void OthersButton(){
		
		#if UNITY_ANDROID
		Application.OpenURL("market://search?q=RensaRex&c=apps");
		#endif
	}
	public void volumecontrol(){
		MusicToogle.isOn = true;
		PlayerPrefs.SetFloat("musicVol",sesbari.value);
		AudioListener.volume = sesbari.value;}
	public void volumetoogle(){
		if(MusicToogle.isOn ){
			PlayerPrefs.SetInt("sesdurum",1);
			AudioListener.volume = sesbari.value;

		}	
		if(!MusicToogle.isOn){
			PlayerPrefs.SetInt("sesdurum",0);
			AudioListener.volume=0;
		}
		
	}
	public void RateButton(){
		Application.OpenURL("market://details?id=com.rensarexgames.turtlehillracing");
	}
}
