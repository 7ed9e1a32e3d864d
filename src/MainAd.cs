/*
 * Fetches a remote text at start and parses it into ad settings stored in PlayerPrefs. When the
 * active flag is "1", a second coroutine downloads an image onto the ad button. kendireklaminagit
 * later reads those saved keys to choose which link to open.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MainAd : MonoBehaviour {
	private int tamekranreklamicinsay ;
	private WWW wwwresim;
	public Button reklambuton;
	// Use this for initialization
	void Start () {
		PlayerPrefs.SetString("uygulamano","18");
		
		string URL = "http://config.example/p/kodlar.html";
		WWW www = new WWW(URL);
		StartCoroutine(WaitForRequest(www));

		if (!PlayerPrefs.HasKey ("tamekranreklamicinsay")) {
			
			PlayerPrefs.SetInt ("tamekranreklamicinsay", 0);
		}




	}
	private IEnumerator WaitForRequest(WWW www)
	{
		yield return www;
		
		// check for errors
		
		if (www.error == null){
			
			string genelveri=www.data;
			
			// The response must split on 'ö' into at least two parts, and only the second is
			// parsed. If there are fewer parts, the coroutine ends and the button's enabled state
			// is left unchanged.
			string[] hepsiArr = genelveri.Split('ö');
			if (hepsiArr.Length < 2)
			{
				yield break;
			}
			
			
			PlayerPrefs.SetString("gereksiz",hepsiArr[0]);
			PlayerPrefs.SetString("gerekli",hepsiArr[1]);
			
			
			string gelenveri =hepsiArr[1];
			
			
			// The second part needs at least seven 'ç'-separated fields, which are saved by
			// position from index 0 to 6.
			string[] words = gelenveri.Split('ç');
			if (words.Length < 7)
			{
				yield break;
			}
			
			
			PlayerPrefs.SetString("reklamverilenuygulamano",words[0]);
			PlayerPrefs.SetString("reklamverilenuygulamaurl",words[1]);
			PlayerPrefs.SetString("reklamverilenuygulamaresimurl",words[2]);
			
			PlayerPrefs.SetString("alternatifreklamurl",words[3]);
			PlayerPrefs.SetString("alternatifresimurl",words[4]);
			PlayerPrefs.SetString("reklamtamekrangosterimsikligi",words[5]);
			PlayerPrefs.SetString("reklamaktifpasif",words[6]);
			
			
			if(PlayerPrefs.GetString("reklamaktifpasif")=="1")
			{
				
				// If the saved app id equals the response's id, the alternative image at index 4
				// is shown; kendireklaminagit makes the same comparison to pick the matching link.
				if(PlayerPrefs.GetString("uygulamano","14")==PlayerPrefs.GetString("reklamverilenuygulamano","0"))
				{
									
					
					StartCoroutine(Loadfromweb(words[4]));//alternatif bilgilerini göster
				}
				else
				{
					//resem yükle 
					
					StartCoroutine(Loadfromweb(words[2]));
				}
				
			}
			
			
			
			
			
			
			reklambuton.enabled=true;
			
		}
		else {
			Debug.Log("WWW Error: "+ www.error);    
			reklambuton.enabled=false;
			
			
		}
		
	}
	
	private IEnumerator Loadfromweb (string url)  
	{
		WWW imageURLWWW = new WWW (url);
		
		
		yield return imageURLWWW;
		if (imageURLWWW.error == null && imageURLWWW.texture != null)
		{
			Sprite sprite = Sprite.Create(imageURLWWW.texture,new Rect(0, 0,imageURLWWW.texture.width,imageURLWWW.texture.height),Vector2.zero);
			reklambuton.image.sprite = sprite;
			reklambuton.image.enabled = true;
			
			
		}	
		
		
	}
	public void kendireklaminagit(){
		
		// The defaults "14" and "0" differ, so the primary link is chosen when no ids are stored.
		if(PlayerPrefs.GetString("uygulamano","14")==PlayerPrefs.GetString("reklamverilenuygulamano","0")){
			Application.OpenURL(PlayerPrefs.GetString("alternatifreklamurl"));
		}
		else
		{//yukarı çıkar
			
			Application.OpenURL(PlayerPrefs.GetString("reklamverilenuygulamaurl"));
		}
	}
}
