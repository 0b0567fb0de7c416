using UnityEngine;
using StandIn;
using Xunit;

public class SurvivalTests : Play {
	[Fact]
	public void TheHeadStepsUpFromItsStart() {
		Load("2", 1);
		Engine.Frame();
		Assert.Equal(new Vector2(11, 12), At("SnakeHead"));
		Engine.Run(0.15f);
		Assert.Equal(new Vector2(11, 13), At("SnakeHead"));
		Assert.Empty(Engine.Exceptions);
	}
}
