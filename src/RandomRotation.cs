/*
 * Spins the object around its vertical axis in a direction chosen at random, and picks a new one
 * on a timer. While it turns, it steers the front wheels, spins the rear wheels and emits wheel
 * smoke.
 */
using UnityEngine;

public class RandomRotation : MonoBehaviour {
	public ParticleSystem wheelSmokeLeft;
	public ParticleSystem wheelSmokeRight;
	public Transform[] frontWheels;
	public Transform[] rearWheels;
	public int rotationDegreesPerSecond = 90;
	private float rotation;
	
	// Use this for initialization
	void Start () {
		ChangeRotation();
	}
	
	void Update(){
		transform.Rotate(new Vector3(0, rotation*Time.deltaTime, 0));
		RotateFrontWheels();
		if(rotation!=0){
			RotateRearWheels();
		}
	}
	
	void ChangeRotation(){
		// The integer form of Random.Range excludes its maximum, so it gives -1, 0 or 1. With the
		// default speed, rotation is then -90, 0 or 90.
		rotation = Random.Range(-1,2)*rotationDegreesPerSecond;
		ActivateSmokeEmissionIfNeeded();
		// This uses integer division: 360/90 gives 4 seconds, one full turn, before the next pick.
		Invoke("ChangeRotation", 360/Mathf.Abs(rotationDegreesPerSecond));
	}
	
	private void ActivateSmokeEmissionIfNeeded(){
		if(wheelSmokeLeft !=null) wheelSmokeLeft.enableEmission = rotation!=0;
		if(wheelSmokeRight !=null) wheelSmokeRight.enableEmission = rotation!=0;
	}
	
	void RotateFrontWheels(){
		foreach(Transform obj in frontWheels){
			// DeltaAngle maps y into the range -180 to 180. While turning, the wheels steer up to
			// 30 degrees at 30 degrees per second. When stopped, they return toward 0 at the same
			// rate.
			if(rotation != 0 && (Mathf.DeltaAngle(0, obj.localRotation.eulerAngles.y) < 30)){
				obj.Rotate(new Vector3(0, 30*Time.deltaTime, 0));
			}
			if(rotation == 0 && (Mathf.DeltaAngle(0, obj.localRotation.eulerAngles.y) > 0)){
				obj.Rotate(new Vector3(0, -30*Time.deltaTime, 0));
			}
		}
	}
	
	void RotateRearWheels(){
		foreach(Transform obj in rearWheels){
			// Each rear wheel spins 360 degrees per second about its local x axis.
			obj.Rotate(new Vector3(360*Time.deltaTime, 0, 0));
		}
	}
}
