using UnityEngine;

/// <summary>
/// Sets the bee's flying flag; after the death animation the bee goes back to the pool.
/// </summary>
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
        // The bee goes back to the pool once the death animation has played; the wait holds
        // while the game is paused.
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
