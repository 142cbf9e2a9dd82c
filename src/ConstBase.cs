/// <summary>
/// 共通の定数
/// </summary>
public class ConstBase
{
	//	タグ名
	public static class TAG
	{
		/// <summary>
		/// These values must match the tag names set on scene objects, since hit checks compare
		/// tags by string.
		/// </summary>
		public const string BALL = "Ball";
		public const string OBJECT = "Object";
		public const string TARGET = "Target";
	}
}
