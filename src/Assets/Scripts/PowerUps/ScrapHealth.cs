/*
 * Holds a ScrapHealthPickup reference assigned from the inspector.
 */
using UnityEngine;

public class ScrapHealth : MonoBehaviour
{
    public ScrapHealthPickup scrapHealthPickup;
}
