/*
 * Puts this skinned mesh into a named sprite sorting layer and order at Start.
 */
using UnityEngine;

public class MeshSortWithSprite : MonoBehaviour
{

	// FIELDS
	public string nameOfLayer;
	public int numberInLayer;

	// UNITY FUNCTIONS

	private void Start()
	{
		GetComponent<SkinnedMeshRenderer>().sortingLayerName = nameOfLayer;
		GetComponent<SkinnedMeshRenderer>().sortingOrder = numberInLayer;
	}

}
