using UnityEngine;

public class SelfDisable : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// This deactivates the whole object and its children, so something else must re-enable it.
    /// </summary>
    public void disableObject()
    {
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
