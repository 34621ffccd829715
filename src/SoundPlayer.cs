/*
 * Creates a click-sound player on first use and keeps it across scenes. The first Instance read
 * instantiates the SoundPlayer prefab from Resources and caches it, and Awake's DontDestroyOnLoad
 * keeps it through scene loads.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour
{
    private static SoundPlayer instance;
    public AudioSource audioSource;

    public static SoundPlayer Instance
    {
        get
        {
            if (instance == null)
            {
                instance = Instantiate(Resources.Load<GameObject>("SoundPlayer")).GetComponent<SoundPlayer>();
            }
            return instance;
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void PlayClick()
    {
        audioSource.Play();
    }
}
