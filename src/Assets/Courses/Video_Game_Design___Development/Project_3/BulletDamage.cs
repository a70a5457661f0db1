/*
 * Holds a BulletDamagePickup reference. PrefabLoader reads this component from the BulletDamage
 * prefab.
 */
using UnityEngine;

public class BulletDamage : MonoBehaviour
{
    public BulletDamagePickup bulletDamage;
}
