/*
 * Supplies a wind velocity that drifts toward random targets around a base direction and strength;
 * the ballistics code reads it through WindVelocity.
 */
using UnityEngine;
using Ballistics;


public class CustomWindProvider : WindProvider
{
    public Vector3 direction = new Vector3( 1, 0, 0.1f );
    public float strength = 3;
    public float randomStrength = 1.5f;
    public float Speed = 0.5f;
    private Vector3 targetWindVelocity;
    private Vector3 windVelocity;

    private void Awake()
    {
        // Normalizing makes strength alone set the base speed; the default (1, 0, 0.1) becomes
        // about (0.995, 0, 0.0995).
        this.direction.Normalize();
        this.windVelocity = this.targetWindVelocity = this.direction * this.strength;
    }

    public void Update()
    {
        // Once the wind is within about 0.22 of its target (squared gap under 0.05), a new target
        // is chosen: the base wind plus a random direction scaled by up to randomStrength.
        if( ( this.targetWindVelocity - this.windVelocity ).sqrMagnitude < 0.05f ) {
            this.targetWindVelocity = this.direction * this.strength + Random.onUnitSphere * Random.Range( 0, this.randomStrength );
        }
        else {
            // Each frame this closes the fraction Speed times frame time of the gap; at 0.5 and 60
            // fps that is about 0.8 percent.
            this.windVelocity = Vector3.Lerp( this.windVelocity, this.targetWindVelocity, this.Speed * Time.deltaTime );
        }

        Debug.DrawRay( this.transform.position, this.windVelocity, Color.blue );
    }

    public override Vector3 WindVelocity()
    {
        return this.windVelocity;
    }
}
