/*
 * Makes a burr stick to a Player-tagged body on trigger contact, hold on for a set time, then drop
 * away and hide once it falls below the screen. OnTriggerEnter2D turns the trigger into a solid,
 * non-kinematic body joined to the player. Update counts the timer down and releases the joint.
 * EnemyReset restores every component to its waiting state at the start position.
 */
using UnityEngine;

public class BurrEnemy : MonoBehaviour
{
	public FixedJoint2D fixedJointBurr2D;
	private Vector3 startPos;
	[Tooltip("How long the burr stays stuck to the player without falling off")]
	public float timeBeforeFallOffOrg = 3f;
	private float timeBeforeFallOff;
	private bool isAttachedToPlayer;

	private void Start()
	{
		startPos = transform.position;
		timeBeforeFallOff = timeBeforeFallOffOrg;
	}

	private void Update()
	{
		if (!isAttachedToPlayer)
		{
			return;
		}
		// The countdown runs only while attached; with the default 3 seconds, the joint lets go on
		// the first frame after the timer drops below zero.
		if (timeBeforeFallOff >= 0f)
		{
			timeBeforeFallOff -= Time.deltaTime;
			return;
		}
		if (fixedJointBurr2D.enabled)
		{
			GetComponent<CircleCollider2D>().enabled = false;
			fixedJointBurr2D.enabled = false;
		}
		// A screen y below -10 pixels means the burr has fallen past the bottom edge of the view,
		// so it is hidden, frozen and no longer tracked.
		if (Camera.main.WorldToScreenPoint(gameObject.transform.position).y < -10f)
		{
			GetComponent<SpriteRenderer>().enabled = false;
			GetComponent<Rigidbody2D>().isKinematic = true;
			isAttachedToPlayer = false;
		}
	}

	private void EnemyReset()
	{
		gameObject.SetActive(true);
		GetComponent<SpriteRenderer>().enabled = true;
		fixedJointBurr2D.connectedBody = null;
		GetComponent<CircleCollider2D>().enabled = true;
		GetComponent<CircleCollider2D>().isTrigger = true;
		GetComponent<Rigidbody2D>().isKinematic = true;
		fixedJointBurr2D.enabled = false;
		isAttachedToPlayer = false;
		timeBeforeFallOff = timeBeforeFallOffOrg;
		transform.position = startPos;
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "Player")
		{
			isAttachedToPlayer = true;
			fixedJointBurr2D.enabled = true;
			fixedJointBurr2D.connectedBody = other.gameObject.GetComponent<Rigidbody2D>();
			GetComponent<CircleCollider2D>().isTrigger = false;
			GetComponent<Rigidbody2D>().isKinematic = false;
			// The connected anchor is set to the world offset from the player to the burr at the
			// moment of contact.
			fixedJointBurr2D.connectedAnchor = gameObject.transform.position - other.gameObject.transform.position;
		}
	}
}
