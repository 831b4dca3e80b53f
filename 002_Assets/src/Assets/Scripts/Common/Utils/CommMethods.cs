using System;
using UnityEngine;

public static class CommMethods
{
	public delegate void OverFunction();

	// オブジェクトを指定位置へ移動させ、終わったら overFunction を呼ぶ
	public static void GameObjectTweenMove( GameObject go, OverFunction overFunction, Vector3 to, float duration )
	{
		TweenPosition tween = TweenPosition.Begin( go, duration, to );
		tween.onFinished.Clear();
		if( overFunction != null )
		{
			EventDelegate.Add( tween.onFinished, new EventDelegate.Callback( overFunction ), true );
		}
	}

	// 指定時刻から現在までの経過時間を表示用の文字列にする
	public static string GetDateDifference( string timeStr )
	{
		TimeSpan timeSpan = -TimeSpanTool.Compute( timeStr );
		if( timeSpan.Days > 0 )
		{
			return timeSpan.Days + " " + Localization.instance.Get( "day" );
		}
		return Math.Max( timeSpan.Hours, 1 ) + " " + Localization.instance.Get( "hours" );
	}
}
