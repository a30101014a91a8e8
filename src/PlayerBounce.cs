using UnityEngine;

/// <summary>
/// Bounce power-up: while its time lasts, the bee is pushed off whatever it collides with.
/// </summary>
public class PlayerBounce : MonoBehaviour
{
    public float bounceForce = 500f;
    private float timeToBounce = 0f;

    private void FixedUpdate()
    {
        if (timeToBounce > 0)
            timeToBounce -= Time.deltaTime;
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (timeToBounce <= 0)
            return;

        // The contact normal points away from the surface that was hit.
        GetComponent<Rigidbody2D>().AddForce(other.contacts[0].normal * bounceForce);
    }

    public void SetBounceTime(float TimeToBounce)
    {
        timeToBounce = TimeToBounce;
    }

    public void PlayerReset()
    {
        timeToBounce = 0;
    }
}
