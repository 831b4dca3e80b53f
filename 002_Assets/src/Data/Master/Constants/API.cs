using System;

namespace Velnelix.Settings
{
    /// <summary>
    /// 接続先の設定(環境変数 VELNELIX_API_HOST / VELNELIX_BUNDLE_HOST で変更できる)
    /// </summary>
    public class API
    {
        /// <summary>
        /// APIサーバーのアドレス
        /// </summary>
        public static string API_HOST = GetSetting("VELNELIX_API_HOST", "http://localhost:8080/");

        /// <summary>
        /// アセットバンドルのアドレス
        /// </summary>
        public static string BUNDLE_HOST = GetSetting("VELNELIX_BUNDLE_HOST", "http://localhost:8080/bundles/");

        static string GetSetting(string name, string defaultValue)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }
    }
}
