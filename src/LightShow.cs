using UnityEngine;

public class LightShow : MonoBehaviour
{
    private Light MyLight;
    private float MaxIntensity = 50f;
    // Start is called before the first frame update
    void Start()
    {
        MyLight = GetComponent<Light>();
        LighttOn();
    }
    public void UpdateScrollVal(float val)
    {
        MyLight.intensity = val;
    }
    void LighttOn()
    {
        // Intensity ramps from 0 to MaxIntensity and back, and each half re-schedules the other
        // every 2 s, so the loop never stops while the object lives.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f,
                        "to", MaxIntensity,
                        "onupdate", "UpdateScrollVal"));

        Invoke("LighttOff", 2f);
    }
    void LighttOff()
    {

        iTween.ValueTo(gameObject, iTween.Hash("from", MaxIntensity,
                        "to", 0.0f,
                        "onupdate", "UpdateScrollVal"));

        Invoke("LighttOn", 2f);
    }
}
