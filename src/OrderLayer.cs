using UnityEngine;

public class OrderLayer : MonoBehaviour {
	public string layerName;  
	public int order; 
	private Renderer MyRenderer; 
	// Use this for initialization
	void Start () {
		// Needs a Renderer here; layer and order are applied once.
		MyRenderer=GetComponent<Renderer>();
		MyRenderer.sortingLayerName=layerName;
		MyRenderer.sortingOrder=order;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
