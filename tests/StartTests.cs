/*
 * Opening Mission1 on a saved game shows its level, experience, money and points. It also shows
 * each stat's five tiles from the 25-digit statMode and the saved atkLevel and defLevel.
 */
using Xunit;

public class StartTests {
	[Fact]
	public void OpeningTheSceneShowsTheSavedGame(){
		Scene.open("level=7 exp=120 money=450 statPoint=3 statMode=2341122341341113411134111 atkLevel=1 defLevel=2");
		string state = Host.state();
		Assert.Contains("LV.7 | EXP.120/800 | money 450 | Points  :  3", state);
		Assert.Contains("tiles atk 23411 def 22341 combo 34111 agi 34111 skill 34111", state);
		Assert.Contains("stats atk 1=15 def 2=10 combo 0=10 agi 0=1 skill 0=20", state);
	}
}
