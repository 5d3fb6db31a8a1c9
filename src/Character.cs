/*
 * Keeps the player's core stats in PlayerPrefs and mirrors them to text meshes. Awake writes
 * default values on first launch, and Start then runs CharacterMain every 0.05 s. CharacterMain
 * clamps energy, formats the counters, levels up from accumulated experience and starts energy
 * regeneration. ReplenishEnergy runs every 0.02 s and measures time from a start moment saved in
 * prefs, so a regen cycle survives restarts and Awake resumes it.
 */
using System;
using UnityEngine;

[Serializable]
public class Character : MonoBehaviour
{
		public int energy;

		public TextMesh energyText;

		public TextMesh expText;

		public TextMesh peopleText;

		public TextMesh moneyText;

		public TextMesh expToLevelText;

		public TextMesh levelText;

		public TextMesh maxEnergy;

		public TextMesh peopleMaxText;

		public TextMesh skillPointsText;

		public int expToLevel;

		public int expCurrent;

		/// <summary>
		/// Start of the current regen cycle, persisted under ManaReg as a DateTime.ToBinary value.
		/// </summary>
		public DateTime regeningTime;

		public DateTime nowTime;

		/// <summary>
		/// Holds seconds elapsed since the regen start; 300 of them make one regen step.
		/// </summary>
		public float everyFiveMins;

		public long temper;

		/// <summary>
		/// Start minus now, so it is negative while regenerating; ReplenishEnergy adds 300 to get
		/// seconds left.
		/// </summary>
		public float regenTimer;

		public TextMesh regenTimerText;

		public GameObject progressBar;

		public float conversionFloat;

		public TextMesh gemsText;

		public TextMesh shopEnergy;

		public TextMesh shopFriend;

		public TextMesh shopMoney;

		public TextMesh shopMoneyAmount;

		public TextMesh shopSkillReset;

		public GameObject levelUp;

		public SpriteRenderer startHelp;

		public Collider startHelpCollider;

		public AudioSource levelUpSund;

		public virtual void  Awake ()
		{
				// StartingOnlyOnceVar stays 0 until the block below sets it, so defaults are
				// written once; later launches hide the start help instead.
				if (PlayerPrefs.GetInt("StartingOnlyOnceVar") == 0)
				{
						PlayerPrefs.SetInt("Energy",100);
						PlayerPrefs.SetInt("Friends",1);
						PlayerPrefs.SetFloat("ExpToLevel",10);
						PlayerPrefs.SetInt("EnergyMax",100);
						PlayerPrefs.SetInt("EnergyRegen",1);
						PlayerPrefs.SetInt("MaxPeople",1);
						PlayerPrefs.SetInt("CharacterLevel",1);
						PlayerPrefs.SetInt("TapValue",1);
						PlayerPrefs.SetInt("Gems",0);
						PlayerPrefs.SetInt("Money",0);
						PlayerPrefs.SetFloat("CheaperItems",1);
						PlayerPrefs.SetInt("Item1Cost",20);
						PlayerPrefs.SetInt("Item2Cost",30);
						PlayerPrefs.SetInt("Item3Cost",20);
						PlayerPrefs.SetInt("Item4Cost",30);
						PlayerPrefs.SetInt("Item5Cost",50);
						PlayerPrefs.SetInt("QuestsNeeded",1);
						PlayerPrefs.SetFloat("TapsNeeded",100);
						PlayerPrefs.SetFloat("moneyNeeded",10);
						PlayerPrefs.SetInt("LevelNeeded",5);
						PlayerPrefs.SetInt("StartingOnlyOnceVar",1);
				}
				else
				{
						startHelp.renderer.enabled = false;
						startHelpCollider.enabled = false;
				}
				// Resumes the regen poll if a cycle was running when the game closed; time spent
				// closed still counts from the saved start.
				if (PlayerPrefs.GetInt("Regening") == 1)
				{
						InvokeRepeating("ReplenishEnergy",0.02f,0.02f);
				}
		}

		public virtual void  Start ()
		{
				InvokeRepeating("CharacterMain",0.06f,0.05f);
		}

		public virtual void  CharacterMain ()
		{
				// Energy is clamped to the maximum each tick, including after a refill overshoots
				// it.
				if (PlayerPrefs.GetInt("Energy") > PlayerPrefs.GetInt("EnergyMax"))
				{
						PlayerPrefs.SetInt("Energy",PlayerPrefs.GetInt("EnergyMax"));
				}
				gemsText.text = PlayerPrefs.GetInt("Gems").ToString();
				energyText.text = PlayerPrefs.GetInt("Energy").ToString();
				// Exp from 1000 up to below a million shows as thousands with one decimal, a
				// million and up as millions, and anything lower as a whole number; e.g. 2500
				// gives 2.5K.
				if (!(PlayerPrefs.GetFloat("Exp") < 1000) && !(PlayerPrefs.GetFloat("Exp") >= 1000000))
				{
						expText.text = (PlayerPrefs.GetFloat("Exp") / 1000).ToString("F1") + "K";
				}
				else
				{
						if (!(PlayerPrefs.GetFloat("Exp") <= 999999))
						{
								expText.text = (PlayerPrefs.GetFloat("Exp") / 1000000).ToString("F1") + "M";
						}
						else
						{
								expText.text = PlayerPrefs.GetFloat("Exp").ToString("F0");
						}
				}
				peopleText.text = PlayerPrefs.GetInt("Friends").ToString();
				moneyText.text = PlayerPrefs.GetInt("Money").ToString();
				// Same scheme for the target, except exactly 1000 takes the plain branch and shows
				// /1000.
				if (!(PlayerPrefs.GetFloat("ExpToLevel") <= 1000) && !(PlayerPrefs.GetFloat("ExpToLevel") >= 1000000))
				{
						expToLevelText.text = "/" + (PlayerPrefs.GetFloat("ExpToLevel") / 1000).ToString("F1") + "K";
				}
				else
				{
						if (!(PlayerPrefs.GetFloat("ExpToLevel") <= 999999))
						{
								expToLevelText.text = "/" + (PlayerPrefs.GetFloat("ExpToLevel") / 1000000).ToString("F1") + "M";
						}
						else
						{
								expToLevelText.text = "/" + PlayerPrefs.GetFloat("ExpToLevel").ToString("F0");
						}
				}
				levelText.text = "Level : " + PlayerPrefs.GetInt("CharacterLevel").ToString();
				maxEnergy.text = "/ " + PlayerPrefs.GetInt("EnergyMax").ToString();
				peopleMaxText.text = "/" + PlayerPrefs.GetInt("MaxPeople");
				skillPointsText.text = PlayerPrefs.GetInt("SkillPoints").ToString();
				// One level per tick: surplus experience carries over and can trigger another
				// level 0.05 s later. Example: Exp 12 with ExpToLevel 10 gives level 2, Exp 2 and
				// a target of 30; once the new level is 5 or more, the target grows by 1.6 instead
				// of 3.
				if (!(PlayerPrefs.GetFloat("Exp") < PlayerPrefs.GetFloat("ExpToLevel")))
				{
						PlayerPrefs.SetInt("CharacterLevel",PlayerPrefs.GetInt("CharacterLevel") + 1);
						PlayerPrefs.SetFloat("Exp",PlayerPrefs.GetFloat("Exp") - PlayerPrefs.GetFloat("ExpToLevel"));
						if (PlayerPrefs.GetInt("CharacterLevel") < 5)
						{
								PlayerPrefs.SetFloat("ExpToLevel",PlayerPrefs.GetFloat("ExpToLevel") * 3);
						}
						else
						{
								PlayerPrefs.SetFloat("ExpToLevel",PlayerPrefs.GetFloat("ExpToLevel") * 1.6F);
						}
						PlayerPrefs.SetInt("SkillPoints",PlayerPrefs.GetInt("SkillPoints") + 1);
						levelUp.animation.Play();
						levelUpSund.Play();
				}
				// Shop labels turn red when gems are under 20, 50, 20 and 100 respectively; only
				// the colour changes here.
				if (PlayerPrefs.GetInt("Gems") < 20)
				{
						shopEnergy.color = Color.red;
				}
				else
				{
						shopEnergy.color = Color.white;
				}
				if (PlayerPrefs.GetInt("Gems") < 50)
				{
						shopFriend.color = Color.red;
				}
				else
				{
						shopFriend.color = Color.white;
				}
				if (PlayerPrefs.GetInt("Gems") < 20)
				{
						shopMoney.color = Color.red;
				}
				else
				{
						shopMoney.color = Color.white;
				}
				if (PlayerPrefs.GetInt("Gems") < 100)
				{
						shopSkillReset.color = Color.red;
				}
				else
				{
						shopSkillReset.color = Color.white;
				}
				// The money offer scales with level, e.g. level 3 shows X300.
				shopMoneyAmount.text = "X" + (PlayerPrefs.GetInt("CharacterLevel") * 100).ToString();
				// With speed 0 the clip stays frozen, so its time acts as a static fill set to Exp
				// over ExpToLevel, e.g. 15 of 30 gives 0.5.
				progressBar.animation["MainExpProgressAni"].time = PlayerPrefs.GetFloat("Exp") / PlayerPrefs.GetFloat("ExpToLevel");
				progressBar.animation["MainExpProgressAni"].speed = 0;
				progressBar.animation.Play("MainExpProgressAni");
				// The Regening flag keeps the saved start time from being reset on every tick
				// while a cycle runs.
				if (PlayerPrefs.GetInt("Energy") < PlayerPrefs.GetInt("EnergyMax") && PlayerPrefs.GetInt("Regening") == 0)
				{
						PlayerPrefs.SetInt("Regening",1);
						regeningTime = DateTime.Now;
						PlayerPrefs.SetString("ManaReg",regeningTime.ToBinary().ToString());
						InvokeRepeating("ReplenishEnergy",0.02f,0.02f);
						regenTimerText.renderer.enabled = true;
				}
		}

		public virtual void  ReplenishEnergy ()
		{
				temper = Convert.ToInt64(PlayerPrefs.GetString("ManaReg"));
				regeningTime = DateTime.FromBinary(temper);
				nowTime = DateTime.Now;
				everyFiveMins = (float)(nowTime - regeningTime).TotalSeconds;
				// After 300 s, energy grows by EnergyRegen times elapsed/300, truncated to int;
				// e.g. 450 s with EnergyRegen 1 adds 1. The cycle then ends, and CharacterMain
				// starts a new one if energy is still below max.
				if (!(everyFiveMins < 300))
				{
						PlayerPrefs.SetInt("Energy",(int)(PlayerPrefs.GetInt("Energy") + PlayerPrefs.GetInt("EnergyRegen") * (everyFiveMins / 300)));
						PlayerPrefs.SetInt("Regening",0);
						everyFiveMins = 0;
						regenTimerText.renderer.enabled = false;
						CancelInvoke("ReplenishEnergy");
				}
				regenTimer = (float)(regeningTime - nowTime).TotalSeconds;
				// Shows minutes left as a decimal, e.g. 120 s elapsed gives (300 - 120) / 60 =
				// 3.00.
				regenTimerText.text = PlayerPrefs.GetInt("EnergyRegen").ToString() + " in " + ((300 + regenTimer) / 60).ToString("F2");
		}

		public virtual void  Main ()
		{
		}

}
