/*
 * Drives the main menu. Button handlers open and close the exit and more-games panels, load the
 * level selection scene, log analytics events and show interstitials. Opening a panel hides the
 * shared new-game canvas through adszManager, and closing it shows the canvas again. The music and
 * effects toggles flip the global flags in statics_ and reapply mixer volumes and button sprites
 * through refreshSounds, which Start also runs after first-launch preferences are set up.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;
using UnityEngine.UI;

public class mainMenu : MonoBehaviour {

    public GameObject loadingPanel, PanelExit, PanelMoreGames;
    public AudioSource bgSound, buttonSound;
    [Header("soundPurpose:")]
    public Image I_Music;
    public Image I_Sound;
    public Sprite S_MusicOff, S_SoundOff;
    /// <summary>
    /// Value written to the vFX mixer parameter while effects are on; -80 is written when they are
    /// off.
    /// </summary>
    public int maxVolumeFx;
    public int maxVolumeMusic = 1;
    public AudioMixer MainAudioMixer;
    public AudioMixer[] otherMasterAudioMixers;
    public enum sounds { music, fx }

    //soundFunctions
    public void playButtonSound() {
        // Plays only while the global sound flag is on.
        if (statics_.sound) { buttonSound.Play(); }
    }

    void Awake() {
        adszManager.newGames(true);
    }

    void Start() {
        loadingPanel.SetActive(false);
        // Seeds first-launch preferences before anything reads them.
        playerPrefz.onceInADevice();
        refreshSounds();
    }

    public void playButton() {
        // LoadScene completes on a later frame, so the loading panel, ad and analytics calls below
        // still run in this scene.
        SceneManager.LoadScene(statics_.scene_number_levelSelection);
        loadingPanel.SetActive(true);
        GVAdsManager.instance.showChartboostInterstitial(GVAdsManager.GVCBLocation.PlayBtn);
        GVAnalyticsManager.instance.LogEvent(GVAnalyticsManager.GVAnalyticsEvent.PlayBtn);
    }
    
    public void ButtonRate() {
        statics_.rateUsS();
    }

    public void ButtonSettings() {
        GVAnalyticsManager.instance.LogEvent(GVAnalyticsManager.GVAnalyticsEvent.SettingsBtn);
        GVAdsManager.instance.ShowInterstitial();
        adszManager.newGames(false);
    }

    public void ButtonExit() {
        GVAnalyticsManager.instance.LogEvent(GVAnalyticsManager.GVAnalyticsEvent.ExitBtn);
        GVAdsManager.instance.ShowInterstitial();
        PanelExit.SetActive(true);
        adszManager.newGames(false);
    }
    
    public void ButtonYes_Exit() {
        Application.Quit();
    }
    
    public void ButtonNo_Exit() {
        PanelMoreGames.SetActive(false);
        PanelExit.SetActive(false);
        adszManager.newGames(true);
    }

    public void ButtonMoreGames() {
        PanelMoreGames.SetActive(true);
        adszManager.newGames(false);
    }

    public void ButtonYes_MoreGames() {
        if (Application.platform == RuntimePlatform.Android) {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=SampleStudio");
        } if (Application.platform == RuntimePlatform.IPhonePlayer) {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+-+Sample+Studio");
        }
        PanelMoreGames.SetActive(false);
        adszManager.newGames(true);
    }
    
    public void buttonDeleteALL() {
    }
    
    void Update() {
        // Escape, which is also the Android back button, opens the exit dialog just like the exit
        // button.
        if (Input.GetKeyUp(KeyCode.Escape)) { ButtonExit(); }
    }
    
    public void settings1() {
        adszManager.newGames(false);
    }
    
    public void exit_and_ads1() {
        adszManager.newGames(true);
    }

    #region soundSetting
    void refreshSounds() {
        if (statics_.music) {
            // Clearing overrideSprite shows the image's own sprite again.
            I_Music.overrideSprite = null;
            SetMusic(maxVolumeMusic);
        } else {
            I_Music.overrideSprite = S_MusicOff;
            // -80 serves as the muted level for every mixer parameter set here.
            SetMusic(-80);
        }
        if (statics_.sound) {
            I_Sound.overrideSprite = null;
            SetFX(maxVolumeFx);
            // The other mixers get a fixed 5 on their Master parameter, not maxVolumeFx.
            SetOtherMasterMixers(5);
        } else {
            I_Sound.overrideSprite = S_SoundOff;
            SetFX(-80);
            SetOtherMasterMixers(-80);
        }
    }

    public void music() {
        // The flag lives in a static field that starts true, so it is on again at each launch.
        statics_.music = !statics_.music;
        refreshSounds();
    }
  
    public void soundFX() {
        statics_.sound = !statics_.sound;
        refreshSounds();
    }

    public void SetMusicVolume(float value) {
    }

    public void SetSFXVolume(float value) {
    }

    public void SetFX(int vol) { MainAudioMixer.SetFloat("vFX", vol); }
    public void SetMusic(int vol) { MainAudioMixer.SetFloat("vM", vol); }

    public void SetOtherMasterMixers(int vol) {
        for (int a = 0; a < otherMasterAudioMixers.Length; a++) {
            otherMasterAudioMixers[a].SetFloat("Master", vol);
        }
    }
    #endregion
}
