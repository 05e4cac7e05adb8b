using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MainMenuOpensWithSavedValuesAndMenuMusic()
	{
		Play.Start(("gold", 1200), ("boom", 2), ("heart", 3));
		var menu = Menu.mainMenu;
		Assert.Equal(new[] { "1200", "2", "3" }, new[] { menu.goldHave.text, menu.boomHave.text, menu.heartHave.text });
		Assert.Equal("select", menu.costSpr[0].sprite.name);
		Assert.True(menu.costSpr[1].gameObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("player0"));
		Assert.True(AudioManager.audioMan.source.isPlaying);
		Assert.Equal("menuMusic", AudioManager.audioMan.source.clip.name);
	}
}
