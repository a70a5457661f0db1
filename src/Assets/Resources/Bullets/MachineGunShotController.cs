using UnityEngine;

// the repeater's round: flies like the minigun's
public class MachineGunShotController : MiniGunShotController
{
}
