using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class: the stand-in's state is static, so these tests run one at a time.
public class GameTests {
	// The host's scenes with map1 or a map of the test's own, "Scene" loaded and a few frames played.
	static void Start(string map = null) {
		// The map is written to Resources/test.txt in the build folder, which Resources.Load finds
		// under the path "test". Each call overwrites the previous test map.
		if (map != null) File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "test.txt"), map);
		Program.Setup(map == null ? "map1" : "test");
		// Index 1 is Scene because of the order Setup registers levels in.
		Application.LoadLevel(1);
		Engine.Play(0.1f);
	}

	/// <summary>
	/// First throws if nothing matches, and it also matches inactive objects, unlike
	/// GameObject.Find.
	/// </summary>
	static GameObject Get(string name) { return Engine.objects.First(o => o.name == name); }

	/// <summary>
	/// Flags include non-public instance fields. A missing field name ends in a
	/// NullReferenceException.
	/// </summary>
	static T Field<T>(object owner, string name) { return (T)owner.GetType().GetField(name, Engine.flags).GetValue(owner); }

	static void Press() {
		Input.anyKeyDown = true;
		Engine.Frame();
	}

	[Fact]
	public void KeyOrTouchOnTitleLoadsScene() {
		Program.Setup("map1");
		// The loop runs twice, first with a key and then with one touch. Each pass reloads Title
		// and plays 2 frames before sending the input.
		foreach (bool touch in new[] { false, true }) {
			Application.LoadLevel(0);
			Engine.Play(0.04f);
			Assert.Equal(0, Application.loadedLevel);
			if (touch) Input.touches = new Touch[1]; else Input.anyKeyDown = true;
			Engine.Frame();
			Assert.Equal(1, Application.loadedLevel);
		}
	}

	[Fact]
	public void MapPlacesEachLetterAtItsColumnAndRow() {
		Start("g x\ntwfsc");
		var tiles = Engine.objects.Where(o => o.name == "ground" || o.name == "win" || o.name.EndsWith("Switcher"))
			.Select(o => o.name + " " + o.transform.position.x + "," + o.transform.position.y);
		// The expected positions put the first map line at y 2 and the second at y 1, with the
		// character's column as x.
		Assert.Equal(new[] { "ground 0,2", "turfSwitcher 0,1", "waterSwitcher 1,1", "geyserSwitcher 2,1", "snowmanSwitcher 3,1", "win 4,1" }, tiles);
		Assert.False(Get("deathtext").GetComponent<GUIText>().enabled);
	}

	[Fact]
	public void KeyShowsNextFormOnEverySwitcherAndWraps() {
		Start();
		var switchers = Engine.objects.Select(o => o.GetComponent<Switcher>()).Where(s => s != null).ToList();
		Assert.Equal(4, switchers.Count);
		// Each switcher should show its first form, then its second after one press, then its
		// first again after two presses.
		foreach (int form in new[] { 0, 1, 0 }) {
			foreach (var switcher in switchers) {
				var forms = Field<List<GameObject>>(switcher, "objects");
				Assert.All(forms, o => Assert.Equal(switcher.transform.position, o.transform.position));
				// Exactly one form may be visible, meaning both active and with its renderer
				// enabled.
				Assert.Equal(new[] { switcher.switchBetween[form] }, forms.Where(o => o.activeSelf && o.renderer.enabled).Select(o => o.name));
			}
			Press();
		}
	}

	[Fact]
	public void KeySwapsCharacterKeepingPlaceAndMotion() {
		Start();
		GameObject body1 = Get("Body1"), body2 = Get("Body2"), face1 = Get("Face1"), face2 = Get("Face2");
		body1.rigidbody2D.velocity = new Vector2(1, 2);
		Vector3 from = face1.transform.position;
		Press();
		Assert.False(body1.activeSelf || face1.activeSelf || face1.GetComponent<CharacterSwapper>().active);
		Assert.True(body2.activeSelf && face2.activeSelf && face2.GetComponent<CharacterSwapper>().active);
		Assert.Equal(from.x, body2.transform.position.x, 3);
		// The expected rise of 0.3 equals Body2's radius 0.8 minus Body1's radius 0.5.
		Assert.Equal(from.y + 0.3f, body2.transform.position.y, 3);
		Assert.Equal(body1.rigidbody2D.velocity, body2.rigidbody2D.velocity);
		Assert.Equal(body1.rigidbody2D.angularVelocity, body2.rigidbody2D.angularVelocity);
		Engine.Frame();
		from = face2.transform.position;
		Press();
		Assert.True(body1.activeSelf && face1.activeSelf && !body2.activeSelf);
		Assert.Equal(from.y, body1.transform.position.y, 3);
	}

	[Fact]
	public void PlayerAndCameraFollowTheActiveFace() {
		Start();
		Press();
		Engine.Play(0.1f);
		Vector3 face = Get("Face2").transform.position;
		Assert.Equal(Get("Body2").transform.position, face);
		Assert.Equal(face, Get("Player").transform.position);
		Assert.Equal(face, Get("Camera").transform.position);
	}

	[Fact]
	public void RollerSpinsUpToMax() {
		Start();
		var body = Get("Body1").rigidbody2D;
		var roll = Get("Body1").GetComponent<roller>();
		float spin = body.angularVelocity;
		Engine.Frame();
		// One frame should add torque × fixedDeltaTime, which is 10 × 0.02 = 0.2.
		Assert.Equal(spin + roll.torque * Time.fixedDeltaTime, body.angularVelocity, 3);
		Engine.Play(1);
		spin = body.angularVelocity;
		// At 0.2 a frame the spin reaches 5 after 25 frames, so one second (50 frames) is enough.
		// The next second must leave it unchanged, which shows the cap.
		Assert.True(spin >= roll.max);
		Engine.Play(1);
		Assert.Equal(spin, body.angularVelocity);
	}

	[Fact]
	public void GeyserPushesBodyUpAndOff() {
		Start("gfg");
		Engine.Play(1);
		var body = Get("Body1");
		Assert.True(body.rigidbody2D.velocity.y > 0);
		Assert.True(body.transform.position.y >= 2);
	}

	[Fact]
	public void WaterDrainsHealthUntilDeathReloadsLevel() {
		Start();
		var player = Get("Player");
		var health = player.GetComponent<PlayerHealth>();
		var text = Get("deathtext").GetComponent<GUIText>();
		// On map1 the test expects health to fall by one each frame after this press, to hold
		// after the next press, and to drain to zero after the third.
		Press();
		Engine.Play(0.1f);
		int before = health.myHealth;
		Engine.Frame();
		Assert.Equal(before - 1, health.myHealth);
		Press();
		Engine.Frame();
		before = health.myHealth;
		Engine.Frame();
		Assert.Equal(before, health.myHealth);
		Press();
		while (health.myHealth > 0) Engine.Frame();
		// The death text stays hidden on the frame health reaches 0 and is shown one frame later.
		Assert.False(text.enabled);
		Engine.Frame();
		Assert.True(text.enabled);
		// The player should still exist 1.98 s (99 frames) later and be replaced within 2 more
		// frames, with health back at 50 and the text hidden.
		Engine.Play(1.98f);
		Assert.Same(player, Get("Player"));
		Engine.Play(0.04f);
		Assert.NotSame(player, Get("Player"));
		Assert.Equal(50, Get("Player").GetComponent<PlayerHealth>().myHealth);
		Assert.False(Get("deathtext").GetComponent<GUIText>().enabled);
	}

	[Fact]
	public void EnteringWinTileWinsAndReloads() {
		Start(" c");
		var text = Get("deathtext").GetComponent<GUIText>();
		Assert.True(text.enabled);
		Assert.Equal("You win! Thanks for playing.", text.text);
		var player = Get("Player");
		Engine.Play(2);
		Assert.NotSame(player, Get("Player"));
	}

	[Fact]
	public void SwitchFollowStartsAtZeroAndWraps() {
		Start();
		var follow = Get("Player").GetComponent<SwitchFollow>();
		// With two things in the list, two calls to switchup bring the index back to 0.
		Assert.Equal(0, Field<int>(follow, "which"));
		follow.switchup();
		follow.switchup();
		Assert.Equal(0, Field<int>(follow, "which"));
	}
}
