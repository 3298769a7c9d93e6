/*
 * A unit's on-screen indicator. While enabled it keeps an RM.code.objectIndicator under
 * Global.code.uiCombat.objectIndicatorHolder at the unit's screen position, above its head, tinted
 * indicatorColor: the dot for civilians, the squad-unit icon for friendlies and the diamond for
 * enemies. It is hidden while the unit is behind the camera, while this component is disabled
 * (Character.Start disables it on non-friendlies) and removed with it (Character.Die destroys it).
 * EnableForDuration shows it for a while, then it goes back to its usual state: shown for
 * friendlies, hidden for the rest.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapIcon : MonoBehaviour
{
	public Color indicatorColor = Color.white;

	private Transform indicator;

	public void OnEnable()
	{
		if (indicator)
		{
			indicator.gameObject.SetActive(true);
		}
	}

	public void OnDisable()
	{
		if (indicator)
		{
			indicator.gameObject.SetActive(false);
		}
	}

	public void OnDestroy()
	{
		if (indicator)
		{
			Destroy(indicator.gameObject);
		}
	}

	public void LateUpdate()
	{
		if (!indicator)
		{
			CreateIndicator();
			if (!indicator)
			{
				return;
			}
		}
		if (Camera.main)
		{
			Vector3 screenPos = Camera.main.WorldToScreenPoint(transform.position + Vector3.up * 2f);
			// A negative depth means the unit is behind the camera.
			indicator.gameObject.SetActive(screenPos.z > 0f);
			indicator.position = screenPos;
		}
	}

	void CreateIndicator()
	{
		if (!RM.code || !RM.code.objectIndicator || !Global.code || !Global.code.uiCombat || !Global.code.uiCombat.objectIndicatorHolder)
		{
			return;
		}
		indicator = Instantiate(RM.code.objectIndicator, Global.code.uiCombat.objectIndicatorHolder);
		RawImage image = indicator.GetComponentInChildren<RawImage>();
		if (image)
		{
			image.color = indicatorColor;
			ID id = GetComponent<ID>();
			if (id && id.isCivilian)
			{
				image.texture = RM.code.indicatorIconDot;
			}
			else if (id && id.isFriendly)
			{
				image.texture = RM.code.indicatorIconPlayerSquadUnit;
			}
			else
			{
				image.texture = RM.code.indicatorIconDiamond;
			}
		}
	}

	public void EnableForDuration(float seconds)
	{
		enabled = true;
		CancelInvoke("EndDuration");
		Invoke("EndDuration", seconds);
	}

	void EndDuration()
	{
		ID id = GetComponent<ID>();
		enabled = id && id.isFriendly;
	}
}
