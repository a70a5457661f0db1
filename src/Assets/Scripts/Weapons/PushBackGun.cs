using UnityEngine;

public class PushBackGun : Weapon
{
    private static float timeBetweenShots = 3.5f;
    private static string weaponName = "Shield";
    PushBackShotController bullet;

    public PushBackGun() : base(timeBetweenShots, weaponName)
    {

        defaultAmmoCount = 10;
        currentAmmoCount = defaultAmmoCount;

    }

    // Start is called before the first frame update
    void Start()
    {
        bullet = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.shield;
    }

    // Update is called once per frame
    void Update()
    {
        if (isFiring)
        {
            if (timeToFireNextShot <= 0 && currentAmmoCount > 0)
            {
                // The interval ignores timeBetweenShotsMod, so power-ups never change the
                // 3.5-second cooldown.
                timeToFireNextShot = getTimeBetweenShots(); //reset the firing timer

                PushBackShotController bullet2 = Instantiate(bullet, firePoint.position, transform.rotation);

                // Only the owner is set here. Speed, damage and colour are not passed to the shot.
                bullet2.setBulletOwner(weaponOwner);

                currentAmmoCount--;
            }
        }

        //decrememnt weapon firing time if applicable
        if (timeToFireNextShot > 0)
            timeToFireNextShot -= Time.deltaTime;
    }
}
