using UnityEngine;
/// <summary>
/// The detail popup for one tier of the upgrade grid, on the object ScriptGUIMainGame.popup names.
/// buttons are ExitPopupIcon, BTActive, BTBuy and BTCash2, in that order.
/// </summary>
public class ScriptSkillPopup : MonoBehaviour {
	public tk2dTextMesh textName;
	public tk2dTextMesh textDescribe;
	public tk2dTextMesh textCost;
	public Transform[] buttons;
	public int mode;
	
	static string[] stats = {"atk","def","combo","agi","skill"};
	static string[,] statNames = {{"Attack","Defense","Combo","Agility","Skill"},{"攻击","防御","连击","敏捷","技能"}};
	static string[,] gives = {{"Damage {0}","Defense {0}%","Max combo {0}","Agility {0}","Skill damage {0}"},{"伤害 {0}","防御 {0}%","最大连击 {0}","敏捷 {0}","技能伤害 {0}"}};
	
	/// <summary>
	/// Starts afresh for a tier such as "combo3": its name and what it gives, with no cost line and only
	/// ExitPopupIcon until messageMode.
	/// </summary>
	void messageShowDes(string tier){
		int stat = System.Array.IndexOf(stats,tier.Substring(0,tier.Length-1));
		int n = tier[tier.Length-1]-'0';
		int[][] values = {GlobalVar.atkDamageValue,GlobalVar.defPercentValue,GlobalVar.maxComboValue,GlobalVar.agilityValue,GlobalVar.skillDamageValue};
		textName.text = statNames[(int)LocalizeManager.language,stat]+" Lv."+(n+1);
		textName.Commit();
		textDescribe.text = string.Format(gives[(int)LocalizeManager.language,stat],values[stat][n]);
		textDescribe.Commit();
		messageShow(string.Empty);
		messageMode(0);
	}
	
	/// <summary>
	/// The cost line, in the normal colour.
	/// </summary>
	void messageShow(string cost){
		textCost.text = cost;
		textCost.color = Color.white;
		textCost.Commit();
	}
	
	void messageColor(Color color){
		textCost.color = color;
		textCost.Commit();
	}
	
	/// <summary>
	/// 1 active: no button; 2 owned: BTActive; 3 buyable: BTBuy; 4 cannot afford: BTCash2. ExitPopupIcon
	/// always shows; 0, a locked tier, shows it alone.
	/// </summary>
	void messageMode(int mode){
		this.mode = mode;
		for(int i=0;i<buttons.Length;i++){
			bool show = i == 0 || i == mode-1;
			buttons[i].renderer.enabled = show;
			buttons[i].collider.enabled = show;
		}
	}
}
