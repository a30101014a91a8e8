/*
 * Starts its linked spider the first time a Player-tagged collider enters, then stays spent until
 * EnemyReset arms it again.
 */
using UnityEngine;

public class CrawlSpiderEnemyTriggerBox : MonoBehaviour
{
	public CrawlSpiderEnemy spiderToActivate;
	public bool trapActive;

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (!trapActive && other.gameObject.tag == "Player")
		{
			spiderToActivate.TurnOnSpiderFromTriggerBox();
			trapActive = true;
		}
	}

	private void EnemyReset()
	{
		trapActive = false;
	}
}
