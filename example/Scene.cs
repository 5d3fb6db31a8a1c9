/*
 * Builds the scene the game scripts expect, starting from an empty host. Build adds each named
 * object with the components and Inspector values the scripts read, using the tables below for the
 * tiles. It then runs Fill over every behaviour, so each public reference field that is still null
 * gets an object named owner/field, which the tests and the example find by that name. No frame
 * runs here: Awake and Start wait for the next Host.Frame, so every value is set before any script
 * reads it.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the game's scene in code, as the Unity scene holds it: an object for each object the scripts
/// name, with its components and the Inspector values the scripts read. Art is blank sprites.
/// </summary>
public static class Scene
{
	// Per tile, as Master2 charges for the same button: energyCost, peopleReq, unlockLvl; then the
	// duration in seconds and the reward.
	static readonly int[][] gaming = {
		new[] { 10, 1, 0, 20, 5 }, new[] { 20, 1, 5, 60, 25 }, new[] { 30, 1, 8, 300, 100 },
		new[] { 40, 2, 11, 900, 300 }, new[] { 60, 2, 14, 1800, 1000 }, new[] { 80, 2, 17, 3600, 3000 },
		new[] { 100, 3, 20, 7200, 10000 }, new[] { 120, 3, 25, 14400, 30000 }, new[] { 140, 3, 30, 28800, 100000 } };
	static readonly int[][] jobs = {
		new[] { 10, 1, 5, 30, 10 }, new[] { 20, 1, 10, 120, 50 }, new[] { 40, 2, 15, 600, 200 },
		new[] { 60, 2, 20, 1800, 1500 }, new[] { 100, 3, 25, 3600, 5000 }, new[] { 120, 3, 30, 10800, 20000 } };
	static readonly int[] attributePoints = { 1, 1, 3, 1, 2 };
	static readonly string[] buttons = {
		"TapButton", "Button1", "Button2", "Button3", "Button4", "Button5", "ShopButton", "Help", "Achievements",
		"FullEnergy", "AddFriend", "GetMoney", "SkillReset", "Rate Us", "CloseAds", "SoundControl" };

	/// <summary>
	/// The collider is what the name-based Physics.Raycast needs to count a click on this object as
	/// a hit.
	/// </summary>
	static GameObject Button(string name)
	{
		var button = new GameObject(name);
		button.AddComponent<Collider>();
		return button;
	}

	/// <summary>
	/// Gives count sprites named name plus index, so Blank("dot", 6) yields dot0 to dot5, and the
	/// shown sprite name tells which one a script picked.
	/// </summary>
	static Sprite[] Blank(string name, int count)
	{
		return Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();
	}

	public static void Build()
	{
		Host.Clear();
		new GameObject("Character").AddComponent<Character>();
		var master = new GameObject("Master2").AddComponent<Master2>();
		master.acheievements = new GameObject("AchievementsPanel");
		master.acheievements.AddComponent<Acheivements>();
		// Ten labels named Master2/differenceText0 to 9, each given a TextMesh, with a bool array
		// of the same length beside them.
		master.differenceText = Enumerable.Range(0, 10).Select(i => new GameObject("Master2/differenceText" + i)).ToArray();
		foreach (var label in master.differenceText) label.AddComponent<TextMesh>();
		master.differenceBool = new bool[10];
		foreach (var name in buttons) Button(name);
		for (int n = 1; n <= 9; n++)
		{
			var tile = Button("GamingButton" + n).AddComponent<Gaming>();
			// Tile n reads row n - 1, so GamingButton1 costs 10 energy and 1 person, unlocks at
			// level 0, runs 20 seconds and rewards 5.
			int[] v = gaming[n - 1];
			tile.energyCost = v[0]; tile.peopleReq = v[1]; tile.unlockLvl = v[2]; tile.duration = v[3]; tile.expEarnt = v[4];
			// The numbered key names give each tile its own PlayerPrefs entries, such as Gaming1,
			// Gstarttime1 and Gduration1.
			tile.upgradingBool = "Gaming" + n; tile.startTimeText = "Gstarttime" + n; tile.durationFloat = "Gduration" + n;
			tile.proSprite = Blank("pro", 2);
		}
		for (int n = 1; n <= 6; n++)
		{
			var tile = Button("JobButton" + n).AddComponent<Job>();
			int[] v = jobs[n - 1];
			tile.energyCost = v[0]; tile.peopleReq = v[1]; tile.unlockLvl = v[2]; tile.duration = v[3]; tile.expEarnt = v[4];
			tile.upgradingBool = "Job" + n; tile.startTimeText = "Jstarttime" + n; tile.durationFloat = "Jduration" + n;
			tile.proSprite = Blank("pro", 2);
		}
		for (int n = 1; n <= 5; n++)
		{
			var item = Button("Item" + n).AddComponent<Item>();
			item.levelString = "Item" + n + "Level"; item.itemCostString = "Item" + n + "Cost";
			item.dotSprite = Blank("dot", 6);
			var attribute = Button("Attr" + n).AddComponent<Attributes>();
			// Attr n needs attributePoints[n - 1] points, so Attr3 takes 3 and Attr5 takes 2.
			attribute.totalString = "Attr" + n; attribute.requiredPoints = attributePoints[n - 1];
		}
		var skill = Button("SkillActivity").AddComponent<SkillActivities>();
		skill.nameNextLevelExp = "SkillDuration"; skill.nameLevel = "SkillLevel"; skill.nameCurrentExp = "SkillElapsed";
		skill.nameMaxMoney = "SkillMaxMoney"; skill.nameMinMoney = "SkillMinMoney"; skill.namecharacterExpGained = "SkillCharacterExp";
		skill.nameskillExpGained = "SkillExpGained"; skill.starttimeName = "SkillStartTime"; skill.upgrading = "SkillRunning";
		skill.skillMainExp = "SkillExp"; skill.unlockItemLevel = "CharacterLevel"; skill.unlockLevel = 2;
		skill.NextLevelExp = 15; skill.engyCost = 10; skill.minmoney = 5; skill.maxmoney = 10; skill.moneytextString = "5-9";
		skill.characterExpGained = 2; skill.skillExpEarned = 3;
		// ToList takes a snapshot because Fill creates objects, which adds them to Host.objects.
		// The objects Fill creates are therefore not filled in turn.
		foreach (var behaviour in Host.objects.ToList().SelectMany(o => o.GetComponents(typeof(MonoBehaviour)))) Fill(behaviour);
		// This must follow Fill, which is what creates the ratingCompleted object.
		master.ratingCompleted.enabled = false;
	}

	// Gives every reference field still empty an object of its own, named owner/field.
	static void Fill(Component owner)
	{
		// Type.GetFields with no arguments returns public fields only, so private fields are never
		// filled.
		foreach (var field in owner.GetType().GetFields())
		{
			bool component = typeof(Component).IsAssignableFrom(field.FieldType);
			// Fields that already hold a value are kept, as are fields of any type that is neither
			// a Component nor a GameObject.
			if (field.GetValue(owner) != null || !component && field.FieldType != typeof(GameObject)) continue;
			var made = new GameObject(owner.name + "/" + field.Name);
			// A component-typed field gets a new object carrying a component of exactly that type.
			// When that component is a MonoBehaviour, it is also queued for Awake and Start.
			field.SetValue(owner, component ? made.AddComponent(field.FieldType) : made);
		}
	}
}
