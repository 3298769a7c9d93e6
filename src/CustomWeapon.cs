/*
 * Weapon subclass carrying one extra string that CustomBallisticObject logs on impact.
 */
using UnityEngine;
using Ballistics;

public class CustomWeapon : Weapon
{
    public string myCustomWeaponData = "Hello World!";
}
