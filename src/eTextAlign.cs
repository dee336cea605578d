/// <summary>
/// Alignment of globals' shadow texts, mapped to middle-row TextAnchor values.
/// </summary>
public enum eTextAlign
{
	TA_LEFT,
	TA_CENTER,
	TA_RIGHT
}
