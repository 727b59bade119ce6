/*
 * Turns this object about its vertical axis to face the current target car. Static flags on
 * DestroyAiCar pick Target in order Enemy, Enemy1, Enemy2, each assigned at most once through its
 * TempBool. The parent's DestroyAiCar instance then decides whether to rotate this frame.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
	public Transform Arow;
	public Transform Enemy;
	public Transform Enemy1;
	public Transform Enemy2;
	public Vector3 PointToLook;
	public Transform Target;
	public bool TempBool;
	public bool TempBool2;
	public bool TempBool3;
	public DestroyAiCar DestroyAiCarInst;
	
	void  Start (){
		// Needs a parent carrying DestroyAiCar. With no parent, transform.parent is null and this
		// line throws.
		DestroyAiCarInst = transform.parent.GetComponent<DestroyAiCar>();
		
		
		TempBool = true;
		TempBool2 = true;
		TempBool3 = true;
	}
	
	void  Update (){
		
		
		
		if (DestroyAiCar.AICar1Destroyed == false && TempBool){
			Target = Enemy;
			TempBool = false;
			
		}
		
		
		// Moves on to Enemy1 only after the first car is flagged destroyed. TempBool2 keeps this
		// to a single assignment.
		if (DestroyAiCar.AICar2Destroyed == false && TempBool2 && DestroyAiCar.AICar1Destroyed == true){
			Target = Enemy1;
			TempBool2 = false;
		}
		
		if (DestroyAiCar.AICar3Destroyed == false && TempBool3 && DestroyAiCar.AICar2Destroyed == true){
			Target = Enemy2;
			TempBool3 = false;
		}
		
		if(DestroyAiCarInst && DestroyAiCarInst.IsAiCar1Destroyed==false){
			// Uses this object's own height for Y, so the rotation stays level instead of tilting
			// toward the target.
			transform.LookAt (new Vector3(Target.position.x, transform.position.y, Target.position.z));
			
		}
		
		if(DestroyAiCarInst && DestroyAiCarInst.IsAiCar1Destroyed==true && DestroyAiCarInst.IsAiCar2Destroyed==false){
			transform.LookAt (new Vector3(Target.position.x, transform.position.y, Target.position.z));
			
		}
		
		
		if(DestroyAiCarInst && DestroyAiCarInst.IsAiCar2Destroyed==true && DestroyAiCarInst.IsAiCar3Destroyed==false){
			transform.LookAt (new Vector3(Target.position.x, transform.position.y, Target.position.z));
			
		}
		
		
		
		
	}
	
	
}
