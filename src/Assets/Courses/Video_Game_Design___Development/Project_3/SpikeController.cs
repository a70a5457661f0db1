/*
 * Damages and knocks back a player who hits the spike, more the faster they are moving.
 */
using UnityEngine;

public class SpikeController : MonoBehaviour
{
    void OnCollisionEnter(Collision collision)
    {


        if (collision.gameObject.CompareTag("Player"))
        {
            PlayerController player = collision.gameObject.GetComponent<PlayerController>();
            player.setTryingToBoost(false);
            // At speed 6.8, the int cast gives 6, so the player loses 21 health. The impulse is
            // clamp(-12, -10, 0) = -10 along the player's forward axis, pushing them back. At
            // speed 3.4, the impulse is -6.
            player.setCurrentHealth(player.getCurrentHealth() - (15 + (int)player.getRigidBody().velocity.magnitude));
            player.getRigidBody().AddForce(player.transform.forward * Mathf.Clamp(-(2 * (int)player.getRigidBody().velocity.magnitude), -10, 0), ForceMode.Impulse);
        }

    }
}
