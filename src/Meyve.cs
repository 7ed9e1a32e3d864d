/*
 * On first contact with a Player-tagged collider, it plays the sound, spawns the effect and
 * switches animators. After 0.5 s it drops the sprite to sorting order -6, and after 3 s it
 * destroys the object.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class Meyve : MonoBehaviour {

	public Animator Jell;
	public Animator Meyve1;
	public GameObject Effect;
	SpriteRenderer Layer;
	AudioSource audio;
	/// <summary>
	/// Set on the first hit so that later triggers do nothing.
	/// </summary>
	bool anahtar=false;
	// Use this for initialization
	void Start () {
		 Layer = GetComponent<SpriteRenderer>();
		audio=GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator bekle1(){

		yield return new WaitForSeconds (3);	
		Destroy (gameObject);
	}
	IEnumerator bekle2(){
		
		yield return new WaitForSeconds (0.5f);	
		Layer.sortingOrder=-6;
	}

	public virtual void OnTriggerEnter2D(Collider2D collider){
		if (collider.gameObject.tag == "Player"&&anahtar!=true) {
			audio.Play();
			Instantiate(Effect,transform.position,transform.rotation);
			Jell.enabled=false;
			anahtar=true;
			StartCoroutine(bekle1());
			StartCoroutine(bekle2());
			Meyve1.enabled=true;
		}
	}
	
}
