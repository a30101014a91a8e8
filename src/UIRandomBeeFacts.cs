using UnityEngine;

/// <summary>
/// Shows one random bee fact from the facts file on the loading screen, unless an ad is about
/// to play.
/// </summary>
public class UIRandomBeeFacts : MonoBehaviour
{
    public TextAsset factsFile;
    public UnityEngine.UI.Text factText;

    private void Start()
    {
        FactsData[] facts = FactsXMLLoader.Load(factsFile.bytes).data;
        // A fact's lines are joined into one paragraph.
        factText.text = string.Join(" ", facts[Random.Range(0, facts.Length)].body);
    }

    /// <summary>
    /// Hides the fact, since the ad covers the loading screen.
    /// </summary>
    public void DontDisplayFact()
    {
        factText.enabled = false;
    }
}
