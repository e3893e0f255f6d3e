using UnityEngine;

public class LevelCompleteFade : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Must start above zero: growth is proportional to alpha, so zero would never rise.
        gameObject.GetComponent<UIPanel>().alpha = 0.078f;
	}
	
	// Update is called once per frame
	void Update () {
        if (gameObject.GetComponent<UIPanel>().alpha < 1)
        {
            // Roughly exponential; from 0.078, alpha reaches 1 after about 2.5 seconds.
            gameObject.GetComponent<UIPanel>().alpha += gameObject.GetComponent<UIPanel>().alpha * Time.deltaTime * 1;
        }
        else
            Destroy(GameObject.FindGameObjectWithTag("LevelComplete"));
	}
}
