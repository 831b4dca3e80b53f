using UnityEngine;
using Velnelix.ServerResponse;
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
	public void ResponseDataErrorCodesSendThePlayerToTheStoreOrAReload()
	{
		new ResponseData("{\"error\":2}");
		Assert.Single(Host.UrlsOpened);

		new ResponseData("{\"error\":5}");
		Assert.Equal(new[] { "sc_asset_preloader" }, Host.LevelsLoaded);
	}

	[Fact]
	public void StoragesKeepTheirDataUnderTheTypesKeyAndGiveNothingForDataTheyCannotRead()
	{
		new DataRegister { item = new DataRegister.Item { terminal_code = "T-0009", member_name = "勇者" } }.save();
		Assert.Contains("\"terminal_code\":\"T-0009\"", PlayerPrefs.GetString(DataRegister.StorageKey));
		Assert.Equal("勇者", DataRegister.LoadFromJson().item.member_name);

		PlayerPrefs.SetString(DataRegister.StorageKey, "{\"item\":");
		Assert.Null(DataRegister.LoadFromJson());
		DataRegister.Delete();
		Assert.Null(DataRegister.LoadFromJson());
	}
}
