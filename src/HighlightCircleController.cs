/*
 * Shows this object's mesh only while the player is within 10 units, and hides it otherwise. If
 * the player is missing, it is looked up again each frame. The renderer is changed only when its
 * state differs.
 */
using UnityEngine;

public class HighlightCircleController : MonoBehaviour {
	
	// Players
	private GameObject player;
	private MeshRenderer meshRenderer;

	private float detectionRange;

	void Start () {
		player = GameObject.FindWithTag("Player");

		meshRenderer = GetComponent<MeshRenderer>();
		meshRenderer.enabled = false;

        detectionRange = 10f;
	}

	void Update () {

        if (player == null) {
            player = GameObject.FindWithTag("Player");
        }

        if (player != null && Vector3.Distance (transform.position, player.transform.position) < detectionRange) {

            if (!meshRenderer.enabled) {
                meshRenderer.enabled = true;
            }

        } else {
			if (meshRenderer.enabled) {
				meshRenderer.enabled = false;
			}
		}
    }
}
