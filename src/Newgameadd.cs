/*
 * Counts calls to admobreklam in the PlayerPrefs key adsay and shows an interstitial through the
 * tamekranreklam component on "Main Camera". On start, unless buyreklam is 1, it requests an ad
 * when the count is already at least 1.
 */
using UnityEngine;
using System.Collections;

public class Newgameadd : MonoBehaviour {
	private int tamekranreklamicinsay ;

	private tamekranreklam reklam;
	private int adsays;
	// Use this for initialization
	void Start () {

		reklam= GameObject.Find("Main Camera").GetComponent<tamekranreklam>();


		if (!PlayerPrefs.HasKey ("adsay")) {
			
			PlayerPrefs.SetInt ("adsay", 0);
		}
		if (!(PlayerPrefs.GetInt ("buyreklam") == 1)) {
			admobyukle();
		}
		
	}
	IEnumerator reklamgoster(){
		adsays=PlayerPrefs.GetInt ("adsay");
		yield return new WaitForSeconds (.6f);
		bool key= false;
		// With no other writes to adsay, a count of 0 becomes 1, and a count of 1 shows the ad and
		// resets to 0, so every second call shows one.
		if(PlayerPrefs.GetInt ("adsay")>=1){
			
			reklam.ShowInterstitial();
			
			key=true;

			PlayerPrefs.SetInt ("adsay",0);
		}

		if(key==false)
		{
			adsays++;
			PlayerPrefs.SetInt ("adsay",adsays);
		}
	}
	public void admobreklam()
	{
		StartCoroutine (reklamgoster());
	}
	public void admobyukle()
	{
		StartCoroutine (reklamyukle());
	}
	IEnumerator reklamyukle()
	{
		
		yield return new WaitForSeconds (.2f);
		if(PlayerPrefs.GetInt ("adsay")>=1){
			reklam.RequestInterstitial();
			

		}
	}
	// Update is called once per frame
	void Update () {
	}
}
