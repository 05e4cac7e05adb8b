using System.Linq;
using UnityEngine;
using Xunit;

public class MonsterTests
{
	// A monster bullet that reaches the hero.
	public static void HitHero()
	{
		var bullet = Play.Pool.GetMonsterBullet();
		bullet.transform.position = Play.Hero.position;
		bullet.SetActive(true);
		Play.Do("wait 0.05");
		bullet.SetActive(false);
	}
}
