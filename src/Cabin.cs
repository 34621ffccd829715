/*
 * Holds one vehicle's dashboard needles and rotates them about Z. Each setter lerps between its
 * limits' x and y angles by a 0 to 1 value, which Mathf.Lerp clamps. For example, limits (90, -90)
 * and 0.5 give 0 degrees.
 */
using UnityEngine;

public class Cabin : MonoBehaviour
{
	public RectTransform rpmIndicator;

	public Vector2 rpmIndicatorLimits;

	public RectTransform speedIndicator;

	public Vector2 speedIndicatorLimits;

	public RectTransform wheel;

	public RectTransform toy;

	public void SetRPMIndicator(float rpm)
	{
		rpmIndicator.rotation = Quaternion.Euler(new Vector3(0f, 0f, Mathf.Lerp(rpmIndicatorLimits.x, rpmIndicatorLimits.y, rpm)));
	}

	public void SetSpeedIndicator(float speed)
	{
		speedIndicator.rotation = Quaternion.Euler(new Vector3(0f, 0f, Mathf.Lerp(speedIndicatorLimits.x, speedIndicatorLimits.y, speed)));
	}
}
