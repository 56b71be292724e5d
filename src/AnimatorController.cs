/*
 * Caches this object's Animator during Awake, and RequireComponent makes Unity add one, so
 * GetComponent has an Animator to find.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class AnimatorController : MonoBehaviour 
{
	private Animator vehicleAnimator;
	
	private void Awake()
	{
		Init();
	}

	private void Init()
	{
		vehicleAnimator = GetComponent<Animator>();
	}

	
	public void Idle()
	{

	}
}
