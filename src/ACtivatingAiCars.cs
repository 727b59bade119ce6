/*
 * Shows one AI car at a time, picked by which tagged object this one collides with.
 * OnCollisionEnter maps the tag "AICARn" to index n-1 of ActAi: it clears every flag and then sets
 * that one. On the next Update, the set flag switches the matching car on and the other six off,
 * then clears itself. So ActAi is a one-frame request queue shared by the collision callback and
 * Update.
 */
using UnityEngine;

public class ACtivatingAiCars : MonoBehaviour
{
	public  GameObject AICar1;
	public  GameObject AICar2;
	public  GameObject AICar3;
	public  GameObject AICar4;
	public  GameObject AICar5;
	public GameObject AICar6;
	public GameObject AICar7;
	public GameObject[] Test;
	/// <summary>
	/// ActAi[i] is a pending request to show AICar(i+1). Its size of seven matches the seven car
	/// fields and the tags AICAR1 to AICAR7. Being public, it can also be set from outside this
	/// script.
	/// </summary>
	public bool[] ActAi=new bool[7];
	
	void  Start (){
	}
	
	/// <summary>
	/// Each block runs once per request because it clears its own flag. If several flags are set in
	/// one frame, the blocks run in order 0 to 6 and the last one wins. For example, flags 0 and 3
	/// both set leave only AICar4 active.
	/// </summary>
	void  Update (){
		if (ActAi[0]){
			AICar1.gameObject.SetActive(true);
			AICar2.gameObject.SetActive(false);
			AICar3.gameObject.SetActive(false);
			AICar4.gameObject.SetActive(false);
			AICar5.gameObject.SetActive(false);
			AICar6.gameObject.SetActive(false);
			AICar7.gameObject.SetActive(false);
			ActAi[0]=false;
		}
		if (ActAi[1]){
			AICar1.gameObject.SetActive(false);
			AICar2.gameObject.SetActive(true);
			AICar3.gameObject.SetActive(false);
			AICar4.gameObject.SetActive(false);
			AICar5.gameObject.SetActive(false);
			AICar6.gameObject.SetActive(false);
			AICar7.gameObject.SetActive(false);
			ActAi[1]=false;
		}
		
		if (ActAi[2]){
			AICar1.gameObject.SetActive(false);
			AICar2.gameObject.SetActive(false);
			AICar3.gameObject.SetActive(true);
			AICar4.gameObject.SetActive(false);
			AICar5.gameObject.SetActive(false);
			AICar6.gameObject.SetActive(false);
			AICar7.gameObject.SetActive(false);
			ActAi[2]=false;
		}
		if (ActAi[3]){
			AICar1.gameObject.SetActive(false);
			AICar2.gameObject.SetActive(false);
			AICar3.gameObject.SetActive(false);
			AICar4.gameObject.SetActive(true);
			AICar5.gameObject.SetActive(false);
			AICar6.gameObject.SetActive(false);
			AICar7.gameObject.SetActive(false);
			ActAi[3]=false;
		}
		
		if (ActAi[4]){
			AICar1.gameObject.SetActive(false);
			AICar2.gameObject.SetActive(false);
			AICar3.gameObject.SetActive(false);
			AICar4.gameObject.SetActive(false);
			AICar5.gameObject.SetActive(true);
			AICar6.gameObject.SetActive(false);
			AICar7.gameObject.SetActive(false);
			ActAi[4]=false;
		}
		if (ActAi[5]){
			AICar1.gameObject.SetActive(false);
			AICar2.gameObject.SetActive(false);
			AICar3.gameObject.SetActive(false);
			AICar4.gameObject.SetActive(false);
			AICar5.gameObject.SetActive(false);
			AICar6.gameObject.SetActive(true);
			AICar7.gameObject.SetActive(false);
			ActAi[5]=false;
		}
		if (ActAi[6]){
			AICar1.gameObject.SetActive(false);
			AICar2.gameObject.SetActive(false);
			AICar3.gameObject.SetActive(false);
			AICar4.gameObject.SetActive(false);
			AICar5.gameObject.SetActive(false);
			AICar6.gameObject.SetActive(false);
			AICar7.gameObject.SetActive(true);
			ActAi[6]=false;
		}
		
	}
	/// <summary>
	/// Clears every pending request, so the next flag set is the only one Update acts on.
	/// </summary>
	void ResetAllAI(){
		for(int i=0; i<ActAi.Length ;i++){
			ActAi[i]=false;
		}
	}
	
	
	/// <summary>
	/// Tags are matched exactly. A collider with any other tag matches no branch and changes
	/// nothing. For example, touching "AICAR3" sets only ActAi[2], and the next frame shows AICar3
	/// alone.
	/// </summary>
	void  OnCollisionEnter ( Collision Coll  ){
		
		if (Coll.gameObject.tag == "AICAR1") {
			ResetAllAI();
			ActAi[0]=true;
		}
		
		if (Coll.gameObject.tag == "AICAR2") {
			ResetAllAI();
			ActAi[1]=true;
		}
		
		if (Coll.gameObject.tag == "AICAR3") {
			ResetAllAI();
			ActAi[2]=true;
		}
		
		if (Coll.gameObject.tag == "AICAR4") {
			ResetAllAI();
			ActAi[3]=true;
		}
		
		if (Coll.gameObject.tag == "AICAR5") {
			ResetAllAI();
			ActAi[4]=true;
		}
		
		if (Coll.gameObject.tag == "AICAR6") {
			ResetAllAI();
			ActAi[5]=true;
		}
		
		if (Coll.gameObject.tag == "AICAR7") {
			ResetAllAI();
			ActAi[6]=true;
		}
		
	}
	
	
}
