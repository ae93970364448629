// Stand-ins for the camera image effects (Vignetting with chromatic aberration, Fisheye): they hold their settings.
using UnityEngine;

public class Vignetting : MonoBehaviour
{
	public float intensity = 0.375f;
	public float chromaticAberration = 0.2f;
}

public class Fisheye : MonoBehaviour
{
	public float strengthX = 0.05f;
	public float strengthY = 0.05f;
}
