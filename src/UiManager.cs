/*
 * Drives the main menu: switches between the start, menu, selection and AI panels, toggles music
 * through the mixer's Music parameter with a saved preference, and loads game scenes by build
 * index. Each button action first plays sound 6 through SceneComunicator. The shared back button
 * is rewired to close whichever panel was opened last.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class UiManager : MonoBehaviour
{
    public GameObject PanelMenu, PanelIA, PanelSelect, PanelStart;
    public Button BackBtn;
    public AudioMixer MyMixer;
    public Image SoundImg;
    // Start is called before the first frame update
    void Start()
    {
        // On later visits in a session the start panel is skipped and the menu is shown directly;
        // the first visit only sets the flag.
        if (SceneComunicator.Instance.FirstTime == true)
        {
            PanelStart.SetActive(false);
            PanelMenu.SetActive(true);
        }
        else
        {
            SceneComunicator.Instance.FirstTime = true;
        }
        // SoundOn 0, the default, means music at 0 dB with a fully opaque icon; 1 means muted at
        // -80 dB with a dimmed icon.
        if (PlayerPrefs.GetFloat("SoundOn", 0) == 0)
        {
            SoundImg.DOFade(1, 0);
            MyMixer.SetFloat("Music", 0);
        }
        else
        {
            SoundImg.DOFade(0.3f, 0);
            MyMixer.SetFloat("Music", -80);
        }
    }
    public void SetSound()
    {
        float sound;
        MyMixer.GetFloat("Music", out sound);
        // A level of 0 dB or above counts as on, so pressing mutes; otherwise it restores 0 dB.
        // The choice is saved for the next Start.
        if(sound>=0)
        {
            SoundImg.DOFade(0.3f, 0);
            MyMixer.SetFloat("Music", -80);
            PlayerPrefs.SetFloat("SoundOn", 1);
        }
        else
        {
            PlayerPrefs.SetFloat("SoundOn", 0);
            SoundImg.DOFade(1, 0);
            MyMixer.SetFloat("Music", 0);
        }
    }
    public void ClosePanelStart()
    {
        SceneComunicator.Instance.PlaySound(6);
        // The first close ever sends the player to the tutorial scene; the First key keeps later
        // closes on the menu.
        if (PlayerPrefs.GetInt("First",0)==0)
        {
            PlayerPrefs.SetInt("First", 1);
            LoadTuTo();
         
        }
        else
        {
            PanelStart.SetActive(false);
            PanelMenu.SetActive(true);
        }
       
    }
    public void OpenPanelSelect()
    {
        SceneComunicator.Instance.PlaySound(6);
        PanelSelect.SetActive(true);
        PanelMenu.SetActive(false);
        BackBtn.gameObject.SetActive(true);
        // Listeners are cleared first so the back button closes only this panel instead of
        // stacking handlers.
        BackBtn.onClick.RemoveAllListeners();
        BackBtn.onClick.AddListener(ClosePanelSelect);
    }
    public void ClosePanelSelect()
    {
        SceneComunicator.Instance.PlaySound(6);
        PanelSelect.SetActive(false);
        PanelMenu.SetActive(true);
        BackBtn.gameObject.SetActive(false);
    }
    public void OpenPanelIA()
    {
        SceneComunicator.Instance.PlaySound(6);
        PanelIA.SetActive(true);
        PanelMenu.SetActive(false);
        BackBtn.gameObject.SetActive(true);
        BackBtn.onClick.RemoveAllListeners();
        BackBtn.onClick.AddListener(ClosePanelIA);
    }
    public void ClosePanelIA()
    {
        SceneComunicator.Instance.PlaySound(6);
        PanelIA.SetActive(false);
        PanelMenu.SetActive(true);
        BackBtn.gameObject.SetActive(false);
    }
    public void Quit()
    {
        SceneComunicator.Instance.PlaySound(6);
        Application.Quit();
    }
    public void LoadMultiPlayer()
    {
        SceneComunicator.Instance.PlaySound(6);
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
    }
    public void LoadIA(bool hard)
    {
        SceneComunicator.Instance.PlaySound(6);
        SceneComunicator.Instance.IsHard = hard;
        UnityEngine.SceneManagement.SceneManager.LoadScene(2);
    }
    public void LoadTuTo()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(4);
    }
}
