/*
 * Turns mouse clicks into changes to the game's saved state. Update starts the ButtonFactory
 * coroutine on each left-button press, and that coroutine casts a ray from the main camera and
 * branches on the name of the collider it hits. Almost all state lives in PlayerPrefs keys such as
 * Energy, Friends, Money, Gems, SkillPoints, item costs and activity flags, so each branch reads
 * and writes those keys directly. A timed activity starts by setting its flag key to 1 and saving
 * the current time as a ToBinary string under a matching start-time key.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable()]
public class Master2 : MonoBehaviour
{
	/// <summary>
	/// Scratch value shared by every activity branch. Each start overwrites it with the current
	/// time just before saving it, so it only holds the most recent start.
	/// </summary>
	public DateTime startTime;
	public GameObject characterDude;
	public GameObject helpParent;
	public GameObject acheievements;
	/// <summary>
	/// Enabled by Update once HaveRated is 1.
	/// </summary>
	public SpriteRenderer ratingCompleted;
	public SpriteRenderer noAds;
	public Collider noAdsColl;
	public GameObject expText;
	/// <summary>
	/// Pool of floating "+N" labels used by the tap branch. Each entry pairs by index with
	/// differenceBool, and both arrays need at least 10 entries because the tap loop indexes 0 to
	/// 9.
	/// </summary>
	public GameObject[] differenceText;
	/// <summary>
	/// True while the label at the same index is showing, so overlapping taps take different
	/// labels.
	/// </summary>
	public bool[] differenceBool;
	/// <summary>
	/// Played on TapButton hits only while SoundControl is 0.
	/// </summary>
	public AudioSource clickSound;
	/// <summary>
	/// Used for gaming sessions, item purchases and gem purchases; buySkillSound covers jobs, skill
	/// activities and attribute points.
	/// </summary>
	public AudioSource gamingSound;
	public AudioSource buySkillSound;
	/// <summary>
	/// Active exactly while SoundControl is 0. Start and the SoundControl branch keep it in step
	/// with the saved flag.
	/// </summary>
	public GameObject soundObject;

	public virtual void Start ()
	{
		// SoundControl 1 means sound is off. An unset key reads as 0, so a new player starts with
		// sound on.
		if (PlayerPrefs.GetInt ("SoundControl") == 1) soundObject.SetActive (false);
		else soundObject.SetActive (true);
	}

	public virtual void Update ()
	{
		// Each press starts its own coroutine, so a label wait or the rating delay does not hold
		// up the next click.
		if (Input.GetMouseButtonDown (0))
						StartCoroutine (ButtonFactory ());
		// Checked every frame. Nothing here disables the mark again, so once shown it stays shown.
		if (PlayerPrefs.GetInt ("HaveRated") == 1)
			ratingCompleted.enabled = true;
	}

	public virtual IEnumerator ButtonFactory ()
	{
		// The ray is built when the coroutine starts, so it uses the mouse position of the click
		// frame.
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit;
		// Colliders more than 10 units away are ignored, and a miss changes nothing.
		if (Physics.Raycast (ray, out hit, 10)) {
			// Gaming sessions 1 to 9 share one pattern. The slot must be idle (flag 0), and
			// Friends, Energy and, from session 2 on, CharacterLevel must meet thresholds that
			// rise with the number. On success the flag is set, Friends and Energy are charged at
			// once, and the start time goes under Gstarttime plus the number. For example, session
			// 4 needs 2 friends, 40 energy and level 11, so a player with 3 friends and 50 energy
			// is left with 1 and 10.
			if (hit.collider .name == "GamingButton1" & PlayerPrefs .GetInt ("Gaming1")==0 & PlayerPrefs .GetInt ("Friends") >= 1 & PlayerPrefs.GetInt ("Energy")>=10) {
				PlayerPrefs.SetInt ("Gaming1", 1);
				PlayerPrefs.SetInt ("Friends", PlayerPrefs.GetInt ("Friends") - 1);
				startTime = System.DateTime.Now;
				PlayerPrefs.SetString ("Gstarttime1", startTime.ToBinary ().ToString ());
				PlayerPrefs.SetInt ("Energy",PlayerPrefs.GetInt("Energy")-10);
				gamingSound.Play ();
			}
			if (hit.collider .name == "GamingButton2" & PlayerPrefs .GetInt ("Gaming2")==0 & PlayerPrefs .GetInt ("Friends") >= 1 & PlayerPrefs.GetInt ("Energy")>=20 & PlayerPrefs.GetInt("CharacterLevel")>=5) {
				PlayerPrefs.SetInt ("Gaming2", 1);
				PlayerPrefs.SetInt ("Friends", PlayerPrefs.GetInt ("Friends") - 1);
				startTime = System.DateTime.Now;
				PlayerPrefs.SetString ("Gstarttime2", startTime.ToBinary ().ToString ());
				PlayerPrefs.SetInt ("Energy",PlayerPrefs.GetInt("Energy")-20);
				gamingSound.Play ();
			}
			if (hit.collider .name == "GamingButton3" & PlayerPrefs .GetInt ("Gaming3")==0 & PlayerPrefs .GetInt ("Friends") >= 1 & PlayerPrefs.GetInt ("Energy")>=30 & PlayerPrefs.GetInt("CharacterLevel")>=8) {
				PlayerPrefs.SetInt ("Gaming3", 1);
				PlayerPrefs.SetInt ("Friends", PlayerPrefs.GetInt ("Friends") - 1);
				startTime = System.DateTime.Now;
				PlayerPrefs.SetString ("Gstarttime3", startTime.ToBinary ().ToString ());
				PlayerPrefs.SetInt ("Energy",PlayerPrefs.GetInt("Energy")-30);
				gamingSound.Play ();
			}
			if (hit.collider .name == "GamingButton4" & PlayerPrefs .GetInt ("Gaming4")==0 & PlayerPrefs .GetInt ("Friends") >= 2 & PlayerPrefs.GetInt ("Energy")>=40 & PlayerPrefs.GetInt("CharacterLevel")>=11) {
				PlayerPrefs.SetInt ("Gaming4", 1);
				PlayerPrefs.SetInt ("Friends", PlayerPrefs.GetInt ("Friends") - 2);
				startTime = System.DateTime.Now;
				PlayerPrefs.SetString ("Gstarttime4", startTime.ToBinary ().ToString ());
				PlayerPrefs.SetInt ("Energy",PlayerPrefs.GetInt("Energy")-40);
				gamingSound.Play ();
			}
			if (hit.collider .name == "GamingButton5" & PlayerPrefs .GetInt ("Gaming5")==0 & PlayerPrefs .GetInt ("Friends") >= 2 & PlayerPrefs.GetInt ("Energy")>=60 & PlayerPrefs.GetInt("CharacterLevel")>=14) {
				PlayerPrefs.SetInt ("Gaming5", 1);
				PlayerPrefs.SetInt ("Friends", PlayerPrefs.GetInt ("Friends") - 2);
				startTime = System.DateTime.Now;
				PlayerPrefs.SetString ("Gstarttime5", startTime.ToBinary ().ToString ());
				PlayerPrefs.SetInt ("Energy",PlayerPrefs.GetInt("Energy")-60);
				gamingSound.Play ();
			}
			if (hit.collider .name == "GamingButton6" & PlayerPrefs .GetInt ("Gaming6")==0 & PlayerPrefs .GetInt ("Friends") >= 2 & PlayerPrefs.GetInt ("Energy")>=80 & PlayerPrefs.GetInt("CharacterLevel")>=17) {
				PlayerPrefs.SetInt ("Gaming6", 1);
				PlayerPrefs.SetInt ("Friends", PlayerPrefs.GetInt ("Friends") - 2);
				startTime = System.DateTime.Now;
				PlayerPrefs.SetString ("Gstarttime6", startTime.ToBinary ().ToString ());
				PlayerPrefs.SetInt ("Energy",PlayerPrefs.GetInt("Energy")-80);
				gamingSound.Play ();
			}
			if (hit.collider .name == "GamingButton7" & PlayerPrefs .GetInt ("Gaming7")==0 & PlayerPrefs .GetInt ("Friends") >= 3 & PlayerPrefs.GetInt ("Energy")>=100 & PlayerPrefs.GetInt("CharacterLevel")>=20) {
				PlayerPrefs.SetInt ("Gaming7", 1);
				PlayerPrefs.SetInt ("Friends", PlayerPrefs.GetInt ("Friends") - 3);
				startTime = System.DateTime.Now;
				PlayerPrefs.SetString ("Gstarttime7", startTime.ToBinary ().ToString ());
				PlayerPrefs.SetInt ("Energy",PlayerPrefs.GetInt("Energy")-100);
				gamingSound.Play ();
			}
			if (hit.collider .name == "GamingButton8" & PlayerPrefs .GetInt ("Gaming8")==0 & PlayerPrefs .GetInt ("Friends") >= 3 & PlayerPrefs.GetInt ("Energy")>=120 & PlayerPrefs.GetInt("CharacterLevel")>=25) {
				PlayerPrefs.SetInt ("Gaming8", 1);
				PlayerPrefs.SetInt ("Friends", PlayerPrefs.GetInt ("Friends") - 3);
				startTime = System.DateTime.Now;
				PlayerPrefs.SetString ("Gstarttime8", startTime.ToBinary ().ToString ());
				PlayerPrefs.SetInt ("Energy",PlayerPrefs.GetInt("Energy")-120);
				gamingSound.Play ();
			}
			if (hit.collider .name == "GamingButton9" & PlayerPrefs .GetInt ("Gaming9")==0 & PlayerPrefs .GetInt ("Friends") >= 3 & PlayerPrefs.GetInt ("Energy")>=140 & PlayerPrefs.GetInt("CharacterLevel")>=30) {
				PlayerPrefs.SetInt ("Gaming9", 1);
				PlayerPrefs.SetInt ("Friends", PlayerPrefs.GetInt ("Friends") - 3);
				startTime = System.DateTime.Now;
				PlayerPrefs.SetString ("Gstarttime9", startTime.ToBinary ().ToString ());
				PlayerPrefs.SetInt ("Energy",PlayerPrefs.GetInt("Energy")-140);
				gamingSound.Play ();
			}
			// An item purchase charges the current cost and then multiplies the cost by 10, so a
			// cost of 100 becomes 1000 for the next level; a cost of 0 stays 0.
			if (hit.collider .name == "Item1" & PlayerPrefs .GetInt("Money")>=PlayerPrefs .GetInt("Item1Cost")) {
				PlayerPrefs.SetInt ("Money",PlayerPrefs.GetInt ("Money")-PlayerPrefs .GetInt("Item1Cost"));
				PlayerPrefs.SetInt ("Item1Cost",PlayerPrefs .GetInt("Item1Cost")*10);
				// g1Item steps down by 0.1 per level. An unset 0 jumps to 0.9, then goes to 0.8,
				// 0.7 and so on, and float subtraction makes later values inexact tenths.
				if (PlayerPrefs.GetFloat ("g1Item")==0)
					PlayerPrefs.SetFloat ("g1Item",0.9f);
				else PlayerPrefs.SetFloat ("g1Item",PlayerPrefs.GetFloat ("g1Item")-0.1f);
				PlayerPrefs.SetInt ("Item1Level",PlayerPrefs.GetInt ("Item1Level")+1);
				gamingSound.Play ();
			}
			if (hit.collider .name == "Item2" & PlayerPrefs .GetInt("Money")>=PlayerPrefs .GetInt("Item2Cost")) {
				PlayerPrefs.SetInt ("Money",PlayerPrefs.GetInt ("Money")-PlayerPrefs .GetInt("Item2Cost"));
				PlayerPrefs.SetInt ("Item2Cost",PlayerPrefs .GetInt("Item2Cost")*10);
				// Any value below 1, including an unset 0, starts the boost at 1.2. After that
				// each level adds 0.2, giving 1.4, 1.6 and so on.
				if (PlayerPrefs.GetFloat ("Item2ExpBoost")<1)PlayerPrefs.SetFloat ("Item2ExpBoost",1.2f);
				else
					PlayerPrefs.SetFloat ("Item2ExpBoost",PlayerPrefs.GetFloat ("Item2ExpBoost")+0.2f);
				PlayerPrefs.SetInt ("Item2Level",PlayerPrefs.GetInt ("Item2Level")+1);
				gamingSound.Play ();
			}
			if (hit.collider .name == "Item3" & PlayerPrefs .GetInt("Money")>=PlayerPrefs .GetInt("Item3Cost")) {
				PlayerPrefs.SetInt ("Money",PlayerPrefs.GetInt ("Money")-PlayerPrefs .GetInt("Item3Cost"));
				PlayerPrefs.SetInt ("Item3Cost",PlayerPrefs .GetInt("Item3Cost")*10);
				// Same stepping as g1Item: 0.9 on the first purchase, then 0.1 less per level.
				if (PlayerPrefs.GetFloat ("j1Item")==0)
					PlayerPrefs.SetFloat ("j1Item",0.9f);
				else PlayerPrefs.SetFloat ("j1Item",PlayerPrefs.GetFloat ("j1Item")-0.1f);
				PlayerPrefs.SetInt ("Item3Level",PlayerPrefs.GetInt ("Item3Level")+1);
				gamingSound.Play ();
			}
			if (hit.collider .name == "Item4" & PlayerPrefs .GetInt("Money")>=PlayerPrefs .GetInt("Item4Cost")) {
				PlayerPrefs.SetInt ("Money",PlayerPrefs.GetInt ("Money")-PlayerPrefs .GetInt("Item4Cost"));
				PlayerPrefs.SetInt ("Item4Cost",PlayerPrefs .GetInt("Item4Cost")*10);
				// Same stepping as Item2ExpBoost, applied to the money boost key.
				if (PlayerPrefs.GetFloat ("Item4MoneyBoost")<1)PlayerPrefs.SetFloat ("Item4MoneyBoost",1.2f);
				else
					PlayerPrefs.SetFloat ("Item4MoneyBoost",PlayerPrefs.GetFloat ("Item4MoneyBoost")+0.2f);
				PlayerPrefs.SetInt ("Item4Level",PlayerPrefs.GetInt ("Item4Level")+1);
				gamingSound.Play ();
			}
			if (hit.collider .name == "Item5" & PlayerPrefs .GetInt("Money")>=PlayerPrefs .GetInt("Item5Cost")) {
				PlayerPrefs.SetInt ("Money",PlayerPrefs.GetInt ("Money")-PlayerPrefs .GetInt("Item5Cost"));
				PlayerPrefs.SetInt ("Item5Cost",PlayerPrefs .GetInt("Item5Cost")*10);
				// Item5 grants one skill point per purchase instead of changing a multiplier.
				PlayerPrefs.SetInt ("SkillPoints",PlayerPrefs .GetInt("SkillPoints")+1);
				PlayerPrefs.SetInt ("Item5Level",PlayerPrefs.GetInt ("Item5Level")+1);
				gamingSound.Play ();
			}
			// Jobs follow the gaming pattern but use their own Job flags, Jstarttime keys and
			// buySkillSound. Every job, including the first, needs a CharacterLevel: 5, 10, 15,
			// 20, 25 and 30 in turn.
			if (hit.collider .name == "JobButton1" & PlayerPrefs .GetInt ("Job1")==0 & PlayerPrefs .GetInt ("Friends") >= 1 & PlayerPrefs.GetInt ("Energy")>=10 & PlayerPrefs.GetInt("CharacterLevel") >=5) {
				PlayerPrefs.SetInt ("Job1", 1);
				PlayerPrefs.SetInt ("Friends", PlayerPrefs.GetInt ("Friends") - 1);
				startTime = System.DateTime.Now;
				PlayerPrefs.SetString ("Jstarttime1", startTime.ToBinary ().ToString ());
				PlayerPrefs.SetInt ("Energy",PlayerPrefs.GetInt("Energy")-10);
				buySkillSound.Play ();
			}
			if (hit.collider .name == "JobButton2" & PlayerPrefs .GetInt ("Job2")==0 & PlayerPrefs .GetInt ("Friends") >= 1 & PlayerPrefs.GetInt ("Energy")>=20 & PlayerPrefs.GetInt("CharacterLevel") >=10) {
				PlayerPrefs.SetInt ("Job2", 1);
				PlayerPrefs.SetInt ("Friends", PlayerPrefs.GetInt ("Friends") - 1);
				startTime = System.DateTime.Now;
				PlayerPrefs.SetString ("Jstarttime2", startTime.ToBinary ().ToString ());
				PlayerPrefs.SetInt ("Energy",PlayerPrefs.GetInt("Energy")-20);
				buySkillSound.Play ();
			}
			if (hit.collider .name == "JobButton3" & PlayerPrefs .GetInt ("Job3")==0 & PlayerPrefs .GetInt ("Friends") >= 2 & PlayerPrefs.GetInt ("Energy")>=40 & PlayerPrefs.GetInt("CharacterLevel") >=15) {
				PlayerPrefs.SetInt ("Job3", 1);
				PlayerPrefs.SetInt ("Friends", PlayerPrefs.GetInt ("Friends") - 2);
				startTime = System.DateTime.Now;
				PlayerPrefs.SetString ("Jstarttime3", startTime.ToBinary ().ToString ());
				PlayerPrefs.SetInt ("Energy",PlayerPrefs.GetInt("Energy")-40);
				buySkillSound.Play ();
			}
			if (hit.collider .name == "JobButton4" & PlayerPrefs .GetInt ("Job4")==0 & PlayerPrefs .GetInt ("Friends") >= 2 & PlayerPrefs.GetInt ("Energy")>=60 & PlayerPrefs.GetInt("CharacterLevel") >=20) {
				PlayerPrefs.SetInt ("Job4", 1);
				PlayerPrefs.SetInt ("Friends", PlayerPrefs.GetInt ("Friends") - 2);
				startTime = System.DateTime.Now;
				PlayerPrefs.SetString ("Jstarttime4", startTime.ToBinary ().ToString ());
				PlayerPrefs.SetInt ("Energy",PlayerPrefs.GetInt("Energy")-60);
				buySkillSound.Play ();
			}
			if (hit.collider .name == "JobButton5" & PlayerPrefs .GetInt ("Job5")==0 & PlayerPrefs .GetInt ("Friends") >= 3 & PlayerPrefs.GetInt ("Energy")>=100 & PlayerPrefs.GetInt("CharacterLevel") >=25) {
				PlayerPrefs.SetInt ("Job5", 1);
				PlayerPrefs.SetInt ("Friends", PlayerPrefs.GetInt ("Friends") - 3);
				startTime = System.DateTime.Now;
				PlayerPrefs.SetString ("Jstarttime5", startTime.ToBinary ().ToString ());
				PlayerPrefs.SetInt ("Energy",PlayerPrefs.GetInt("Energy")-100);
				buySkillSound.Play ();
			}
			if (hit.collider .name == "JobButton6" & PlayerPrefs .GetInt ("Job6")==0 & PlayerPrefs .GetInt ("Friends") >= 3 & PlayerPrefs.GetInt ("Energy")>=120 & PlayerPrefs.GetInt("CharacterLevel") >=30) {
				PlayerPrefs.SetInt ("Job6", 1);
				PlayerPrefs.SetInt ("Friends", PlayerPrefs.GetInt ("Friends") - 3);
				startTime = System.DateTime.Now;
				PlayerPrefs.SetString ("Jstarttime6", startTime.ToBinary ().ToString ());
				PlayerPrefs.SetInt ("Energy",PlayerPrefs.GetInt("Energy")-120);
				buySkillSound.Play ();
			}
			// A skill activity starts on a click on it, once unlocked and affordable, and runs until
			// its own Upgrading charges the energy cost and clears the flag.
			SkillActivities skill = hit.collider .GetComponent (typeof(SkillActivities)) as SkillActivities;
			// & binds tighter than &&, so this reads as skill != null && (all three checks). A
			// collider without SkillActivities stops at the null test before any key lookup.
			if (skill != null && PlayerPrefs .GetInt (skill.upgrading)==0 & PlayerPrefs.GetInt (skill.unlockItemLevel) >=skill.unlockLevel & PlayerPrefs.GetInt ("Energy")>=skill.engyCost) {
				PlayerPrefs.SetInt (skill.upgrading, 1);
				startTime = System.DateTime.Now;
				// The SkillActivities component supplies the key names, so each skill object
				// chooses its own flag, unlock key and start-time key.
				PlayerPrefs.SetString (skill.starttimeName, startTime.ToBinary ().ToString ());
				buySkillSound.Play ();
			}
			// Attribute points work as follows: Attr1 costs 1 point for +10 EnergyMax, Attr2 costs
			// 1 point for +1 EnergyRegen, Attr3 costs 3 points for a friend, Attr4 costs 1 point
			// for cheaper items, and Attr5 costs 2 points to double TapValue. Each AttrN key
			// counts its own purchases.
			if (hit.collider .name == "Attr1" & PlayerPrefs.GetInt("SkillPoints")>=1) {
				PlayerPrefs.SetInt ("EnergyMax",PlayerPrefs .GetInt ("EnergyMax")+10);
				PlayerPrefs.SetInt ("SkillPoints",PlayerPrefs .GetInt ("SkillPoints")-1);
				PlayerPrefs.SetInt ("Attr1",PlayerPrefs .GetInt ("Attr1")+1);
				buySkillSound.Play ();
			}
			if (hit.collider .name == "Attr2" & PlayerPrefs.GetInt("SkillPoints")>=1) {
				PlayerPrefs.SetInt ("EnergyRegen",PlayerPrefs .GetInt ("EnergyRegen")+1);
				PlayerPrefs.SetInt ("SkillPoints",PlayerPrefs .GetInt ("SkillPoints")-1);
				PlayerPrefs.SetInt ("Attr2",PlayerPrefs .GetInt ("Attr2")+1);
				buySkillSound.Play ();
			}
			if (hit.collider .name == "Attr3" & PlayerPrefs.GetInt("SkillPoints")>=3) {
				// A friend raises both the available Friends count and the MaxPeople total.
				PlayerPrefs.SetInt ("Friends",PlayerPrefs .GetInt ("Friends")+1);
				PlayerPrefs.SetInt ("MaxPeople",PlayerPrefs .GetInt ("MaxPeople")+1);
				PlayerPrefs.SetInt ("SkillPoints",PlayerPrefs .GetInt ("SkillPoints")-3);
				PlayerPrefs.SetInt ("Attr3",PlayerPrefs .GetInt ("Attr3")+1);
				buySkillSound.Play ();
			}
			if (hit.collider .name == "Attr4" & PlayerPrefs.GetInt("SkillPoints")>=1) {
				PlayerPrefs.SetInt ("SkillPoints",PlayerPrefs .GetInt ("SkillPoints")-1);
				PlayerPrefs.SetInt ("Attr4",PlayerPrefs .GetInt ("Attr4")+1);
				// Each cost is cut by 5 percent and truncated, so 1000 becomes 950 and 15 becomes
				// 14 (from 14.25). Later purchases still multiply the reduced cost by 10.
				PlayerPrefs.SetInt("Item1Cost",(int)(PlayerPrefs.GetInt("Item1Cost")*0.95f));
				PlayerPrefs.SetInt("Item2Cost",(int)(PlayerPrefs.GetInt("Item2Cost")*0.95f));
				PlayerPrefs.SetInt("Item3Cost",(int)(PlayerPrefs.GetInt("Item3Cost")*0.95f));
				PlayerPrefs.SetInt("Item4Cost",(int)(PlayerPrefs.GetInt("Item4Cost")*0.95f));
				PlayerPrefs.SetInt("Item5Cost",(int)(PlayerPrefs.GetInt("Item5Cost")*0.95f));
				buySkillSound.Play ();
			}
			if (hit.collider .name == "Attr5" & PlayerPrefs.GetInt("SkillPoints")>=2) {
				// Doubling compounds, so TapValue goes 1, 2, 4, 8 over three purchases; a value of
				// 0 stays 0.
				PlayerPrefs.SetInt ("TapValue",PlayerPrefs .GetInt ("TapValue")*2);
				PlayerPrefs.SetInt ("SkillPoints",PlayerPrefs .GetInt ("SkillPoints")-2);
				PlayerPrefs.SetInt ("Attr5",PlayerPrefs .GetInt ("Attr5")+1);
				buySkillSound.Play ();
			}
			if (hit.collider .name == "TapButton") {
				// Exp is a float key while TapValue is an int, so each tap adds a whole number to
				// a float total.
				PlayerPrefs.SetFloat ("Exp",PlayerPrefs.GetFloat ("Exp")+PlayerPrefs.GetInt ("TapValue"));
				PlayerPrefs.SetInt("TapsTotal",PlayerPrefs.GetInt("TapsTotal")+1);
				// Stopping the animation and the sound before playing them restarts both from the
				// beginning on rapid taps.
				hit.collider.animation.Stop ();
				clickSound.Stop ();
				if (PlayerPrefs.GetInt ("SoundControl") == 0)
					clickSound.Play ();
				hit.collider.animation.Play ();
				// Takes the first free label, shows "+TapValue" on it for half a second, then
				// frees it. If all 10 are busy, no label appears, but the Exp gain has already
				// been saved.
				for (int x =0;x<10;x++){
					if (!differenceBool[x]){
						differenceBool[x]=true;
						differenceText[x].animation.Play ();
						(differenceText[x].GetComponent(typeof(TextMesh))as TextMesh).text="+"+ PlayerPrefs.GetInt ("TapValue").ToString();
						// After the wait the coroutine resumes through the remaining checks. So
						// for a tap, the Help and Achievements panels are parked half a second
						// later rather than at once.
						yield return new WaitForSeconds(0.5f);
						differenceBool[x]=false;
						break;
					}
				}
				
			}
			// Buttons 1 to 5 and ShopButton move the character along x, keeping y and z fixed.
			if (hit.collider .name == "Button1")characterDude.transform .position =new Vector3(-1.427f,1.43f,-8.579f);
			if (hit.collider .name == "Button2")characterDude.transform .position =new Vector3(-0.019f,1.43f,-8.579f);
			if (hit.collider .name == "Button3")characterDude.transform .position =new Vector3(1.423f,1.43f,-8.579f);
			if (hit.collider .name == "Button4")characterDude.transform .position =new Vector3(2.86f,1.43f,-8.579f);
			if (hit.collider .name == "Button5")characterDude.transform .position =new Vector3(-2.624f,1.43f,-8.579f);
			// Help moves its panel into place; a hit on any other collider parks it at (0, 10, 0),
			// so clicking elsewhere closes help.
			if (hit.collider .name == "Help") helpParent .transform.position =new Vector3(-1.536668f,1.201625f,-10.1016f);
			else if (hit.collider.name != "Help")helpParent.transform .position =new Vector3(0,10,0);
			// Opening sets a position relative to the parent, while any other hit writes a world
			// position at y 10.
			if (hit.collider .name == "Achievements") acheievements .transform.localPosition =new Vector3(0.02f,-1.4f,-2.39f);
			else if (hit.collider.name != "Achievements")acheievements.transform .position =new Vector3(-0.035f,10,-9.401f);
			if (hit.collider .name == "ShopButton")characterDude.transform .position =new Vector3(4.26f,1.43f,-8.579f);
			// Gem purchases: 20 gems refill Energy to EnergyMax, 50 add a friend, 20 give money
			// and 100 reset skills.
			if (hit.collider .name == "FullEnergy"& PlayerPrefs .GetInt ("Gems")>=20) {
				PlayerPrefs.SetInt("Gems",PlayerPrefs .GetInt("Gems")-20);
				PlayerPrefs .SetInt ("Energy",PlayerPrefs.GetInt ("EnergyMax"));
				gamingSound .Play ();
			}
			if (hit.collider .name == "AddFriend"& PlayerPrefs .GetInt ("Gems")>=50) {
				PlayerPrefs.SetInt("Gems",PlayerPrefs .GetInt("Gems")-50);
				PlayerPrefs .SetInt ("Friends",PlayerPrefs .GetInt ("Friends")+1);
				PlayerPrefs.SetInt ("MaxPeople",PlayerPrefs .GetInt ("MaxPeople")+1);
				// Applies the same three changes as the Attr3 branch, paid in gems instead of
				// skill points.
				PlayerPrefs.SetInt ("Attr3",PlayerPrefs .GetInt ("Attr3")+1);
				gamingSound .Play ();
			}
			if (hit.collider .name == "GetMoney"& PlayerPrefs .GetInt ("Gems")>=20) {
				PlayerPrefs.SetInt("Gems",PlayerPrefs .GetInt("Gems")-20);
				// The money gained scales with level, so at CharacterLevel 7 this adds 700.
				PlayerPrefs .SetInt ("Money",PlayerPrefs .GetInt ("Money")+PlayerPrefs .GetInt("CharacterLevel")*100);
				gamingSound .Play ();
			}
			if (hit.collider .name == "SkillReset"& PlayerPrefs .GetInt ("Gems")>=100) {
				PlayerPrefs.SetInt("Gems",PlayerPrefs .GetInt("Gems")-100);
				// The refund adds Attr1 + Attr2 + Attr4 + 2·Attr5 + 3·Friends to the current
				// points. For example, 0 points with Attr1 2, Attr2 1, Friends 3, Attr4 1 and
				// Attr5 1 gives 2+1+9+1+2 = 15.
				PlayerPrefs.SetInt("SkillPoints",PlayerPrefs.GetInt("SkillPoints")+PlayerPrefs.GetInt("Attr1")+PlayerPrefs.GetInt("Attr2")+PlayerPrefs.GetInt("Friends")*3+PlayerPrefs.GetInt("Attr4")+PlayerPrefs.GetInt("Attr5")*2);
				PlayerPrefs.SetInt("Attr5",0);
				PlayerPrefs.SetInt("Attr4",0);
				// Attr3 and MaxPeople both take MaxPeople − Friends before Friends is zeroed, so
				// the order matters. With MaxPeople 5 and Friends 3 both end at 2, but zeroing
				// Friends first would leave them at 5.
				PlayerPrefs.SetInt("Attr3",PlayerPrefs.GetInt("MaxPeople")-PlayerPrefs.GetInt("Friends"));
				PlayerPrefs.SetInt("Attr2",0);
				PlayerPrefs.SetInt("Attr1",0);
				PlayerPrefs.SetInt("MaxPeople",PlayerPrefs.GetInt("MaxPeople")-PlayerPrefs.GetInt("Friends"));
				PlayerPrefs.SetInt ("Friends",0);
				// Energy, EnergyMax, EnergyRegen and TapValue return to 100, 100, 1 and 1; item
				// costs are left as they are.
				PlayerPrefs.SetInt ("EnergyMax",100);
				PlayerPrefs.SetInt ("Energy",100);
				PlayerPrefs.SetInt ("EnergyRegen",1);
				PlayerPrefs.SetInt ("TapValue",1);
				gamingSound .Play ();
			}
			if (hit.collider .name == "Rate Us"& PlayerPrefs .GetInt ("HaveRated")==0) {
				Application.OpenURL ("market://details?id=com.example.tapgame");
				// HaveRated is saved before the wait, so a second tap within that second opens
				// nothing more. Update shows the completed mark from that flag. The reward is
				// granted one second after the store page opens.
				PlayerPrefs.SetInt("HaveRated",1);
				yield return new WaitForSeconds(1);
				PlayerPrefs.SetInt("Gems",PlayerPrefs.GetInt("Gems")+20);
			}
			if (hit.collider .name == "CloseAds") {
				// Disables both the banner sprite and its collider, so the hidden banner stops
				// catching raycasts. Nothing is written to PlayerPrefs here.
				noAds.enabled =false;
				noAdsColl.enabled =false;
			}
			// Flips between 0 (sound on) and 1 (sound off) and mirrors the new value on
			// soundObject, as Start does at load.
			if (hit.collider .name == "SoundControl") 
				if (PlayerPrefs .GetInt ("SoundControl")==0) {
					soundObject.SetActive (false);
					PlayerPrefs.SetInt ("SoundControl",1);
				} else {
					soundObject.SetActive (true);
					PlayerPrefs.SetInt ("SoundControl",0);
				}
		}
				}

	public virtual void Main ()
	{
	}
	
}
