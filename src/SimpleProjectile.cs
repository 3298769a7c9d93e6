/*
 * Moves a projectile forward with decaying speed and a pitch that turns faster over time, then
 * destroys it lifeTime seconds after it was enabled.
 */
using UnityEngine;

public class SimpleProjectile : MonoBehaviour
{
    public float speed = 10f;
    float spawnTime;
    Transform tr;
    public float lifeTime = 0.5f;
    public float drag;
    public AudioSource aud;
    public float enableTime;

    public void Start()
    {
        // A zero lifeTime becomes 1.5 seconds.
        if (lifeTime == 0)
            lifeTime = 1.5f;
        aud = GetComponent<AudioSource>();
    }

    public void OnEnable()
    {
        tr = transform;
        spawnTime = Time.time;
    }

    public void Update()
    {
        tr.position += tr.forward * speed * Time.deltaTime;
        // Speed loses 1% each frame and the pitch step grows by 0.002 degrees, so after 100 frames
        // the pitch has turned by about 10.1 degrees in total.
        speed = speed * 0.99f;
        drag += 0.002f;

        Vector3 v3 = tr.localEulerAngles;
        v3.x += drag;

        tr.localEulerAngles = v3;

        if (Time.time > spawnTime + lifeTime)
        {
            Destroy(gameObject);
        }
    }
}
