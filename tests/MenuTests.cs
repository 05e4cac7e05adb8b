/*
 * Tests the main menu scene through the Play helper. Play.Start opens it with given saved values,
 * Play.Do clicks menu methods and waits, and the asserts read the Menu instance, PlayerPrefs and
 * the loaded level. Play.Restart shows that purchases persist through PlayerPrefs, and the last
 * test builds an Accordion on a bare GameObject outside any scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MainMenuOpensWithSavedValuesAndMenuMusic()
	{
		Play.Start(("gold", 1200), ("boom", 2), ("heart", 3));
		var menu = Menu.mainMenu;
		// The saved values show as menu text. Character 0 is owned and tagged select, while
		// character 1 still shows its cost.
		Assert.Equal(new[] { "1200", "2", "3" }, new[] { menu.goldHave.text, menu.boomHave.text, menu.heartHave.text });
		Assert.Equal("select", menu.costSpr[0].sprite.name);
		Assert.True(menu.costSpr[1].gameObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("player0"));
		Assert.True(AudioManager.audioMan.source.isPlaying);
		Assert.Equal("menuMusic", AudioManager.audioMan.source.clip.name);
	}

	[Fact]
	public void AnItemIsBoughtOnlyWithMoreGoldThanItCostsAndStaysAfterARestart()
	{
		Play.Start(("gold", 70));
		// With 70 gold the heart is bought, leaving 20, which then buys no bomb.
		Play.Do("click Menu.buyItem 1", "click Menu.buyItem 0");
		Assert.Equal(new[] { "20", "1", "0" }, new[] { Menu.mainMenu.goldHave.text, Menu.mainMenu.heartHave.text, Menu.mainMenu.boomHave.text });
		Play.Restart();
		Assert.Equal(new[] { "20", "1", "0" }, new[] { Menu.mainMenu.goldHave.text, Menu.mainMenu.heartHave.text, Menu.mainMenu.boomHave.text });
	}

	[Fact]
	public void ACharacterIsBoughtWithEnoughGoldThenPickedAndTheSelectTagMoves()
	{
		Play.Start(("gold", 1200));
		var cost = Menu.mainMenu.costSpr;
		// 1200 gold does not buy character 2: its cost stays shown and it stays unowned.
		Play.Do("click Menu.PlayerSelect 2");
		Assert.True(cost[2].gameObject.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("player2"));

		// Character 1 costs 1000, taking 1200 down to 200; buying it does not select it.
		Play.Do("click Menu.PlayerSelect 1");
		Assert.Equal("200", Menu.mainMenu.goldHave.text);
		Assert.False(cost[1].gameObject.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("player"));

		// A second click on an owned character selects it: the select tag moves to it and
		// character 0's tag is hidden.
		Play.Do("click Menu.PlayerSelect 1");
		Assert.Equal(1, PlayerPrefs.GetInt("player"));
		Assert.Equal("select", cost[1].sprite.name);
		Assert.False(cost[0].gameObject.activeSelf);

		Play.Do("click Menu.PlayerSelect 0");
		Assert.Equal(0, PlayerPrefs.GetInt("player"));
		Assert.True(cost[0].gameObject.activeSelf);
		Assert.False(cost[1].gameObject.activeSelf);
	}

	[Fact]
	public void ChoosingAMapShowsPreviewsThatFlyAndStartAgainOnAHit()
	{
		Play.Start();
		Play.Do("click Menu.SelectMap 2");
		var menu = Menu.mainMenu;
		// SelectMap stores the index and swaps the menu for three map previews.
		Assert.Equal(2, Menu.mapIndex);
		Assert.False(menu.menu1.activeSelf);
		Assert.True(menu.obj1.activeSelf && menu.obj2.activeSelf && menu.obj3.activeSelf);

		// After a second the first preview is at x 3 to 5.5 with its children spread up and down.
		// Half a second later it is far left and child1 is back near the middle.
		Play.Do("wait 1");
		Assert.InRange(menu.obj1.transform.position.x, 3, 5.5f);
		Assert.InRange(menu.child1.transform.localPosition.y, 3, 6);
		Assert.InRange(menu.child2.transform.localPosition.y, -6, -3);

		Play.Do("wait 0.5");
		Assert.InRange(menu.obj1.transform.position.x, -6, -1);
		Assert.InRange(menu.child1.transform.localPosition.y, 0, 2.5f);
	}

	[Fact]
	public void BackHidesAndParksThePreviews()
	{
		Play.Start();
		Play.Do("click Menu.SelectMap 0", "wait 0.5", "click Menu.Back");
		var menu = Menu.mainMenu;
		Assert.True(menu.menu1.activeSelf);
		Assert.False(menu.menu2.activeSelf || menu.obj1.activeSelf || menu.obj3.activeSelf);
		// Back parks the first preview at its stored starting position.
		Assert.Equal(menu.pos[0], menu.obj1.transform.position);
	}

	[Fact]
	public void PlayLoadsTheGamePlayScene()
	{
		Play.Start();
		Play.Do("click Menu.PlayGame");
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(Play.Find<GameManager>());
		// The game scene loads with no error logged by the engine.
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AnAccordionGroupBringsItsLayoutComponents()
	{
		var go = new GameObject("accordion");
		var accordion = go.AddComponent<Accordion>();
		// Adding an Accordion brings a layout group, a size fitter and a toggle group with it, and
		// its transition duration defaults to 0.3.
		Assert.NotNull(go.GetComponent<VerticalLayoutGroup>());
		Assert.NotNull(go.GetComponent<ContentSizeFitter>());
		Assert.NotNull(go.GetComponent<ToggleGroup>());
		Assert.Equal(0.3f, accordion.transitionDuration);
		accordion.transition = Accordion.Transition.Tween;
		Assert.Equal(Accordion.Transition.Tween, accordion.transition);
	}
}
