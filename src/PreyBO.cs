/*
 * Stores one animal's ID, position and rotation as public fields.
 */
using UnityEngine;

public class PreyBO : MonoBehaviour
{
	public int animalID;
	public Vector3 animalPosition;
	public Quaternion animalRotation;
}
