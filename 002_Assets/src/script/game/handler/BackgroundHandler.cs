/*
 * Texture handler whose BackgroundStyle values each map to a background image name, loaded from
 * the background resource path.
 */
using UnityEngine;

using System.Collections.Generic;

[RequireComponent(typeof(UITexture))]
public class BackgroundHandler : TextureMessageHandler
{

	/// <summary>
	/// Every BackgroundStyle has an entry here. Dark and Gacha share the same image name.
	/// </summary>
	public static Dictionary<BackgroundStyle, string> image = new Dictionary<BackgroundStyle, string>()
	{
		{BackgroundStyle.Default, "top_bg"}, 
		{BackgroundStyle.Galaxy, "limited_bg"}, 
		{BackgroundStyle.SpaceShip, "fort_bg"},
		{BackgroundStyle.Dark, "common_dark_bg"},
		{BackgroundStyle.Pvp, "battletower_bg"},
		{BackgroundStyle.Gacha, "common_dark_bg"},
	};

	protected override void OnAwake ()
	{
		base.OnAwake ();
		// resourcePath is set after base.OnAwake, so this path replaces any value the base class
		// assigns there.
		resourcePath = Constants.ResourcePath.Background;
	}

	public enum BackgroundStyle
	{
		Default,
		Galaxy,
		SpaceShip,
		Dark,
		Pvp,
		Gacha,
	}
}
