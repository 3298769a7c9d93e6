/*
 * Ballistic object that keeps the base impact handling and, when the hitting weapon is a
 * CustomWeapon, logs that weapon's custom string.
 */
using UnityEngine;
using Ballistics;

public class CustomBallisticObject : BallisticObject
{
    public override void Impact( ImpactInfo impactInfo )
    {
        base.Impact( impactInfo );
        CustomWeapon weapon = impactInfo.weapon as CustomWeapon;

        if( weapon != null ) {
            Debug.Log( "Custom BallisticObject hit by CustomWeapon; custom data: " + weapon.myCustomWeaponData );
        }
    }
}
