/*
 * Every frame, including in the editor, sets particle start size to the magnitude of the world
 * scale, so a scale of (1,1,1) gives about 1.73.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ScaleParticles : MonoBehaviour
{

    void Update()
    {
        GetComponent<ParticleSystem>().startSize = transform.lossyScale.magnitude;
    }
}
