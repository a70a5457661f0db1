using UnityEngine;

// a fragment of the mortar's cluster bomb: flies like the minigun's round
public class ClusterController : MiniGunShotController
{
}
