/*
 * Tests the pause screen apart from the grid. It covers resuming and the banner, the shop popup,
 * and the main-menu confirm dialog with its fade-out. It also covers the timed internet warning,
 * the purchase notice and the fades sent by message name. A click on UnPause is ignored until 25
 * frames after pausing.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class PauseTests {
	[Fact]
	public void UnPauseResumesOnlyAfterTheCooldown(){
		Scene.open("");
		Assert.Contains("paused True | timeScale 0 | camera off | background on", Scene.run("pause"));
		Assert.Contains("sound sf_openUI", Scene.log.ToString());
		// Right after pausing, UnPause does nothing; after 25 frames it resumes, hides the banner,
		// then plays the close sound.
		Assert.Contains("paused True | timeScale 0", Scene.run("click UnPause"));
		Assert.Contains("paused False | timeScale 1 | camera on | background off", Scene.run("frames 25", "click UnPause"));
		Assert.Contains("banner hidden\nsound sf_closeUI", Scene.log.ToString());
	}
	
	[Fact]
	public void EscapeResumesWithoutTheBannerWhichHoldingUnPauseHides(){
		Assert.Contains("paused False | timeScale 1 | camera on", Scene.paused("", "escape"));
		Assert.DoesNotContain("banner hidden", Scene.log.ToString());
		// Holding UnPause hides the banner even straight after pausing; with LunarAdmob.cur null,
		// neither holding nor a later click logs it.
		Scene.run("pause", "hold UnPause");
		Assert.Contains("banner hidden", Scene.log.ToString());
		LunarAdmob.cur = null;
		Scene.run("hold UnPause");
		Assert.DoesNotContain("banner hidden", Scene.log.ToString());
		GameObject.Find("Monster").tag = "Untagged";
		Scene.run("frames 25", "click UnPause");
		Assert.DoesNotContain("banner hidden", Scene.log.ToString());
	}
	
	[Fact]
	public void TheShopOpensOnceUntilItsExit(){
		Assert.Contains("popup parked | Loading", Scene.paused("", "click BTCash1"));
		Assert.Contains("sound sf_openUI", Scene.log.ToString());
		// Ten frames turn Loading into the shop, and a second BTCash1 neither reopens it nor plays
		// the open sound.
		Assert.Contains("popup parked | shop\n", Scene.run("frames 10", "click BTCash1", "frames 10"));
		Assert.DoesNotContain("sf_openUI", Scene.log.ToString());
		Assert.Contains("popup parked\n", Scene.run("click ExitCash"));
		Assert.Contains("sound sf_closeUI", Scene.log.ToString());
		Assert.Contains("mode 4 | Loading", Scene.run("click atk1", "click BTCash2"));
	}
	
	[Fact]
	public void YesOnTheMainMenuDialogFadesOutKeepsTheLevelAndLoadsTheMainMenu(){
		Assert.Contains("popup parked | confirm", Scene.paused("", "click MainMenuIcon"));
		// Opening the confirm dialog already writes the save.
		Assert.Contains("statMode=", File.ReadAllText("PlayerPrefs.txt"));
		Assert.DoesNotContain("confirm", Scene.run("click btShowNo"));
		Assert.Contains("popup parked | fade 0.02\n", Scene.run("click MainMenuIcon", "click btShowYes"));
		// Thirty more frames raise the fade from 0.02 to 0.52 while music drops to 0.48, which is
		// 1 minus the fade.
		Assert.Contains("popup parked | fade 0.52\nstats atk 0=10 def 0=0 combo 0=10 agi 0=1 skill 0=20 | music 0.48", Scene.run("frames 30"));
		Assert.Equal("level MainMenu", Scene.run("frames 30"));
		// Leaving this way stores continue=1 and the mission that was left.
		Assert.Contains("continue=1\ncontinueMission=Mission1", File.ReadAllText("PlayerPrefs.txt"));
	}
	
	[Fact]
	public void TheArenaKeepsNoContinue(){
		Scene.open("", "MissionArena");
		Scene.run("pause", "frames 25", "click MainMenuIcon", "click btShowYes", "frames 60");
		Assert.DoesNotContain("continue", File.ReadAllText("PlayerPrefs.txt"));
	}
	
	[Fact]
	public void TheInternetWarningHoldsForAHundredCallsThenFades(){
		Scene.open("");
		// After 98 frames both alphas are still full; five more frames lower each by 0.09, and 40
		// after that the warning is gone.
		Assert.Contains("| warning No internet connection alpha 1.00 background alpha 0.70", Scene.run("send activeWarning", "frames 98"));
		Assert.Contains("| warning No internet connection alpha 0.91 background alpha 0.61", Scene.run("frames 5"));
		Assert.DoesNotContain("warning", Scene.run("frames 40"));
	}
	
	[Fact]
	public void APurchaseResultShowsForAHundredCalls(){
		Scene.open("");
		Assert.Contains("| product purchase successful", Scene.run("send PurchaseSuccessful", "frames 98"));
		Assert.DoesNotContain("product", Scene.run("frames 5"));
	}
	
	[Fact]
	public void FadesSentByOtherParts(){
		Scene.open("");
		Assert.Contains("| fade 0.49", Scene.run("send messageFade"));
		Assert.DoesNotContain("fade", Scene.run("frames 60"));
		Assert.Contains("| fade 1.00", Scene.run("send messageFadeOut", "frames 90"));
		// The exit fade loads MainMenu within 60 frames.
		Assert.Equal("level MainMenu", Scene.run("send mesageFadeOutExit", "frames 60"));
	}
}
