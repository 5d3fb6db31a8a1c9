/*
 * Refreshes one shop item's display every 0.2 seconds from PlayerPrefs: the cost label and its
 * color against Money, a level sprite, a grey cross when the item is unaffordable, and MAX at
 * level 5.
 */
using System;
using UnityEngine;

[Serializable]
public class Item : MonoBehaviour
{
	public TextMesh CostText;

	public string levelString;

	public string itemCostString;

	public Sprite[] dotSprite = new Sprite[] {
	};

	public SpriteRenderer bgSprite;

	public int itemLevel;

	public GameObject greyCross;

	public virtual void  Start()
	{
		InvokeRepeating("ItemMain", 0.02f, 0.2f);
	}

	public virtual void  ItemMain()
	{
		// Integer division truncates, so a cost of 2500 shows as 2K.
		if (PlayerPrefs.GetInt(itemCostString) >= 1000) CostText.text = (PlayerPrefs.GetInt(itemCostString) / 1000).ToString("F0") + "K"; else CostText.text = PlayerPrefs.GetInt(itemCostString).ToString();
		if (PlayerPrefs.GetInt(itemCostString) <= PlayerPrefs.GetInt("Money")) CostText.color = Color.black; else CostText.color = Color.red;
		itemLevel = PlayerPrefs.GetInt(levelString);
		// The stored level indexes dotSprite directly, so the array needs an entry for each level
		// up to 5.
		bgSprite.sprite = dotSprite[itemLevel];
		if (PlayerPrefs.GetInt("Money") < PlayerPrefs.GetInt(itemCostString)) greyCross.renderer.enabled = true; else greyCross.renderer.enabled = false;
		if (PlayerPrefs.GetInt(levelString) == 5) CostText.text = "MAX";
	}

	public virtual void  Main()
	{
	}
}
