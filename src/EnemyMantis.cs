/*
 * Pushes a player away when the swinging mantis hits it, with force proportional to how fast it
 * was rotating.
 */
using UnityEngine;

public class EnemyMantis : MonoBehaviour
{
	public Animator animator;
	public float lastRotation;
	public float speedOfRoation;
	[Tooltip("The force that is multiplied by the speed of the animation")]
	public float powerOfHit = 300f;
	public float enemyDeltaTime = 1f;

	private void Update()
	{
		speedOfRoation = 0f;
		if (lastRotation != transform.rotation.z)
		{
			// Uses the quaternion's z component rather than an angle, and scales the change per
			// frame to a rate per 0.02 s.
			speedOfRoation = (transform.rotation.z - lastRotation) / Time.deltaTime * 50f;
		}
		lastRotation = transform.rotation.z;
	}

	private void OnCollisionEnter2D(Collision2D other)
	{
		if (other.gameObject.tag == "Player" && speedOfRoation != 0f)
		{
			// The push follows the first contact's normal; a mantis that did not rotate since the
			// last frame gives no push.
			other.gameObject.GetComponent<Rigidbody2D>().AddForce(other.contacts[0].normal * Mathf.Abs(speedOfRoation) * powerOfHit);
		}
	}

	private void EnemySetDeltaTime(float EnemyDeltaTime)
	{
		enemyDeltaTime = EnemyDeltaTime;
		animator.speed = enemyDeltaTime;
	}
}
