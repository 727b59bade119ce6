/*
 * Sets a static flag when any collider enters this trigger and clears it when any collider leaves.
 */
using UnityEngine;

public class MakingActive : MonoBehaviour
{
	public static bool TheCamCanSwitch;
	
	void OnTriggerEnter ( Collider other ){
		TheCamCanSwitch = true;
	}
	
	void OnTriggerExit ( Collider other ){
		TheCamCanSwitch = false;
	}
}
