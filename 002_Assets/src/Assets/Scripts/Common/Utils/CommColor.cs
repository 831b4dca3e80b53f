using UnityEngine;

public class CommColor
{
	// 比較して値が下がった時の色 (FF7272)
	public static readonly Color LOWER_VALUE = new Color(1f, 114f / 255f, 114f / 255f);
	// 比較して値が上がった時の色 (00D9FF)
	public static readonly Color HIGHER_VALUE = new Color(0f, 217f / 255f, 1f);
}
