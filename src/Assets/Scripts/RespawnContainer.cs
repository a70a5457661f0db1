using UnityEngine;

/// <summary>
/// ObjectSpawner reads respawnCheck on every RespawnPoint-tagged object to decide whether the point
/// is free, so each such object needs this component with the field assigned.
/// </summary>
public class RespawnContainer : MonoBehaviour
{
    // This scripts container variable for RespawnPoints is used as a hack work around
    // Problem: With RespawnPoint objects as triggers, the objects were destroyed if they couldnt move
    // after a player/bot passes trough it, at this point the RespawnPoint called its spawn func and 
    // would no longer exist from future calls. 
    //
    // Solution: RespawnPoint objects are the native world objects with phys/collider comps. Additionally the 
    // new TurretBoundary obj handles the collision and isTrigger checks and this script is a container for 
    // both objs. This allows the RespawnPoints to live in the world for future calls and have the extra collision
    // boundary for player/bots when they get near.

    // Variables definitions - on inspector
    public TurretBoundaryController respawnCheck;
}
