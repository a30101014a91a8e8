/*
 * Pulls this player toward the other players while its magnet timer is positive and shows the
 * magnet effect during that time. SetMagnetTime starts the timer, Update counts it down, and
 * PlayerReset clears it.
 */
using UnityEngine;

public class PlayerMagnetForce : MonoBehaviour {

    PlayerManager playerManager;
    public float timeToMagnetize;
    public GameObject magentEffect;
	// Use this for initialization
	void Start () {
        playerManager = GameObject.Find("PlayerManager").GetComponent<PlayerManager>();	
	}
	
	// Update is called once per frame
	void Update () {




        Vector3 magnetPointAverage = Vector3.zero;
        int numOfPoints = 0;

        if (IsMagnetActive())
        {
            for (int i = 0; i < playerManager.players.Count; i++ )
            {
                // Other players count only when this object is tagged "Player", and only if their
                // own magnets are active.
                if (playerManager.players[i] != gameObject && gameObject.tag == "Player")
                {
                    if(playerManager.players[i].GetComponent<PlayerMagnetForce>().IsMagnetActive())
                    {
                        magnetPointAverage += playerManager.players[i].transform.position;
                        ++numOfPoints;
                    }
                }
            }

            // Average position of the other magnetised players.
            magnetPointAverage = magnetPointAverage / numOfPoints;
            float distanceFromPoint = Vector3.Distance(magnetPointAverage, transform.position);
            // The force shrinks as more players pull. Two players whose average is 4 units away
            // give 4 / 2 × 250 = 500 along the normalised direction.
            distanceFromPoint = distanceFromPoint / numOfPoints;
            distanceFromPoint *= 250;

            // With no other active magnets, no force is added.
            if(numOfPoints != 0)
                GetComponent<Rigidbody2D>().AddForce((magnetPointAverage - transform.position).normalized * distanceFromPoint);

            // Counts down only while active, so the timer stops once it reaches zero or below.
            timeToMagnetize -= Time.deltaTime;

            if(!magentEffect.activeInHierarchy)
                magentEffect.SetActive(true);
        }
        else
        {
            if(magentEffect.activeInHierarchy)
                magentEffect.SetActive(false);
        }


	}

    public void SetMagnetTime(float TimeToMagnetize)
    {
        timeToMagnetize = TimeToMagnetize;
    }

    public void PlayerReset()
    {
        timeToMagnetize = 0;
        magentEffect.SetActive(false);
    }

    public bool IsMagnetActive()
    {
        // Strictly positive, so a timer of exactly 0 means the magnet is off.
        if (timeToMagnetize > 0)
            return true;

        return false;
    }
}
