/*
 * Backs a settings bar with four-level SFX and music volume buttons and German or English language
 * buttons. Start reads the mixer's current volumes, removes each channel's offset and maps the
 * result to a level from 0 to 3. It then applies those levels to the sprites and mixer and selects
 * the button for the active language.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class SettingsBarHandler : MonoBehaviour, IInjectableObject
{
    [SerializeField] private AudioMixer mixer;
    [SerializeField] private Image sfxImage;
    [SerializeField] private Image musicImage;
    [SerializeField] private Sprite[] sfxSprites;
    [SerializeField] private Sprite[] musicSprites;
    [SerializeField] private Button germanButton;
    [SerializeField] private Button englishButton;

    //audio sources might be +-~3dB off. on full volume everything is fine
    [SerializeField] private float sfxOffset = 1;
    [SerializeField] private float musicOffset = -3f;

    private ITextLibrary textLibrary;
    private ISoundLibrary soundLibrary;
    private int sfxLevel = 3;
    private int musicLevel = 3;

    [Inject] public ITextLibrary InjectTextLibrary { set { textLibrary = value; } }
    [Inject] public ISoundLibrary InjectSoundLibrary { set { soundLibrary = value; } }

    private void Start()
    {
        if (mixer.GetFloat("SFXVolume", out float sfx))
        {
            // The mixer holds the level's volume plus the offset, so the offset is removed first;
            // for example, SFX at -4 dB with offset 1 gives -5, which is level 2.
            sfxLevel = VolumeToIndex(sfx - sfxOffset);
        }

        if (mixer.GetFloat("MusicVolume", out float music))
        {
            musicLevel = VolumeToIndex(music - musicOffset);
        }

        // Called with step false only to apply sprite and volume for the current level; this
        // also plays a click sound.
        ChangeSFXVolume(false);
        ChangeMusicVolume(false);

        if (textLibrary.GetLanguage() == Language.Deutsch)
        {
            germanButton.Select();
        }
        else
        {
            englishButton.Select();
        }
    }

    public void SwitchToGerman()
    {
        textLibrary.ChangeLanguageTo(Language.Deutsch);
        soundLibrary.Play(PlayableSounds.MenuClick);
    }

    public void SwitchToEnglish()
    {
        textLibrary.ChangeLanguageTo(Language.English);
        soundLibrary.Play(PlayableSounds.MenuClick);
    }

    public void ChangeSFXVolume(bool step = true)
    {
        // Each press steps the level down and wraps: 3, 2, 1, 0, then back to 3.
        sfxLevel = (sfxLevel + 4 + (step ? -1 : 0)) % 4;
        // Each sprite array needs at least four entries, one per level.
        sfxImage.sprite = sfxSprites[sfxLevel];
        float volume = IndexToVolume(sfxLevel);

        // Only SFX changes play the click; music changes are silent.
        mixer.SetFloat("SFXVolume", volume + sfxOffset);
        soundLibrary.Play(PlayableSounds.MenuClick);
    }

    public void ChangeMusicVolume(bool step = true)
    {
        musicLevel = (musicLevel + 4 + (step ? -1 : 0)) % 4;
        musicImage.sprite = musicSprites[musicLevel];
        float volume = IndexToVolume(musicLevel);
        mixer.SetFloat("MusicVolume", volume + musicOffset);
    }

    /// <summary>
    /// Level 0 maps to -80 dB, the mixer's lowest value, and level 3 or any other value maps to 0
    /// dB.
    /// </summary>
    private float IndexToVolume(int state)
    {
        return state switch
        {
            2 => -5f,
            1 => -15f,
            0 => -80f,
            _ => 0f
        };
    }

    /// <summary>
    /// Inverse of IndexToVolume; values between levels round down to the lower level, so -10 dB
    /// gives level 1.
    /// </summary>
    private int VolumeToIndex(float volume)
    {
        if (volume >= 0f) return 3; else
        if (volume >= -5f) return 2; else
        if (volume >= -15f) return 1;
        return 0;
    }
}
