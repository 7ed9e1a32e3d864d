using UnityEngine;
using UnityEngine.UI;
public class Rate : MonoBehaviour {


	PlayKontrol ratepopup ;


	void oylamasayfasi(){
		ratepopup.OpenPopup();

	}
	public void CancelButton(){



		
	}
	public void OylamaButton(){
		
		PlayerPrefs.SetInt("oy",-200);
		#if UNITY_ANDROID
		Application.OpenURL("market://details?id=com.rensarexgames.turtlehillracing");
		#endif
		
	
		
	}

	public void levelbittirate(){
		int oybaslangic = PlayerPrefs.GetInt("oybaslangic" , 0);
		int oy = PlayerPrefs.GetInt ("oy",oybaslangic);

		if (oy == 10) {

			int oybasyeni=1;
			
			PlayerPrefs.SetInt ("oybaslangic",oybasyeni);
			
			int baslangickontrol = PlayerPrefs.GetInt ("oybaslangic",0);
			
			PlayerPrefs.SetInt("oy",baslangickontrol);

			oylamasayfasi ();
		}
		else {
			int oyyeni= oy + 1;
			PlayerPrefs.SetInt ("oy",oyyeni);
		}


	}
	// Use this for initialization
	void Start () {

		ratepopup=GetComponent<PlayKontrol>();
		if (!PlayerPrefs.HasKey ("oy")) {
			PlayerPrefs.SetInt ("oy",0);

		}



	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
