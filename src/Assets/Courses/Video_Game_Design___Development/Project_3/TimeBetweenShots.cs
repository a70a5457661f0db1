/*
 * Holds a TimeBetweenShotsPickup reference. PrefabLoader reads this component from the
 * TimeBetweenShots prefab.
 */
using UnityEngine;

public class TimeBetweenShots : MonoBehaviour
{
    public TimeBetweenShotsPickup timeBetweenShots;
}
