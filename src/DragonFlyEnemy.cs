/*
 * A dragonfly waits until the closest bee is within vision range and a ray along its facing hits a
 * player. It then switches to its attack animations and sound, alerts the achievement manager and
 * flies left until it is maxDistanceToTravel from where it started. EnemySetDeltaTime scales both
 * its flight and its animation speed, and EnemyReset returns it to idle at the start position.
 */
using UnityEngine;

public class DragonFlyEnemy : MonoBehaviour
{
	public Animator animatorDragonFly;
	public Animator animatorDragonFlyFrames;
	public AudioSource dragonFlyIdel;
	public AudioSource dragonFlyAttack;
	private bool flyForwardToAttack;
	private Vector3 startPos;
	public float maxDistanceToTravel = 50f;
	private float speedOfForwardAttack = 30f;
	public float visionLength = 20f;
	private PlayerManager playerManager;
	private AchievementManager achievementManager;
	public float enemyDeltaTime = 1f;

	private void Start()
	{
		startPos = transform.position;
		playerManager = GameObject.Find("PlayerManager").GetComponent<PlayerManager>();
		achievementManager = GameObject.Find("AchievementManager").GetComponent<AchievementManager>();
	}

	private void FixedUpdate()
	{
		if (!flyForwardToAttack)
		{
			if (playerManager.AreThereAnyBeesLeft() && Vector3.Distance(playerManager.GetClosestBee(transform.position).transform.position, transform.position) < visionLength)
			{
				// The ray starts 5 units ahead along the animator object's left and reaches
				// visionLength further. Only a Player-tagged first hit triggers the attack, so
				// anything in between blocks sight.
				RaycastHit2D sightHit = Physics2D.Raycast(animatorDragonFly.gameObject.transform.position + -animatorDragonFly.gameObject.transform.right * 5f, -animatorDragonFly.gameObject.transform.right, visionLength);
				if (sightHit.collider != null && sightHit.collider.gameObject.tag == "Player")
				{
					flyForwardToAttack = true;
					animatorDragonFly.SetBool("Attack", true);
					animatorDragonFlyFrames.SetBool("Attack", true);
					dragonFlyIdel.Stop();
					dragonFlyAttack.Play();
					achievementManager.AlertEnemyAchivement();
				}
			}
		}
		else if (Vector3.Distance(startPos, transform.position) < maxDistanceToTravel)
		{
			// With the defaults, flight stops 50 units from the start; the dragonfly stays there
			// until EnemyReset.
			transform.Translate(-Vector3.right * Time.deltaTime * speedOfForwardAttack * enemyDeltaTime);
		}
	}

	private void EnemySetDeltaTime(float EnemyDeltaTime)
	{
		enemyDeltaTime = EnemyDeltaTime;
		animatorDragonFly.speed = enemyDeltaTime;
		animatorDragonFlyFrames.speed = enemyDeltaTime;
	}

	private void EnemyReset()
	{
		transform.position = startPos;
		flyForwardToAttack = false;
		if (!animatorDragonFly.enabled)
		{
			animatorDragonFly.enabled = true;
		}
		animatorDragonFly.SetBool("Attack", false);
		animatorDragonFlyFrames.SetBool("Attack", false);
		dragonFlyIdel.Play();
		dragonFlyAttack.Stop();
	}
}
