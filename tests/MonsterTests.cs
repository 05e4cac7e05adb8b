/*
 * Gameplay tests of monsters, shots, coins, lives and scoring. Each test takes monsters from the
 * pool and enables them as a named kind at an offset from the hero. It then waits or shoots
 * through Play.Do and checks positions, pool states, sounds and PlayerPrefs. HitHero and
 * ShootWalker are shared steps, and GamePlayTests also calls HitHero to take a life.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MonsterTests
{
	// A monster bullet that reaches the hero.
	public static void HitHero()
	{
		// The bullet sits on the hero for one 0.05 s step, long enough to touch him, and is then
		// turned off so it plays no part in later waits.
		var bullet = Play.Pool.GetMonsterBullet();
		bullet.transform.position = Play.Hero.position;
		bullet.SetActive(true);
		Play.Do("wait 0.05");
		bullet.SetActive(false);
	}

	static GameObject Monster(int index, string kind, float dx, float dy)
	{
		// Monster6 and Monster7 come from the second pool and all other kinds from the first;
		// index picks the pooled object.
		var pool = kind == "Monster6" || kind == "Monster7" ? Play.Pool.poolMonsters2 : Play.Pool.pooledMonsters;
		return Play.Enable(pool[index], kind, Play.Hero.position.x + dx, Play.Hero.position.y + dy);
	}

	// A walker three units ahead of the hero, shot until it dies or the shots run out, each shot
	// followed to its end; the shots fired.
	static int ShootWalker(int most)
	{
		var walker = Monster(0, "Monster1", 3, 0);
		int shots = 0;
		// Each shot is followed in 0.05 s steps until no hero bullet is active, so the next shot
		// flies alone. Counting stops when the walker goes or when most is reached.
		for (; walker.activeSelf && shots < most; shots++)
			for (Play.Do("click PlayerController.Shoot"); Play.Pool.pooledObjects.Any(b => b.activeSelf);)
				Play.Do("wait 0.05");
		return shots;
	}

	[Fact]
	public void WalkersLandTurnAtABarAndClimbAStepWhileFlyersHomeInOnTheHero()
	{
		Play.Game(0);
		// Dropped at (19.4, -8), the walker lands at -9.3 within a second. By then it has turned
		// at a bar to face left, with x scale -2 and x between 16 and 19.
		var walker = Play.Enable(Play.Pool.pooledMonsters[0], "Monster1", 19.4f, -8).transform;
		Play.Do("wait 1");
		Assert.Equal(-9.3f, walker.position.y, 1);
		Assert.Equal(-2, walker.localScale.x);
		Assert.InRange(walker.position.x, 16, 19);
		var climber = Play.Enable(Play.Pool.pooledMonsters[2], "Monster1", 13, -9.3f).transform;
		Play.Do("wait 1");
		// A walker placed at x 13 on the ground climbs the step, ending above -8.5.
		Assert.True(climber.position.y > -8.5f);

		var flyer = Monster(1, "Monster3", -6, 4).transform;
		float distance = (flyer.position - Play.Hero.position).magnitude;
		Play.Do("wait 1");
		// The flyer has gravity off and closes 2.5 units on the hero in a second.
		Assert.Equal(distance - 2.5f, (flyer.position - Play.Hero.position).magnitude, 1);
		Assert.Equal(0, flyer.GetComponent<Rigidbody2D>().gravityScale);
	}

	[Fact]
	public void Monster2ShootsTheWayItFacesAndTheFirstKindTurnsEveryThreeSeconds()
	{
		Play.Game(0);
		Monster(0, "Monster7", 3, 3);
		// Monster7 fires after about a second. Its shot covers 3 units in 0.3 s, which is 10 per
		// second, and is gone 0.5 s later.
		Play.Do("wait 1.05");
		var bullet = Play.Pool.pooledMonsterBullet.Single(b => b.activeSelf).transform;
		float x = bullet.position.x;
		Play.Do("wait 0.3");
		Assert.Equal(x + 3, bullet.position.x, 1);
		Play.Do("wait 0.5");
		Assert.False(bullet.gameObject.activeSelf);

		var turner = Monster(1, "Monster6", -3, 3).transform;
		Play.Do("wait 1.05");
		// Monster6 faces left a second in and faces right three seconds later.
		Assert.Equal(-2, turner.localScale.x);
		Play.Do("wait 3");
		Assert.Equal(2, turner.localScale.x);
	}

	[Fact]
	public void AWalkerDiesAfterFiveThreeOrTwoHitsByCharacterWithAnExplosionAndACoin()
	{
		foreach (var (player, hits) in new[] { (0, 5), (1, 3), (2, 2) })
		{
			Play.Game(0, player);
			// Character 0 needs 5 hits, character 1 needs 3 and character 2 needs 2. Each kill
			// shows an explosion, plays effect3 and tosses a coin up faster than 5.
			Assert.Equal(hits, ShootWalker(10));
			Assert.Contains(Play.Pool.poolExplosion, e => e.activeSelf);
			Assert.Equal("effect3", Play.LastSound);
			Assert.True(Play.Pool.pooledCoins.Single(c => c.activeSelf).GetComponent<Rigidbody2D>().velocity.y > 5);
		}
		Play.Game(0);
		ShootWalker(1);
		// A hit that does not kill leaves one blood effect with x scale 1.
		Assert.Equal(1, Play.Pool.pooledBlood.Single(b => b.activeSelf).transform.localScale.x);
	}

	[Fact]
	public void AMonster2DiesInOneHit()
	{
		Play.Game(0, 0);
		var monster = Monster(0, "Monster7", 3, 0);
		Play.Do("click PlayerController.Shoot", "wait 0.3");
		// One shot and 0.3 s finish a Monster7, leaving an explosion and a coin.
		Assert.False(monster.activeSelf);
		Assert.Contains(Play.Pool.poolExplosion, e => e.activeSelf);
		Assert.Contains(Play.Pool.pooledCoins, c => c.activeSelf);

		// With every coin lying uncollected, a kill still drops one more.
		Play.Pool.pooledCoins.ForEach(c => c.SetActive(true));
		monster = Monster(0, "Monster7", 3, 0);
		Play.Do("click PlayerController.Shoot", "wait 0.3");
		Assert.False(monster.activeSelf);
		Assert.Equal(6, Play.Pool.pooledCoins.Count(c => c.activeSelf));
	}

	[Fact]
	public void EachBloodEndsByItsOwnAnimation()
	{
		Play.Game(0);
		ShootWalker(2);
		Play.Do("wait 1");
		// Two hits from character 0 do not kill; a second later both bloods have ended.
		Assert.DoesNotContain(Play.Pool.pooledBlood, b => b.activeSelf);
	}

	[Fact]
	public void AWalkerKeepsItsKindWhenAFlyerAppears()
	{
		Play.Game(0);
		var walker = Monster(0, "Monster1", 4, 0).transform;
		Monster(1, "Monster3", -8, 6);
		float x = walker.position.x;
		Play.Do("wait 0.5");
		// The walker keeps walking right after a flyer comes in, covering over a unit in half a
		// second.
		Assert.True(walker.position.x > x + 1);
	}

	[Fact]
	public void AMonster2StopsTurningWhenItGoes()
	{
		Play.Game(0);
		var turner = Monster(0, "Monster6", 4, 3);
		Monster(1, "Monster7", -4, 3);
		turner.SetActive(false);
		Play.Do("wait 1.5");
		// Turned off before its first turn, the Monster6 stays facing right, with x scale 2.
		Assert.Equal(2, turner.transform.localScale.x);
	}

	[Fact]
	public void AMonster2ShotFliesTheWayItFacesNow()
	{
		Play.Game(0);
		Monster(0, "Monster7", 4, 3).transform.localScale = new Vector3(-2, 2, 2);
		Play.Do("wait 1.05");
		var bullet = Play.Pool.pooledMonsterBullet.Single(b => b.activeSelf).transform;
		float x = bullet.position.x;
		Play.Do("wait 0.2");
		// Flipped to face left before it fires, the Monster7 sends its shot left, over a unit in
		// 0.2 s.
		Assert.True(bullet.position.x < x - 1);
	}

	[Fact]
	public void AKillCountsOnceForTheScore()
	{
		Play.Game(0);
		ShootWalker(5);
		GameManager.gameMan.GameOver();
		// Five shots kill the walker once, and that single kill gives a base score of 100.
		Assert.Equal("100", UIManager.uimanager.baseScore.text);
	}

	[Fact]
	public void ACoinTouchedIsTakenAndSaved()
	{
		Play.Game(0, 0, true, ("gold", 5));
		var coin = Play.Pool.GetCoin();
		coin.transform.position = Play.Hero.position;
		coin.SetActive(true);
		Play.Do("wait 0.1");
		// A coin placed on the hero is taken within 0.1 s: gold goes from 5 to 6 on the HUD and in
		// PlayerPrefs, with effect1.
		Assert.False(coin.activeSelf);
		Assert.Equal("6", UIManager.uimanager.gold.text);
		Assert.Equal(6, PlayerPrefs.GetInt("gold"));
		Assert.Equal("effect1", Play.LastSound);
	}

	[Fact]
	public void HitsTakeTheHeartsOneByOneWithSafeTimeThenTheHeroDiesAndTheGameEnds()
	{
		Play.Game(0);
		var ui = UIManager.uimanager;
		HitHero();
		// Two hits in a row take only one life, because the second comes straight after the first.
		HitHero();
		Assert.Equal(2, PlayerController.life);
		Assert.False(ui.heart3.gameObject.activeSelf);
		Assert.Equal("effect10", Play.LastSound);
		Assert.Equal("Hurt", GameManager.gameMan.effectAnim.state);
		Play.Do("wait 1.5");
		HitHero();
		Assert.Equal(1, PlayerController.life);
		Assert.False(ui.heart2.gameObject.activeSelf);

		Play.Do("wait 1.5");
		float y = Play.Hero.position.y;
		// A walker 1.6 units left of the hero touches him with one life left. Life goes to 0, the
		// hero plays Die1 with effect4, and he ends up more than 0.2 above his height.
		Monster(0, "Monster1", -1.6f, 0);
		Play.Do("wait 0.1", "click PlayerController.Jump");
		Assert.Equal(0, PlayerController.life);
		Assert.False(ui.heart1.gameObject.activeSelf);
		Assert.Equal("effect4", Play.LastSound);
		Assert.Equal("Die1", PlayerController.playerControl.anim.state);
		Assert.True(Play.Hero.position.y > y + 0.2f);
		// A second later the game over panel shows and time stops.
		Play.Do("wait 1");
		Assert.True(GameManager.gameMan.gameOverOption.activeSelf);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void GameOverScoresKeepsTheBestOnlyWhenBeatenAndOffersRetryOrMenu()
	{
		Play.Game(0, 0, true, ("bestscore", 250));
		var ui = UIManager.uimanager;
		GameManager.gameMan.totalEnemyKill = 2;
		GameManager.gameMan.GameOver();
		// Two kills give a base of 200 at multiplier 1 and a final score of 200; the best score of
		// 250 is not beaten, so it stays.
		Assert.Equal(new[] { "200", "1", "200", "250" }, new[] { ui.baseScore.text, ui.scoreMultiplier.text, ui.finalScore.text, ui.bestScore.text });
		Assert.Equal("effect0", Play.LastSound);
		Assert.Equal(0, Time.timeScale);

		// Option 1 retries with time running; three kills score 300, which beats 250 and is saved
		// as the new best.
		Play.Do("click GameManager.GameOverOption 1");
		Assert.Equal(1, Time.timeScale);
		GameManager.gameMan.totalEnemyKill = 3;
		GameManager.gameMan.GameOver();
		Assert.Equal("300", UIManager.uimanager.bestScore.text);
		Assert.Equal(300, PlayerPrefs.GetInt("bestscore"));

		// Option 2 goes back to the menu scene, level 0, with time running.
		Play.Do("click GameManager.GameOverOption 2");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
	}
}
