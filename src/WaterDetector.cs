/*
 * Splashes the attached Water at the entering body's x, with strength equal to its vertical
 * velocity times its mass divided by 40.
 */
using UnityEngine;

public class WaterDetector : MonoBehaviour
{
	private void OnTriggerEnter2D(Collider2D Hit)
	{
		if (Hit.GetComponent<Rigidbody2D>() != null)
		{
			transform.GetComponent<Water>().Splash(Hit.transform.position.x, Hit.GetComponent<Rigidbody2D>().velocity.y * Hit.GetComponent<Rigidbody2D>().mass / 40);
		}
	}
}
