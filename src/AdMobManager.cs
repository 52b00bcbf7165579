using UnityEngine;

/// <summary>
/// Keeps the glass game's music across scene loads. The first instance survives and later copies
/// destroy themselves.
/// </summary>
public class AdMobManager : MonoBehaviour
{
    public static AdMobManager _AdMobInstance;
    public AudioSource audioManager;

    private void Awake()
    {
        if (_AdMobInstance == null)
        {
            _AdMobInstance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
