using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The rules the start rests on: ResponseData's parsing and error codes, the local storages.</summary>
public class RuleTests : GameTest
{
	[Fact]
	public void ResponseDataCutsTheDataOutAndReadsTheStatusFields()
	{
		ResponseData ok = new ResponseData("{\"error\":0,\"data\":{\"item\":{\"a\":1}},\"version_status\":2}");
		Assert.Equal(0, ok.error);
		Assert.Equal(2, ok.version_status);
		Assert.Equal("{\"item\":{\"a\":1}}", ok.json);

		ResponseData plain = new ResponseData("{\"error\":0,\"data\":{\"items\":[1,2]}}");
		Assert.Equal("{\"items\":[1,2]}", plain.json);

		ResponseData failed = new ResponseData("{\"error\":1,\"error_code\":\"invalid_param\",\"error_keys\":[\"member_name\",\"timezone\"]}");
		Assert.Equal(1, failed.error);
		Assert.Equal("invalid_param", failed.error_code);
		Assert.Equal(new[] { "member_name", "timezone" }, failed.error_keys);
		Assert.Null(failed.json);
		Assert.Empty(Host.LevelsLoaded);
	}

	[Fact]
	public void ResponseDataErrorCodesSendThePlayerToMaintenanceTheStoreOrAReload()
	{
		GameObject scene = Make("SceneObject");
		new ResponseData("{\"error\":3,\"url\":\"http://maintenance.example/\"}");
		Host.Frame();
		Assert.Equal("http://maintenance.example/", PlayerPrefs.GetString("MaintainUrl"));
		Assert.True(scene == null);

		new ResponseData("{\"error\":2}");
		Assert.Single(Host.UrlsOpened);

		new ResponseData("{\"error\":5}");
		Assert.Equal(new[] { "sc_maintain", "sc_asset_preloader" }, Host.LevelsLoaded);
	}

	class Note : DataStorage<Note>
	{
		public class Item
		{
			public string title;
			public string body;
		}

		public Item item;

		public Note() { transStrFieldNames = new List<string> { "body" }; }
	}

	[Fact]
	public void StoragesKeepTheirDataUnderTheTypesKeyAndEncodeTheChosenFields()
	{
		Note note = new Note { item = new Note.Item { title = "hello", body = "こんにちは" } };
		note.save();
		Assert.Equal("こんにちは", Note.LoadFromJson().item.body);

		ResponseData response = new ResponseData("{\"error\":0,\"data\":{\"item\":{\"title\":\"t\",\"body\":\"本文\"}}}");
		Note.saveToStr64(response);
		Assert.DoesNotContain("本文", PlayerPrefs.GetString(Note.StorageKey));
		Assert.Contains("\"title\":\"t\"", PlayerPrefs.GetString(Note.StorageKey));
		Assert.Equal("本文", Note.loadFromStr64().item.body);

		Note.Delete();
		Assert.Null(Note.LoadFromJson());
	}
}
