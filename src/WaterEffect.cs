/*
 * When a collider tagged Player hits this object, spawns a SteamSpray prefab at the SprayPos child
 * and removes it after five seconds. It then destroys SprayPos, so later hits skip the spawn.
 */
using UnityEngine;

public class WaterEffect : MonoBehaviour {
	
	
	
	// Use this for initialization
	void Start () {
		
	
		
	}
	
	// Update is called once per frame
	void Update () {
		
	
		
	
	}
	
	
	void OnCollisionEnter( Collision collision ) {
		
		if(collision.collider.gameObject.tag == "Player"){
			
			if(transform.Find("SprayPos")!=null){
				
				GameObject steamSpray =    (GameObject)Instantiate(Resources.Load("SteamSpray"),transform.Find("SprayPos").position,Quaternion.identity);
				
				Destroy(transform.Find("SprayPos").gameObject);
				
				Destroy (steamSpray,5.0f);
				
			}
			
		}
		
		
	}
	
	
}
