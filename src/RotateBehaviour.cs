using UnityEngine;

public class RotateBehaviour : MonoBehaviour
{
    public Vector3 RotationAmount;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Scaled by deltaTime, so RotationAmount means degrees per second on each axis.
        transform.Rotate(RotationAmount * Time.deltaTime);
    }
}
