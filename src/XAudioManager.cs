using UnityEngine;

/// <summary>
/// The rolling hot dog's audio object, kept across scene loads. The first instance survives and later
/// copies destroy themselves.
/// </summary>
public class XAudioManager : MonoBehaviour
{
    public static XAudioManager Instance;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
