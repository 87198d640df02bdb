/*
 * Writes emissionColor into the material's "_EmissionColor" in Awake, and again whenever SetColor
 * is called.
 */
using UnityEngine;

public class EmissionSetColor : MonoBehaviour {

    public Material material;
    public Color emissionColor;

    void Awake()
    {
        SetColor();
    }

    public void SetColor()
    {
        material.SetColor("_EmissionColor", emissionColor);
    }
}
