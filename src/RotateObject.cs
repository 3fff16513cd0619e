using UnityEngine;

public class RotateObject : MonoBehaviour {

    public float RoteationSpeed;
    public bool mb_ZAxis = false;

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Speed is in degrees per second around local z when set, otherwise around local y.
        if (mb_ZAxis)
        {
            transform.Rotate(Vector3.forward * RoteationSpeed * Time.deltaTime);
        }
        else
        {
            transform.Rotate(Vector3.up * RoteationSpeed * Time.deltaTime);
        }
	}
}
