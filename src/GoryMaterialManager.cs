/*
 * Each time the object is enabled, copies the material of the parent MaterialRandomizer's r
 * renderer onto every renderer in gMat.
 */
using System.Collections;using System.Collections.Generic;using UnityEngine;using UnityEngine.AI;

public class GoryMaterialManager : MonoBehaviour
{
    
    MaterialRandomizer m;
    public Renderer[] gMat;
    void Start()
    {

    }

    void OnEnable()
    {
        m = GetComponentInParent<MaterialRandomizer>();

        foreach (Renderer r in gMat)
        {
            r.material = m.r.material;
        }
    }

    void Update()
    {
        
    }
}
