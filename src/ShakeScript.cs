using UnityEngine;

public class ShakeScript : MonoBehaviour
{
    public float duration = 0.2f;
    public float amount = 0.1f;
    protected Transform cam;
    Vector3 originalPosition;
    float shakeTime;

    protected virtual void Start()
    {
        //The camera under the player
        cam = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Camera>().transform;
    }

    public void shakeflag()
    {
        if (shakeTime <= 0)
        {
            //Another copy may be shaking this camera already: the place it saved is where the camera rests
            ShakeScript running = System.Array.Find(FindObjectsOfType<ShakeScript>(), s => s.cam == cam && s.shakeTime > 0);
            originalPosition = running != null ? running.originalPosition : cam.localPosition;
        }
        shakeTime = duration;
    }

    void Update()
    {
        if (shakeTime > 0)
        {
            shakeTime -= Time.deltaTime;
            cam.localPosition = shakeTime > 0 ? originalPosition + Random.insideUnitSphere * amount : originalPosition;
        }
    }
}
