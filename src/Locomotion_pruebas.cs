using UnityEngine;
using System.Collections;

/// <summary>
/// Passes the agent's speed and turning angle to the animator's locomotion blend.
/// </summary>
public class Locomotion_pruebas {

	protected Animator animator;

	public Locomotion_pruebas(Animator anim)
	{
		animator = anim;
	}

	public void Do(float speed, float angle)
	{
		animator.SetFloat("Speed", speed);
		animator.SetFloat("AngularSpeed", angle);
	}
}
