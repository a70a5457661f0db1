using UnityEngine;

public class CannonShotController : BulletController
{
    public int explosionDamage = 25;
    private int explosionRadius;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        destroyOnCollision = true;
        m = this.GetComponent<Renderer>().material;
        m.color = bulletColor;
    }

    void FixedUpdate()
    {
        rb.velocity = transform.forward * getBulletSpeed();
    }

    // explodes where the shot ends, hurting all but the owner's side
    void OnDestroy()
    {
        foreach (Collider hit in Physics.OverlapSphere(transform.position, explosionRadius))
        {
            ActiveObject target = hit.GetComponent<ActiveObject>();
            if (target != null && !hit.CompareTag(bulletOwner))
            {
                target.setCurrentHealth(target.getCurrentHealth() - explosionDamage);
                target.setLastDamagedBy(bulletOwner);
            }
        }
    }

    public void setExplosionRadius(int radius)
    {
        this.explosionRadius = radius;
    }
}
