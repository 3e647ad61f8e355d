using UnityEngine;
/// <summary>
/// A tier tile of the upgrade grid, on each of atk0..4, def0..4, combo0..4, agi0..4 and skill0..4.
/// </summary>
public class ScriptSkillIcon : MonoBehaviour {
	/// <summary>
	/// 1 locked, 2 owned, 3 active, 4 buyable, as in GlobalVar.statMode.
	/// </summary>
	public int mode;
	
	void messageMode(int mode){
		this.mode = mode;
	}
}
