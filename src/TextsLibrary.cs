using System.Collections.Generic;

/// <summary>
/// Texts of the Chinese build.
/// </summary>
public static class TextsLibrary
{
	private static Dictionary<string, string> s_chinese_texts = new Dictionary<string, string>() {
		{ "Touch", "触摸" },
		{ "Relative Touch", "相对触摸" },
		{ "Tilt", "重力感应" },
		{ "Joypad", "手柄" },
		{ "Easy", "简单" },
		{ "Medium", "中等" },
		{ "Hard", "困难" },
		{ "Arcade", "街机" },
		{ "Survival", "生存" } };

	/// <summary>
	/// The Chinese text where there is one; any other text comes back unchanged.
	/// </summary>
	public static string LocalizeText(string _text)
	{
		string text;
		return s_chinese_texts.TryGetValue(_text, out text) ? text : _text;
	}
}
