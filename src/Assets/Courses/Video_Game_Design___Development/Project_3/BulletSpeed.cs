/*
 * Holds a BulletSpeedPickup reference. PrefabLoader reads this component from the BulletSpeed
 * prefab.
 */
using UnityEngine;

public class BulletSpeed : MonoBehaviour
{
    public BulletSpeedPickup bulletSpeed;
}
