/*
 * Builds each scene in code when Engine loads it: Register maps scene 1 to Menu, and scenes 2 to
 * 7, named 1 to 6, to Level. Small helpers create an object, parent it, set its local position and
 * add a sound, light, emitter or button script. The builders then wire the scripts by assigning
 * their fields. Objects that talk by messages are parented so that the messages reach their
 * receivers, and Level turns its two traffic sets into prefabs for TrafficManager.
 */
using UnityEngine;

/// <summary>
/// The scenes, built in code where Unity would load them from files: scene 1 is the menu, scenes 2 to 7
/// are the levels "1" to "6", all with one layout. Clips and art are named placeholders.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.AddScene(1, "menu", Menu);
		// Level N is scene N+1: level 3 loads as scene 4, named 3.
		for (int level = 1; level <= 6; level++)
			Engine.AddScene(level + 1, level.ToString(), Level);
	}

	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject o = new GameObject(name);
		// The parent is set first, so x, y and z are local to it; with no parent they are world
		// coordinates.
		if (parent != null)
			o.transform.parent = parent.transform;
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	static GameObject WithSound(string name, GameObject parent = null)
	{
		GameObject o = Make(name, parent);
		o.AddComponent<AudioSource>();
		return o;
	}

	static GameObject WithLight(string name, GameObject parent = null)
	{
		GameObject o = Make(name, parent);
		o.AddComponent<Light>();
		return o;
	}

	static GameObject Emitter(string name)
	{
		GameObject o = Make(name);
		o.AddComponent<ParticleEmitter>();
		return o;
	}

	static AudioClip Clip(string name) { return new AudioClip(name); }

	static void Button(string id, GameObject panel, string name = null)
	{
		// The name defaults to the id. The two compra buttons share an id but keep distinct names
		// for Find and the tap command.
		Make(name ?? id, panel).AddComponent<OnMouseEvents>().id = id;
	}

	static void Menu()
	{
		Camera camera = Make("Main Camera").AddComponent<Camera>();
		GameObject root = WithSound("MenuControl");
		// All panels sit under MenuControl's object, so a button's SendMessageUpwards reaches
		// MenuControl through its panel, and for the compra buttons through their pack as well.
		GameObject menu = Make("Menu", root), stars = Make("Stars", root), shop = Make("Shop", root), levels = Make("Levels", root);
		foreach (string id in new[] { "play", "stars", "shop", "rank", "coche1" })
			Button(id, menu);
		foreach (string id in new[] { "equipo1", "equipo2", "equipo3", "equipo4", "starsexit" })
			Button(id, stars);
		exAtlas atlas = new exAtlas("levels");
		for (int level = 1; level <= 6; level++)
		{
			Button("level" + level, levels);
			// Button returns nothing, so the new button is fetched back by its unique name.
			GameObject button = Engine.Find("level" + level);
			button.AddComponent<exSprite>();
			SpriteLevelControl sprite = button.AddComponent<SpriteLevelControl>();
			sprite.level = level;
			sprite.atlas = atlas;
		}
		Button("levelexit", levels);
		// One pack carries its GoldInfo on the parent of its button, the other on the button itself.
		GameObject pack = Make("pack10", shop);
		GoldInfo info = pack.AddComponent<GoldInfo>();
		info.amount = 10;
		info.productName = "stars10";
		Button("compra", pack, "compra10");
		Button("compra", Make("pack50", shop), "compra50");
		info = Engine.Find("compra50").AddComponent<GoldInfo>();
		info.amount = 50;
		info.productName = "stars50";
		Button("shopexit", shop);

		MenuControl control = root.AddComponent<MenuControl>();
		control.cam = camera;
		control.touchSound = Clip("touch");
		control.noStarsSound = Clip("nostars");
		control.Menu = menu;
		control.Stars = stars;
		control.Shop = shop;
		control.Levels = levels;
		control.GUITextureLoading = Make("Loading").AddComponent<GUITexture>();

		GameObject counter = Make("Stars Counter");
		counter.AddComponent<exSpriteFont>();
		// Collector reads the exSpriteFont when it is woken, which happens only after the whole
		// scene is built, so the order of these two calls does not matter.
		counter.AddComponent<Collector>();
		GameObject countdown = Make("Star Countdown");
		countdown.AddComponent<exSpriteFont>();
		countdown.AddComponent<TimeControl>();

		GameObject car = Make("Menu Car", null, -3, 0, 0);
		car.transform.rotation = Quaternion.Euler(0, 180, 0);
		car.AddComponent<TranslateCarMenu>().speed = 10;
		// Unlike the bare Menu Car, this one is a full Car at x 3, z 0 and speed 8, with its tag,
		// collider and brake lights.
		Car("Menu Car 2", null, 3, 0, 8).inMenu = true;
	}

	/// <summary>A car facing the player's way (turned 180 degrees about y), or, oncoming, facing the player.</summary>
	static TranslateCar Car(string name, GameObject parent, float x, float z, float speed, bool oncoming = false)
	{
		GameObject o = Make(name, parent, x, 0, z);
		o.tag = "car";
		if (!oncoming)
			o.transform.localRotation = Quaternion.Euler(0, 180, 0);
		// The box is not a trigger. Engine reports only pairs where one side is a trigger, so cars
		// get trigger messages with the player but not with each other or with the nitro.
		o.AddComponent<Collider>().size = new Vector3(2, 2, 4);
		TranslateCar car = o.AddComponent<TranslateCar>();
		car.speed = speed;
		car.inverso = oncoming;
		car.luz1 = WithLight("Brake Light L", o);
		car.luz2 = WithLight("Brake Light R", o);
		return car;
	}

	static void Level()
	{
		RenderSettings.fogDensity = 0.01f;
		Camera camera = WithSound("Main Camera").AddComponent<Camera>();
		Camera guiCamera = Make("GUI Camera").AddComponent<Camera>();

		GameObject player = Make("Player");
		player.tag = "Player";
		// The player's trigger has the cars' size, so the two touch while their centres are less
		// than 2 apart in x and y and less than 4 apart in z. For example, a car at x 4 misses a
		// player at x 0, since 8 is not below 4.
		Collider body = player.AddComponent<Collider>();
		body.isTrigger = true;
		body.size = new Vector3(2, 2, 4);
		// This CharacterController only adds each Move to the position.
		player.AddComponent<CharacterController>();
		Make("Wheel L", player, -1, 0, 0).AddComponent<Rotate>();
		Make("Wheel R", player, 1, 0, 0).AddComponent<Rotate>();
		OnCollision crash = player.AddComponent<OnCollision>();
		crash.crash1 = Clip("crash1");
		crash.crash2 = Clip("crash2");
		crash.heySound = Clip("hey");
		crash.crazySound = Clip("crazy");
		crash.watchOutSound = Clip("watchout");
		crash.dolor1 = Clip("pain1");
		crash.dolor2 = Clip("pain2");
		crash.dolor3 = Clip("pain3");
		crash.crashSoundGO = WithSound("Crash Sound");
		crash.crashSound2GO = WithSound("Voice Sound");
		crash.crashSound3GO = WithSound("Patient Sound");
		Player driver = player.AddComponent<Player>();
		driver.ControlMovil = Game.mobile;
		// The four markers are top-level objects, so moving the player does not carry them along.
		driver.IzqXPos = Make("IzqXPos", null, -6, 0, 0).transform;
		driver.DchXPos = Make("DchXPos", null, 6, 0, 0).transform;
		driver.ArribaPos = Make("ArribaPos", null, 0, 0, -3).transform;
		driver.AbajoPos = Make("AbajoPos", null, 0, 0, 3).transform;
		driver.guardaRailSoundGO = WithSound("Rail Sound");
		driver.guardaRailParticlesIZQ = Emitter("Sparks IZQ");
		driver.guardaRailParticlesIZQ2 = Emitter("Sparks IZQ 2");
		driver.guardaRailParticlesDCH = Emitter("Sparks DCH");
		driver.guardaRailParticlesDCH2 = Emitter("Sparks DCH 2");

		GameObject road = Make("Road");
		road.AddComponent<Renderer>();
		road.AddComponent<UVScroll>();
		GameObject hospital = Make("Hospital", null, 0, 0, -1000);
		hospital.AddComponent<TranslateA>().forwardOrRight = true;

		GameObject timer = Make("Timer");
		timer.AddComponent<GUIText>();
		timer.AddComponent<Timer>();
		GameObject nextLevel = Make("NextLevel"), gameOver = Make("GameOver");

		GameObject life = WithSound("Life Bar");
		VidaEnfermo patient = life.AddComponent<VidaEnfermo>();
		patient.palpitacion = Clip("heartbeat");
		patient.perdidaDeVida = 0.11f;
		patient.corazon = Make("Heart");
		patient.tamanioCorazonMAX = 1.2f;
		patient.tamanioCorazonMIN = 1;
		patient.GameOverGO = gameOver;
		patient.GuiCamera = guiCamera;
		patient.Camara = camera;
		patient.radioPoli = Clip("policeradio");
		patient.noGasSound = Clip("nogas");
		patient.TimerGO = timer;

		NitroManager bar = WithSound("Progress Bar").AddComponent<NitroManager>();
		bar.collectBidonSound = Clip("collect");
		// Clip makes a new AudioClip on each call, so this nogas clip and VidaEnfermo's are
		// separate objects with the same name.
		bar.noGasSound = Clip("nogas");
		bar.Player = player;
		bar.Hospital = hospital;
		bar.Camara = camera;
		bar.TimerGO = timer;
		bar.NextLevelGO = nextLevel;
		bar.VidaEnfermoGO = life;
		bar.GUICamara = guiCamera.gameObject;

		// Each set's root sits at the origin and its children's positions are local to it. Set A
		// holds two same-way cars and a Nitro object; set B holds a same-way car and an oncoming
		// one.
		GameObject setA = Make("Traffic A"), setB = Make("Traffic B");
		Car("Car", setA, -4, -250, 5);
		Car("Car", setA, 4, -300, 4);
		GameObject nitro = Make("Nitro", setA, 0, 0, -260);
		nitro.tag = "destroy";
		nitro.transform.localRotation = Quaternion.Euler(90, 0, 0);
		nitro.AddComponent<Collider>();
		nitro.AddComponent<TranslateNitro>();
		nitro.AddComponent<Rotate>().wheel = false;
		Car("Car", setB, 4, -250, 5);
		Car("Oncoming Car", setB, -4, -300, 5, true);
		TrafficManager traffic = Make("Traffic").AddComponent<TrafficManager>();
		// Prefab must come after every child of the sets, because it removes from the scene only
		// what is under them at that moment. Once out of the scene, their behaviours are not woken
		// when loading ends, since Load wakes only objects still listed.
		traffic.Tandas = new[] { Engine.Prefab(setA), Engine.Prefab(setB) };
		traffic.time = 4;

		GameObject police = WithSound("Police");
		// The police starts 40 units along +z, on the other side of the origin from the hospital,
		// and faces the same way as the same-way cars.
		police.transform.localPosition = new Vector3(0, 0, 40);
		police.transform.localRotation = Quaternion.Euler(0, 180, 0);
		GameObject lights = Make("Police Lights", police);
		Make("Police Light L", lights).AddComponent<RotatePoliceLight>();
		Make("Police Light R", lights).AddComponent<RotatePoliceLight>();
		// SirenaSound gets the group object that holds both lights.
		police.AddComponent<SirenaSound>().Luces = lights;
		TranslatePolice chase = police.AddComponent<TranslatePolice>();
		chase.speed = 10;
		chase.distanceMAX = 30;
		chase.bulletSoundGO = WithSound("Bullet Sound");
		chase.bulletStartSound = Clip("bulletstart");
		chase.bulletEndSound = Clip("bulletend");
		chase.dolorSound = Clip("pain");
		chase.blurGO = Make("Blur");

		GameObject speedometer = Make("Speedometer");
		speedometer.transform.localRotation = Quaternion.Euler(0, 90, 180);
		Make("Needle", speedometer).AddComponent<Velocimeter>();
		Animation wheel = Make("Steering Wheel").AddComponent<Animation>();
		// The three clips must exist, because the Animation indexer gives null for a clip that was
		// never added.
		foreach (string clip in new[] { "left", "right", "center" })
			wheel.AddClip(clip);
		wheel.gameObject.AddComponent<Volante>();

		RainManager rain = WithSound("Rain").AddComponent<RainManager>();
		rain.nextRainMIN = 3;
		rain.nextRainMAX = 8;
		rain.thunderTime = 0.5f;
		rain.rainMIN = 3;
		rain.rainMAX = 6;
		rain.volumenRainSound = 0.8f;
		rain.thunderSound = Clip("thunder");
		rain.thunderLight = WithLight("Thunder Light");
		rain.FX_Rain = WithSound("Rain Drops");
		rain.FX_Rain.AddComponent<ParticleEmitter>();
		rain.FX_Split = Emitter("Splash");
		rain.fogMAX = 0.05f;
		rain.timeChangeFog = 0.5f;
	}
}
