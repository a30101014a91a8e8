/// <summary>
/// One serializable record holding an array of body strings.
/// </summary>
[System.Serializable]
public class FactsData
{
    public string[] body;
}
