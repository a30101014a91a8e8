/*
 * Sets the Attack animation once, the first time a Player-tagged collider enters the trigger;
 * EnemyReset re-enables the animator and arms it again.
 */
using UnityEngine;

public class BirdEnemy : MonoBehaviour
{
	public Animator animator;
	public bool birdHasAttacked;

	private void Start()
	{
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "Player" && !birdHasAttacked)
		{
			birdHasAttacked = true;
			animator.SetBool("Attack", true);
		}
	}

	private void EnemyReset()
	{
		if (!animator.enabled)
		{
			animator.enabled = true;
		}
		animator.SetBool("Attack", false);
		birdHasAttacked = false;
	}
}
