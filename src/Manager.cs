/*
 * Keys 1 and 2 switch between the FPS and timeline controller objects, turning one on and the
 * other off so only one rig is live.
 */
using UnityEngine;
public class Manager : MonoBehaviour {
 
 public GameObject Controller_FPS;
 
 public GameObject Controller_Timeline;
 
 public void CONTROLLER_FPS()
 {
	 Controller_FPS.active=true;
	 
	 Controller_Timeline.active=false;
 }
 
  public void CONTROLLER_TIMELINE()
 {
	 Controller_FPS.active=false;
	 
	 Controller_Timeline.active=true;
 }
 
 void Update() {
	
	
	if (Input.GetKeyDown("1"))
{
    CONTROLLER_FPS();
}

	
	if (Input.GetKeyDown("2"))
{
   CONTROLLER_TIMELINE();
}
	
}
 
 
 
 
}
