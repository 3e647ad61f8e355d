/*
 * Tests the upgrade grid on the pause screen. Each stat's row of five tiles is the matching five
 * digits of statMode. Clicking a tile opens a popup with its tier, effect, price, colour and mode.
 * BTBuy and BTActive change the digits, money, points and stat level. Most tests start from
 * Scene.paused, which opens a save, pauses and waits 25 frames.
 */
using UnityEngine;
using Xunit;

public class GridTests {
	/// <summary>
	/// Starts with 450 money, 3 points, atk row 23411 and atkLevel 1; atk2 costs $300.
	/// </summary>
	const string save = "level=7 money=450 statPoint=3 statMode=2341122341341113411134111 atkLevel=1 defLevel=2";
	
	[Fact]
	public void ClickingATileOpensItsPopupAndTheGridWaits(){
		string state = Scene.paused("", "click atk1", "click def0");
		Assert.Contains("popup shown | Attack Lv.2 | Damage 15 | (-$100) | red | mode 4", state);
		Assert.Contains("sound sf_openUI", Scene.log.ToString());
	}
	
	[Fact]
	public void BuyingSpendsMoneyAndUnlocksTheNextTier(){
		string state = Scene.paused(save, "click atk2", "click BTBuy");
		Assert.Contains("money 150", state);
		// Buying atk2 turns its 4 into 2 and the next tile's 1 into 4, so 23411 becomes 23241.
		Assert.Contains("tiles atk 23241", state);
		Assert.Contains("popup shown | Attack Lv.3 | Damage 20 | (-1Point) | normal | mode 2", state);
		Assert.Contains("sound sf_buySkill", Scene.log.ToString());
	}
	
	[Fact]
	public void BuyingNeedsTheMoneyAndTheLastTierUnlocksNothing(){
		// $299 is one short of atk2's $300, so nothing changes; def4 at $1000 spends all of it and
		// unlocks no further tile.
		string state = Scene.paused("money=299 statMode=2341122224341113411134111", "click atk2", "click BTBuy");
		Assert.Contains("money 299 | Points  :  0\ntiles atk 23411", state);
		state = Scene.paused("money=1000 statMode=2341122224341113411134111", "click def4", "click BTBuy");
		Assert.Contains("money 0 | Points  :  0\ntiles atk 23411 def 22222", state);
	}
	
	[Fact]
	public void ActivatingSwitchesTheTierReportsItAndSaves(){
		Scene.paused(save, "click atk2", "click BTBuy");
		GlobalVar.isChangeSword = false;
		string state = Scene.run("click BTActive");
		// Activating Lv.3 spends one point (3 to 2) and moves the 3 from atk1 to atk2, so 23241
		// becomes 22341.
		Assert.Contains("Points  :  2\ntiles atk 22341", state);
		Assert.Contains("popup parked", state);
		Assert.Contains("stats atk 2=20", state);
		Assert.Contains("metric ClickActiveAtkLv3\nsound sf_activeSkill", Scene.log.ToString());
		Assert.True(GlobalVar.isChangeSword);
		// Reopens the level without writing a save, so these values come from what the activation
		// stored.
		Host.open("Mission1", "WindowsPlayer", "En");
		Assert.Contains("money 150 | Points  :  2\ntiles atk 22341", Host.state());
		Assert.Contains("stats atk 2=20", Host.state());
	}
	
	[Fact]
	public void TheLastTierUnlocksItsAchievementOnce(){
		GlobalVar.achiveUnlock.Clear();
		Scene.paused("statPoint=20 statMode=2341122232341113411134111 defLevel=3", "click def4", "click BTActive", "click def3", "click BTActive", "click def4", "click BTActive");
		Assert.Equal(new[]{ "Guardian" }, GlobalVar.achiveUnlock);
	}
	
	[Fact]
	public void SwitchingToALowerTierRefundsTheDifferenceInChinese(){
		Scene.open(save, "Mission1", "WindowsPlayer", "Cn");
		// Since def2 is active, picking the lower def1 offers one point back, and activating it
		// raises points from 3 to 4.
		string state = Scene.run("pause", "frames 25", "click def1");
		Assert.Contains("防御 Lv.2 | 防御 5% | (+1点数) | normal | mode 2", state);
		state = Scene.run("click BTActive", "click def1");
		Assert.Contains("点数  :  4\ntiles atk 23411 def 23241", state);
		Assert.Contains("(已激活) | normal | mode 1", state);
	}
	
	[Fact]
	public void ActivatingNeedsThePointsLeftAfterTheRefund(){
		string state = Scene.paused("statPoint=0 statMode=2324134111341113411134111 atkLevel=1", "click atk2", "click BTActive");
		Assert.Contains("Points  :  0\ntiles atk 23241", state);
		Assert.Contains("Attack Lv.3 | Damage 20 | (-1Point) | red | mode 4", state);
	}
	
	[Fact]
	public void ThePopupClosesByItsIconOrByEscapeAfterTheCooldown(){
		Scene.paused(save, "click atk1");
		Assert.Contains("popup parked", Scene.run("click ExitPopupIcon"));
		Assert.Contains("sound sf_closeUI", Scene.log.ToString());
		// Escape right after opening is ignored; after 25 frames it parks the popup.
		Assert.Contains("popup shown", Scene.run("click atk1", "escape"));
		Assert.Contains("popup parked", Scene.run("frames 25", "escape"));
	}
}
