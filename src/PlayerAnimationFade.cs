using UnityEngine;

/// <summary>
/// Draws the bee's sprites at a sorting-order offset so overlapping pooled bees keep a fixed order.
/// </summary>
public class PlayerAnimationFade : MonoBehaviour
{
    private SpriteRenderer[] spriteRenderers;
    private int[] startSortingOrders;

    /// <summary>
    /// Each sprite draws at its own starting order plus OffsetOfLayer; the starting orders are
    /// captured on the first call, which the pooler makes before the bee's Start.
    /// </summary>
    public void SetOffsetOfLayer(int OffsetOfLayer)
    {
        if (spriteRenderers == null)
        {
            spriteRenderers = GetComponentsInChildren<SpriteRenderer>(true);
            startSortingOrders = new int[spriteRenderers.Length];
            for (int i = 0; i < spriteRenderers.Length; i++)
            {
                startSortingOrders[i] = spriteRenderers[i].sortingOrder;
            }
        }

        for (int i = 0; i < spriteRenderers.Length; i++)
        {
            spriteRenderers[i].sortingOrder = startSortingOrders[i] + OffsetOfLayer;
        }
    }
}
