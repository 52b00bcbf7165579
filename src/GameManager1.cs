/*
 * Holds the scene's shared audio clips, audio source and remaining glasses.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameManager1 : MonoBehaviour {
    public List<GameObject> glasses;
    public AudioClip glassbreak;
    public AudioClip ballBounce;
    public AudioClip winsound;
    public AudioSource audioManager;
}
