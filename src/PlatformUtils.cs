using UnityEngine;

/// <summary>
/// Platform checks and the mapping of the 320x480 portrait layout onto the real screen: the layout
/// is scaled evenly to fit from the top left corner, so rects inside a scroll view scale the same
/// way. On a 320x480 portrait screen every rect comes back unchanged.
/// </summary>
public static class PlatformUtils
{
	public static bool IsAndroid()
	{
		return Application.platform == RuntimePlatform.Android;
	}

	public static bool IsIPhoneOrIPad()
	{
		return Application.platform == RuntimePlatform.IPhonePlayer;
	}

	public static bool IsLandscape()
	{
		return Screen.width > Screen.height;
	}

	public static int GetScreenHeight()
	{
		return Screen.height;
	}

	/// <summary>
	/// True when the screen is not of the layout's 2:3 shape, so the layout does not fill it.
	/// </summary>
	public static bool IsGuiScaled()
	{
		return Screen.width * 480 != Screen.height * 320;
	}

	private static float GetScale()
	{
		return Mathf.Min(Screen.width / 320f, Screen.height / 480f);
	}

	public static Rect GuiRect(float _x, float _y, float _w, float _h)
	{
		float scale = GetScale();
		return new Rect(_x * scale, _y * scale, _w * scale, _h * scale);
	}

	/// <summary>
	/// Like GuiRect; the even scale already keeps the aspect of what is drawn.
	/// </summary>
	public static Rect GuiRectNS(float _x, float _y, float _w, float _h)
	{
		return GuiRect(_x, _y, _w, _h);
	}

	public static Rect GuiRectFull()
	{
		return new Rect(0, 0, Screen.width, Screen.height);
	}

	/// <summary>
	/// The layout stretched over the whole screen.
	/// </summary>
	public static Rect GuiRectFull(float _x, float _y, float _w, float _h)
	{
		float scale_x = Screen.width / 320f;
		float scale_y = Screen.height / 480f;
		return new Rect(_x * scale_x, _y * scale_y, _w * scale_x, _h * scale_y);
	}

	/// <summary>
	/// Moves a layout y down by half the room left below the layout, so the layout stands centred
	/// on taller screens.
	/// </summary>
	public static float GetGuiInvYPos(float _y)
	{
		return _y + (Screen.height / GetScale() - 480) / 2;
	}

	/// <summary>
	/// Phones read the accelerometer; elsewhere there is none and _acc is left as it is.
	/// </summary>
	public static bool GetAccelerationInput(ref Vector3 _acc)
	{
		if (!IsAndroid() && !IsIPhoneOrIPad())
			return false;
		_acc = Input.acceleration;
		return true;
	}
}
