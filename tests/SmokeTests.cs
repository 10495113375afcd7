using UnityEngine;
using Xunit;

public class SmokeTests : GameTest
{
	[Fact]
	public void ForestStarts()
	{
		Play(6);
		Assert.Equal(6, Application.loadedLevel);
		Assert.Equal(1, SaveManager.GetInt("6"));
	}
}
