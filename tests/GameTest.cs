using UnityEngine.StandIn;
using Xunit;

// The engine stand-in is static: tests run one at a time, each from a reset engine.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

public abstract class GameTest
{
	protected GameTest()
	{
		Host.Reset();
	}
}
