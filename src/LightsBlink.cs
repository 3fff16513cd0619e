using UnityEngine;

public class LightsBlink : MonoBehaviour {

    public float waitDelay;
    public float startDelay;
    private GameObject _target;
    bool on=false;
    bool startBlink = false;
    float curTime;
    void Start()
    {
        if (transform.childCount > 0)
            _target = transform.GetChild(0).gameObject;
        else
            _target = gameObject;
        curTime = Time.time;
        // Invoke finds the method by its name string, so renaming After silently stops blinking.
        Invoke("After", startDelay);
    }

    void After()
    {
        startBlink = true;
    }
    void Update () {
        if (Time.time > curTime + waitDelay && startBlink)
        {
            curTime = Time.time;
            BlinkLight();
        }
    }
    void BlinkLight()
    {
        // Because on starts false, the first toggle hides the target. An object without children
        // hides its renderer instead, since an inactive object gets no Update to turn it back on.
        if (_target == gameObject)
            GetComponent<Renderer>().enabled = on;
        else
            _target.SetActive(on);
        on = !on;
    }
}
