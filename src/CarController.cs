/*
 * Keeps the race car's driving values. On Start it registers itself in SingletonManager and
 * records the Rigidbody's centre of mass, then has the upgrade controller apply the bought
 * upgrades.
 */
using UnityEngine;

/// <summary>
/// The race car's move parameters, with the bought upgrades applied on Start.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class CarController : MonoBehaviour {
	
	public float maxFuel;
	public float timeSubFuelIdle;
	public float timeSubFuelMoving;
	public float torqueOnAir;
	public float suspension;
	public float maxTorqueAccelerate;
	public float maxTorqueDecelerate;
	public float maxTorqueBreak;
	
	private Vector3 originalCenterOfMass;
	
	void Start () {
		SingletonManager.Instance.carController = this;
		// Recorded before ApplyUpgrade, so every displacement is measured from the scene's value
		// and repeated calls don't add up.
		originalCenterOfMass = GetComponent<Rigidbody>().centerOfMass;
		SingletonManager.Instance.upgradeController.ApplyUpgrade();
	}
	
	public void ResetCenterOfMass(Vector3 disp){
		GetComponent<Rigidbody>().centerOfMass = originalCenterOfMass + disp;
	}
}
