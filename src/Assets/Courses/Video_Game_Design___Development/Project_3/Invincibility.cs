/*
 * Holds an InvincibilityPickup reference. PrefabLoader reads this component from the Invincibility
 * prefab.
 */
using UnityEngine;

public class Invincibility : MonoBehaviour
{
    public InvincibilityPickup invincibility;
}
