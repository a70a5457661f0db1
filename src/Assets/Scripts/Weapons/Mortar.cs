using UnityEngine;

public class Mortar : Weapon
{
    private static float timeBetweenShots = 2f;
    private static string weaponName = "Mortar";
    ClusterBombController clusterBomb;
    private float firingAngle;
    public Mortar() : base(timeBetweenShots, weaponName)
    {
        bulletSpeed = 10;
        // A negative rotation about X pitches the launch upward by 60 degrees.
        firingAngle = -60;
    }

    // Start is called before the first frame update
    void Start()
    {
        clusterBomb = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.clusterBomb;
    }

    // Update is called once per frame
    void Update()
    {
        if (isFiring)
        {
            if (timeToFireNextShot <= 0)
            {
                // Neither timeBetweenShotsMod nor ammo is used, so while firing, a shot goes out
                // every 2 seconds without limit.
                timeToFireNextShot = getTimeBetweenShots(); //reset the firing timer

                Quaternion launchAngle = Quaternion.Euler(new Vector3(firingAngle, 0, 0));
                Quaternion tempRotation = transform.rotation * launchAngle;

                ClusterBombController bomb = Instantiate(clusterBomb, firePoint.position, tempRotation);

                // Only speed and colour are set on the bomb.
                bomb.setBulletSpeed(bulletSpeed);
                bomb.setBulletColor(bulletColor);

            }
        }

        //decrememnt weapon firing time if applicable
        if (timeToFireNextShot > 0)
            timeToFireNextShot -= Time.deltaTime;
    }
}
