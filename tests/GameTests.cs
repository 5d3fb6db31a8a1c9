/*
 * Tests the game end to end through the same scene the example builds, reading results from
 * PlayerPrefs and from the objects Scene names owner/field. Host, Input and PlayerPrefs are
 * static, which is why tests run one at a time. Each test starts from an empty store and a first
 * launch, then sets keys, taps objects by name, runs frames and asserts on stored values, texts,
 * colours, renderers, colliders and sounds. Launch can rebuild the scene over the current store to
 * play a restart.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scene as the program builds it, from a first launch; a start time
// stored earlier stands in for waiting on the wall clock.
public class GameTests
{
	public GameTests()
	{
		// The store is emptied before the launch, so that launch sees no saved keys and seeds its
		// starting values.
		PlayerPrefs.DeleteAll();
		Launch();
	}

	// A start of the game over the saved PlayerPrefs.
	static void Launch()
	{
		Scene.Build();
		// These frames let Awake and Start run on the first frame and Update run on the rest,
		// before any test step begins.
		Host.Run(0.2f);
	}

	static void Tap(string name)
	{
		// The button stays down for one frame only; Frame clears it after the Updates, so each
		// call is a single press. A name that matches no object makes no press.
		Host.Click(name);
		Host.Frame(0.05f);
	}

	/// <summary>
	/// Find returns null for an unknown name, so a wrong name fails the test with a
	/// NullReferenceException instead of a failed assertion.
	/// </summary>
	static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
	static string Text(string name) => Get<TextMesh>(name).text;
	static Color Shade(string name) => Get<TextMesh>(name).color;
	static int Int(string key) => PlayerPrefs.GetInt(key);
	static float Float(string key) => PlayerPrefs.GetFloat(key);
	static int[] Ints(params string[] keys) => keys.Select(Int).ToArray();
	static bool Playing(string name) => Get<AudioSource>(name).isPlaying;
	static Vector3 At(string name) => GameObject.Find(name).transform.position;

	static void Ago(string key, double seconds)
	{
		// The start time is stored as DateTime.ToBinary in text form, set that many seconds before
		// now.
		PlayerPrefs.SetString(key, DateTime.Now.AddSeconds(-seconds).ToBinary().ToString());
	}

	[Fact]
	public void FirstLaunchSeedsTheStartAndALaterLaunchKeepsProgress()
	{
		Assert.Equal(new[] { 100, 100, 1, 1, 1, 5 }, Ints("Energy", "EnergyMax", "Friends", "CharacterLevel", "QuestsNeeded", "LevelNeeded"));
		Assert.Equal(new[] { 20, 30, 20, 30, 50 }, Ints("Item1Cost", "Item2Cost", "Item3Cost", "Item4Cost", "Item5Cost"));
		Assert.Equal(new[] { 100f, 10f }, new[] { Float("TapsNeeded"), Float("moneyNeeded") });
		Assert.Equal(new[] { "100", "/ 100", "1", "Level : 1" }, new[] { Text("Character/energyText"), Text("Character/maxEnergy"), Text("Character/peopleText"), Text("Character/levelText") });
		Assert.True(Get<SpriteRenderer>("Character/startHelp").enabled);
		// Setting Money and relaunching without DeleteAll shows that the second Start reads the
		// saved value instead of seeding again.
		PlayerPrefs.SetInt("Money", 50);
		Launch();
		Assert.Equal("50", Text("Character/moneyText"));
		Assert.False(Get<SpriteRenderer>("Character/startHelp").enabled);
		Assert.False(Get<Collider>("Character/startHelpCollider").enabled);
	}

	[Fact]
	public void TapAddsTapValueToExpAndShowsTheLabelWithItsSoundOnlyWithSoundOn()
	{
		PlayerPrefs.SetInt("TapValue", 2);
		Tap("TapButton");
		Assert.Equal(2f, Float("Exp"));
		Assert.Equal(1, Int("TapsTotal"));
		Assert.Equal("+2", Text("Master2/differenceText0"));
		Assert.True(Playing("Master2/clickSound"));
		Tap("SoundControl");
		Tap("TapButton");
		Assert.False(Playing("Master2/clickSound"));
		// The first label is still busy, so the next one shows.
		Assert.Equal("+2", Text("Master2/differenceText1"));
	}

	[Fact]
	public void LevelUpGivesAPointCarriesTheSurplusAndRaisesTheThreshold()
	{
		// Exp 12 is expected to leave 2 over at level 2, so the first threshold is 10. The next
		// thresholds, 30 and then 432 from 270, are 3 times and 1.6 times the one before.
		PlayerPrefs.SetFloat("Exp", 12);
		Host.Run(0.1f);
		Assert.Equal(new[] { 2, 1 }, Ints("CharacterLevel", "SkillPoints"));
		Assert.Equal(new[] { 2f, 30f }, new[] { Float("Exp"), Float("ExpToLevel") });
		PlayerPrefs.SetInt("CharacterLevel", 4);
		PlayerPrefs.SetFloat("ExpToLevel", 270);
		PlayerPrefs.SetFloat("Exp", 270);
		Host.Run(0.1f);
		Assert.Equal(5, Int("CharacterLevel"));
		Assert.Equal(432, Float("ExpToLevel"), 3);
	}

	[Fact]
	public void EnergyRefillResumesAfterARestartAndAddsRegenForEachWhole300Seconds()
	{
		PlayerPrefs.SetInt("Energy", 50);
		Host.Run(0.1f);
		Assert.Equal(1, Int("Regening"));
		// 650 seconds contain two whole 300-second steps, so Energy 50 gains 2 and becomes 52.
		Ago("ManaReg", 650);
		Launch();
		Assert.Equal(52, Int("Energy"));
	}

	[Fact]
	public void GamingSessionTakesFriendsAndEnergyAndPaysBoostedExp()
	{
		// Two taps lead to one start: Friends drops from 1 to 0 and Energy from 100 to 90, the
		// tile's energyCost of 10.
		Tap("GamingButton1");
		Tap("GamingButton1");
		Assert.Equal(new[] { 1, 0, 90 }, Ints("Gaming1", "Friends", "Energy"));
		Assert.True(Playing("Master2/gamingSound"));
		PlayerPrefs.SetFloat("Item2ExpBoost", 1.2f);
		// The tile keeps the start time it has read; moving it back stands in for waiting.
		Get<Gaming>("GamingButton1").startTime = DateTime.Now.AddSeconds(-21);
		// 21 seconds exceeds the tile's 20-second duration, and the reward of 5 times the 1.2
		// boost gives Exp 6.
		Host.Run(0.1f);
		Assert.Equal(new[] { 0, 1, 1 }, Ints("Gaming1", "Friends", "QuestsCompleted"));
		Assert.Equal(6f, Float("Exp"));
	}

	[Fact]
	public void JobTakesFriendsAndEnergyAndPaysBoostedMoney()
	{
		// Level 5 meets JobButton1's unlock level. The job's pay of 10 times 1.2 gives 12, once
		// the 31 seconds exceed its 30-second duration.
		PlayerPrefs.SetInt("CharacterLevel", 5);
		Tap("JobButton1");
		Tap("JobButton1");
		Assert.Equal(new[] { 1, 0, 90 }, Ints("Job1", "Friends", "Energy"));
		PlayerPrefs.SetFloat("Item4MoneyBoost", 1.2f);
		Get<Job>("JobButton1").startTime = DateTime.Now.AddSeconds(-31);
		Host.Run(0.1f);
		Assert.Equal(new[] { 0, 1, 12, 12 }, Ints("Job1", "Friends", "Money", "moneyEarnt"));
	}

	[Fact]
	public void ShopItemsRaiseThePriceTenfoldAndDoTheirEffect()
	{
		PlayerPrefs.SetInt("Money", 1650);
		// The first round spends 20 + 30 + 20 + 30 + 50 = 150. The second round spends ten times
		// that, 1500, which uses up all 1650.
		foreach (int n in new[] { 1, 2, 3, 4, 5, 1, 2, 3, 4, 5 }) Tap("Item" + n);
		Assert.Equal(new[] { 0, 2000, 3000, 2000, 3000, 5000, 2 }, Ints("Money", "Item1Cost", "Item2Cost", "Item3Cost", "Item4Cost", "Item5Cost", "SkillPoints"));
		Assert.Equal(new[] { 0.8, 1.4, 0.8, 1.4 }, new[] { "g1Item", "Item2ExpBoost", "j1Item", "Item4MoneyBoost" }.Select(k => Math.Round(Float(k), 3)));
		Host.Run(0.3f);
		// The 20-second duration times g1Item 0.8 gives the 16 seconds shown.
		Assert.Equal("/16s", Text("GamingButton1/timeText2"));
		Assert.Equal(("2K", Color.red), (Text("Item1/CostText"), Shade("Item1/CostText")));
		Assert.True(Get<Renderer>("Item1/greyCross").enabled);
		Assert.Equal("dot2", Get<SpriteRenderer>("Item1/bgSprite").sprite.name);
		PlayerPrefs.SetInt("Money", 2000);
		// At level 5 the label shows MAX in black, even though Money now covers the 2000 cost.
		PlayerPrefs.SetInt("Item1Level", 5);
		Host.Run(0.3f);
		Assert.Equal(("MAX", Color.black), (Text("Item1/CostText"), Shade("Item1/CostText")));
		Assert.False(Get<Renderer>("Item1/greyCross").enabled);
	}

	[Fact]
	public void AttributesSpendSkillPointsForTheirEffects()
	{
		// 8 points cover exactly the per-attribute costs 1 + 1 + 3 + 1 + 2, leaving 0.
		PlayerPrefs.SetInt("SkillPoints", 8);
		foreach (int n in new[] { 1, 2, 3, 4, 5 }) Tap("Attr" + n);
		Assert.Equal(new[] { 0, 110, 2, 2, 2, 2 }, Ints("SkillPoints", "EnergyMax", "EnergyRegen", "Friends", "MaxPeople", "TapValue"));
		// Each cost is the first-launch price times 0.95, cut to a whole number: 20 gives 19, 30
		// gives 28 and 50 gives 47.
		Assert.Equal(new[] { 19, 28, 19, 28, 47 }, Ints("Item1Cost", "Item2Cost", "Item3Cost", "Item4Cost", "Item5Cost"));
		Host.Run(0.3f);
		Assert.Equal(("1", Color.red), (Text("Attr3/totalPointsText"), Shade("Attr3/requiredPointsText")));
		Assert.True(Get<Renderer>("Attr3/greyCross").enabled);
	}

	[Fact]
	public void GemShopSpendsGemsAndItsTextsTurnRedBelowThem()
	{
		// The 190 gems go on four purchases: FullEnergy 20, AddFriend 50, GetMoney 20 and
		// SkillReset 100. These are one more than each refusal threshold in the theory below.
		PlayerPrefs.SetInt("Gems", 190);
		PlayerPrefs.SetInt("Energy", 50);
		PlayerPrefs.SetInt("Attr1", 2);
		PlayerPrefs.SetInt("Attr5", 1);
		PlayerPrefs.SetInt("TapValue", 4);
		Host.Run(0.1f);
		Assert.Equal(Color.white, Shade("Character/shopSkillReset"));
		Tap("FullEnergy");
		Assert.Equal(100, Int("Energy"));
		Tap("AddFriend");
		Tap("GetMoney");
		Tap("SkillReset");
		// Refund: Attr1 2 + Attr5 1 x 2 + Friends 2 x 3.
		Assert.Equal(new[] { 0, 100, 10, 0, 0, 0, 0, 0, 1 }, Ints("Gems", "Money", "SkillPoints", "Friends", "MaxPeople", "Attr3", "Attr1", "Attr5", "TapValue"));
		Host.Run(0.1f);
		// With 0 gems left, every gem-shop text turns red.
		Assert.All(new[] { "shopEnergy", "shopFriend", "shopMoney", "shopSkillReset" }, t => Assert.Equal(Color.red, Shade("Character/" + t)));
	}

	[Fact]
	public void AchievementsGiveGemsAndRaiseTheGoals()
	{
		PlayerPrefs.SetInt("QuestsCompleted", 1);
		PlayerPrefs.SetInt("moneyEarnt", 10);
		PlayerPrefs.SetInt("TapsTotal", 100);
		PlayerPrefs.SetInt("CharacterLevel", 5);
		Host.Run(2f);
		Assert.Equal(new[] { 20, 10, 10 }, Ints("Gems", "QuestsNeeded", "LevelNeeded"));
		Assert.Equal(new[] { 100f, 1000f }, new[] { Float("moneyNeeded"), Float("TapsNeeded") });
		Assert.Equal(("100", "/1000"), (Text("AchievementsPanel/taps"), Text("AchievementsPanel/tapsNeeded")));
	}

	[Fact]
	public void ButtonsMoveTheViewAndPanelsCloseOnAnyOtherTap()
	{
		// Each button sets characterDude to its own x, with y and z unchanged.
		var x = new[] { -1.427f, -0.019f, 1.423f, 2.86f, -2.624f, 4.26f };
		var names = new[] { "Button1", "Button2", "Button3", "Button4", "Button5", "ShopButton" };
		for (int i = 0; i < 6; i++)
		{
			Tap(names[i]);
			Assert.Equal(new Vector3(x[i], 1.43f, -8.579f), At("Master2/characterDude"));
		}
		Tap("Help");
		Assert.Equal(new Vector3(-1.536668f, 1.201625f, -10.1016f), At("Master2/helpParent"));
		// Opening Achievements moves the help panel out to y 10, and tapping Button1 then moves
		// the achievements panel away as well.
		Tap("Achievements");
		Assert.Equal(new Vector3(0, 10, 0), At("Master2/helpParent"));
		Assert.Equal(new Vector3(0.02f, -1.4f, -2.39f), At("AchievementsPanel"));
		Tap("Button1");
		Assert.Equal(new Vector3(-0.035f, 10, -9.401f), At("AchievementsPanel"));
	}

	[Fact]
	public void RateUsOpensTheStoreAndGivesGemsOnceASecondLater()
	{
		var before = Console.Out;
		var output = new StringWriter();
		// OpenURL writes to Console, so the output is captured only around this tap.
		Console.SetOut(output);
		Tap("Rate Us");
		Console.SetOut(before);
		Assert.Contains("OpenURL market://details?id=com.example.tapgame", output.ToString());
		Assert.Equal(0, Int("Gems"));
		Assert.True(Get<SpriteRenderer>("Master2/ratingCompleted").enabled);
		Host.Run(1.1f);
		Assert.Equal(new[] { 1, 20 }, Ints("HaveRated", "Gems"));
		Assert.True(Get<SpriteRenderer>("Master2/ratingCompleted").enabled);
		// HaveRated is already 1, so a second rating leaves Gems at 20.
		Tap("Rate Us");
		Host.Run(1.1f);
		Assert.Equal(20, Int("Gems"));
	}

	[Fact]
	public void CloseAdsHidesTheBannerAndItsCollider()
	{
		Tap("CloseAds");
		Assert.False(Get<SpriteRenderer>("Master2/noAds").enabled);
		Assert.False(Get<Collider>("Master2/noAdsColl").enabled);
	}

	[Fact]
	public void SoundControlMutesIsSavedAndAStartAppliesIt()
	{
		Tap("SoundControl");
		Assert.Equal((1, false), (Int("SoundControl"), GameObject.Find("Master2/soundObject").activeSelf));
		Launch();
		Assert.False(GameObject.Find("Master2/soundObject").activeSelf);
		Tap("SoundControl");
		Assert.Equal((0, true), (Int("SoundControl"), GameObject.Find("Master2/soundObject").activeSelf));
	}

	// Completes both without a boost, so this also holds the unboosted rewards.
	[Fact]
	public void RunningSessionAndJobResumeAfterARestartAndComplete()
	{
		PlayerPrefs.SetInt("CharacterLevel", 5);
		PlayerPrefs.SetInt("Friends", 2);
		Tap("GamingButton1");
		Tap("JobButton1");
		// Backdating past the 20 and 30 second durations makes the relaunch finish both: Exp 5
		// unboosted and Money 10. Each releases its friend, so Friends returns to 2.
		Ago("Gstarttime1", 21);
		Ago("Jstarttime1", 31);
		Launch();
		Assert.Equal(new[] { 0, 0, 2, 10 }, Ints("Gaming1", "Job1", "Friends", "Money"));
		Assert.Equal(5f, Float("Exp"));
	}

	[Fact]
	public void SkillActivityStartsOnAClickAndPaysOnceItsDurationHasPassed()
	{
		PlayerPrefs.SetInt("CharacterLevel", 2);
		Tap("SkillActivity");
		Tap("SkillActivity");
		Assert.Equal(new[] { 1, 100 }, Ints("SkillRunning", "Energy"));
		Assert.True(Playing("Master2/buySkillSound"));
		// 16 seconds exceeds NextLevelExp 15, the value Scene sets. The pay of 5 to 9 matches
		// minmoney 5 and a maximum of 10 excluded.
		Ago("SkillStartTime", 16);
		Host.Run(0.6f);
		Assert.InRange(Int("Money"), 5, 9);
		Assert.Equal(new[] { 0, 90 }, Ints("SkillRunning", "Energy"));
		Assert.Equal(new[] { 2f, 3f }, new[] { Float("Exp"), Float("SkillExp") });
		Assert.True(Get<Collider>("SkillActivity").enabled);
	}

	// Each case leaves one condition unmet, so the tap changes nothing of what it would spend.
	[Theory]
	[InlineData("GamingButton2", "Friends", 0, "Energy")]
	[InlineData("GamingButton2", "Energy", 19, "Energy")]
	[InlineData("GamingButton2", "CharacterLevel", 4, "Energy")]
	[InlineData("JobButton2", "Friends", 0, "Energy")]
	[InlineData("JobButton2", "Energy", 19, "Energy")]
	[InlineData("JobButton2", "CharacterLevel", 9, "Energy")]
	[InlineData("SkillActivity", "CharacterLevel", 1, "Energy")]
	[InlineData("SkillActivity", "Energy", 9, "Energy")]
	[InlineData("Item1", "Money", 19, "Money")]
	[InlineData("Attr1", "SkillPoints", 0, "SkillPoints")]
	[InlineData("Attr3", "SkillPoints", 2, "SkillPoints")]
	[InlineData("Attr5", "SkillPoints", 1, "SkillPoints")]
	[InlineData("FullEnergy", "Gems", 19, "Gems")]
	[InlineData("AddFriend", "Gems", 49, "Gems")]
	[InlineData("GetMoney", "Gems", 19, "Gems")]
	[InlineData("SkillReset", "Gems", 99, "Gems")]
	public void StartOrPurchaseIsRefusedWhenAConditionIsUnmet(string button, string key, int value, string spent)
	{
		// Ample values meet every other condition, so the single key set next is the only one that
		// fails. For example, SkillPoints 2 is below Attr3's cost of 3, and level 9 is below
		// JobButton2's unlock level of 10.
		foreach (var (name, had) in new[] { ("CharacterLevel", 10), ("LevelNeeded", 100), ("Money", 1000), ("SkillPoints", 10), ("Gems", 1000) })
			PlayerPrefs.SetInt(name, had);
		PlayerPrefs.SetInt(key, value);
		int before = Int(spent);
		Tap(button);
		Assert.Equal(before, Int(spent));
	}

	[Theory]
	[InlineData(999, 0, "999")]
	[InlineData(1500, 0, "1.5K")]
	[InlineData(2500000, 0, "2.5M")]
	[InlineData(500, 1.2f, "600")]
	[InlineData(1500, 1.2f, "1.8K")]
	[InlineData(1000000, 1.2f, "1.2M")]
	public void JobTileShowsItsPayPlainOrInKOrM(int pay, float boost, string shown)
	{
		Get<Job>("JobButton1").expEarnt = pay;
		// A boost of 0 shows the plain pay. With 1.2, 1500 becomes 1800 and shows as 1.8K.
		PlayerPrefs.SetFloat("Item4MoneyBoost", boost);
		Host.Run(0.1f);
		Assert.Equal(shown, Text("JobButton1/moneyText"));
	}

	[Theory]
	[InlineData(70, 0.8f, "/56s")]
	[InlineData(61, 0, "/1.0M")]
	[InlineData(3600, 0, "/1.0H")]
	public void GamingTileShowsItsScaledDurationInSecondsMinutesOrHours(int duration, float scale, string shown)
	{
		Get<Gaming>("GamingButton1").duration = duration;
		// 70 seconds times 0.8 shows /56s. With scale 0, 61 seconds shows /1.0M and 3600 shows
		// /1.0H.
		PlayerPrefs.SetFloat("g1Item", scale);
		Host.Run(0.1f);
		Assert.Equal(shown, Text("GamingButton1/timeText2"));
	}

	[Theory]
	[InlineData("Exp", 999, "Character/expText", "999")]
	[InlineData("Exp", 1000, "Character/expText", "1.0K")]
	[InlineData("Exp", 1000000, "Character/expText", "1.0M")]
	[InlineData("ExpToLevel", 1000, "Character/expToLevelText", "/1000")]
	[InlineData("ExpToLevel", 1500, "Character/expToLevelText", "/1.5K")]
	public void HudShowsExpPlainOrInKOrM(string key, float value, string text, string shown)
	{
		// A threshold this high keeps a large Exp from causing a level-up while the text is read.
		PlayerPrefs.SetFloat("ExpToLevel", 10000000);
		PlayerPrefs.SetFloat(key, value);
		Host.Run(0.1f);
		Assert.Equal(shown, Text(text));
	}
}
