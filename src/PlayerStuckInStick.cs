/*
 * On every frame, moves each collider within 0.55 units that is tagged "BreakableSticksParts" to
 * layer 9.
 */
using UnityEngine;

public class PlayerStuckInStick : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	


        Collider2D[] tempArray = Physics2D.OverlapCircleAll(transform.position, 0.55f);

        for(int i = 0; i < tempArray.Length; i++)
        {
            if(tempArray[i].gameObject.tag == "BreakableSticksParts")
                tempArray[i].gameObject.layer = 9;
        }
	
	}
}
