/*
 * Plays game sounds at the global soundValue volume. In Awake it fills a table of clips from
 * Resources/AudioClips, keyed by their numeric names.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundControl : MonoBehaviour {

	public GameObject musciManager;
	public Dictionary<int,AudioClip> allSounds=new Dictionary<int, AudioClip>();
	void Awake()
	{
		
		AddAllClip();
	}

	// Update is called once per frame
	void Update () {
	
	}
	public void PlaySound(int id)
	{
		AudioController.Play(id.ToString(),musciManager.transform,WholeControl.Instance.soundValue,0,0);
	}
	public void PlaySoundR(int id)
	{
		AudioController.Play(id.ToString(),musciManager.transform,WholeControl.Instance.soundValue,0,0);
	}

	public void PlaySound(string path)
	{
		NGUITools.PlaySound((AudioClip)Resources.Load(path),WholeControl.Instance.soundValue,0);
	}
	public float AudioTimeByID(int id)
	{
		return allSounds[id].length;
	}
	void AddAllClip()
	{
		allSounds.Clear();
		foreach(AudioClip clip in Resources.LoadAll("AudioClips"))
		{
			// int.Parse throws on a clip name that is not a whole number, and of two clips with
			// the same number, the first loaded is kept.
			if(!allSounds.ContainsKey(int.Parse(clip.name)))
			{
				allSounds.Add(int.Parse(clip.name),clip);
			}
		}
	}
}
