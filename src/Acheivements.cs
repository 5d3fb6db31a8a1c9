/*
 * Every second, copies four progress counters and their targets from PlayerPrefs into text meshes.
 * When a counter meets its target, the target is raised, 5 gems are added to the stored total, and
 * the shared completion animation and sound play. Each check raises a target at most once per
 * tick, so a counter far past its target catches up over later ticks.
 */
using System;
using UnityEngine;

[Serializable]
public class Acheivements : MonoBehaviour
{
	public TextMesh questsCompleted;
	public TextMesh questsNeeded;
	public TextMesh moneyEarnt;
	public TextMesh moneyNeeded;
	public TextMesh taps;
	public TextMesh tapsNeeded;
	public TextMesh levels;
	public TextMesh levelsNeeded;
	public GameObject acheieveComp;
	public AudioSource soundEffect;
	public virtual void Start()
	{
		// Runs the check 0.1 seconds after start, then every second; the method is found by its
		// name string.
		InvokeRepeating("AcheieveMentsMain", 0.1f, 1);
	}
	public virtual void AcheieveMentsMain()
	{
		questsCompleted.text = PlayerPrefs.GetInt("QuestsCompleted").ToString();
		questsNeeded.text = "/" + PlayerPrefs.GetInt("QuestsNeeded").ToString();
		// Example: 12 completed against 10 needed sets the target to 100 and adds 5 gems.
		if (PlayerPrefs.GetInt("QuestsCompleted") >= PlayerPrefs.GetInt("QuestsNeeded"))
		{
			PlayerPrefs.SetInt("QuestsNeeded", (PlayerPrefs.GetInt("QuestsNeeded") * 10));
			PlayerPrefs.SetInt("Gems", (PlayerPrefs.GetInt("Gems") + 5));
			acheieveComp.animation.Play();
			soundEffect.Play();
		}
		moneyEarnt.text = PlayerPrefs.GetInt("moneyEarnt").ToString();
		moneyNeeded.text = "/" + PlayerPrefs.GetFloat("moneyNeeded").ToString();
		// The int earnings are compared with a float target.
		if (PlayerPrefs.GetInt("moneyEarnt") >= PlayerPrefs.GetFloat("moneyNeeded"))
		{
			PlayerPrefs.SetFloat("moneyNeeded", (PlayerPrefs.GetFloat("moneyNeeded") * 10));
			PlayerPrefs.SetInt("Gems", (PlayerPrefs.GetInt("Gems") + 5));
			acheieveComp.animation.Play();
			soundEffect.Play();
		}
		taps.text = PlayerPrefs.GetInt("TapsTotal").ToString();
		tapsNeeded.text = "/" + PlayerPrefs.GetFloat("TapsNeeded").ToString();
		if (PlayerPrefs.GetInt("TapsTotal") >= PlayerPrefs.GetFloat("TapsNeeded"))
		{
			PlayerPrefs.SetFloat("TapsNeeded", (PlayerPrefs.GetFloat("TapsNeeded") * 10));
			PlayerPrefs.SetInt("Gems", (PlayerPrefs.GetInt("Gems") + 5));
			acheieveComp.animation.Play();
			soundEffect.Play();
		}
		levels.text = PlayerPrefs.GetInt("CharacterLevel").ToString();
		levelsNeeded.text = "/" + PlayerPrefs.GetInt("LevelNeeded").ToString();
		if (PlayerPrefs.GetInt("CharacterLevel") >= PlayerPrefs.GetInt("LevelNeeded"))
		{
			// The level target doubles instead of growing tenfold: 4 becomes 8.
			PlayerPrefs.SetInt("LevelNeeded", (PlayerPrefs.GetInt("LevelNeeded") * 2));
			PlayerPrefs.SetInt("Gems", (PlayerPrefs.GetInt("Gems") + 5));
			acheieveComp.animation.Play();
			soundEffect.Play();
		}
	}
}
