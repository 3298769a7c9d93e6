/*
 * Draws a crosshair at the screen centre on every GUI pass. While the left button is held, it
 * casts a ray from the main camera through the mouse and triggers any InteractiveObject it hits.
 */
using UnityEngine;
 
 public class crosshairRaycast : MonoBehaviour {
 
 	public Texture2D crosshair;
	
 	void OnGUI() {
		GUI.DrawTexture(position, crosshair);
	}
	
	public Rect position;
	
	void Update()
	{
		position = new Rect((Screen.width - crosshair.width) / 2, (Screen.height - crosshair.height) / 2, crosshair.width, crosshair.height);
	
		// GetMouseButton is true on every frame the button is held, so a hit object is triggered
		// repeatedly, not once per click.
		if (Input.GetMouseButton(0)) 
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity))
			{
				InteractiveObject interactiveObject = hit.collider.GetComponent<InteractiveObject>();
				if (interactiveObject) 
				{
					interactiveObject.TrigegrInteraction();
				}
			}
		}
	}
 }
