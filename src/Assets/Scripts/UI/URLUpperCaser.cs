using UnityEngine;
using TMPro;

/// <summary>
/// Start and Update are empty, and the only state is the public hello field.
/// </summary>
public class upper : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public string hello = "123";

}
