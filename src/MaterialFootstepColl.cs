/*
 * Logs the surface type set in CurrentMaterial and keeps a copy of the mesh's material list. Start
 * launches CheckMaterialType, which checks CurrentMaterial only once, so later changes to it are
 * not logged. Start also records how many materials the MeshRenderer has. Update then reloads
 * Materials from the renderer every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MaterialFootstepColl : MonoBehaviour
{
    public enum MaterialType { None, Dirt, Grass, Stone, Sand, Snow, Metal, Wet, Wood, Glass }

    //Current material type
    public MaterialType CurrentMaterial;
    /// <summary>
    /// Read only once in Start, so it can fall out of step with Materials if the renderer's
    /// materials change later.
    /// </summary>
    private int MaterialAmount;

    //Materials of the mesh
    public Material[] Materials;

    void Start()
    {
        //Get the initial Material
        StartCoroutine("CheckMaterialType");

        //Get how many materials the mesh has
        MaterialAmount = GetComponent<MeshRenderer>().materials.Length;
    }

    void Update()
    {
        // Reassigned every frame, so anything put in Materials from the Inspector or other code is
        // replaced by the renderer's list.
        Materials = GetComponent<MeshRenderer>().materials;
    }

    /// <summary>
    /// No loop: the switch runs once when the coroutine starts, before the rest of Start, and the
    /// coroutine ends after one frame.
    /// </summary>
    IEnumerator CheckMaterialType()
    {
        switch (CurrentMaterial)
        {
            // None logs nothing.
            case (MaterialType.None):
                {
                    break;
                }
            case (MaterialType.Dirt):
                {
                    Debug.Log("Stepping on DIRT");
                    break;
                }
            case (MaterialType.Grass):
                {
                    Debug.Log("Stepping on GRASS");
                    break;
                }
            case (MaterialType.Stone):
                {
                    Debug.Log("Stepping on STONE");
                    break;
                }
            case (MaterialType.Sand):
                {
                    Debug.Log("Stepping on SAND");
                    break;
                }
            case (MaterialType.Snow):
                {
                    Debug.Log("Stepping on SNOW");
                    break;
                }
            case (MaterialType.Metal):
                {
                    Debug.Log("Stepping on METAL");
                    break;
                }
            case (MaterialType.Wet):
                {
                    Debug.Log("Stepping on WET");
                    break;
                }
            case (MaterialType.Wood):
                {
                    Debug.Log("Stepping on WOOD");
                    break;
                }
            case (MaterialType.Glass):
                {
                    Debug.Log("Stepping on GLASS");
                    break;
                }
        }
        yield return null;
    }
}
