using UnityEngine;
using System.Collections;

public class ScreenShot : MonoBehaviour {

	void Update () {
		if(Input.GetKeyDown("k")) StartCoroutine(ScreenshotEncode());
	}
	/// <summary>
	/// count restarts at 0 each session, so later captures reuse earlier file names.
	/// </summary>
	int count=0;
	IEnumerator ScreenshotEncode() {
		// wait for graphics to render
		yield return new WaitForEndOfFrame();
		
		// create a texture to pass to encoding
		Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		
		// put buffer into texture
		texture.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0);
		texture.Apply();
		// split the process up--ReadPixels() and the GetPixels() call inside of the encoder are both pretty heavy
		yield return 0;
		
		byte[] bytes = texture.EncodeToPNG();
		try {
			System.IO.File.WriteAllBytes(Application.dataPath+"/Desktop/testscreen-"+count+".png", bytes);
			count++;
		} finally {
			DestroyObject(texture);
		}
	}
}
