using UnityEngine;

public class OcclusionController : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // The index is the layer number. A distance of 0 leaves that layer at the camera's far
        // clip plane.
        float[] distances=  new float[32];

        distances[8] = 100; // Or which value do you want, lower the number, better the performances are.
        distances[9] = 140;
        distances[10] = 50;
        distances[11] = 90;
        Camera.main.layerCullDistances = distances;
	}
}
