/// <summary>
/// Reports the player's upgrade choices to the Playtomic analytics service, one metric a tier.
/// </summary>
public static class PlaytomicManager {
	/// <summary>
	/// Attack, Lv1 to Lv5. The service receives the string, not the method's name, so renaming a
	/// method leaves the reported name unchanged. With the Playtomic class shown here, each call
	/// only logs "metric " followed by that name.
	/// </summary>
	public static void ClickActiveAtkLv1(){ Playtomic.CustomMetric("ClickActiveAtkLv1"); }
	public static void ClickActiveAtkLv2(){ Playtomic.CustomMetric("ClickActiveAtkLv2"); }
	public static void ClickActiveAtkLv3(){ Playtomic.CustomMetric("ClickActiveAtkLv3"); }
	public static void ClickActiveAtkLv4(){ Playtomic.CustomMetric("ClickActiveAtkLv4"); }
	public static void ClickActiveAtkLv5(){ Playtomic.CustomMetric("ClickActiveAtkLv5"); }
	/// <summary>
	/// Defence, Lv1 to Lv5, in the same pattern as attack.
	/// </summary>
	public static void ClickActiveDefLv1(){ Playtomic.CustomMetric("ClickActiveDefLv1"); }
	public static void ClickActiveDefLv2(){ Playtomic.CustomMetric("ClickActiveDefLv2"); }
	public static void ClickActiveDefLv3(){ Playtomic.CustomMetric("ClickActiveDefLv3"); }
	public static void ClickActiveDefLv4(){ Playtomic.CustomMetric("ClickActiveDefLv4"); }
	public static void ClickActiveDefLv5(){ Playtomic.CustomMetric("ClickActiveDefLv5"); }
	/// <summary>
	/// Combo, Lv1 to Lv5.
	/// </summary>
	public static void ClickActiveComboLv1(){ Playtomic.CustomMetric("ClickActiveComboLv1"); }
	public static void ClickActiveComboLv2(){ Playtomic.CustomMetric("ClickActiveComboLv2"); }
	public static void ClickActiveComboLv3(){ Playtomic.CustomMetric("ClickActiveComboLv3"); }
	public static void ClickActiveComboLv4(){ Playtomic.CustomMetric("ClickActiveComboLv4"); }
	public static void ClickActiveComboLv5(){ Playtomic.CustomMetric("ClickActiveComboLv5"); }
	/// <summary>
	/// Agility, Lv1 to Lv5.
	/// </summary>
	public static void ClickActiveAgiLv1(){ Playtomic.CustomMetric("ClickActiveAgiLv1"); }
	public static void ClickActiveAgiLv2(){ Playtomic.CustomMetric("ClickActiveAgiLv2"); }
	public static void ClickActiveAgiLv3(){ Playtomic.CustomMetric("ClickActiveAgiLv3"); }
	public static void ClickActiveAgiLv4(){ Playtomic.CustomMetric("ClickActiveAgiLv4"); }
	public static void ClickActiveAgiLv5(){ Playtomic.CustomMetric("ClickActiveAgiLv5"); }
	/// <summary>
	/// Skill, Lv1 to Lv5; the groups follow the grid's stat order, five methods each and 25 in all.
	/// </summary>
	public static void ClickActiveSkillLv1(){ Playtomic.CustomMetric("ClickActiveSkillLv1"); }
	public static void ClickActiveSkillLv2(){ Playtomic.CustomMetric("ClickActiveSkillLv2"); }
	public static void ClickActiveSkillLv3(){ Playtomic.CustomMetric("ClickActiveSkillLv3"); }
	public static void ClickActiveSkillLv4(){ Playtomic.CustomMetric("ClickActiveSkillLv4"); }
	public static void ClickActiveSkillLv5(){ Playtomic.CustomMetric("ClickActiveSkillLv5"); }
}
