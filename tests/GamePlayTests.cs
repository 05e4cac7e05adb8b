/*
 * Drives the gameplay scene end to end through the Play helper. Play.Game loads a map with a
 * character and sets saved values. Play.Do runs scripted steps: key presses, clicks on named
 * methods with an argument, and waits in seconds. The asserts then read the managers' static
 * instances, the object pool, PlayerPrefs and the last sound played.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GamePlayTests
{
	[Fact]
	public void TheChosenMapLoadsWithItsTrackBackgroundHudAndHero()
	{
		// The game runs map 3 with character 1. The checks cover the track, map transform and
		// background numbered 3, HUD counts taken from the saved values, and character 1's idle
		// state and muzzle offset.
		Play.Game(3, 1, true, ("gold", 7), ("heart", 2), ("boom", 1));
		var audio = AudioManager.audioMan.source;
		Assert.True(audio.isPlaying);
		Assert.Equal("mapTrack3", audio.clip.name);
		var map = Engine.ActiveObjects.Single(g => g.name == "CairoShip").transform;
		Assert.Equal(new Vector3(5.06f, -8.7f, 0), map.position);
		Assert.Equal(1.4f, map.localScale.x);
		Assert.Equal("bg3", GameManager.gameMan.background.sprite.name);
		var ui = UIManager.uimanager;
		Assert.Equal(new[] { "7", "2", "1" }, new[] { ui.gold.text, ui.heart.text, ui.boom.text });
		Assert.Equal("Idle2", PlayerController.playerControl.anim.state);
		Assert.Equal(new Vector3(0.6f, 0.54f, 0), Play.Hero.FindChild("BulletPos").localPosition);
		// The first spawn point listed for this map.
		Assert.Equal(new Vector3(-3.34f, .26f, 0), Play.Find<MonsterGenerate>().genPos[0]);
	}

	[Fact]
	public void TheHeroWalksBothWaysAndTheCameraFollows()
	{
		Play.Game(0);
		float x = Play.Hero.position.x, y = Play.Hero.position.y;
		// The key step carries the hero 4.3 to 4.6 units right on flat ground, with y unchanged to
		// two decimals and Move1 playing.
		Play.Do("key D 1");
		Assert.InRange(Play.Hero.position.x - x, 4.3f, 4.6f);
		Assert.Equal(y, Play.Hero.position.y, 2);
		Assert.Equal("Move1", PlayerController.playerControl.anim.state);
		// The camera trails the hero: it moves 3.4 to 4.6 units while the hero moves 4.3 to 4.6.
		Assert.InRange(Camera.main.transform.position.x - x, 3.4f, 4.6f);

		Play.Do("click PlayerController.Shoot", "click PlayerController.Move 1");
		// No pooled bullet is active right after these clicks, though a Shoot from standing
		// activates one at once in the shooting tests.
		Assert.DoesNotContain(Play.Pool.pooledObjects, b => b.activeSelf);
		// Move 1 walks left: a second of it undoes the walk to within 0.2, and the hero is left
		// facing left, shown by an x scale of -2.
		Play.Do("wait 1", "click PlayerController.StopMove 1", "wait 1");
		Assert.InRange(Play.Hero.position.x - x, -0.2f, 0.2f);
		Assert.Equal(-2, Play.Hero.localScale.x);
	}

	[Fact]
	public void TheHeroJumpsTwiceButNotAThirdTimeBeforeLanding()
	{
		Play.Game(0);
		var player = PlayerController.playerControl;
		float y = Play.Hero.position.y;
		// A jump from the ground plays effect13 and Jump1. After 0.3 s the animator is off, the
		// jump0 sprite shows and the hero is over a unit higher.
		Play.Do("click PlayerController.Jump");
		Assert.Equal("effect13", Play.LastSound);
		Assert.Equal("Jump1", player.anim.state);
		Play.Do("wait 0.3");
		Assert.False(player.anim.enabled);
		Assert.Equal("jump0", player.spr.sprite.name);
		Assert.True(Play.Hero.position.y > y + 1);

		Play.Do("click PlayerController.Jump");
		// A second jump in the air sets the vertical speed to 10 to 11.
		Assert.InRange(player.rb.velocity.y, 10, 11);
		Play.Do("wait 0.3", "click PlayerController.Jump");
		// A third press 0.3 s later adds nothing, so gravity has already brought the speed below
		// 5.
		Assert.True(player.rb.velocity.y < 5);

		Play.Do("wait 2");
		Assert.Equal(y, Play.Hero.position.y, 2);
		Assert.Equal("Idle1", player.anim.state);
		Play.Do("click PlayerController.Jump");
		// Back at the starting height in Idle1, the hero can jump again, and a ground jump starts
		// faster than the air jump, above 11.
		Assert.True(player.rb.velocity.y > 11);
	}

	[Fact]
	public void AShotFliesFromTheMuzzleTheWayTheHeroFacesUntilOffCamera()
	{
		Play.Game(0);
		var muzzle = Play.Hero.FindChild("BulletPos").position;
		Play.Do("click PlayerController.Shoot");
		Assert.Equal("effect7", Play.LastSound);
		var bullet = Play.Pool.pooledObjects.Single(b => b.activeSelf);
		Assert.Equal("bullet0", bullet.GetComponent<SpriteRenderer>().sprite.name);
		// The shot appears 0.25 right of the muzzle, level with it, and covers 3 units in 0.2 s,
		// which is 15 units per second.
		Assert.Equal(muzzle.x + 0.25f, bullet.transform.position.x, 2);
		Assert.Equal(muzzle.y, bullet.transform.position.y, 2);
		Play.Do("wait 0.2");
		Assert.Equal(muzzle.x + 3.25f, bullet.transform.position.x, 1);
		Play.Do("wait 0.6");
		// Another 0.6 s carries it off camera, where it is turned back off.
		Assert.False(bullet.activeSelf);

		// Both move buttons held face the hero left; letting go of left turns him, not the shot.
		Play.Do("click PlayerController.Move 0", "click PlayerController.Move 1", "click PlayerController.Shoot");
		var shot = Play.Pool.pooledObjects.Single(b => b.activeSelf).transform;
		Play.Do("click PlayerController.StopMove 1");
		float x = shot.position.x;
		Play.Do("wait 0.1");
		Assert.Equal(2, Play.Hero.localScale.x);
		// At 15 units per second the shot keeps going left, 1.5 units in 0.1 s, while the hero now
		// faces right.
		Assert.Equal(x - 1.5f, shot.position.x, 1);
	}

	[Fact]
	public void EachCharacterHasItsMuzzleAndItsBullet()
	{
		Play.Game(0, 1);
		Play.Do("click PlayerController.Shoot");
		// Character 1 fires with effect8 and a bullet1 sprite whose bullet2 child is shown.
		var bullet = Play.Pool.pooledObjects.Single(b => b.activeSelf).GetComponent<Bullet>();
		Assert.Equal("effect8", Play.LastSound);
		Assert.Equal("bullet1", bullet.spr.sprite.name);
		Assert.True(bullet.bullet2.activeSelf);

		Play.Game(0, 2);
		Play.Do("click PlayerController.Shoot", "wait 0.2");
		bullet = Play.Pool.pooledObjects.Single(b => b.activeSelf).GetComponent<Bullet>();
		// Character 2 has its own muzzle offset. 0.2 s after firing, its up and down side shots
		// are more than half a unit above and below the main one.
		Assert.Equal(new Vector3(0.355f, 0.407f, 0), Play.Hero.FindChild("BulletPos").localPosition);
		Assert.Equal("bullet2", bullet.spr.sprite.name);
		Assert.True(bullet.bulletUp.transform.position.y > bullet.transform.position.y + 0.5f);
		Assert.True(bullet.bulletDown.transform.position.y < bullet.transform.position.y - 0.5f);

		// A shot to the left fans out ahead of itself after the hero turns right.
		Play.Do("wait 1", "click PlayerController.Move 0", "click PlayerController.Move 1", "click PlayerController.Shoot");
		bullet = Play.Pool.pooledObjects.Single(b => b.activeSelf).GetComponent<Bullet>();
		Play.Do("click PlayerController.StopMove 1", "wait 0.2");
		Assert.True(bullet.bulletUp.transform.position.x < bullet.transform.position.x);
	}

	[Fact]
	public void SmokeAtASpawnPointBringsAMonsterEveryThreeSeconds()
	{
		Play.Game(1, 0, false);
		var pool = Play.Pool;
		// Nothing spawns before three seconds; at 3.1 s one smoke effect stands on one of the
		// map's spawn points.
		Play.Do("wait 2.9");
		Assert.DoesNotContain(pool.pooledEffects, e => e.activeSelf);
		Play.Do("wait 0.2");
		var smoke = pool.pooledEffects.Single(e => e.activeSelf).transform.position;
		Assert.Contains(smoke, Play.Find<MonsterGenerate>().genPos);
		Play.Do("wait 0.5");
		// Half a second later a monster from either pool stands at the smoke's x, and the smoke is
		// gone half a second after that.
		var monster = pool.pooledMonsters.Concat(pool.poolMonsters2).Single(m => m.activeSelf);
		Assert.Equal(smoke.x, monster.transform.position.x, 1);
		Play.Do("wait 0.5");
		Assert.DoesNotContain(pool.pooledEffects, e => e.activeSelf);
	}

	[Fact]
	public void PauseStopsTimeAndEachOptionGivesItBack()
	{
		Play.Game(0, 0, false);
		var game = GameManager.gameMan;
		// Pausing sets the time scale to 0, so four seconds of waiting bring none of the spawn
		// smoke that otherwise appears at three.
		Play.Do("click GameManager.PauseOption 0", "wait 4");
		Assert.Equal(0, Time.timeScale);
		Assert.True(game.pauseOption.activeSelf && game.finishGame.activeSelf);
		Assert.DoesNotContain(Play.Pool.pooledEffects, e => e.activeSelf);

		// Option 1 resumes with time scale 1 and hides the panel.
		Play.Do("click GameManager.PauseOption 1");
		Assert.Equal(1, Time.timeScale);
		Assert.False(game.pauseOption.activeSelf);

		// Option 2 reloads the game scene, level 1, with a new GameManager and time running.
		Play.Do("click GameManager.PauseOption 0", "click GameManager.PauseOption 2");
		Assert.Equal(1, Time.timeScale);
		Assert.NotSame(game, GameManager.gameMan);
		Assert.Equal(1, Application.loadedLevel);

		var audio = AudioManager.audioMan;
		// Option 3 returns to the menu, level 0, with time running. It keeps the one AudioManager,
		// which switches to menuMusic.
		Play.Do("click GameManager.PauseOption 0", "click GameManager.PauseOption 3");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Same(audio, AudioManager.audioMan);
		Assert.Single(Engine.ActiveObjects, g => g.GetComponent<AudioManager>() != null);
		Assert.Equal("menuMusic", audio.source.clip.name);
	}

	[Fact]
	public void AHeartGivesALifeBackBelowThreeAndABombClearsTheMonsters()
	{
		Play.Game(0, 0, true, ("heart", 1), ("boom", 1));
		var ui = UIManager.uimanager;
		// At three lives the heart is not used: life stays at 3 and the count stays at 1.
		Play.Do("click GameManager.UseItem 0");
		Assert.Equal(3, PlayerController.life);
		Assert.Equal("1", ui.heart.text);

		MonsterTests.HitHero();
		// After one hit leaves life at 2, the heart brings back the third life and its icon, uses
		// the last saved heart and plays effect2.
		Play.Do("click GameManager.UseItem 0");
		Assert.Equal(3, PlayerController.life);
		Assert.True(ui.heart3.gameObject.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("heart"));
		Assert.Equal("effect2", Play.LastSound);
		// After the wait a new hit counts; with no hearts left, using one leaves life at 2.
		Play.Do("wait 1.6");
		MonsterTests.HitHero();
		Play.Do("click GameManager.UseItem 0");
		Assert.Equal(2, PlayerController.life);

		var monsters = new[] { Play.Pool.pooledMonsters[0], Play.Pool.pooledMonsters[1], Play.Pool.poolMonsters2[0] };
		foreach (var m in monsters)
			m.SetActive(true);
		// The bomb turns off the active monsters from both pools and plays UseBoom. With the count
		// at 0, a second bomb does nothing.
		Play.Do("click GameManager.UseItem 1");
		Assert.DoesNotContain(monsters, m => m.activeSelf);
		Assert.Equal("UseBoom", GameManager.gameMan.effectAnim.state);
		Assert.Equal("0", ui.boom.text);
		monsters[0].SetActive(true);
		Play.Do("click GameManager.UseItem 1");
		Assert.True(monsters[0].activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("boom"));
	}
}
