/*
 * Runs one timed skill activity whose progress, level and rewards live in PlayerPrefs under key
 * names held in the string fields, so several instances can share this class. Every 0.5 s,
 * ButtonStart seeds first-time values, reveals the activity once its unlock level is reached and
 * formats the elapsed and target times. Upgrading, while the running flag is 1, stores the seconds
 * elapsed since the saved start time and pays out on completion. The elapsed value doubles as a
 * resume marker, because ButtonStart sets the flag back to 1 whenever that value is above 1.
 */
using System;
using UnityEngine;

[Serializable]
public class SkillActivities : MonoBehaviour
{
		public string nameNextLevelExp;

		public string nameLevel;

		public string nameCurrentExp;

		public string nameMaxMoney;

		public string nameMinMoney;

		public string namecharacterExpGained;

		public string nameskillExpGained;

		public string starttimeName;

		public string upgrading;

		public string skillMainExp;

		public string moneytextString;

		public float skillExp;

		/// <summary>
		/// Target duration in seconds, copied under nameNextLevelExp on first seeding; later reads
		/// use the stored value.
		/// </summary>
		public float NextLevelExp;

		/// <summary>
		/// Energy cost of one run, deducted only when the run completes.
		/// </summary>
		public int engyCost;

		public TextMesh energyCst;

		public int skillExpEarned;

		public int characterExpGained;

		public TextMesh expText2;

		public GameObject progressBar;

		public TextMesh expText;

		public int minmoney;

		public int maxmoney;

		public TextMesh moneyErned;

		public DateTime startTime;

		public DateTime progressTime;

		public long temp;

		public int unlockLevel;

		public TextMesh unlockText;

		public GameObject unlockImg;

		public string unlockItemLevel;

		public virtual void  Start ()
		{
				InvokeRepeating("Upgrading",0.02f,0.5f);
				InvokeRepeating("ButtonStart",0.02f,0.5f);
		}

		public virtual void  ButtonStart ()
		{
				// An elapsed time above 1 s means a run was in progress, so the flag is restored,
				// e.g. after a restart; completion resets the elapsed value to 0.
				if (!(PlayerPrefs.GetFloat(nameCurrentExp) <= 1))
				{
						PlayerPrefs.SetInt(upgrading,1);
				}
				// Compares the int stored under the key named by unlockItemLevel with unlockLevel;
				// this is the only place the texts get enabled.
				if (PlayerPrefs.GetInt(unlockItemLevel) >= unlockLevel)
				{
						unlockText.renderer.enabled = false;
						energyCst.renderer.enabled = true;
						expText.renderer.enabled = true;
						expText2.renderer.enabled = true;
						moneyErned.renderer.enabled = true;
						unlockImg.renderer.enabled = false;
				}
				// A level below 1 means this activity was never seeded, so the inspector values
				// are copied into prefs once and read from there afterwards.
				if (PlayerPrefs.GetInt(nameLevel) < 1)
				{
						PlayerPrefs.SetInt(nameLevel,1);
						PlayerPrefs.SetInt(nameMinMoney,minmoney);
						PlayerPrefs.SetInt(nameMaxMoney,maxmoney);
						PlayerPrefs.SetFloat(nameNextLevelExp,NextLevelExp);
						PlayerPrefs.SetInt(namecharacterExpGained,characterExpGained);
						PlayerPrefs.SetInt(nameskillExpGained,skillExpEarned);
				}
				if (PlayerPrefs.GetInt("Energy") < engyCost)
				{
						energyCst.color = Color.red;
				}
				else
				{
						energyCst.color = Color.black;
				}
				// Elapsed seconds are shown in minutes, hours or days, e.g. 5400 gives 1.5h.
				// Values up to 60, and exactly 3600 or 86400, fall through to seconds.
				if (!(PlayerPrefs.GetFloat(nameCurrentExp) <= 60) && !(PlayerPrefs.GetFloat(nameCurrentExp) >= 3600))
				{
						expText.text = (PlayerPrefs.GetFloat(nameCurrentExp) / 60).ToString("F0") + "m / ";
				}
				else
				{
						if (!(PlayerPrefs.GetFloat(nameCurrentExp) <= 3600) && !(PlayerPrefs.GetFloat(nameCurrentExp) >= 86400))
						{
								expText.text = (PlayerPrefs.GetFloat(nameCurrentExp) / 60 / 60).ToString("F1") + "h / ";
						}
						else
						{
								if (!(PlayerPrefs.GetFloat(nameCurrentExp) <= 86400))
								{
										expText.text = (PlayerPrefs.GetFloat(nameCurrentExp) / 60 / 60 / 24).ToString("F1") + "d / ";
								}
								else
								{
										expText.text = PlayerPrefs.GetFloat(nameCurrentExp).ToString("F0") + "s / ";
								}
						}
				}
				// The target uses the same thresholds, with two trailing spaces instead of a
				// slash.
				if (!(PlayerPrefs.GetFloat(nameNextLevelExp) <= 60) && !(PlayerPrefs.GetFloat(nameNextLevelExp) >= 3600))
				{
						expText2.text = (PlayerPrefs.GetFloat(nameNextLevelExp) / 60).ToString("F0") + "m  ";
				}
				else
				{
						if (!(PlayerPrefs.GetFloat(nameNextLevelExp) <= 3600) && !(PlayerPrefs.GetFloat(nameNextLevelExp) >= 86400))
						{
								expText2.text = (PlayerPrefs.GetFloat(nameNextLevelExp) / 60 / 60).ToString("F1") + "h  ";
						}
						else
						{
								if (!(PlayerPrefs.GetFloat(nameNextLevelExp) <= 86400))
								{
										expText2.text = (PlayerPrefs.GetFloat(nameNextLevelExp) / 60 / 60 / 24).ToString("F1") + "d  ";
								}
								else
								{
										expText2.text = PlayerPrefs.GetFloat(nameNextLevelExp).ToString("F0") + "s  ";
								}
						}
				}
				moneyErned.text = "$" + moneytextString;
				energyCst.text = "EnergyCost : " + engyCost.ToString("F0");
		}

		public virtual void  Upgrading ()
		{
				if (PlayerPrefs.GetInt(upgrading) == 1)
				{
						expText.color = Color.green;
						expText2.color = Color.green;
						// The collider stays disabled for the whole run and is re-enabled at
						// completion.
						collider.enabled = false;
						progressTime = DateTime.Now;
						// The start time is read from prefs as a DateTime.ToBinary value on each
						// poll, so elapsed time keeps counting across restarts.
						temp = Convert.ToInt64(PlayerPrefs.GetString(starttimeName));
						startTime = DateTime.FromBinary(temp);
						PlayerPrefs.SetFloat(nameCurrentExp, (float)(progressTime - startTime).TotalSeconds);
						// The clip time is the completed fraction times 10, e.g. half done sets 5.
						progressBar.animation["ProgressBar"].time = PlayerPrefs.GetFloat(nameCurrentExp) / PlayerPrefs.GetFloat(nameNextLevelExp) * 10;
						progressBar.animation.Play();
						if (!(PlayerPrefs.GetFloat(nameCurrentExp) < PlayerPrefs.GetFloat(nameNextLevelExp)))
						{
								collider.enabled = true;
								// Random.Range with ints excludes the maximum, so a minimum of 10
								// and a maximum of 20 pay 10 to 19.
								PlayerPrefs.SetInt("Money",PlayerPrefs.GetInt("Money") +  UnityEngine.Random.Range(PlayerPrefs.GetInt(nameMinMoney),PlayerPrefs.GetInt(nameMaxMoney)));
								PlayerPrefs.SetInt("Energy",PlayerPrefs.GetInt("Energy") - engyCost);
								PlayerPrefs.SetFloat("Exp",PlayerPrefs.GetInt(namecharacterExpGained) + PlayerPrefs.GetFloat("Exp"));
								PlayerPrefs.SetFloat(skillMainExp,PlayerPrefs.GetInt(nameskillExpGained) + PlayerPrefs.GetFloat(skillMainExp));
								// Resetting the elapsed value to 0 also stops ButtonStart from
								// setting the flag again.
								PlayerPrefs.SetFloat(nameCurrentExp,0);
								PlayerPrefs.SetInt(upgrading,0);
								collider.enabled = true;
								expText.color = Color.black;
								expText2.color = Color.black;
						}
				}
		}

		public virtual void  Main ()
		{
		}

}
