/*
 * Checks the game's data classes directly, without loading a level. Each test builds objects from
 * JSON literals through their own ReadJson and asserts on what they compute. Stats builds a
 * Statistics from a score, a best score and leading Item entries. Requirement, Path and NewShop
 * wrap the parsing of missions, tracks and the shop. Some tests write game-wide statics, such as
 * the fixed random seed and the current player with its money and cash.
 */
using LitJson;
using UnityEngine;
using Xunit;

// The rules the jobs rest on, through the game's own data classes.
public class RulesTests
{
	/// <summary>
	/// Item is filled from index 0 in the order given. Entries past aItem keep what a new
	/// Statistics holds.
	/// </summary>
	static Statistics Stats(long aScore, int aMax, params int[] aItem)
	{
		Statistics lS = new Statistics();
		lS.Score = aScore;
		lS.MaxScore = aMax;
		for (int i = 0; i < aItem.Length; i++) {
			lS.Item[i] = aItem[i];
		}
		return lS;
	}

	static MissionRequirement Requirement(string aJson)
	{
		MissionRequirement lR = new MissionRequirement();
		lR.ReadJson(JsonMapper.ToObject(aJson));
		return lR;
	}

	[Fact]
	public void MissionRequirementComparesByItsRule()
	{
		// Score 300 and items 2 and 3 (sum 5) are the input every requirement below is checked
		// against.
		Statistics lS = Stats(300, 300, 2, 3);
		Assert.True(Requirement("{\"type\":\"score\",\"requirement\":\">=\",\"count\":300}").IsFinished(lS));
		Assert.False(Requirement("{\"type\":\"score\",\"requirement\":\">=\",\"count\":301}").IsFinished(lS));
		Assert.True(Requirement("{\"type\":\"score\",\"requirement\":\"<=\",\"count\":300}").IsFinished(lS));
		// = is an exact match, so 300 against 299 fails.
		Assert.False(Requirement("{\"type\":\"score\",\"requirement\":\"=\",\"count\":299}").IsFinished(lS));
		// Without an id the entries are summed; with one only that entry counts.
		Assert.True(Requirement("{\"type\":\"item\",\"requirement\":\"=\",\"count\":5}").IsFinished(lS));
		// With id 0 only the first entry, 2, is compared, so >= 3 fails even though the sum is 5.
		Assert.False(Requirement("{\"type\":\"item\",\"id\":0,\"requirement\":\">=\",\"count\":3}").IsFinished(lS));
		// An unknown rule never holds; an unknown type always does.
		Assert.False(Requirement("{\"type\":\"score\",\"requirement\":\">\",\"count\":1}").IsFinished(lS));
		Assert.True(Requirement("{\"type\":\"nothing\",\"requirement\":\">=\",\"count\":9}").IsFinished(lS));
		Assert.Equal(50f, Requirement("{\"type\":\"score\",\"requirement\":\">=\",\"count\":350}").Progress(lS));
	}

	[Fact]
	public void MissionAndPrizeTemplatesPassOverASubRequirementThatIsNoObject()
	{
		// subR holds a bare number before a real requirement. Both templates must skip the 1 and
		// still apply the object: a score of 150 passes mainR's 100 but fails subR's 200.
		JsonData lData = JsonMapper.ToObject("{\"id\":1,\"mainR\":{\"type\":\"score\",\"requirement\":\">=\",\"count\":100},\"subR\":[1,{\"type\":\"score\",\"requirement\":\">=\",\"count\":200}]}");
		MissionTemplate lMission = new MissionTemplate();
		lMission.ReadJson(lData);
		Assert.True(lMission.IsFinished(Stats(300, 300)));
		Assert.False(lMission.IsFinished(Stats(150, 150)));
		PrizeTemplate lPrize = new PrizeTemplate();
		lPrize.ReadJson(lData);
		Assert.True(lPrize.IsFinished(Stats(300, 300)));
		Assert.False(lPrize.IsFinished(Stats(150, 150)));
	}

	static PathData Path(string aJson)
	{
		PathData lP = new PathData();
		lP.ReadJson(JsonMapper.ToObject(aJson));
		// Reset runs after ReadJson, before any NextSection. The seed test calls it again to
		// restart the path.
		lP.Reset();
		return lP;
	}

	[Fact]
	public void PathDataChoosesItsBaseByPosition()
	{
		// Bases start at 0, 50 and 90 on a path of length 100. Position picks the base whose range
		// holds it: 40 falls in the first, 50 in the second, 95 in the third.
		PathData lP = Path("{\"id\":1,\"length\":100,\"start\":true,\"base\":[{\"start\":0,\"sectionID\":[10]},{\"start\":50,\"sectionID\":[20]},{\"start\":90,\"sectionID\":[30]}]}");
		Assert.Equal(10, lP.NextSection(0, 1));
		Assert.Equal(10, lP.NextSection(40, 1));
		Assert.Equal(20, lP.NextSection(50, 1));
		Assert.Equal(30, lP.NextSection(95, 1));
		// A path with a length ends after its last base.
		Assert.Equal(-1, lP.NextSection(200, 1));
		// Moving the base to 60 does not change what 95 draws, since position alone picks the base
		// here.
		lP.SetPathBase(60f);
		Assert.Equal(30, lP.NextSection(95, 1));
	}

	[Fact]
	public void PathDataWithoutStartPointsRepeatsItsLastBase()
	{
		// Without start values, each call moves on to the next base whatever the position. Once
		// the last base is reached, it keeps being returned.
		PathData lP = Path("{\"id\":1,\"base\":[{\"sectionID\":[1]},{\"sectionID\":[2]}]}");
		Assert.Equal(1, lP.NextSection(0, 1));
		Assert.Equal(2, lP.NextSection(0, 1));
		Assert.Equal(2, lP.NextSection(0, 1));
	}

	[Fact]
	public void PathDataChangesPathOnlyWhereItsBaseAllows()
	{
		// Only the first base allows a change, with randomChange 5 and targets 7 and 8. Change is
		// false before any section is drawn and false again once the second base is current.
		PathData lP = Path("{\"id\":1,\"base\":[{\"sectionID\":[1],\"randomChange\":5,\"changePath\":[7,8]},{\"sectionID\":[2]}]}");
		Assert.False(lP.Change(3));
		lP.NextSection(0, 3);
		Assert.True(lP.Change(3));
		Assert.Contains(lP.GetChangePathID(3), new[] { 7, 8 });
		lP.NextSection(0, 3);
		Assert.False(lP.Change(3));
	}

	[Fact]
	public void SectionsAreDrawnByWeightAndTheSameSeedLaysTheSameTrack()
	{
		// Weights 1 and 3 give section 20 about three draws in four, roughly 3000 of 4000. The
		// 2700 to 3300 range allows 10% either way.
		PathData lP = Path("{\"id\":1,\"base\":[{\"sectionID\":[10,20],\"sectionWeight\":[1,3]}]}");
		// The static seed is passed into every draw. Setting it again and calling Reset must
		// replay the first 20 draws exactly.
		CommonFunction.iFixedRandomSeed = 12345;
		int lTwenty = 0;
		int[] lFirst = new int[20];
		for (int i = 0; i < 4000; i++) {
			int lId = lP.NextSection(0, CommonFunction.iFixedRandomSeed);
			if (i < lFirst.Length) {
				lFirst[i] = lId;
			}
			lTwenty += lId == 20 ? 1 : 0;
		}
		Assert.InRange(lTwenty, 2700, 3300);
		CommonFunction.iFixedRandomSeed = 12345;
		lP.Reset();
		for (int i = 0; i < lFirst.Length; i++) {
			Assert.Equal(lFirst[i], lP.NextSection(0, CommonFunction.iFixedRandomSeed));
		}
	}

	static Shop NewShop()
	{
		Shop lShop = new Shop();
		// The catalog has exchange 1, item 1 priced 100 money with content type 2 count 5, item 2
		// priced 10 cash, fee pack 3, charge 4 and hidden entry 5.
		lShop.ReadJson(JsonMapper.ToObject("{\"exchange\":[{\"id\":1}],\"items\":[{\"id\":1,\"price\":100,\"content\":[{\"type\":2,\"count\":5}]},{\"id\":2,\"price\":10,\"cash\":true}],\"pack\":[{\"id\":3,\"price\":6,\"fee\":true,\"content\":[{\"type\":1,\"count\":1000}]}],\"charge\":[{\"id\":4,\"price\":1}],\"hide\":[{\"id\":5,\"price\":0}]}"));
		return lShop;
	}

	[Fact]
	public void ShopChargesOnlyWhatThePlayerHas()
	{
		// A new player replaces the shared one, so money and cash start from the values set here.
		CommonSingeData.mPlayer = new PlayerSingeSimpleInfo();
		CommonSingeData.SetMoney(150);
		CommonSingeData.SetCash(5);
		Shop lShop = NewShop();
		// BuyGoods returns 1 on a purchase, -1 when the balance is short, 0 for a fee item and -2
		// for an unknown id. Item 1 takes 100 of the 150 money, and cash goes from 5 to 10.
		Assert.Equal(1, lShop.BuyGoods(1));
		Assert.Equal(50, CommonSingeData.Money());
		Assert.Equal(10, CommonSingeData.Cash());
		Assert.Equal(-1, lShop.BuyGoods(1));
		Assert.Equal(50, CommonSingeData.Money());
		// Item 2 is priced in cash, so it spends the 10 cash and leaves money at 50.
		Assert.Equal(1, lShop.BuyGoods(2));
		Assert.Equal(0, CommonSingeData.Cash());
		Assert.Equal(-1, lShop.BuyGoods(2));
		// A fee item is paid on the phone: nothing is charged or credited here.
		Assert.Equal(0, lShop.BuyGoods(3));
		Assert.Equal(50, CommonSingeData.Money());
		Assert.Equal(-2, lShop.BuyGoods(9));
		// GetGoods also finds the hide list's entry, and GetExchange reads the exchange list.
		Assert.Equal(5, lShop.GetGoods(5).ID);
		Assert.Equal(1, lShop.GetExchange(1).ID);
	}

	[Fact]
	public void StatisticsMergeSumsAndKeepsTheBestScore()
	{
		// Merging sums Score, Jump and Item but keeps the larger MaxScore. Here 100 + 40 = 140,
		// max(100, 400) = 400, Jump 2 + 3 = 5 and Item[0] 1 + 2 = 3.
		Statistics lA = Stats(100, 100, 1);
		lA.Jump = 2;
		Statistics lB = Stats(40, 400, 2);
		lB.Jump = 3;
		Statistics lSum = lA + lB;
		Assert.Equal(140, lSum.Score);
		Assert.Equal(400, lSum.MaxScore);
		Assert.Equal(5, lSum.Jump);
		Assert.Equal(3, lSum.Item[0]);
		// Once lB.Item is replaced by a fresh two-entry array, the merged Item is expected to be
		// null rather than summed.
		lB.Item = new int[2];
		Assert.Null((lA + lB).Item);
		// What the totals save, their own ReadJson reads back.
		Statistics lBack = new Statistics();
		lBack.ReadJson(JsonMapper.ToObject(lSum.GetJsonBody()));
		Assert.Equal(lSum.Jump, lBack.Jump);
		Assert.Equal(lSum.Item, lBack.Item);
		Assert.Equal(lSum.MaxScore, lBack.MaxScore);
	}

}
