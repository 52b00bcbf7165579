// Replacement for the liquid-particle prefab's script: only its state enum is called by the scripts.
using UnityEngine;

public class DynamicParticle : MonoBehaviour
{
    public enum STATES
    {
        WATER
    }
}
