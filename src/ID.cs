/*
 * A combat unit's identity and condition: its side, the weapon in its hands, health, armour, aim
 * points, the last hit it took, and stun and smoke state. At Start it registers the unit in
 * Scene.code.allCharacters and in exactly one side list, checking isCivilian, then isFriendly, and
 * defaulting to enemies; it leaves them when destroyed. Just after Start it reads armour from the
 * girl's armor and helmet items and, for AI units, makes tempRifle and tempPistol from her rifle
 * and pistol, mounted on this unit and loaded with her ammo amounts.
 * Armour rule: piercing is the share (0 to 1) of a hit that passes through armour; the rest is
 * taken by the armour until it runs out, and whatever the armour cannot take goes to health. Worn
 * armour and helmets hold 100 points at condition 1, and each hit writes the armour left back to
 * the item's condition. Limbs have no armour. At zero health PlayerControl.Die or Character.Die
 * does the rest; Global.code.invinsible keeps the player from taking damage.
 */
using UnityEngine;

public class ID : MonoBehaviour
{
	public Girl girl;

	public bool isFriendly;

	public bool isCivilian;

	[Header("Weapons")]
	public Transform itemInHand;

	public Transform previousItemInHand;

	[HideInInspector]
	public Transform tempRifle;

	[HideInInspector]
	public Transform tempPistol;

	[Header("Aim")]
	public Transform eye;

	public Transform body;

	[Header("Condition")]
	public float health;

	public float maxHealth = 100f;

	public float armorTorso;

	public float armorTorsoMax;

	public float armorHead;

	public float armorHeadMax;

	public float camouflage;

	[HideInInspector]
	public Transform damageSource;

	[HideInInspector]
	public bool headshot;

	[HideInInspector]
	public GirlCombatIcon girlCombatIcon;

	[HideInInspector]
	public float movementSpeed;

	[HideInInspector]
	public bool crouching;

	[HideInInspector]
	public bool stun;

	/// <summary>
	/// Set by SmokeGrenade each second for units near the smoke; Update turns each report into
	/// smoke cover and clears the flag.
	/// </summary>
	[HideInInspector]
	public bool inSmoke;

	private Character character;

	private PlayerControl playerControl;

	private string aliveTag;

	private float baseCamouflage;

	private float smokeTime = -10f;

	public void Awake()
	{
		character = GetComponent<Character>();
		playerControl = GetComponent<PlayerControl>();
		if (!girl)
		{
			girl = GetComponent<Girl>();
		}
		if (!eye)
		{
			eye = (character && character.head) ? character.head : transform;
		}
		if (!body)
		{
			body = (character && character.chestBone) ? character.chestBone : transform;
		}
		health = maxHealth;
		baseCamouflage = camouflage;
	}

	public void Start()
	{
		aliveTag = transform.tag;
		if (Scene.code)
		{
			Scene.code.allCharacters.AddItem(transform);
			if (isCivilian)
			{
				Scene.code.civilians.AddItem(transform);
			}
			else if (isFriendly)
			{
				Scene.code.friendlies.AddItem(transform);
			}
			else
			{
				Scene.code.enemies.AddItem(transform);
			}
		}
		// Scene and Squad hand out the girl and her guns right after Instantiate, and PlayerControl
		// sets the player's girl in its own Start, so the gear is read once every Start has run.
		Invoke("Equip", 0f);
	}

	void Equip()
	{
		if (!girl)
		{
			return;
		}
		// Armour worn at condition 1 holds 100 points; a worn-down item holds less.
		if (girl.armor && girl.armor.GetComponent<Item>())
		{
			armorTorsoMax = 100f;
			armorTorso = armorTorsoMax * girl.armor.GetComponent<Item>().condition;
		}
		if (girl.helmet && girl.helmet.GetComponent<Item>())
		{
			armorHeadMax = 100f;
			armorHead = armorHeadMax * girl.helmet.GetComponent<Item>().condition;
		}
		// The player's hands are filled by PlayerWeapons; AI units draw these copies.
		if (!playerControl)
		{
			if (girl.rifle)
			{
				tempRifle = MountWeapon(girl.rifle, girl.GetRifleAmmoAmount());
			}
			if (girl.pistol)
			{
				tempPistol = MountWeapon(girl.pistol, girl.GetPistolAmmoAmount());
			}
		}
	}

	/// <summary>
	/// A holstered copy of the girl's gun, so the gun she owns stays untouched by the mission.
	/// </summary>
	Transform MountWeapon(Transform weapon, int ammo)
	{
		Transform copy = Utility.Instantiate(weapon);
		copy.SetParent(transform);
		WeaponRaycast weaponRaycast = copy.GetComponent<WeaponRaycast>();
		if (weaponRaycast)
		{
			weaponRaycast.ammo = ammo;
			weaponRaycast.Mount(transform);
		}
		copy.gameObject.SetActive(false);
		return copy;
	}

	public void Update()
	{
		// Smoke cover lasts a little longer than SmokeGrenade's one-second report.
		if (inSmoke)
		{
			inSmoke = false;
			smokeTime = Time.time;
		}
		if (Time.time - smokeTime < 1.5f)
		{
			camouflage = baseCamouflage + 60f;
		}
		else
		{
			camouflage = baseCamouflage;
		}
	}

	public void OnDestroy()
	{
		if (Scene.code)
		{
			Scene.code.allCharacters.RemoveItem(transform);
			Scene.code.friendlies.RemoveItem(transform);
			Scene.code.enemies.RemoveItem(transform);
			Scene.code.civilians.RemoveItem(transform);
		}
	}

	public void HitHead(Transform source, float damage, float piercing)
	{
		if (!CanBeHit())
		{
			return;
		}
		armorHead = Absorb(armorHead, armorHeadMax, girl ? girl.helmet : null, ref damage, piercing);
		TakeHit(source, damage, true);
	}

	public void HitTorso(Transform source, float damage, float piercing)
	{
		if (!CanBeHit())
		{
			return;
		}
		armorTorso = Absorb(armorTorso, armorTorsoMax, girl ? girl.armor : null, ref damage, piercing);
		TakeHit(source, damage, false);
	}

	public void HitLimbs(Transform source, float damage)
	{
		if (!CanBeHit())
		{
			return;
		}
		TakeHit(source, damage, false);
	}

	bool CanBeHit()
	{
		if (IsDown())
		{
			return false;
		}
		if (playerControl && Global.code && Global.code.invinsible)
		{
			return false;
		}
		return true;
	}

	bool IsDown()
	{
		return health <= 0f || transform.tag == "D";
	}

	/// <summary>
	/// Takes (1 - piercing) of the damage off the armour while it lasts and returns the armour
	/// left; damage keeps what gets through. Example: 40 damage, piercing 0.25, 20 armour: the
	/// armour takes 20 of the 30 it is offered, and 20 reaches health.
	/// </summary>
	float Absorb(float armor, float armorMax, Transform armorItem, ref float damage, float piercing)
	{
		if (armor <= 0f)
		{
			return armor;
		}
		float absorbed = damage * (1f - Mathf.Clamp(piercing, 0f, 1f));
		if (absorbed > armor)
		{
			absorbed = armor;
		}
		armor -= absorbed;
		damage -= absorbed;
		if (armorItem && armorMax > 0f && armorItem.GetComponent<Item>())
		{
			armorItem.GetComponent<Item>().condition = armor / armorMax;
		}
		return armor;
	}

	void TakeHit(Transform source, float damage, bool head)
	{
		// Character.Die reads the killer's ID, so only sources that have one are kept.
		damageSource = (source && source.GetComponent<ID>()) ? source : null;
		headshot = head;
		health -= damage;
		if (health <= 0f)
		{
			health = 0f;
			if (playerControl)
			{
				playerControl.Die();
			}
			else if (character)
			{
				character.Die();
			}
		}
		else
		{
			if (playerControl)
			{
				if (playerControl.hitEffect)
				{
					playerControl.hitEffect.Play();
				}
			}
			else if (character)
			{
				character.Hit(damage);
			}
		}
		RefreshCondition();
	}

	public void AddHealth(float amount)
	{
		if (IsDown())
		{
			return;
		}
		health += amount;
		if (health > maxHealth)
		{
			health = maxHealth;
		}
		RefreshCondition();
	}

	void RefreshCondition()
	{
		if (playerControl && maxHealth > 0f)
		{
			playerControl.injuryEffectWeight = 1f - health / maxHealth;
		}
		if (girlCombatIcon)
		{
			girlCombatIcon.Refresh();
		}
	}

	public void Stun(float seconds)
	{
		if (IsDown())
		{
			return;
		}
		stun = true;
		if (playerControl)
		{
			playerControl.Stun();
		}
		CancelInvoke("EndStun");
		Invoke("EndStun", seconds);
	}

	void EndStun()
	{
		stun = false;
	}

	/// <summary>
	/// Back to full health with the hit and stun state cleared. The player gets PlayerControl.Revive;
	/// other units get their tag from before death back and Character.Revive. Armour stays as worn.
	/// </summary>
	public void Revive()
	{
		health = maxHealth;
		damageSource = null;
		headshot = false;
		stun = false;
		CancelInvoke("EndStun");
		if (playerControl)
		{
			playerControl.Revive();
		}
		else
		{
			if (aliveTag != null)
			{
				transform.tag = aliveTag;
			}
			if (character)
			{
				character.Revive();
			}
		}
		RefreshCondition();
	}

	/// <summary>
	/// Degrees of random aim error per shot: the gun's and the unit's inaccuracy, scaled by the
	/// Character's spreadRate (which falls as it keeps firing at one target), doubled while
	/// running, halved while crouching and tripled while stunned.
	/// </summary>
	public float GetFinalShakeness()
	{
		float shakeness = 0f;
		if (itemInHand && itemInHand.GetComponent<WeaponRaycast>())
		{
			shakeness += itemInHand.GetComponent<WeaponRaycast>().inaccuracy;
		}
		if (character)
		{
			shakeness += character.inaccuracy;
			shakeness *= character.spreadRate;
		}
		if (movementSpeed > 1f)
		{
			shakeness *= 2f;
		}
		if (crouching)
		{
			shakeness *= 0.5f;
		}
		if (stun)
		{
			shakeness *= 3f;
		}
		return shakeness;
	}
}
