namespace Velnelix.Settings
{
    /// <summary>
    /// アプリケーションの設定
    /// </summary>
    public class App
    {
        /// <summary>
        /// アプリケーションのバージョン(リクエストヘッダーで送る)
        /// </summary>
        public static string AppVersion = "1.0.0";
    }
}
