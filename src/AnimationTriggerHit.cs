/*
 * Fires the configured Animator trigger when a Player-tagged collider enters this trigger, or on
 * any 2D collision at all.
 */
using UnityEngine;

public class AnimationTriggerHit : MonoBehaviour
{

	// FIELDS
	public string triggerToActivate;
	public Animator animator;

	// UNITY FUNCTIONS

	private void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.tag != "Player") return;
		animator.SetTrigger(triggerToActivate);
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        animator.SetTrigger(triggerToActivate);
    }
}
