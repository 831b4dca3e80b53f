using System.Linq;
using System.Reflection;

namespace Constants
{
	/// <summary>
	/// メッセージ名
	/// </summary>
	public class Message
	{
		/// <summary>処理してよい</summary>
		public const string OK = "Message.OK";
		/// <summary>お知らせを出して止める</summary>
		public const string NOTICE = "Message.Notice";

		/// <summary>
		/// 定義されているメッセージ名の一覧
		/// </summary>
		public static string[] getAllMessages()
		{
			return typeof(Message).GetFields(BindingFlags.Public | BindingFlags.Static)
				.Where(field => field.IsLiteral)
				.Select(field => (string)field.GetValue(null))
				.ToArray();
		}
	}
}
