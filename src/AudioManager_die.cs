/*
 * Keeps one object alive across scene loads: the first Start claims the static slot, and any later
 * copy destroys its own object.
 */
using UnityEngine;

public class AudioManager_die : MonoBehaviour
{
    public static AudioManager_die _instance;
    void Start()
    {
        if (_instance != null)//场景中只能有一个AudioManager ，一个音源组件
        {
            Destroy(this.gameObject);
        }
        else
        {
            _instance = this;
            DontDestroyOnLoad(this);//使音乐一直在背景中播放
        }
    }
}
