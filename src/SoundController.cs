using UnityEngine;

public class SoundController : MonoBehaviour
{
    public static SoundController Instance;
    public SoundEffect[] Effects;
    public AudioSource EffectsSource;
    public AudioSource MusicSource;
    private string _music;

    void Awake()
    {
        Instance = this;
    }

    public static void PlaySfx(string name, float volume = 1)
    {
        foreach (var effect in Instance.Effects)
        {
            if (effect.Name == name)
                Instance.EffectsSource.PlayOneShot(effect.Clip, effect.Volume * volume);
        }
    }

    public static void ChangeBmg(string name, AudioClip clip)
    {
        if (Instance._music == name)
            return;

        Instance._music = name;
        Instance.MusicSource.clip = clip;
        Instance.MusicSource.loop = true;
        Instance.MusicSource.Play();
    }
}
