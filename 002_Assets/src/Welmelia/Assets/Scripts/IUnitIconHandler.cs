/// <summary>
/// ユニットアイコンを表示するクラスの共通インターフェース
/// </summary>
public interface IUnitIconHandler {
}
