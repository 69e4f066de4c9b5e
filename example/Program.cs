// The host's part: what Unity builds from the game's scenes and prefabs (no scene file is written),
// then frames played on the engine stand-in, stubs/UnityEngine.cs. Each line read from standard
// input is one key press.
using System;
using UnityEngine;

public static class Program {
	public static void Main(string[] args) {
		// With no argument, the Scene level uses the map named map1. Otherwise the first argument
		// becomes MapManager.mapname.
		Setup(args.Length > 0 ? args[0] : "map1");
		// LoadLevel only marks level 0 (Title) as pending. The following Frame builds it at that
		// frame's end.
		Application.LoadLevel(0);
		Engine.Frame();
		while (Console.ReadLine() != null) {
			// The stub clears anyKeyDown when a frame ends, so each input line is one press seen
			// for one frame. A second of play follows, which is 50 frames at 0.02 s.
			Input.anyKeyDown = true;
			Engine.Play(1);
		}
		Engine.Play(5);
	}

	public static void Setup(string mapname) {
		foreach (string form in new[] { "ground", "win", "turf", "water", "geyser", "snowman" }) {
			// Each loop pass captures its own form, so each key builds a tile with its own name.
			Resources.prefabs[form] = () => Tile(form);
		}
		// The four switchers chain the forms in a cycle: turf, water, geyser, snowman, then turf
		// again. Each key is the path a Resources.Load must ask for.
		Resources.prefabs["Blockswitchers/turfSwitcher"] = () => Switcher("turf", "water");
		Resources.prefabs["Blockswitchers/waterSwitcher"] = () => Switcher("water", "geyser");
		Resources.prefabs["Blockswitchers/geyserSwitch"] = () => Switcher("geyser", "snowman");
		Resources.prefabs["Blockswitchers/SnowmanSwitcher"] = () => Switcher("snowman", "turf");
		// Clearing first lets Setup run again, as every test does, without adding duplicates. The
		// order puts Title at index 0 and Scene at index 1.
		Application.levels.Clear();
		Application.levels.Add(("Title", () => new GameObject("Title").AddComponent<SPACETOCONTINUE>()));
		Application.levels.Add(("Scene", () => Scene(mapname)));
	}

	static GameObject Tile(string form) {
		var tile = new GameObject(form);
		tile.AddComponent<Renderer>();
		tile.AddComponent<CircleCollider2D>();
		if (form == "win") tile.AddComponent<VictoryScript>();
		if (form == "water") tile.AddComponent<KillPlayer>();
		if (form == "geyser") tile.AddComponent<GeyserBehave>().geyserForce = 20;
		return tile;
	}

	static GameObject Switcher(string form, string next) {
		var switcher = new GameObject(form + "Switcher");
		switcher.AddComponent<Switcher>().switchBetween = new[] { form, next };
		return switcher;
	}

	static void Scene(string mapname) {
		new GameObject("deathtext").AddComponent<GUIText>().text = "You died! Trying again.";
		var map = new GameObject("MapHandler").AddComponent<MapManager>();
		map.mapname = mapname;
		map.blockSize = 1;
		var player = new GameObject("Player");
		player.AddComponent<PlayerHealth>().myHealth = 50;
		GameObject body1 = Body("Body1", 0.5f), body2 = Body("Body2", 0.8f);
		GameObject face1 = Face("Face1", body1), face2 = Face("Face2", body2);
		// Each face's swapper points from its own body to the other face and body. The one on
		// face2 is set inactive, so at first only face1's swapper is active.
		Swap(face1, body1, face2, body2, player);
		Swap(face2, body2, face1, body1, player).active = false;
		player.AddComponent<SwitchFollow>().things = new[] { face1, face2 };
		// Only the first character starts in play, at (1,1). Because body2 and face2 are inactive,
		// the stub neither moves them nor sends them messages.
		body1.transform.position = new Vector3(1, 1, 0);
		body2.SetActive(false);
		face2.SetActive(false);
		var camera = new GameObject("Camera");
		camera.AddComponent<FollowBall>().thingsToCheck = new[] { face1, face2 };
		camera.AddComponent<Follow>().whatToFollow = player;
	}

	static GameObject Body(string name, float radius) {
		var body = new GameObject(name);
		body.AddComponent<Rigidbody2D>();
		body.AddComponent<CircleCollider2D>().radius = radius;
		body.AddComponent<Renderer>();
		var roll = body.AddComponent<roller>();
		roll.torque = 10;
		roll.max = 5;
		return body;
	}

	static GameObject Face(string name, GameObject body) {
		var face = new GameObject(name);
		face.AddComponent<Follow>().whatToFollow = body;
		face.AddComponent<faceholder>();
		var eyes = new GameObject(name + "Eyes");
		eyes.AddComponent<Renderer>();
		// Setting the parent makes the eyes one of the face's children when its Transform is
		// enumerated.
		eyes.transform.parent = face.transform;
		return face;
	}

	static CharacterSwapper Swap(GameObject face, GameObject body, GameObject newFace, GameObject newBody, GameObject player) {
		var swapper = face.AddComponent<CharacterSwapper>();
		swapper.myPhysics = body;
		swapper.newPhysics = newBody;
		swapper.newFace = newFace;
		swapper.player = player;
		return swapper;
	}
}
