/*
 * Holds a WeaponUpgradePickup reference assigned from the inspector.
 */
using UnityEngine;

public class WeaponUpgrade : MonoBehaviour
{

    public WeaponUpgradePickup weaponUpgradePickup;
}
