using UnityEngine;

// flies like the minigun's round; where it ends, it explodes
public class CannonShotController : MiniGunShotController
{
    public int explosionDamage = 25;
    private int explosionRadius;

    // hurts all but the owner's side within the radius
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
