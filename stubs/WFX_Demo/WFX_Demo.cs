// Stand-in for War FX's demo script WFX_Demo (outside code): spawns a copy of its particle prefab.
using UnityEngine;

public class WFX_Demo : MonoBehaviour
{
    public GameObject ParticleExample;

    public GameObject spawnParticle()
    {
        return (GameObject)Instantiate(ParticleExample);
    }
}
