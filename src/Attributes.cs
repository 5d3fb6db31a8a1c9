/*
 * Every 0.2 s, colours the attribute's cost red and shows the grey cross when the cost exceeds the
 * saved SkillPoints, and shows the saved total stored under the key named by totalString.
 */
using System;
using UnityEngine;

[Serializable]
public class Attributes : MonoBehaviour
{
		public TextMesh requiredPointsText;

		public int requiredPoints;

		public TextMesh totalPointsText;

		public string totalString;

		public GameObject greyCross;

		public virtual void  Start ()
		{
				InvokeRepeating("AttrMain",0.1f,0.2f);
		}

		public virtual void  AttrMain ()
		{
				if (requiredPoints > PlayerPrefs.GetInt("SkillPoints"))
				{
						requiredPointsText.color = Color.red;
						greyCross.renderer.enabled = true;
				}
				else
				{
						requiredPointsText.color = Color.black;
						greyCross.renderer.enabled = false;
				}
				totalPointsText.text = PlayerPrefs.GetInt(totalString).ToString();
		}

		public virtual void  Main ()
		{
		}

}
