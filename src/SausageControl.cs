using UnityEngine;

/// <summary>
/// The hot dog the player rolls; LevelComplete marks the level completed on it.
/// </summary>
public class SausageControl : MonoBehaviour
{
    public bool levelCompleted;
}
