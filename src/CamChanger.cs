/*
 * Each frame, MakingActive.TheCamCanSwitch switches slow motion. When true, it sets timeScale to
 * 0.6, gives the main camera culling mask 0 so it renders no layers, and shows the slow-motion
 * camera. When false, it restores timeScale 1, mask -1 (all layers), and hides the slow-motion
 * camera.
 */
using UnityEngine;

public class CamChanger : MonoBehaviour
{
	public  GameObject MainCam;
	public  GameObject CamForSlowMotion;
    public Camera MainCam1;
	
	void Start(){
		MainCam.gameObject.SetActive(true);
		CamForSlowMotion.gameObject.SetActive(false);
	}
	
	void  Update (){
		
        if(MakingActive.TheCamCanSwitch == true)
        {
            Time.timeScale = 0.6f;

            MainCam1.cullingMask = 0;
            CamForSlowMotion.gameObject.SetActive(true);
            
           
        }

        if(MakingActive.TheCamCanSwitch == false)
        {
            Time.timeScale = 1f;

            MainCam1.cullingMask = -1;
            CamForSlowMotion.gameObject.SetActive(false);
        }
	}
}
