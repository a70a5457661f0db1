using UnityEngine;

public class Billboard : MonoBehaviour
{
    private Transform cam;

    // Start is called before the first frame update
    void Start()
    {
        cam = GameObject.FindGameObjectWithTag("MainCamera").transform;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // Faces along the camera's forward rather than at its position, so every billboard stays
        // parallel to the view.
        this.transform.LookAt(this.transform.position + cam.forward);
    }
}
