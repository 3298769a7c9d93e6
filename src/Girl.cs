/*
 * Holds one squad member's stats, profile, affection, story plots and gear slots, and her radio
 * voice lines. On Awake, if no Character component is present, every child is claimed as a Plot
 * and reset to locked. In Start she registers with the global character list and swaps each
 * assigned gear prefab for an instance parented to her. The item lookups then search only the six
 * equipment slots by name. The Play*Radio methods pick a random clip from her voice set and hand
 * it to PlayRadio, which owns an AudioSource it creates on first use.
 */
using UnityEngine;

public class Girl : MonoBehaviour
{
	[Header("属性 0-10")]
	public int level;
	/// <summary>
	/// Running experience total that AddExp compares against GetNextExp for the current level.
	/// </summary>
	public int exp;
	public bool hidden;
	public int awarenessGrade;

	/// <summary>
	/// Each gear field holds a prefab set in the Inspector and, once Start has run, the instance
	/// made from it.
	/// </summary>
	[Header("装备")]
	public Transform rifle;

	public Transform pistol;

	public Transform armor;

	public Transform helmet;

	public Transform equipment1;

	public Transform equipment2;

	public Transform equipment3;

	public Transform equipment4;

	public Transform equipment5;

	public Transform equipment6;

	[Header("女兵信息区域")]
	public bool unlocked;

	/// <summary>
	/// Indexed by Global.code.uiSettings.language, like the other string arrays here; GetName and
	/// the radio roll hints read it.
	/// </summary>
	public string[] characterName;

	public string[] description;

	public string[] job;

	public string birthday;

	public string height;

	public string weight;

	public string measurement;

	public string bloodType;

	public bool single;

	public bool married;

	public bool divorced;

	public bool criminal;

	public bool surgery;

	public bool allergy;

	public bool pregnent;

	public bool smoking;

	public int age;

	public string[] nationality;

	public int marksmanshipGrade = 6;

	public int healthGrade = 5;

	public int medicalGrade = 5;

	public int proficiencyPistol = 5;

	public int proficiencyShotgun = 5;

	public int proficiencySmg = 5;

	public int proficiencyRifle = 5;

	public int proficiencySniper = 5;

	public int proficiencyMachinegun = 5;

	public int proficiencyGrenade = 5;

	public int proficiencyMelee = 5;

	public Texture2D flag;

	public Texture2D profile;

	public Texture2D icon;

	public Texture2D longIcon;

	public Texture2D dialogIcon;

	public int voiceIndex;

	public float pitch;

	public string idleSceneName;

	public int idleInteractionIndex;

	/// <summary>
	/// Compared with each Plot's affectionRequirement by Plot.CS; Awake raises values below 1 to 1.
	/// </summary>
	public int affectionLevel;

	public int targetAffectionExp;

	public int affectionExp;

	/// <summary>
	/// Rebuilt in Awake with one entry per child transform, in child order.
	/// </summary>
	public Plot[] plots;

	public IdleDialog[] idleDialogs1;

	public IdleDialog[] idleDialogs2;

	public IdleDialog[] idleDialogs3;

	public IdleDialog[] idleDialogs4;

	public IdleDialog[] idleDialogs5;

	public string[] combatClothes;

	public string[] casualClothes;

	public string[] swimmingSuits;

	public string[] datingClothes;

	public string[] sportClothes;

	public string[] likes;

	public string[] dislikes;

	public Transform generatedModel;

	[Header("技能")]
	public bool skillMedic;

	public bool skillBooster;

	public bool skillGrenade;

	public bool skillSupplyDrop;

	public bool skillArtillary;

	public bool skillMarkTarget;

	/// <summary>
	/// Created by the first PlayRadio call and null until then.
	/// </summary>
	private AudioSource radio;

	private void Awake()
	{
		// Plot setup runs only for objects without a Character component; the radio methods use
		// the same test to stay silent.
		if (!base.GetComponent<Character>())
		{
			if (affectionLevel <= 1)
			{
				affectionLevel = 1;
			}
			// Every child must carry a Plot, or the assignments below fail on a null entry.
			plots = new Plot[base.transform.childCount];
			for (int i = 0; i < base.transform.childCount; i++)
			{
				plots[i] = base.transform.GetChild(i).GetComponent<Plot>();
				plots[i].girl = this;
				// Plots start locked; Plot.CS later sets unlocked from the girl's unlocked flag
				// and affection level.
				plots[i].unlocked = false;
				plots[i].completed = false;
				plots[i].gameObject.SetActive(true);
			}
		}
	}

	private void Start()
	{
		Global.code.allCharacters.AddItemDifferentName(base.transform);
		InitiateEquipment();
	}

	/// <summary>
	/// Replaces each assigned prefab reference with a fresh instance under this girl, so later
	/// lookups act on her own copies; empty slots stay null.
	/// </summary>
	private void InitiateEquipment()
	{
		if (rifle)
		{
			rifle = Utility.Instantiate(rifle);
			rifle.SetParent(base.transform);
		}
		if (pistol)
		{
			pistol = Utility.Instantiate(pistol);
			pistol.SetParent(base.transform);
		}
		if (armor)
		{
			armor = Utility.Instantiate(armor);
			armor.SetParent(base.transform);
		}
		if (helmet)
		{
			helmet = Utility.Instantiate(helmet);
			helmet.SetParent(base.transform);
		}
		if (equipment1)
		{
			equipment1 = Utility.Instantiate(equipment1);
			equipment1.SetParent(base.transform);
		}
		if (equipment2)
		{
			equipment2 = Utility.Instantiate(equipment2);
			equipment2.SetParent(base.transform);
		}
		if (equipment3)
		{
			equipment3 = Utility.Instantiate(equipment3);
			equipment3.SetParent(base.transform);
		}
		if (equipment4)
		{
			equipment4 = Utility.Instantiate(equipment4);
			equipment4.SetParent(base.transform);
		}
		if (equipment5)
		{
			equipment5 = Utility.Instantiate(equipment5);
			equipment5.SetParent(base.transform);
		}
		if (equipment6)
		{
			equipment6 = Utility.Instantiate(equipment6);
			equipment6.SetParent(base.transform);
		}
	}

	/// <summary>
	/// Destroys only the first matching slot, checked from equipment1 to equipment6; rifle, pistol,
	/// armor and helmet are never searched.
	/// </summary>
	public void ConsumeItemByName(string itemname)
	{
		print(itemname);
		if (equipment1 && equipment1.name == itemname)
		{
			Object.Destroy(equipment1.gameObject);
		}
		else if (equipment2 && equipment2.name == itemname)
		{
			Object.Destroy(equipment2.gameObject);
		}
		else if (equipment3 && equipment3.name == itemname)
		{
			Object.Destroy(equipment3.gameObject);
		}
		else if (equipment4 && equipment4.name == itemname)
		{
			Object.Destroy(equipment4.gameObject);
		}
		else if (equipment5 && equipment5.name == itemname)
		{
			Object.Destroy(equipment5.gameObject);
		}
		else if (equipment6 && equipment6.name == itemname)
		{
			Object.Destroy(equipment6.gameObject);
		}
	}

	/// <summary>
	/// Returns the first match in slot order, or null when no slot matches.
	/// </summary>
	public Transform GetItemByName(string itemname)
	{
		if (equipment1 && equipment1.name == itemname)
		{
			return equipment1;
		}
		if (equipment2 && equipment2.name == itemname)
		{
			return equipment2;
		}
		if (equipment3 && equipment3.name == itemname)
		{
			return equipment3;
		}
		if (equipment4 && equipment4.name == itemname)
		{
			return equipment4;
		}
		if (equipment5 && equipment5.name == itemname)
		{
			return equipment5;
		}
		if (equipment6 && equipment6.name == itemname)
		{
			return equipment6;
		}
		return null;
	}

	/// <summary>
	/// Counts every matching slot, so the result ranges from 0 to 6.
	/// </summary>
	public int GetItemAmountByName(string itemname)
	{
		int amount = 0;
		if (equipment1 && equipment1.name == itemname)
		{
			amount++;
		}
		if (equipment2 && equipment2.name == itemname)
		{
			amount++;
		}
		if (equipment3 && equipment3.name == itemname)
		{
			amount++;
		}
		if (equipment4 && equipment4.name == itemname)
		{
			amount++;
		}
		if (equipment5 && equipment5.name == itemname)
		{
			amount++;
		}
		if (equipment6 && equipment6.name == itemname)
		{
			amount++;
		}
		return amount;
	}

	/// <summary>
	/// Gives 150 base rounds plus 60 per Rifle Ammo item; for example, two such items give 150 + 2
	/// * 60 = 270.
	/// </summary>
	public int GetRifleAmmoAmount()
	{
		return 150 + GetItemAmountByName("Rifle Ammo") * 60;
	}

	public int GetPistolAmmoAmount()
	{
		return 9000000;
	}

	/// <summary>
	/// Raises level by at most one per call, even if a single gain passes several thresholds.
	/// </summary>
	public void AddExp(int _exp)
	{
		exp += _exp;
		if (exp >= GetNextExp())
		{
			level++;
			Global.code.AddAchievementsPoint(AchievementType.Level_5);
			SteamMain.code.SteamAchievements.AchiInfo.AddSteamAchiPrograss(SteamAchievementKeys.LEVEL_30);
		}
	}

	/// <summary>
	/// The threshold grows quadratically with level: level 0 needs 500, level 1 needs 3000, and
	/// level 2 needs 500 + 4000 + 2000 = 6500.
	/// </summary>
	public int GetNextExp()
	{
		return 500 + level * 2000 + level * level * 500;
	}

	public string GetName()
	{
		return characterName[Global.code.uiSettings.language];
	}

	/// <summary>
	/// Silent for objects with a Character component; otherwise plays a random moving clip from
	/// voice set voiceIndex and posts a grey roll hint. Random.Range with ints excludes the upper
	/// bound, so every clip index can be picked.
	/// </summary>
	public void PlayConfirmationRadio()
	{
		if (GetComponent<Character>())
		{
			return;
		}
		PlayRadio(RM.code.femaleVoices[voiceIndex].moving[Random.Range(0, RM.code.femaleVoices[voiceIndex].moving.Length)]);
		Global.code.uiCombat.AddRollHint(characterName[Global.code.uiSettings.language] + ": Moving out", Color.grey);
	}

	public void PlayIdleRadio()
	{
		if (GetComponent<Character>())
		{
			return;
		}
		PlayRadio(RM.code.femaleVoices[voiceIndex].idle[Random.Range(0, RM.code.femaleVoices[voiceIndex].idle.Length)]);
		Global.code.uiCombat.AddRollHint(characterName[Global.code.uiSettings.language] + ": Awaiting orders", Color.grey);
	}

	public void PlayTargetDownRadio()
	{
		if (GetComponent<Character>())
		{
			return;
		}
		PlayRadio(RM.code.femaleVoices[voiceIndex].tangoDown[Random.Range(0, RM.code.femaleVoices[voiceIndex].tangoDown.Length)]);
		Global.code.uiCombat.AddRollHint(characterName[Global.code.uiSettings.language] + ": Target neutralized", Color.grey);
	}

	public void PlayEngagingRadio()
	{
		if (!GetComponent<Character>())
		{
			PlayRadio(RM.code.femaleVoices[voiceIndex].engaging[Random.Range(0, RM.code.femaleVoices[voiceIndex].engaging.Length)]);
			Global.code.uiCombat.AddRollHint(characterName[Global.code.uiSettings.language] + ": Engaging hostiles", Color.grey);
		}
	}

	/// <summary>
	/// The reloading, help, grenade and flashbang lines play audio only, with no roll hint.
	/// </summary>
	public void PlayReloadingRadio()
	{
		if (!GetComponent<Character>())
		{
			PlayRadio(RM.code.femaleVoices[voiceIndex].reloading[Random.Range(0, RM.code.femaleVoices[voiceIndex].reloading.Length)]);
		}
	}

	public void PlayHelpRadio()
	{
		if (!GetComponent<Character>())
		{
			PlayRadio(RM.code.femaleVoices[voiceIndex].needHelp[Random.Range(0, RM.code.femaleVoices[voiceIndex].needHelp.Length)]);
		}
	}

	public void PlayGrenadeRadio()
	{
		if (!GetComponent<Character>())
		{
			PlayRadio(RM.code.femaleVoices[voiceIndex].fragout[Random.Range(0, RM.code.femaleVoices[voiceIndex].fragout.Length)]);
		}
	}

	public void PlayFlashbangRadio()
	{
		if (!GetComponent<Character>())
		{
			PlayRadio(RM.code.femaleVoices[voiceIndex].flashout[Random.Range(0, RM.code.femaleVoices[voiceIndex].flashout.Length)]);
		}
	}

	public void PlayRadio(AudioClip clip)
	{
		// Objects tagged D never play radio.
		if (base.transform.tag == "D")
		{
			return;
		}
		// The source is made once as a child at the girl's origin; spatialBlend 0 makes it
		// non-positional and reverb zones are bypassed, so its level does not depend on camera
		// position.
		if (!radio)
		{
			GameObject radioObject = new GameObject();
			radioObject.transform.SetParent(base.transform);
			radioObject.transform.localPosition = Vector3.zero;
			radioObject.AddComponent<AudioSource>();
			radio = radioObject.GetComponent<AudioSource>();
			radio.spatialBlend = 0f;
			radio.bypassReverbZones = true;
		}
		// A new line is dropped, not queued, while an earlier one is still playing; pitch comes
		// from the girl's own pitch field.
		if (!radio.isPlaying)
		{
			radio.volume = 1f;
			radio.pitch = pitch;
			radio.PlayOneShot(clip);
		}
	}
}
