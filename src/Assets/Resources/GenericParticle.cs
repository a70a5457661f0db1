/*
 * Moves a particle along its forward axis at a set speed on each physics step. The particle
 * destroys itself once its lifetime, counted down each frame, runs out. Lifetime starts at 0, so
 * setLifetime must be called before the first Update.
 */
using UnityEngine;

public class GenericParticle : MonoBehaviour
{
    private Rigidbody rb;
    private float speed;
    private float lifetime;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        rb.velocity = transform.forward * speed;
    }

    private void Update()
    {
        if (lifetime > 0f)
        {
            lifetime -= Time.deltaTime;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public void setSpeed(float speed)
    {
        this.speed = speed;
    }

    public void setLifetime(float time)
    {
        this.lifetime = time;
    }
}
