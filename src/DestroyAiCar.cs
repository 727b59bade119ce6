/*
 * When its object collides with an object tagged AICAR1, AICAR2 or AICAR3, destroys that object
 * and records the loss twice: in a static flag shared by all instances and kept until reset, and
 * in this instance's flag. Other tags do nothing.
 */
using UnityEngine;

public class DestroyAiCar : MonoBehaviour
{
	public static bool AICar1Destroyed;
	public static bool AICar2Destroyed;
	public static bool AICar3Destroyed;
	public bool IsAiCar1Destroyed;
	public bool IsAiCar2Destroyed;
	public bool IsAiCar3Destroyed;
	
	void  OnCollisionEnter ( Collision Coll  ){
		
		if (Coll.gameObject.tag == "AICAR1") {
			Destroy(Coll.gameObject);
			AICar1Destroyed = true;
			IsAiCar1Destroyed = true;
		}
		
		if (Coll.gameObject.tag == "AICAR2") {
			Destroy(Coll.gameObject);
			AICar2Destroyed = true;
			IsAiCar2Destroyed = true;
		}
		
		if (Coll.gameObject.tag == "AICAR3") {
			Destroy(Coll.gameObject);
			AICar3Destroyed = true;
			IsAiCar3Destroyed = true;
		}
	}
}
