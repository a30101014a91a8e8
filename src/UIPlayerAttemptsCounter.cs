using UnityEngine;

/// <summary>
/// Shows one icon per life left, or the unlimited-lives graphic in their place.
/// </summary>
public class UIPlayerAttemptsCounter : MonoBehaviour
{
    public GameObject[] lifeIcons;
    public GameObject unlimitedGraphic;

    private int livesShown = 0;

    public void SetLives(int Lives)
    {
        livesShown = Lives;

        for (int i = 0; i < lifeIcons.Length; i++)
        {
            lifeIcons[i].SetActive(i < livesShown);
        }

        unlimitedGraphic.SetActive(false);
    }

    /// <summary>
    /// Plays the last shown icon's "RemoveLife" trigger and hides it.
    /// </summary>
    public void RemoveLifeWithAnimation()
    {
        if (livesShown <= 0)
            return;

        livesShown -= 1;
        GameObject lifeIcon = lifeIcons[livesShown];

        lifeIcon.GetComponent<Animator>().SetTrigger("RemoveLife");

        lifeIcon.SetActive(false);
    }

    public void SetUnlimitedGraphic()
    {
        livesShown = 0;

        for (int i = 0; i < lifeIcons.Length; i++)
        {
            lifeIcons[i].SetActive(false);
        }

        unlimitedGraphic.SetActive(true);
    }
}
