// Jobs 1 to 7: GamePlay_Script, the level controller, on the HUD the levels hold.
using SWS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests : SceneTest
{
	[Fact]
	public void Level1_shows_its_objective_after_the_loading_screen_and_not_before()
	{
		Level("Level1");
		Engine.Run(2.4f);
		Assert.True(loading.activeSelf);
		Assert.False(gp_buttons[1].activeSelf);
		Assert.False(objective.activeSelf);
		Engine.Run(0.2f);
		Assert.False(loading.activeSelf);
		Assert.True(objective.activeSelf);
		Assert.Equal("Hurry to the obstacle course for your first test.", TextOf(objective));
	}
}
