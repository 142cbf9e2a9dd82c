using UnityEngine.StandIn;
using Xunit;

// Held points and video-ad points.
public class PointTests : GameTest
{
	[Fact]
	public void AVideoAdWatchedToTheEndGivesItsPoints()
	{
		Host.ReadyVideoAd();
		PointGetManager.Instance.OpenDialog();
		Assert.True( DM.Instance.IsOpen() );
		DM.Instance.ClickButton( 0 );
		Host.Step( 5 );
		Assert.Equal( GameDataParams.VIDEO_AD_POINT, GameSaveData.GetHavePoint() );
		NoErrors();
	}

	[Fact]
	public void NoPointsWithoutAFinishedVideo()
	{
		// No video at all: the dialog says so and gives nothing.
		PointGetManager.Instance.OpenDialog();
		DM.Instance.ClickButton( 0 );
		Host.Step( 5 );
		Assert.Equal( 0, GameSaveData.GetHavePoint() );

		// A video skipped before its end gives nothing either.
		Host.ReadyVideoAd( false );
		PointGetManager.Instance.OpenDialog();
		DM.Instance.ClickButton( 0 );
		Host.Step( 5 );
		Assert.Equal( 0, GameSaveData.GetHavePoint() );
	}

	[Fact]
	public void HeldPointsStopAtTheirCap()
	{
		GameSaveData.SetHavePoint( GameDataParams.MAX_HAVE_POINT - 10 );
		SingletonCustom<PointGetProduction>.Instance.Play( 100, true );
		Assert.Equal( GameDataParams.MAX_HAVE_POINT, GameSaveData.GetHavePoint() );
		GameSaveData.ReduceHavePoint( 99 );
		Assert.Equal( GameDataParams.MAX_HAVE_POINT - 99, GameSaveData.GetHavePoint() );
	}
}
