using UnityEngine;

public class bulletControl : MonoBehaviour
{
    // Start is called before the first frame update

    public int bulletForceMultiplier;
    void Start()
    {
        // The force is applied once, on spawn, so the bullet then flies on momentum alone.
        GetComponent<Rigidbody>().AddForce(transform.forward * bulletForceMultiplier);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
