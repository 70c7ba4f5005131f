using UnityEngine;
using Xunit;

public class BuildTests {
	[Fact]
	public void TitleScreenStartsAndShowsTheSavedCoins () {
		Player.Start ("TitleScreen", 750);
		Assert.Equal ("750", Player.Text ("Coins"));
	}
}
