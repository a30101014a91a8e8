using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Tracks unlock state per entry in SecurePlayerPrefs under "DictionaryObjectState" + keyword +
/// list key: 0 locked, 2 unlocked but not yet viewed, any other nonzero value counts as unlocked.
/// </summary>
public class FieldGuideManager : MonoBehaviour 
{
    ///////////
    //general notes
    //items stored in the PlayerPrefs need to be in sequential order. 
    //i.e. 1, 2, 3, 4 NOT 1, 2, 4, 5. 

    //current amount of enemies and flowers
    public int maxAmountOfEnemies = 11;
    /// <summary>
    /// How many flower entries the guide has; Awake builds plantKeyList from it.
    /// </summary>
    public int maxAmountOfFlowers = 20;

    //keywords
    public string enemyKeyword = "Enemy";
    public string flowerKeyword = "Plant";

    //lists of Enemies / Plants - filled in Awake from the counts above
    [HideInInspector]
    public List<string> enemyKeyList = new List<string>();

    [HideInInspector]
    public List<string> plantKeyList = new List<string>();

    private void Awake()
    {
        // Keys are sequential, "1" up to each maximum.
        for (int i = 1; i <= maxAmountOfEnemies; i++)
            enemyKeyList.Add(i.ToString());
        for (int i = 1; i <= maxAmountOfFlowers; i++)
            plantKeyList.Add(i.ToString());
    }



	/// <summary>
	/// Makes one random try: half the time an enemy, else a plant, at a random index. Picking an
	/// already unlocked entry returns false without trying another, so success grows rarer as the
	/// guide fills up.
	/// </summary>
	public bool UnlockRandomItem()
	{
		bool ItemIsUnlocked = false;

		//get whether index is enemy or plant
		int RandomEnemyOrPlant = UnityEngine.Random.value >= 0.5f ? 1 : 0;

		//if enemy item index is being chosen
		if (RandomEnemyOrPlant == 1) 
		{
			//get actual index itself
			int index = UnityEngine.Random.Range (0, maxAmountOfEnemies);

			//if dictionary state is 0 then it is locked so unlock it
			if (SecurePlayerPrefs.GetInt ("DictionaryObjectState" + enemyKeyword + enemyKeyList [index]) == 0) 
			{
				ItemIsUnlocked = true;
	
                print("DictionaryObjectState" + enemyKeyword + enemyKeyList [index]);
                // State 2 marks the entry as new, which the NeedsToBeViewed checks look for.
                SecurePlayerPrefs.SetInt ("DictionaryObjectState" + enemyKeyword + enemyKeyList [index], 2);
			} 

			return ItemIsUnlocked;
			
		} 
		
		//if plant item index is being chosen
		if (RandomEnemyOrPlant == 0)
		{
			//get actual index itself
			int index = UnityEngine.Random.Range (0, maxAmountOfFlowers);

			//if dictionary state is 0 then it is locked so unlock it
			if (SecurePlayerPrefs.GetInt ("DictionaryObjectState" + flowerKeyword + plantKeyList [index]) == 0) 
			{
				ItemIsUnlocked = true;
				
                print("DictionaryObjectState" + flowerKeyword + plantKeyList [index]);
                SecurePlayerPrefs.SetInt ("DictionaryObjectState" + flowerKeyword + plantKeyList [index], 2);
			}
			return ItemIsUnlocked;
		}

		return ItemIsUnlocked;
	}

    //determine whether any of the enemies or flowers needs to be viewed.
    public bool AnyItemNeedsToBeViewed()
    {
        //if either enemy or flower item are true, then return true
        if (EnemyItemNeedsToBeViewed() || FlowerItemNeedsToBeViewed())
            return true;

        //else return false
        return false;
    }

    //return true if enemy item needs to be viewed
    public bool EnemyItemNeedsToBeViewed()
    {
        // True when any enemy entry is in state 2, unlocked and unviewed.
        bool ItemNeedsToBeViewed = false;

        //go through each item
        for (int i = 0; i < maxAmountOfEnemies; i++)
        {
            //get the prefs of the dictionary,  check to see if it has been unlocked
            if (SecurePlayerPrefs.GetInt ("DictionaryObjectState" + enemyKeyword + enemyKeyList [i]) == 2)
                ItemNeedsToBeViewed = true;
        }
        return ItemNeedsToBeViewed;
    }

    //return true if flower item is needs to be viewed
    public bool FlowerItemNeedsToBeViewed()
    {
        // Same as for enemies: true when any plant entry is in state 2.
        bool ItemNeedsToBeViewed = false;
        
        //go through each item
        for (int i = 0; i < maxAmountOfFlowers; i++)
        {
            //get the prefs of the dictionary, check to see if it has been unlocked
            if (SecurePlayerPrefs.GetInt ("DictionaryObjectState" + flowerKeyword + plantKeyList [i]) == 2)
                ItemNeedsToBeViewed = true;
        }
        return ItemNeedsToBeViewed;
    }

    //checks whether the entire field guide is unlocked
    public bool IsEntireFieldGuideUnlocked()
    {
        // Only state 0 counts as locked, so an entry in state 2 still counts toward full unlock.
        bool FieldGuideIsUnlocked = true;

        //go through each enemy
        for (int i = 0; i < maxAmountOfEnemies; i++)
        {
            //if any of the items are locked
            if (SecurePlayerPrefs.GetInt ("DictionaryObjectState" + enemyKeyword + enemyKeyList [i]) == 0)
                FieldGuideIsUnlocked = false;
        }

        //go through each flower
        for (int i = 0; i < maxAmountOfFlowers; i++)
        {
            //if any of the items are locked
            if (SecurePlayerPrefs.GetInt ("DictionaryObjectState" + flowerKeyword + plantKeyList [i]) == 0)
                FieldGuideIsUnlocked = false;
        }
        
        return FieldGuideIsUnlocked;
    }

	//return a string in this format: (how many unlocked)/(total enemies possible)
	public string HowManyEnemiesUnlockedDisplay()
	{
		// For example, 4 entries with a nonzero state and a max of 11 give "4/11".
		int counter = 0;

		//go through each enemy
		for (int i = 0; i < maxAmountOfEnemies; i++)
		{
			//add to counter if it has been unlocked
			if (SecurePlayerPrefs.GetInt ("DictionaryObjectState" + enemyKeyword + enemyKeyList [i]) != 0)
				counter += 1;
		}

		//return string format
		return counter.ToString () + "/" + maxAmountOfEnemies.ToString ();
	}

	//return a string in this format: (how many unlocked)/(total flowers possible)
	public string HowManyFlowersUnlockedDisplay()
	{
		int counter = 0;

		//go through each flower
		for (int i = 0; i < maxAmountOfFlowers; i++)
		{
			//add to counter if it has been unlocked
			if (SecurePlayerPrefs.GetInt ("DictionaryObjectState" + flowerKeyword + plantKeyList [i]) != 0)
				counter += 1;
		}

		//return string format
		return counter.ToString () + "/" + maxAmountOfFlowers.ToString ();
	}

	public void UnlockAllFieldGuideCheat()
	{
		for (int i = 0; i < maxAmountOfEnemies; i++)
			SecurePlayerPrefs.SetInt ("DictionaryObjectState" + enemyKeyword + enemyKeyList [i], 2);
		for (int i = 0; i < maxAmountOfFlowers; i++)
			SecurePlayerPrefs.SetInt ("DictionaryObjectState" + flowerKeyword + plantKeyList [i], 2);
		SecurePlayerPrefs.Save ();
	}
}
