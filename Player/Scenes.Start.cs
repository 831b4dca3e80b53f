using UnityEngine;
using Velnelix.ServerAccess;

/// <summary>The levels of the program's start: the title screen and the download check.</summary>
public static partial class Scenes
{
	/// <summary>sc_opening_screen: the title with its touch area, the opening movie and the requests of the start.</summary>
	public static TitleScreenController Title()
	{
		GameObject root = Make("TitleScreen");
		GameObject screen = Make("Title", root);
		MakeMessageButton("TouchArea", "TitleScreen.TouchedTitleScreen", screen);
		TitleScreenController title = root.AddComponent<TitleScreenController>();
		title.titleScreen = screen.transform;
		title.movieController = root.AddComponent<OpeningMovieController>();
		title.btnOpeningMovie = MakeButton("BtnOpeningMovie", root).GetComponent<UIButton>();
		title.apiMemberName = Make("APIMemberName", root).AddComponent<APIMemberName>();
		title.apiUpdateTimeZone = Make("APIUpdateTimeZone", root).AddComponent<APIUpdateTimeZone>();
		return title;
	}

	/// <summary>sc_check_download: the download queues (the asset bundle lists) and what follows when they are in.</summary>
	public static CheckDownloadsDataManager CheckDownload()
	{
		GameObject root = Make("CheckDownload");
		GameObject queues = Make("AssetListDownloadProcess", root);
		queues.SetActive(false);
		Make("AssetBundleList", queues).AddComponent<AssetBundleList>().loginRequired = false;
		root.AddComponent<PreDownloadSceneController>();
		CheckDownloadsDataManager manager = root.AddComponent<CheckDownloadsDataManager>();
		manager.assetListDownloadProcess = queues;
		return manager;
	}
}
