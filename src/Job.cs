/*
 * Runs one timed job whose state lives in PlayerPrefs: a value of 1 under upgradingBool marks it
 * running, and startTimeText holds the start time as a DateTime.ToBinary number in string form.
 * Awake restores that start time. JobMain then runs every 0.05 seconds to refresh the cost,
 * people, duration and reward labels, advance the progress bar from wall-clock time, and on
 * completion pay out and clear the flag.
 */
using System;
using UnityEngine;

[Serializable]
public class Job : MonoBehaviour
{
	public TextMesh energyCostText;

	public TextMesh timeText1;

	public TextMesh timeText2;

	public TextMesh peopleText;

	public TextMesh moneyText;

	public int upgrading;

	public DateTime startTime;

	public DateTime progressTime;

	public long temp;

	public bool runOnceBool;

	public int duration;

	public string durationFloat;

	public string itemString;

	public float timeIn;

	public string startTimeText;

	public string upgradingBool;

	public int energyCost;

	public int expEarnt;

	public GameObject progressBar;

	public SpriteRenderer proRender;

	public Sprite[] proSprite = new Sprite[] {
	};

	public int peopleReq;

	public GameObject unlockSprite;

	public GameObject unlockText;

	public int unlockLvl;

	public virtual void  Awake()
	{
		if (PlayerPrefs.GetInt(upgradingBool) == 1)
		{
			temp = Convert.ToInt64(PlayerPrefs.GetString(startTimeText));
			startTime = DateTime.FromBinary(temp);
			runOnceBool = true;
		}
	}

	public virtual void  Start()
	{
		InvokeRepeating("JobMain", 0.05f, 0.05f);
	}

	public virtual void  JobMain()
	{
		// A j1Item value of 0 (unset) means a factor of 1; for example, a duration of 120 with
		// j1Item 0.5 stores 60 seconds.
		if (PlayerPrefs.GetFloat("j1Item") == 0) PlayerPrefs.SetFloat(durationFloat, duration * 1); else PlayerPrefs.SetFloat(durationFloat, duration * PlayerPrefs.GetFloat("j1Item"));
		if (PlayerPrefs.GetInt("Energy") < energyCost) energyCostText.color = Color.red; else energyCostText.color = Color.black;
		energyCostText.text = energyCost.ToString();
		peopleText.text = peopleReq.ToString();
		if (PlayerPrefs.GetInt("Friends") < peopleReq) peopleText.color = Color.red; else peopleText.color = Color.black;
		
		//time text for duration sec to hours
		if (PlayerPrefs.GetFloat(durationFloat) >= 3600) timeText2.text = "/" + (PlayerPrefs.GetFloat(durationFloat) / 60 / 60).ToString("F1") + "H"; else if (!(PlayerPrefs.GetFloat(durationFloat) <= 60) && !(PlayerPrefs.GetFloat(durationFloat) >= 3600)) timeText2.text = "/" + (PlayerPrefs.GetFloat(durationFloat) / 60).ToString("F1") + "M"; else timeText2.text = "/" + PlayerPrefs.GetFloat(durationFloat).ToString("F0") + "s";
		//money text for amount earnt and item 4 boost
		if (PlayerPrefs.GetFloat("Item4MoneyBoost") == 0 && expEarnt >= 1000 && expEarnt < 1000000)
		{
			moneyText.text = ((float)expEarnt / 1000).ToString("F1") + "K";
		}
		else if (!(PlayerPrefs.GetFloat("Item4MoneyBoost") <= 1) && !(expEarnt * PlayerPrefs.GetFloat("Item4MoneyBoost") < 1000) && !(expEarnt * PlayerPrefs.GetFloat("Item4MoneyBoost") >= 1000000))
		{
			// Boosted reward: for example, expEarnt 800 with boost 1.5 gives 1200, shown as 1.2K.
			moneyText.text = (expEarnt * PlayerPrefs.GetFloat("Item4MoneyBoost") / 1000).ToString("F1") + "K";
		}
		else if (PlayerPrefs.GetFloat("Item4MoneyBoost") == 0 && expEarnt >= 1000000)
		{
			moneyText.text = ((float)expEarnt / 1000000).ToString("F1") + "M";
		}
		else if (!(PlayerPrefs.GetFloat("Item4MoneyBoost") <= 1) && !(expEarnt * PlayerPrefs.GetFloat("Item4MoneyBoost") < 1000000))
		{
			moneyText.text = (expEarnt * PlayerPrefs.GetFloat("Item4MoneyBoost") / 1000000).ToString("F1") + "M";
		}
		else if (!(PlayerPrefs.GetFloat("Item4MoneyBoost") <= 1) && !(expEarnt * PlayerPrefs.GetFloat("Item4MoneyBoost") >= 1000))
		{
			moneyText.text = (expEarnt * PlayerPrefs.GetFloat("Item4MoneyBoost")).ToString("F0");
		}
		else
		{
			moneyText.text = expEarnt.ToString("F0");
		}
		// Once the character level is reached, the lock visuals are hidden, and nothing here shows
		// them again.
		if (PlayerPrefs.GetInt("CharacterLevel") >= unlockLvl)
		{
			unlockText.SetActive(false);
			unlockSprite.SetActive(false);
		}
		if (PlayerPrefs.GetInt(upgradingBool) == 1)
		{
			// runOnceBool limits parsing of the stored start time to once per run; clearing it on
			// completion makes the next run reload the new start time.
			if (!runOnceBool)
			{
				temp = Convert.ToInt64(PlayerPrefs.GetString(startTimeText));
				startTime = DateTime.FromBinary(temp);
				runOnceBool = true;
			}
			progressTime = DateTime.Now;
			// Elapsed time comes from the wall clock, so a job keeps progressing while the game is
			// closed.
			timeIn = (float)(progressTime - startTime).TotalSeconds;
			// Between 60 and 3600 seconds minutes are shown, for example 90 becomes 1.5m; exactly
			// 60 still shows as 60s.
			if (!(timeIn <= 60) && !(timeIn >= 3600)) timeText1.text = (timeIn / 60).ToString("F1") + "m"; else if (!(timeIn < 3600)) timeText1.text = (timeIn / 60 / 60).ToString("F1") + "h"; else timeText1.text = timeIn.ToString("F0") + "s"; //time text for duration/time progress changing secs to other.
			// The progress bar's animation is posed at the elapsed fraction; for example, 30 of
			// 120 seconds gives 0.25.
			progressBar.animation["jobprobar"].normalizedTime = timeIn / PlayerPrefs.GetFloat(durationFloat);
			progressBar.animation.Play("jobprobar");
			proRender.sprite = proSprite[1];
			timeText1.color = Color.green;
			timeText2.color = Color.green;
			// Completion needs elapsed time strictly greater than the scaled duration.
			if (!(timeIn <= PlayerPrefs.GetFloat(durationFloat)))
			{
				timeIn = 0;
				proRender.sprite = proSprite[0];
				timeText1.text = timeIn.ToString("F2");
				runOnceBool = false;
				timeText1.color = Color.black;
				timeText2.color = Color.black;
				//money get chosen for Item4 boost if on
				if (PlayerPrefs.GetFloat("Item4MoneyBoost") == 0)
				{
					PlayerPrefs.SetInt("Money", (PlayerPrefs.GetInt("Money") + expEarnt));
					PlayerPrefs.SetInt("moneyEarnt", (PlayerPrefs.GetInt("moneyEarnt")) + expEarnt);
				}
				else
				{
					// The boosted payout is truncated to int: Money 100 plus expEarnt 150 times
					// 1.5 gives 325.
					PlayerPrefs.SetInt("Money", ((int)(PlayerPrefs.GetInt("Money") + (expEarnt * PlayerPrefs.GetFloat("Item4MoneyBoost")))));
					PlayerPrefs.SetInt("moneyEarnt", ((int)(PlayerPrefs.GetInt("moneyEarnt") + (expEarnt * PlayerPrefs.GetFloat("Item4MoneyBoost")))));
				}
				// Completion adds peopleReq to Friends.
				PlayerPrefs.SetInt("Friends", (PlayerPrefs.GetInt("Friends") + peopleReq));
				// Clearing the flag makes later ticks skip the progress branch until a new run is
				// started.
				PlayerPrefs.SetInt(upgradingBool, 0);
			}
		}
	}

	public virtual void  Main()
	{
	}
}
