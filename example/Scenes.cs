// The host's part in place of the Unity editor's scenes and assets: the Menu and GamePlay scenes,
// their prefabs and the Resources maps, built in code. Art and sound are blank named placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// The maps go into Resources under their names before any scene is built, so a scene can load
	/// a map prefab by name.
	/// </summary>
	public static void Start()
	{
		for (int i = 0; i < maps.Length; i++)
			Resources.Add(maps[i], Map(i));
		// Build indices follow this order: Menu is 0 and is loaded at once, GamePlay is 1.
		Engine.Start(("Menu", Menu), ("GamePlay", GamePlay));
	}

	static void Menu()
	{
		// The engine wakes a scene's objects only once its build has finished, so every field set
		// below is already in place when Awake and OnEnable run, AudioManager's included.
		var audio = Make("AudioManager");
		var manager = audio.AddComponent<AudioManager>();
		manager.source = audio.AddComponent<AudioSource>();
		manager.source.clip = new AudioClip { name = "menuMusic" };
		// Four background clips, mapTrack0 to mapTrack3, one per entry of maps, and sixteen effect
		// clips, effect0 to effect15.
		manager.bgAudio = Enumerable.Range(0, 4).Select(i => new AudioClip { name = "mapTrack" + i }).ToArray();
		manager.effectAudio = Enumerable.Range(0, 16).Select(i => new AudioClip { name = "effect" + i }).ToArray();

		var menu = Make("Menu").AddComponent<Menu>();
		menu.menu1 = Make("menu1");
		menu.goldHave = Label("goldHave", menu.menu1);
		menu.boomHave = Label("boomHave", menu.menu1);
		menu.heartHave = Label("heartHave", menu.menu1);
		// Three price icons, costSpr0 to costSpr2, showing free, price1000 and price5000 in that
		// order.
		menu.costSpr = new[] { "free", "price1000", "price5000" }.Select((price, i) => Icon("costSpr" + i, menu.menu1, price)).ToArray();
		menu.select = Art("select");
		menu.menu2 = Make("menu2");
		menu.menu2.AddComponent<Menu2>();
		// menu2 starts hidden, so its Menu2 component is not woken with the rest of the scene.
		menu.menu2.SetActive(false);
		// Each preview is made a prefab, taken out of the scene, so it only acts once cloned.
		menu.pooledObject1 = Preview(0);
		menu.pooledObject2 = Preview(1);
		menu.pooledObject3 = Preview(2);
		menu.amount1 = menu.amount2 = menu.amount3 = 1;
		// Three start points at x = -6, one above another at y = 2, 0 and -2.
		menu.pos = new[] { new Vector3(-6, 2, 0), new Vector3(-6, 0, 0), new Vector3(-6, -2, 0) };
		// What the previews hit at the right of the screen.
		var end = Make("previewEnd", null, 6, 0);
		// A solid box one wide and twenty tall at x = 6, with a body of gravity scale 0.
		Box(end, 1, 20, false);
		Body(end, 0);
	}

	/// <summary>
	/// A weapon preview with a trigger box; type 2 also gets two side children, "GameObject" and
	/// "GameObject (1)", with MenuBulletChild indices 0 and 1.
	/// </summary>
	static GameObject Preview(int type)
	{
		var preview = Make("preview" + type);
		preview.AddComponent<SpriteRenderer>().sprite = Art("weapon" + type);
		preview.AddComponent<MenuBullet>().type = type;
		Box(preview, 0.5f, 0.5f, true);
		// The condition includes type == 2, so the loop runs twice for type 2 and never for the
		// others.
		for (int i = 0; type == 2 && i < 2; i++)
		{
			var child = Make(i == 0 ? "GameObject" : "GameObject (1)", preview);
			child.AddComponent<SpriteRenderer>().sprite = Art("weapon2side");
			child.AddComponent<MenuBulletChild>().index = i;
		}
		return Engine.Prefab(preview);
	}

	// The map prefabs' names, where GameManager places them, and MonsterGenerate's spawn points.
	static readonly string[] maps = { "Hotel", "Dersert", "Factory", "CairoShip" };
	/// <summary>
	/// Each row holds the map's x, y and uniform scale; CairoShip sits at (5.06, -8.7) at 1.4 times
	/// size.
	/// </summary>
	static readonly float[][] placement = { new[] { 0, -6.51f, 1 }, new[] { 0.44f, -6.84f, 1 }, new[] { 0.5f, -9.5f, 1 }, new[] { 5.06f, -8.7f, 1.4f } };
	/// <summary>
	/// Ten x, y pairs per map, flattened, in the order of maps.
	/// </summary>
	static readonly float[][] spawns =
	{
		new[] { 17.42f, -7.68f, 13.58f, -3.6f, 12.04f, 0.61f, 6.08f, 0.61f, -2.26f, 0.61f, -3.38f, -3.6f, -0.72f, -4.25f, -0.72f, -9.3f, 10.65f, -9.3f, -7.53f, -7.63f },
		new[] { -1.72f, -4.63f, 3.51f, -4.63f, -.43f, -.80f, 11.39f, -.80f, 17.93f, -.80f, 17.93f, -5.1f, 11.99f, -5.1f, 11.99f, -9.51f, 17.01f, -9.51f, 1.13f, -8.69f },
		new[] { 1.13f, -8.77f, 10.21f, -8.77f, 10.21f, -5.42f, -1.6f, -5.42f, 0.26f, -2.88f, 9.38f, -2.88f, 9.38f, -0.27f, 16.25f, -1.15f, 8.14f, -13f, 2.76f, -13f },
		new[] { -3.34f, .26f, 6.6f, -5.97f, 12.67f, -5.97f, 11.98f, -13.49f, 8.33f, -14.58f, 1.75f, -13.71f, .24f, -9.96f, 7.38f, -9.96f, .21f, -5.96f, 11.53f, -3.04f },
	};

	static Vector3[] Spawns(int map)
	{
		// Pair i is read from slots 2i and 2i + 1, so map 0's first point is (17.42, -7.68).
		return Enumerable.Range(0, 10).Select(i => new Vector3(spawns[map][2 * i], spawns[map][2 * i + 1], 0)).ToArray();
	}

	// The top of a map's lowest floor, one unit under its lowest spawn point.
	static float Ground(int map)
	{
		// For map 0 the lowest spawn y is -9.3, so the ground is at -10.3.
		return Spawns(map).Min(p => p.y) - 1;
	}

	// A ground floor with a "bar" at each end and a "bar2jump" step near the right one; a
	// platform under each spawn point that stands high enough above it.
	static GameObject Map(int index)
	{
		// The root takes its placement and scale before any solid is parented, which matters
		// because SetParent keeps each solid's world position and size.
		var map = Make(maps[index], null, placement[index][0], placement[index][1]);
		map.transform.localScale = new Vector3(placement[index][2], placement[index][2], 1);
		var points = Spawns(index);
		// Walls stand four units beyond the outermost spawn points: for map 0, x runs from -7.53
		// to 17.42, so left is -11.53 and right 21.42.
		float ground = Ground(index), left = points.Min(p => p.x) - 4, right = points.Max(p => p.x) + 4;
		// Centred half a unit under ground with height 1, so its top is exactly ground; its width
		// spans from left - 1 to right + 1.
		Solid(map, "floor", (left + right) / 2, ground - 0.5f, right - left + 2, 1);
		// Each bar is 30 tall with its foot on the ground, its centre at ground + 15.
		Solid(map, "bar", left, ground + 15, 1, 30).tag = "bar";
		Solid(map, "bar", right, ground + 15, 1, 30).tag = "bar";
		// Three units tall, standing on the ground five units inside the right bar.
		Solid(map, "bar2jump", right - 5, ground + 1.5f, 1, 3).tag = "bar2jump";
		// Only spawn points at least four units above ground get a platform, its top one unit
		// under them: for map 0, ground -10.3, the six points at y -4.25 or higher qualify, those
		// at -7.68, -7.63 and -9.3 do not.
		foreach (var p in points.Where(p => p.y - 1 >= ground + 3))
			Solid(map, "floor", p.x, p.y - 1.25f, 4, 0.5f);
		return Engine.Prefab(map);
	}

	static GameObject Solid(GameObject map, string name, float x, float y, float width, float height)
	{
		var solid = Make(name, null, x, y);
		solid.layer = LayerMask.NameToLayer("Ground");
		Box(solid, width, height, false);
		// Because the world position and size are kept, the numbers given are world coordinates
		// for the map at its placement; under CairoShip's scale of 1.4 the solid's local scale
		// becomes 1/1.4.
		solid.transform.SetParent(map.transform);
		return solid;
	}

	static void GamePlay()
	{
		// global:: is needed because the method Menu in this class hides the Menu class by that
		// name.
		int map = global::Menu.mapIndex;
		// An index outside maps falls back to a single point at the origin, giving x = 0 and
		// ground -1.
		var points = map >= 0 && map < maps.Length ? Spawns(map) : new[] { Vector3.zero };
		// Player and camera start over the midpoint of the spawn xs, on the ground as Ground
		// computes it: for map 0, x = 4.945 and ground -10.3.
		float x = (points.Min(p => p.x) + points.Max(p => p.x)) / 2, ground = points.Min(p => p.y) - 1;

		var canvas = Make("Canvas");
		var game = Make("GameManager").AddComponent<GameManager>();
		game.finishGame = Make("finishGame", canvas);
		game.pauseOption = Make("pauseOption", canvas);
		game.gameOverOption = Make("gameOverOption", canvas);
		game.background = Make("Background").AddComponent<SpriteRenderer>();
		game.bgSprite = Enumerable.Range(0, 4).Select(i => Art("bg" + i)).ToArray();
		// None, the first state, is what plays whenever the effect is enabled; Hurt and UseBoom
		// play once.
		game.effectAnim = Anim(Make("Effect", canvas), State("None"), State("Hurt", 0.5f, false), State("UseBoom", 1, false));

		var ui = Make("UIManager").AddComponent<UIManager>();
		ui.gold = Label("gold", canvas);
		ui.heart = Label("heart", canvas);
		ui.boom = Label("boom", canvas);
		ui.heart1 = Icon("heart1", canvas, "heart");
		ui.heart2 = Icon("heart2", canvas, "heart");
		ui.heart3 = Icon("heart3", canvas, "heart");
		ui.baseScore = Label("baseScore", game.gameOverOption);
		ui.scoreMultiplier = Label("scoreMultiplier", game.gameOverOption);
		ui.finalScore = Label("finalScore", game.gameOverOption);
		ui.bestScore = Label("bestScore", game.gameOverOption);
		// Hidden after the labels are attached, so the score labels on gameOverOption start
		// inactive with their panel.
		foreach (var panel in new[] { game.finishGame, game.pauseOption, game.gameOverOption })
			panel.SetActive(false);

		var hero = Make("Player", null, x, ground + 1);
		hero.tag = "Player";
		hero.transform.localScale = new Vector3(2, 2, 2);
		var player = hero.AddComponent<PlayerController>();
		player.rb = Body(hero, 3);
		Box(hero, 0.5f, 1, false);
		player.spr = hero.AddComponent<SpriteRenderer>();
		player.spr.sprite = Art("hero");
		player.jumpSprite0 = Art("jump0");
		player.jumpSprite1 = Art("jump1");
		player.jumpSprite2 = Art("jump2");
		// Twelve states, Idle1 to Idle3, Move1 to Move3, Jump1 to Jump3 and Die1 to Die3, Idle1
		// being the default; each jump plays once for 0.6 s and sends OnAir at 0.2 s, each death
		// sends GameOver at 1 s.
		player.anim = Anim(hero, new[] { "Idle", "Move" }.SelectMany(s => new[] { State(s + 1), State(s + 2), State(s + 3) })
			.Concat(Enumerable.Range(1, 3).Select(i => State("Jump" + i, 0.6f, false, (0.2f, "OnAir"))))
			.Concat(Enumerable.Range(1, 3).Select(i => State("Die" + i, 1, false, (1f, "GameOver")))).ToArray());
		// With the hero's scale of 2, the local offset of -0.5 puts GroundCheck one unit below the
		// hero's centre.
		player.checkGroundPos = Make("GroundCheck", hero, 0, -0.5f).transform;
		Make("BulletPos", hero).AddComponent<BulletPos>();

		// The camera starts on the player's x, four units over the ground and ten units in front.
		var camera = Make("Main Camera", null, x, ground + 4, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<Camerafollow>().target = hero.transform;

		Make("MonsterGenerate").AddComponent<MonsterGenerate>();
		var pool = Make("ObjectPooling").AddComponent<ObjectPooling>();
		pool.pooledMonster = 5;
		pool.pooledEffect = 5;
		pool.pooledObject = Bullet();
		pool.monster2Pool = Monster();
		// The smoke sends GenMonster halfway through its one second and GenComplete at its end.
		pool.effect2Pool = Effect("smoke", State("Appear", 1, false, (0.5f, "GenMonster"), (1f, "GenComplete")));
		pool.effect2Pool.AddComponent<MonsterAppear>();
		pool.coin2Pool = Coin();
		// Blood, like the explosion below, lasts half a second and sends its finishing message as
		// it ends.
		pool.blood2Pool = Effect("blood", State("Blood", 0.5f, false, (0.5f, "Finish")));
		pool.blood2Pool.AddComponent<MonsterBlood>();
		pool.monster2 = Monster2();
		pool.monsetBullet = MonsterBullet();
		pool.explosionEffect = Effect("explosion", State("Explosion", 0.5f, false, (0.5f, "FinishExplosion")));
		pool.explosionEffect.AddComponent<Explosion>();
		// The pool templates were built inside the scene; making them prefabs here, before the
		// build ends, keeps Load from waking them, so only their clones ever run.
		foreach (var prefab in new[] { pool.pooledObject, pool.monster2Pool, pool.effect2Pool, pool.coin2Pool, pool.blood2Pool, pool.monster2, pool.monsetBullet, pool.explosionEffect })
			Engine.Prefab(prefab);
	}

	/// <summary>
	/// The pooled bullet: three sprites, a trigger box and a body of gravity scale 0, with up, down
	/// and bullet2 children that start inactive.
	/// </summary>
	static GameObject Bullet()
	{
		var go = Make("bullet");
		go.tag = "bullet";
		var bullet = go.AddComponent<Bullet>();
		bullet.spr = go.AddComponent<SpriteRenderer>();
		bullet.bullet = Enumerable.Range(0, 3).Select(i => Art("bullet" + i)).ToArray();
		bullet.col = Box(go, 0.4f, 0.2f, true);
		Body(go, 0);
		bullet.bulletUp = Make("bulletUp", go);
		bullet.bulletDown = Make("bulletDown", go);
		bullet.bullet2 = Make("bullet2", go);
		bullet.bullet2.AddComponent<SpriteRenderer>().sprite = Art("bullet2");
		foreach (var side in new[] { bullet.bulletUp, bullet.bulletDown })
		{
			side.AddComponent<SpriteRenderer>().sprite = Art("sideShot");
			// bulletUp gets index 0 and bulletDown index 1.
			side.AddComponent<BulletChild>().index = side == bullet.bulletUp ? 0 : 1;
		}
		foreach (var child in new[] { bullet.bulletUp, bullet.bulletDown, bullet.bullet2 })
			child.SetActive(false);
		return go;
	}

	static GameObject Monster()
	{
		// Ground monsters: states Monster1 to Monster5 and Monster8, a solid box and a body of
		// gravity scale 1.
		var go = Foe("Monster", false, new[] { 1, 2, 3, 4, 5, 8 }.Select(i => State("Monster" + i)).ToArray());
		Body(go, 1);
		go.AddComponent<Monster>();
		return go;
	}

	static GameObject Monster2()
	{
		// Monster2 has a trigger box and no body; both its states loop every 2 s and send Shoot at
		// 1 s in each loop, and its posbullet child sits at local (0.5, 0.1).
		var go = Foe("Monster2", true, State("Monster6", 2, true, (1f, "Shoot")), State("Monster7", 2, true, (1f, "Shoot")));
		go.AddComponent<Monster2>();
		Make("posbullet", go, 0.5f, 0.1f);
		return go;
	}

	// What both kinds of monster are made of: a "monster" tag, a size of 2, a box and the animator.
	static GameObject Foe(string name, bool trigger, params Animator.State[] states)
	{
		var go = Make(name);
		go.tag = "monster";
		go.transform.localScale = new Vector3(2, 2, 2);
		go.AddComponent<SpriteRenderer>().sprite = Art(name);
		Box(go, 1, 1, trigger);
		Anim(go, states);
		return go;
	}

	static GameObject MonsterBullet()
	{
		var go = Make("monsterBullet");
		go.tag = "monster";
		go.AddComponent<SpriteRenderer>().sprite = Art("monsterBullet");
		// Tagged monster like the monsters themselves, with a trigger box and no body.
		go.AddComponent<MonsterBullet>().col = Box(go, 0.3f, 0.3f, true);
		return go;
	}

	static GameObject Coin()
	{
		var go = Make("coin");
		go.tag = "coin";
		go.AddComponent<SpriteRenderer>().sprite = Art("coin");
		// A solid box with a body of gravity scale 2.
		Box(go, 0.5f, 0.5f, false);
		Body(go, 2);
		go.AddComponent<Coin>();
		return go;
	}

	// Effects are saved inactive, so each wakes when first taken out of its pool.
	static GameObject Effect(string name, Animator.State state)
	{
		var go = Make(name);
		go.AddComponent<SpriteRenderer>().sprite = Art(name);
		// One state only, played from its start each time the effect is enabled.
		Anim(go, state);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Parenting comes before localPosition, so x, y and z are in the parent's space and units;
	/// unparented they are world coordinates.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent == null ? null : parent.transform);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static Sprite Art(string name)
	{
		return new Sprite { name = name };
	}

	static Text Label(string name, GameObject parent)
	{
		return Make(name, parent).AddComponent<Text>();
	}

	static Image Icon(string name, GameObject parent, string sprite)
	{
		var image = Make(name, parent).AddComponent<Image>();
		image.sprite = Art(sprite);
		return image;
	}

	static BoxCollider2D Box(GameObject go, float width, float height, bool trigger)
	{
		var box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		return box;
	}

	static Rigidbody2D Body(GameObject go, float gravityScale)
	{
		var body = go.AddComponent<Rigidbody2D>();
		body.gravityScale = gravityScale;
		return body;
	}

	/// <summary>
	/// By default a state lasts 1 s, loops and sends nothing.
	/// </summary>
	static Animator.State State(string name, float length = 1, bool loop = true, params (float, string)[] events)
	{
		return new Animator.State { name = name, length = length, loop = loop, events = events };
	}

	/// <summary>
	/// States keep the given order, the first being the one played when the animator is enabled.
	/// </summary>
	static Animator Anim(GameObject go, params Animator.State[] states)
	{
		var anim = go.AddComponent<Animator>();
		anim.states.AddRange(states);
		return anim;
	}
}
