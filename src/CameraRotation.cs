// The camera's shared angle (x), height target (y) and turn offset that SmoothFollow reads and sets.
public static class CameraRotation {
	public static float x, y, rotationFactor;
}
