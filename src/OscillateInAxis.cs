using UnityEngine;

/// <summary>
/// Swings around the world Y axis only, keeping the starting X and Z rotation; Frequency 1 gives
/// one full swing every 2π ≈ 6.28 s.
/// </summary>
public class OscillateInAxis : MonoBehaviour 
{
	
	public float Frequency = 1;
	/// <summary>
	/// Angle is the total sweep: 90 gives ±45° either side of the start.
	/// </summary>
	public float Angle = 90;
	
	private Quaternion OriginalRotation;
	private float initTime;

	// Use this for initialization
	void Start () 
	{
		OriginalRotation = transform.rotation;
		initTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// no ease in/out 
		transform.rotation = Quaternion.Euler(OriginalRotation.eulerAngles.x, OriginalRotation.eulerAngles.y + Mathf.Sin((Time.time - initTime) * Frequency) * Angle / 2, OriginalRotation.eulerAngles.z);
	}
}
