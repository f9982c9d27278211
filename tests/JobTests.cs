using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, on the example's level: build it, hold keys for frames, read the result. The
/// engine is one world, so the tests stay in this one class and run one at a time.
/// </summary>
public class JobTests
{
	static void Run(int frames, params KeyCode[] keys)
	{
		for (int i = 0; i < frames; i++)
		{
			Host.Frame(keys);
		}
	}

	[Fact]
	public void ArrowsRunAndTurnThePlayer()
	{
		Level.Start(1);
		Transform player = Level.Player.transform;
		Run(60, KeyCode.RightArrow);
		Assert.Equal(5.9f, player.position.x, 3);
		Assert.True(player.localScale.x > 0f);
		Run(30, KeyCode.LeftArrow);
		Assert.Equal(3.1f, player.position.x, 3);
		Assert.True(player.localScale.x < 0f);
	}
}
