/*
 * Checks that the tutorial mission's icon number follows each grid and pause step. Also plays a
 * phone session on Mission3 that buys, activates, opens the shop and leaves for the main menu.
 */
using System.IO;
using Xunit;

public class TutorialAndTouchTests {
	[Fact]
	public void TheTutorialsUpgradeStepsShowTheirIcons(){
		Scene.open("money=500 statPoint=1", "MissionTutorial");
		Scene.run("pause", "frames 25");
		Assert.Contains("tutorial icon 3", Scene.run("click atk1"));
		Assert.Contains("tutorial icon 2", Scene.run("click ExitPopupIcon"));
		Assert.Contains("tutorial icon 4", Scene.run("click def1", "click BTBuy"));
		// The static stateTu reaches 2 after the buy and 4 after the activation.
		Assert.Equal(2, ScriptTutorialIconControl.stateTu);
		Assert.Contains("tutorial icon 10", Scene.run("click ExitPopupIcon"));
		Assert.Contains("tutorial icon 6", Scene.run("click def1", "click BTActive"));
		Assert.Equal(4, ScriptTutorialIconControl.stateTu);
		Assert.Contains("tutorial icon 10", Scene.run("frames 25", "click UnPause"));
		Scene.run("pause", "frames 25", "click MainMenuIcon", "click btShowYes", "frames 60");
		// Leaving the tutorial, like the arena, stores no continue.
		Assert.DoesNotContain("continue", File.ReadAllText("PlayerPrefs.txt"));
	}
	
	[Fact]
	public void ATouchOnAPhoneBuysActivatesAndLeavesForTheMainMenu(){
		Scene.open("money=450 statPoint=3 statMode=2341122341341113411134111 atkLevel=1", "Mission3", "IPhonePlayer");
		Scene.run("pause", "frames 25", "click atk2", "click BTBuy");
		Assert.Contains("money 150 | Points  :  2\ntiles atk 22341", Scene.run("click BTActive"));
		Assert.Contains("| Loading", Scene.run("click BTCash1"));
		Assert.DoesNotContain("Loading", Scene.run("hold UnPause"));
		Scene.open("", "Mission3", "IPhonePlayer");
		Scene.run("pause", "frames 25", "click MainMenuIcon");
		// On the phone, opening the confirm dialog writes nothing; the save comes after leaving,
		// with the default statMode.
		Assert.Equal("", File.ReadAllText("PlayerPrefs.txt"));
		// Music stays at 1.00 during this fade, where Windows gives 0.48.
		Assert.Contains("music 1.00", Scene.run("click btShowYes", "frames 30"));
		Assert.Equal("level MainMenu", Scene.run("frames 30"));
		Assert.Contains("statMode=3411134111341113411134111", File.ReadAllText("PlayerPrefs.txt"));
		Assert.Contains("continue=1\ncontinueMission=Mission3", File.ReadAllText("PlayerPrefs.txt"));
	}
}
