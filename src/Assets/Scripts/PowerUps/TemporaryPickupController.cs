using UnityEngine;

public class TemporaryPickupController : MonoBehaviour
{
    public Material m;
    public Color originalColor;
    protected float lifeTime;
    protected float currentLifetime;

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(new Vector3(-15, -30, -45) * Time.deltaTime);

        if (currentLifetime > 0)
        {
            //start color at originalColor and make transparent
            currentLifetime -= Time.deltaTime;
            // Alpha is the fraction of life left. For example, 15 of 30 seconds gives 0.5.
            m.color = new Color(originalColor.r, originalColor.g, originalColor.b, currentLifetime / lifeTime);
        }
        else
        {
            destroyObject();
        }
    }

    //destroy this object
    public void destroyObject()
    {
        gameObject.SetActive(false);
        // Requires a parent, because the whole parent object is destroyed, not just this one.
        Destroy(gameObject.transform.parent.gameObject);
    }
}
