/*
 * Finds the LivingBallisticObject on the same object, subscribes to its damage event in Awake, and
 * logs the object's name and damage amount on every hit.
 */
using Ballistics;
using UnityEngine;

[RequireComponent(typeof(LivingBallisticObject))]
public class LivingEntity : MonoBehaviour
{
    public LivingBallisticObject livingBallisticObject;

    private void Awake()
    {
        // A reference set in the inspector is kept; otherwise the required sibling component is
        // fetched.
        if(!livingBallisticObject)
            livingBallisticObject = GetComponent<LivingBallisticObject>();

        if(livingBallisticObject)
            livingBallisticObject.OnDamage.AddListener(OnDamaged);
    }

    public void OnDamaged( float damage )
    {
        Debug.Log( name + " was hit. Damage: " + damage );
    }
}
