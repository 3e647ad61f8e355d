/// <summary>
/// The game's language. Language's values index per-language arrays such as overScreenTexture.
/// </summary>
public enum Language { En, Cn }

public static class LocalizeManager {
	public static Language language = Language.En;
}
