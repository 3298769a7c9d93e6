// Stand-in for the first-person shooter kit scripts (global namespace): PlayerWeapons puts an item
// in the player's hands (ID.itemInHand) and holsters it, ExplosiveObject explodes when its hit
// points run out, PlayAudioAtPos plays a clip from a temporary object; FPSPlayer,
// FPSRigidBodyWalker and WeaponBehavior keep the values src sets.
using System.Collections;
using UnityEngine;

public class PlayerWeapons : MonoBehaviour
{
    public static PlayerWeapons code;

    public GameObject[] weaponOrder = new GameObject[0];

    // The item this component last put in the player's hands (null when holstered).
    internal Transform currentWeapon;

    void Awake()
    {
        code = this;
    }

    public void SelectWeaponByPrefab(Transform item)
    {
        if (item == null)
        {
            HolsterCurrentWeapon();
            return;
        }
        currentWeapon = item;
        ID id = PlayerID();
        if (id) id.itemInHand = item;
    }

    // Puts the held item away: the player's hands are empty if they held it.
    public void HolsterCurrentWeapon()
    {
        ID id = PlayerID();
        if (id && currentWeapon != null && id.itemInHand == currentWeapon) id.itemInHand = null;
        currentWeapon = null;
    }

    public IEnumerator SelectWeapon(int index, bool showMessage, bool forceSelect)
    {
        if (weaponOrder != null && index >= 0 && index < weaponOrder.Length && weaponOrder[index])
        {
            SelectWeaponByPrefab(weaponOrder[index].transform);
        }
        yield break;
    }

    // The player's ID: on this object or a parent, else on the player.
    internal ID PlayerID()
    {
        ID id = GetComponentInParent<ID>();
        if (id) return id;
        return PlayerControl.code ? PlayerControl.code.GetComponent<ID>() : null;
    }
}

public class WeaponBehavior : MonoBehaviour
{
}

public class FPSPlayer : MonoBehaviour
{
    [SerializeField] internal bool dead;

    public void Die()
    {
        dead = true;
    }

    public void Revive()
    {
        dead = false;
    }
}

public class FPSRigidBodyWalker : MonoBehaviour
{
    public float moveSpeedMult = 1f;
}

public class ExplosiveObject : MonoBehaviour
{
    public float hitPoints = 1f;

    internal bool exploded;

    public void ApplyDamage(float damage)
    {
        if (exploded) return;
        hitPoints -= damage;
        if (hitPoints <= 0f)
        {
            exploded = true;
            SendMessage("Explode", SendMessageOptions.DontRequireReceiver);
        }
    }
}

public static class PlayAudioAtPos
{
    public static AudioSource PlayClipAt(AudioClip clip, Vector3 position, float volume, float spatialBlend,
        float pitch, float minDistance, float maxDistance, float extra)
    {
        GameObject temp = new GameObject("TempAudio");
        temp.transform.position = position;
        AudioSource source = temp.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = volume;
        source.spatialBlend = spatialBlend;
        source.pitch = pitch;
        source.Play();
        temp.AddComponent<TempAudioRemover>();
        return source;
    }
}

// Removes a PlayClipAt object once its clip has played out.
internal class TempAudioRemover : MonoBehaviour
{
    void Update()
    {
        AudioSource source = GetComponent<AudioSource>();
        if (!source || !source.isPlaying) Destroy(gameObject);
    }
}
