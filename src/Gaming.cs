/*
 * Drives one timed activity whose state lives in PlayerPrefs under per-instance key names:
 * upgradingBool, startTimeText and durationFloat. Every 0.05 s, GamingMain recomputes the duration
 * and refreshes the cost, time and reward labels. While the running flag is 1, it also measures
 * elapsed time from the saved start time and fills the progress bar. Once elapsed time passes the
 * duration, it credits experience, friends and a quest count, then clears the flag. The shown code
 * only reads the start time, only ever sets the flag to 0, and deducts no energy.
 */
using System;
using UnityEngine;

[Serializable]
public class Gaming : MonoBehaviour
{
		public TextMesh energyCostText;

		public TextMesh timeText1;

		public TextMesh timeText2;

		public TextMesh expGainedText;

		public TextMesh peopleText;

		public int upgrading;

		public DateTime startTime;

		public DateTime progressTime;

		public long temp;

		/// <summary>
		/// Records whether startTime was already parsed for the current run; it is cleared at
		/// completion so the next run reads the newly stored time.
		/// </summary>
		public bool runOnceBool;

		/// <summary>
		/// Base duration in seconds, before the g1Item multiplier is applied.
		/// </summary>
		public int duration;

		public string durationFloat;

		public string itemString;

		public float timeIn;

		public string startTimeText;

		public string upgradingBool;

		public int energyCost;

		public float expEarnt;

		public GameObject progressBar;

		public SpriteRenderer proRender;

		public Sprite[] proSprite;

		public GameObject unlockSprite;

		public GameObject unlockText;

		public int unlockLvl;

		public int peopleReq;

		public virtual void  Awake ()
		{
				// Restores the start time of a run that was in progress when the scene loaded.
				if (PlayerPrefs.GetInt(upgradingBool) == 1)
				{
						temp = Convert.ToInt64(PlayerPrefs.GetString(startTimeText));
						startTime = DateTime.FromBinary(temp);
						runOnceBool = true;
				}
		}

		public virtual void  Start ()
		{
				InvokeRepeating("GamingMain",0.02f,0.05f);
		}

		public virtual void  GamingMain ()
		{
				energyCostText.text = energyCost.ToString();
				// g1Item scales the duration, with 0 meaning no change; e.g. duration 120 with
				// g1Item 0.5 stores 60, which shows as /60s.
				if (PlayerPrefs.GetFloat("g1Item") != 0)
				{
						PlayerPrefs.SetFloat(durationFloat,duration * PlayerPrefs.GetFloat("g1Item"));
				}
				else
				{
						PlayerPrefs.SetFloat(durationFloat,duration * 1);
				}
				// Above 60 and under 3600 seconds shows minutes, 3600 and up shows hours, and
				// anything else shows seconds; e.g. 120 gives /2.0M.
				if (!(PlayerPrefs.GetFloat(durationFloat) <= 60) && !(PlayerPrefs.GetFloat(durationFloat) >= 3600))
				{
						timeText2.text = "/" + (PlayerPrefs.GetFloat(durationFloat) / 60).ToString("F1") + "M";
				}
				else
				{
						if (!(PlayerPrefs.GetFloat(durationFloat) < 3600))
						{
								timeText2.text = "/" + (PlayerPrefs.GetFloat(durationFloat) / 60 / 60).ToString("F1") + "H";
						}
						else
						{
								timeText2.text = "/" + PlayerPrefs.GetFloat(durationFloat).ToString("F0") + "s";
						}
				}
				// An Item2ExpBoost of 0 means no boost, and a value above 1 multiplies the reward;
				// e.g. expEarnt 600 with boost 2 shows 1.2K. A boost above 0 and at most 1 falls
				// through to the plain expEarnt number.
				if (PlayerPrefs.GetFloat("Item2ExpBoost") == 0 && !(expEarnt < 1000) && !(expEarnt >= 1000000))
				{
						expGainedText.text = (expEarnt / 1000).ToString("F1") + "K";
				}
				else
				{
						if (!(PlayerPrefs.GetFloat("Item2ExpBoost") <= 1) && !(expEarnt * PlayerPrefs.GetFloat("Item2ExpBoost") < 1000) && !(expEarnt * PlayerPrefs.GetFloat("Item2ExpBoost") >= 1000000))
						{
								expGainedText.text = (expEarnt * PlayerPrefs.GetFloat("Item2ExpBoost") / 1000).ToString("F1") + "K";
						}
						else
						{
								if (PlayerPrefs.GetFloat("Item2ExpBoost") == 0 && !(expEarnt < 1000000))
								{
										expGainedText.text = (expEarnt / 1000000).ToString("F1") + "M";
								}
								else
								{
										if (!(PlayerPrefs.GetFloat("Item2ExpBoost") <= 1) && !(expEarnt * PlayerPrefs.GetFloat("Item2ExpBoost") < 1000000))
										{
												expGainedText.text = (expEarnt * PlayerPrefs.GetFloat("Item2ExpBoost") / 1000000).ToString("F1") + "M";
										}
										else
										{
												if (!(PlayerPrefs.GetFloat("Item2ExpBoost") <= 1) && !(expEarnt * PlayerPrefs.GetFloat("Item2ExpBoost") >= 1000))
												{
														expGainedText.text = (expEarnt * PlayerPrefs.GetFloat("Item2ExpBoost")).ToString("F0");
												}
												else
												{
														expGainedText.text = expEarnt.ToString("F0");
												}
										}
								}
						}
				}
				// The energy and people colours only signal a shortfall; nothing in this class
				// blocks a start.
				if (PlayerPrefs.GetInt("Energy") < energyCost)
				{
						energyCostText.color = Color.red;
				}
				else
				{
						energyCostText.color = Color.black;
				}
				peopleText.text = peopleReq.ToString();
				if (PlayerPrefs.GetInt("Friends") < peopleReq)
				{
						peopleText.color = Color.red;
				}
				else
				{
						peopleText.color = Color.black;
				}
				// Hides the lock once the level reaches unlockLvl; nothing here shows it again.
				if (PlayerPrefs.GetInt("CharacterLevel") >= unlockLvl)
				{
						unlockText.SetActive(false);
						unlockSprite.SetActive(false);
				}
				if (PlayerPrefs.GetInt(upgradingBool) == 1)
				{
						// Picks up a run started after Awake, reading its start time only once.
						if (!runOnceBool)
						{
								temp = Convert.ToInt64(PlayerPrefs.GetString(startTimeText));
								startTime = DateTime.FromBinary(temp);
								runOnceBool = true;
						}
						progressTime = DateTime.Now;
						timeIn = (float)(progressTime - startTime).TotalSeconds;
						if (!(timeIn <= 60) && !(timeIn >= 3600))
						{
								timeText1.text = (timeIn / 60).ToString("F1") + "m";
						}
						else
						{
								if (!(timeIn < 3600))
								{
										timeText1.text = (timeIn / 60 / 60).ToString("F1") + "h";
								}
								else
								{
										timeText1.text = timeIn.ToString("F0") + "s ";
								}
						}
						timeText1.color = Color.green;
						timeText2.color = Color.green;
						// normalizedTime takes the elapsed fraction of the duration, e.g. 30 s of
						// 60 gives 0.5.
						progressBar.animation["Progressbar"].normalizedTime = timeIn / PlayerPrefs.GetFloat(durationFloat);
						progressBar.animation.Play("Progressbar");
						// proSprite needs at least two entries: index 1 is shown while running and
						// index 0 once done.
						proRender.sprite = proSprite[1];
						// Completes only when elapsed time is strictly past the duration.
						if (!(timeIn <= PlayerPrefs.GetFloat(durationFloat)))
						{
								timeIn = 0;
								proRender.sprite = proSprite[0];
								timeText1.text = timeIn.ToString("F0");
								runOnceBool = false;
								timeText1.color = Color.black;
								timeText2.color = Color.black;
								PlayerPrefs.SetInt("QuestsCompleted",PlayerPrefs.GetInt("QuestsCompleted") + 1);
								// Follows the same boost rule as the label: a boost of 0 adds
								// expEarnt unchanged, and any other value multiplies it.
								if (PlayerPrefs.GetFloat("Item2ExpBoost") == 0)
								{
										PlayerPrefs.SetFloat("Exp",PlayerPrefs.GetFloat("Exp") + expEarnt);
								}
								else
								{
										PlayerPrefs.SetFloat("Exp",PlayerPrefs.GetFloat("Exp") + expEarnt * PlayerPrefs.GetFloat("Item2ExpBoost"));
								}
								// Friends grows by peopleReq on each completion.
								PlayerPrefs.SetInt("Friends",PlayerPrefs.GetInt("Friends") + peopleReq);
								PlayerPrefs.SetInt(upgradingBool,0);
						}
				}
		}

		public virtual void  Main ()
		{
		}

}
