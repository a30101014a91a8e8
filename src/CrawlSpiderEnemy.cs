/*
 * Moves a spider along surfaces once the furthest bee comes within range, or once a linked trigger
 * box starts it. Each frame it casts down from four anchors, tilts its up direction toward the
 * average surface normal and crawls along its local left. It plays the crawl sound at a random
 * pitch. EnemySetDeltaTime scales the crawl speed, and EnemyReset puts the spider back where it
 * began and stops it.
 */
using UnityEngine;

public class CrawlSpiderEnemy : MonoBehaviour
{
	public SpriteRenderer spiderSpriteRenderer;
	public GameObject anchor1;
	public GameObject anchor2;
	public GameObject anchor3;
	public GameObject anchor4;
	public GameObject anchorRig;
	public LayerMask layerMask;
	public bool useTriggerBox;
	public bool crawlForwardToAttack;
	public float distanceToActiviate = 50f;
	public float speedOfForwardCrawl = 5f;
	public float maxDistacneToTravel = 50f;
	[Tooltip("How strong the spider snaps to the enviroment, 0.05 is very soft, 1 is very snappy")]
	public float strengthOfSnap = 0.05f;
	public bool flipSpider;
	public AudioSource crawlSound;
	public float enemyDeltaTime = 1f;
	private PlayerManager playerManager;
	private Vector3 startPos;
	private Quaternion startRot;

	private void Start()
	{
		playerManager = GameObject.Find("PlayerManager").GetComponent<PlayerManager>();
		startPos = transform.position;
		startRot = transform.rotation;
		spiderSpriteRenderer.flipY = flipSpider;
		// A flipped spider hangs upside down, so the anchor rig is turned half a circle to cast
		// toward the surface above.
		if (flipSpider)
		{
			anchorRig.transform.Rotate(0f, 0f, 180f);
		}
	}

	private void Update()
	{
		// With useTriggerBox set, distance never starts the crawl; only TurnOnSpiderFromTriggerBox
		// does.
		if (playerManager.AreThereAnyBeesLeft() && Vector3.Distance(playerManager.GetFurthestBee().transform.position, transform.position) < distanceToActiviate && !crawlForwardToAttack && !useTriggerBox)
		{
			crawlForwardToAttack = true;
		}
		if (!crawlForwardToAttack)
		{
			return;
		}
		if (!crawlSound.isPlaying)
		{
			// A new random pitch is picked each time the sound restarts, so repeated loops vary.
			crawlSound.pitch = Random.Range(0.7f, 1.2f);
			crawlSound.Play();
		}
		int upDirection = 1;
		if (flipSpider)
		{
			upDirection = -1;
		}
		RaycastHit2D anchor1Hit = Physics2D.Raycast(anchor1.gameObject.transform.position, -anchor1.gameObject.transform.up, 5f, layerMask);
		RaycastHit2D anchor2Hit = Physics2D.Raycast(anchor2.gameObject.transform.position, -anchor2.gameObject.transform.up, 5f, layerMask);
		RaycastHit2D anchor3Hit = Physics2D.Raycast(anchor3.gameObject.transform.position, -anchor3.gameObject.transform.up, 5f, layerMask);
		RaycastHit2D anchor4Hit = Physics2D.Raycast(anchor4.gameObject.transform.position, -anchor4.gameObject.transform.up, 5f, layerMask);
		// A ray that misses adds a zero normal, so the surfaces that were hit decide the tilt.
		// strengthOfSnap is the fraction of the way turned each frame.
		Vector3 averageNormal = (anchor1Hit.normal + anchor2Hit.normal + anchor3Hit.normal + anchor4Hit.normal) / 4f;
		transform.up = Vector3.Lerp(transform.up, averageNormal * upDirection, strengthOfSnap);
		// Movement is along the spider's own left, so it follows the tilted surface, scaled by the
		// enemy time factor.
		transform.Translate(-Vector3.right * Time.deltaTime * enemyDeltaTime * speedOfForwardCrawl);
	}

	public void TurnOnSpiderFromTriggerBox()
	{
		crawlForwardToAttack = true;
	}

	private void EnemySetDeltaTime(float EnemyDeltaTime)
	{
		enemyDeltaTime = EnemyDeltaTime;
	}

	private void EnemyReset()
	{
		transform.position = startPos;
		transform.rotation = startRot;
		crawlForwardToAttack = false;
		crawlSound.Stop();
	}
}
