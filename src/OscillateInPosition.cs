using UnityEngine;

/// <summary>
/// Bobs along world Y from the start position; Frequency is in radians per second.
/// </summary>
public class OscillateInPosition : MonoBehaviour 
{
	public float Frequency = 1;
	/// <summary>
	/// Amplitude is peak-to-peak: 10 moves between y-5 and y+5.
	/// </summary>
	public float Amplitude = 10;
	
	private Vector3 OriginalPosition;
	private float initTime;

	// Use this for initialization
	private void Start () 
	{
		OriginalPosition = transform.position;
		initTime = Time.time;
	}
	
	// Update is called once per frame
	private void Update () 
	{
		// no ease in/out 
		transform.position = new Vector3(OriginalPosition.x, OriginalPosition.y + Mathf.Sin((Time.time - initTime) * Frequency) * Amplitude / 2, OriginalPosition.z);
	}
}
