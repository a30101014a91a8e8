// Bee animation: the flying flag, and a death animation after which the bee goes back to the pool.
using UnityEngine;

public class PlayerAnimationController : MonoBehaviour
{
    public Animator animator;
    [Tooltip("Seconds the death animation plays before the bee returns to the pool")]
    public float deathAnimationTime = 1f;

    private PlayerManager playerManager;

    private void Start()
    {
        playerManager = GameObject.Find("PlayerManager").GetComponent<PlayerManager>();
    }

    public void SetPlayerFlying(bool IsFlying)
    {
        animator.SetBool("Flying", IsFlying);
    }

    public void KillPlayerAnimation(string NameOfDeathAnimation)
    {
        animator.Play(NameOfDeathAnimation);
        // Stands in for the event at the end of the death clip; scaled time, so it waits while
        // the game is paused.
        Invoke("ReturnToPool", deathAnimationTime);
    }

    private void ReturnToPool()
    {
        playerManager.ReturnPlayerToPool(gameObject);
    }

    private void PlayerReset()
    {
        CancelInvoke("ReturnToPool");
    }
}
