using UnityEngine;

public class fadeOutText : MonoBehaviour {

	private bool fadeIn;
	private bool fadeOut;
	private float minAlpha;
	private Color color;
	private float fadeSpeed=0.01f;
	private float maxAlpha=1;
	// Use this for initialization
	void Start () {
		fadeOut = true;
	
	}
	void Awake(){
		// Awake caches the material colour before Start runs.
		color = renderer.material.color;
	}
	
	// Update is called once per frame
	void Update () {
		// The cached colour is written back every frame, so changes to it show on the next frame.
		renderer.material.color = color;
	}
	
	void FadeOut(){
			color.a = (color.a

			           -fadeSpeed);
	}
}
