using UnityEngine;

/// <summary>
/// What one upgrade level adds to a race car; serializable so levels can be edited in the inspector.
/// </summary>
[System.Serializable]
public class Upgrade
{
	public float maxFuel;
	public float TimeSubFuelIdle;
	public float TimeSubFuelMoving;
	public float torqueOnAir;
	public float suspension;
	public Vector3 centerOfMassDisp;
	public float maxTorqueAccelerate;
	public float maxTorqueDecelerate;
	public float maxTorqueBreak;
}
