using UnityEngine;

public class AnimationRandomizer : MonoBehaviour
{
    Animator anim;
    int random;
    public RuntimeAnimatorController[] AnimSets;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        RandomizeAnimations();

    }

    public void RandomizeAnimations()
    {
        // The int overload excludes the max, so index 0 to 3 is chosen. AnimSets needs at least
        // four entries.
        random = UnityEngine.Random.Range(0, 4);
        anim.runtimeAnimatorController = AnimSets[random];
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
