/*
 * While the mouse is over this object's collider, draws a hint label and the crosshair texture
 * near the centre of the screen.
 */
using UnityEngine;
 
 public class ImageText : MonoBehaviour {
     private bool triggered ;
     public Texture2D crosshair;
 
     void OnMouseEnter() {
       triggered = true;
     }
 
     void OnMouseExit() {
       triggered = false;
     }
 
     void OnGUI() {
       if (triggered) {
         GUI.Label(new Rect(Screen.width / 2 - 50, Screen.height/ 2 - 50, 400, 400), "Click on mouse");
       GUI.DrawTexture(position, crosshair);
	   // Centres the texture: a 64-pixel-wide crosshair on a 1920-wide screen starts at x 928.
	   position = new Rect((Screen.width - crosshair.width) / 2, (Screen.height - crosshair.height) / 2, crosshair.width, crosshair.height);
       }
     }
	 
	 private Rect position;
	 
 }
