// Stand-in for MiniJSON (Json.Serialize/Deserialize): the game only names its namespace (using MiniJSON).
namespace MiniJSON
{
	public static class Json
	{
	}
}
