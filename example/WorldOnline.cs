// The online battle scene's part of the main scene: what the generic wiring cannot guess about
// Scene_OnlineBattle (references that must point at the scene's own parts, the ranking list under
// its frame, the lengths of the arrays its code indexes).
using UnityEngine;
using UnityEngine.StandIn;

public static partial class World
{
	// Runs after Lengths() and before the scene prefabs are built, so the lengths take effect there.
	static partial void OnlineRoot( GameObject main )
	{
		Wiring.Lengths["OnlineSelect.paramGauge"] = 5;
		Wiring.Lengths["OnlineSelect.onlineSelectList"] = 12;
		Wiring.Lengths["OnlineBattleDialog.dialog"] = 4;
		Wiring.Lengths["OnlineAccessFailedDialog.dialog"] = 3;
		Wiring.Lengths["OnlineJapan.addressPos"] = 48;
	}

	static partial void OnlinePrefabs()
	{
		GameObject scene = (GameObject)Resources.Load( "Scene_OnlineBattle" );
		Scene_Online online = scene.GetComponent<Scene_Online>();
		object main = Wiring.Get( online, "onlineMain" );
		object achieveList = Wiring.Get( online, "achieveList" );

		// The dialogs and rows act on the scene's own main screen and title list.
		Wiring.Set( online.pointDialog, "onlineMain", main );
		foreach( OnlineAchieveBase a in scene.GetComponentsInChildren<OnlineAchieveBase>( true ) ) Wiring.Set( a, "onlineAchieveList", achieveList );

		// Frames start hidden; each screen shows its own.
		foreach( string f in new[] { "profileFrame", "rankingFrame" } ) ( (GameObject)Wiring.Get( online, f ) ).SetActive( false );
		foreach( object d in new object[] { online.accessFailedDialog, online.battleDialog, online.helpDialog, Wiring.Get( online, "onlineSelect" ), achieveList } )
		{
			( (GameObject)Wiring.Get( d, "Frame" ) ).SetActive( false );
		}

		// The ranking list lives in its frame and sets itself up when the frame opens (after the
		// ranking arrives); its rows are copies of a row holding an OnlineRankBase.
		GameObject rankingFrame = (GameObject)Wiring.Get( online, "rankingFrame" );
		Component ranking = (Component)Wiring.Get( online, "ranking" );
		ranking.transform.SetParent( rankingFrame.transform, false );
		InfiniteScroll scroll = ranking.GetComponent<InfiniteScroll>();
		GameObject row = Host.NewChild( ranking.gameObject, "RankRow" );
		scroll.itemPrototype = row.AddComponent<RectTransform>();
		AddPart( row, "OnlineRankBase" );
	}
}
