/*
 * Mirrors the global music, sound and language settings in the settings panel. Init copies them
 * into the controls, and the slider and checkbox handlers write each change straight back to
 * WholeControl.
 */
using UnityEngine;
public class SettingUIScript : MonoBehaviour {
    public UISlider m_Music;
    public UISlider m_Sound;
    public UICheckbox m_Language;
    public GameObject backBase;
    public GameObject restart;

    public void Init()
    {
          m_Music.sliderValue =WholeControl.Instance.musicValue;
          m_Sound.sliderValue = WholeControl.Instance.soundValue;
          // The checkbox is checked exactly when language is 0.
          m_Language.isChecked = WholeControl.Instance.language == 0;
          Debug.Log("df  +" + m_Language.isChecked);
          // At newerLead 0 the restart object is shown in place of backBase. Both toggles are
          // skipped when backBase is not assigned.
          if (WholeControl.Instance.ppdata.newerLead == 0)
          {
              if (backBase != null)
              {
                  backBase.SetActive(false);
                  restart.SetActive(true);
              }
          }
          else
          {
             
              if (backBase != null)
              {
                  backBase.SetActive(true);
                  restart.SetActive(false);
              }
          }
    }
    /// <summary>
    /// Resets saved player data and global state, then re-reads the controls and the upgrade
    /// screen from the new values.
    /// </summary>
    public void ClearData()
    {
        WholeControl.Instance.ppdata.ReInitialize();
        WholeControl.Instance.ReInit();
        WholeControl.Instance.InitData();
        Init();

    }

	// Update is called once per frame
	void Update () {
    }
   
    private void ChangeLanguage(object[] args)
    {

        // args[0] is the sending object and args[1] is its new checked state. Checked selects
        // language 0 and unchecked selects language 1.
        bool isCheck = (bool)args[1];
        Debug.Log(((GameObject)args[0]).name);
        Debug.Log(isCheck);
        if (isCheck)
        {
            if (WholeControl.Instance.language != 0)
                WholeControl.Instance.language = 0;
        }
        else
        {
            if (WholeControl.Instance.language != 1)
                WholeControl.Instance.language = 1;
        }
    }
    private void OnSliderChangeMusic()
    {
        // This runs on every slider change, so the stored value follows the slider as it moves.
        WholeControl.Instance.musicValue = m_Music.sliderValue;
    }
    private void OnSliderChangeSound()
    {
        WholeControl.Instance.soundValue = m_Sound.sliderValue;
    }
    
}
