using UnityEngine;

public class ShakeScriptFallingKnight : ShakeScript
{
    protected override void Start()
    {
        //The cinematic camera that this sits on
        cam = transform;
    }

    public void shakeflagImpact()
    {
        shakeflag();
    }
}
