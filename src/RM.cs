/*
 * Keeps one persistent instance, reached through the static code field, that holds
 * inspector-assigned prefabs, icons, sounds and cursors, plus item and achievement lists loaded
 * from Resources. Awake makes the first instance the global one, keeps it across scene loads and
 * loads the resources; any later instance destroys itself. LoadResources fills each
 * weapon-category list from its folder. It then writes the matching ItemType onto each prefab's
 * Item component, so a weapon's type follows the folder it sits in. FindPrefab and FindTexture
 * look assets up by name, and PlayOneShot plays UI sounds through the shared AudioSource.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Linq;
using System;

[System.Serializable]
public class RM : MonoBehaviour
{
	/// <summary>
	/// Set only by the first RM to run Awake, so reading it before then gives null.
	/// </summary>
	public static RM code;

	[Header("Prefabs")]

	public Texture2D indicatorIconDot;
	public Texture2D indicatorIconDiamond;
	public Texture2D indicatorIconPlayerSquadUnit;
	public Texture2D indicatorRetreat;
	public Texture2D indicatorIconInventory;

	public Transform objectIndicator;

	public Transform targetMarkerBlue;
	public Transform targetMarkerRed;
	public Transform openDoorMarkerBlue;
	public Transform openDoortMarkerRed;

	public Avatar genericAvatar;

	public Transform emotionPrefab;
	public Transform medkit;
	public Transform grenade;
	public Transform flashbang;
	public Transform rifleGrenade;
	public Transform smokeGrenade;
	public Transform fxFireGrenade;
	public Transform fxSmokeGrenade;

	public Transform muzzleFlash;
	public Transform fpsMuzzleFlash;

	public Transform[] bloodDecals;
	public Transform[] headshots;
	public Transform[] headshotsHelmet;

	public Transform fpsPlayer;

	public Voice[] femaleVoices;
	public Voice[] maleVoices;

	/// <summary>
	/// LoadResources gives allItems, the six weapon-category lists, allEquipments, allWeapons and
	/// allGifts new item lists; clothing and jobs keep what the inspector assigns.
	/// </summary>
	public CommonArray allItems;
	public CommonArray allWeapons;
	public CommonArray pistols;
	public CommonArray shotguns;
	public CommonArray smgs;
	public CommonArray rifles;
	public CommonArray snipers;
	public CommonArray machineguns;
	public CommonArray allEquipments;
	public CommonArray clothing;
	public CommonArray jobs;
	public CommonArray allGifts;

	/// <summary>
	/// LoadResources replaces the empty starting list with the Achievement assets found under
	/// Resources/Achievements.
	/// </summary>
	public List<Achievement> AllAchievement = new List<Achievement>();

	[Header("UI Prefabs")]

	public Transform mapIcon;
	public Transform squadInfo;

	public Texture2D iconHeadShot;
	public Texture2D iconBurst;
	public Texture2D iconAuto;
	public Texture2D iconSingle;
	public Texture2D iconLocked;
	public Texture2D iconEmptyRifle;
	public Texture2D iconEmptyPistol;
	public Texture2D iconEmptyArmor;
	public Texture2D iconEmptyGrenade;
	public Texture2D iconEmptyHelmet;
	public Texture2D emptyIcon;
	public Texture2D emptyAgent;

	public Texture2D iconStar1;
	public Texture2D iconStar2;
	public Texture2D iconStar3;

	public AudioSource uiSFXAudioSource;
	public AudioClip sndNewObjective;
	public AudioClip sndObjectiveFailed;
	public AudioClip sndAffectionLevelup;
	public AudioClip sndAddAffection;
	public AudioClip sndLevelUp;
	public AudioClip sndEquipWeapon;
	public AudioClip sndEquipArmor;
	public AudioClip sndEquipEquipment;
	public AudioClip sndUnequip;

	public AudioClip sndDryfire;
	public AudioClip sndReload;
	public AudioClip sndCoin;
	public AudioClip sndNoMoney;
	public AudioClip sndVictory;
	public AudioClip sndDefeat;
	public AudioClip sndError;
	public AudioClip sndUseMedkit;
	public AudioClip sndRepair;

	public AudioClip[] sndHitBody;
	public AudioClip[] sndHitHead;
	public AudioClip[] sndHitHelmet;
	public AudioClip[] sndHitPlayer;

	public AudioClip[] combatMusics;
	public AudioClip[] worldMusics;

	public Texture2D cursorNormal;
	public Texture2D cursorEnter;
	public Texture2D cursorAttack;
	public Texture2D cursorAdd;
	public Texture2D cursorRemove;

	public Transform genericQuest;

	public AudioSource aud;
	public AudioSource radio;
	/// <summary>
	/// The first instance claims code, survives scene changes and loads resources; any instance
	/// that wakes after that removes itself.
	/// </summary>
	public void Awake()
	{
		if (code == null)
		{
			code = this;

			Resources.UnloadUnusedAssets();

			DontDestroyOnLoad(gameObject);

			// PlayOneShot uses aud directly, so it depends on the AudioSource fetched here.
			aud = GetComponent<AudioSource>();

			LoadResources();
		}
		else
		{
			// Destroys the whole GameObject, not just this component, so any other components on
			// the duplicate go with it.
			Destroy(gameObject);
		}
	}
	public void LoadResources()
	{
		// Resources.LoadAll also searches subfolders, so allItems overlaps the weapon, equipment
		// and gift lists loaded below.
		allItems.items = Resources.LoadAll("Items", typeof(Transform)).Cast<Transform>().ToList();

		pistols.items = Resources.LoadAll("Items/Weapons/Pistols", typeof(Transform)).Cast<Transform>().ToList();
		shotguns.items = Resources.LoadAll("Items/Weapons/Shotguns", typeof(Transform)).Cast<Transform>().ToList();
		smgs.items = Resources.LoadAll("Items/Weapons/SMGs", typeof(Transform)).Cast<Transform>().ToList();
		rifles.items = Resources.LoadAll("Items/Weapons/Rifles", typeof(Transform)).Cast<Transform>().ToList();
		snipers.items = Resources.LoadAll("Items/Weapons/Snipers", typeof(Transform)).Cast<Transform>().ToList();
		machineguns.items = Resources.LoadAll("Items/Weapons/Machineguns", typeof(Transform)).Cast<Transform>().ToList();

		allEquipments.items = Resources.LoadAll("Items/Equipments", typeof(Transform)).Cast<Transform>().ToList();
		// Also takes the prefabs from every weapon subfolder, so allWeapons is the union of the
		// six category lists above.
		allWeapons.items = Resources.LoadAll("Items/Weapons", typeof(Transform)).Cast<Transform>().ToList();

		allGifts.items = Resources.LoadAll("Items/Gifts", typeof(Transform)).Cast<Transform>().ToList();

		AllAchievement = StaticFunction.ArrayToList(Resources.LoadAll<Achievement>("Achievements"));

		// The type comes from the folder, overriding the itemType the prefab stored. Null entries
		// are skipped, and every non-null entry must carry an Item component.
		foreach (Transform t in pistols.items)
		{
			if (t)
			{
				t.GetComponent<Item>().itemType = ItemType.pistol;
			}
		}

		foreach (Transform t in shotguns.items)
		{
			if (t)
			{
				t.GetComponent<Item>().itemType = ItemType.shotgun;
			}
		}

		foreach (Transform t in smgs.items)
		{
			if (t)
			{
				t.GetComponent<Item>().itemType = ItemType.smg;
			}
		}

		foreach (Transform t in rifles.items)
		{
			if (t)
			{
				t.GetComponent<Item>().itemType = ItemType.rifle;
			}
		}

		foreach (Transform t in snipers.items)
		{
			if (t)
			{
				t.GetComponent<Item>().itemType = ItemType.sniper;
			}
		}

		foreach (Transform t in machineguns.items)
		{
			if (t)
			{
				t.GetComponent<Item>().itemType = ItemType.machinegun;
			}
		}
	}
	/// <summary>
	/// Linear search that returns the first non-null entry whose name matches targetName exactly
	/// (case-sensitive), or null if none matches. A null source array throws.
	/// </summary>
	public Transform FindPrefab(string targetName, Transform[] source)
	{
		foreach (Transform t in source)
		{
			if (t != null && t.name == targetName)
			{
				return t;
			}
		}

		return null;
	}
	/// <summary>
	/// Same first-match name lookup as FindPrefab, for textures.
	/// </summary>
	public Texture2D FindTexture(string targetName, Texture2D[] source)
	{
		foreach (Texture2D t in source)
		{
			if (t != null && t.name == targetName)
			{
				return t;
			}
		}

		return null;
	}

	public void PlayOneShot(AudioClip clip)
	{
		// PlayOneShot output is scaled by the source's volume, so the volume is set to 1 first.
		aud.volume = 1;
		aud.PlayOneShot(clip);
	}
}
