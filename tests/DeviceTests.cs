/*
 * Builds a small scene for each device with static helpers, runs the engine by frames or seconds,
 * and checks the devices' public state, UI texts, diode materials, sounds and receiver counts.
 * Box, Sound, Audio and Mat make colliders on a chosen layer, five-second clips, activated
 * PlayAudio parts and named materials. Pong, Hoop, Rack and Generator wire a whole setup and run
 * one frame, so start-up code has run before a test acts. Press turns a world point into a mouse
 * click for the main camera, and Pick needs the capsule player that Rack creates. Each test ends
 * by checking that the engine logged no errors.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// Mini-games and devices: pong, basketball hoop, patch cable rack, generator, elevator, kick, torque, object switch.
public class DeviceTests : EngineTest {
	/// <summary>
	/// Puts a box collider of the given size on the object and moves the object to the layer. The
	/// default 8 is the layer the pong ball's bounceLayer mask selects. The pong panel passes 0, so
	/// the ball does not bounce off it.
	/// </summary>
	static BoxCollider Box(GameObject go, Vector3 size, int layer = 8) {
		go.layer = layer;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		return box;
	}

	static AudioSource Sound(GameObject go) {
		var a = go.AddComponent<AudioSource>();
		// A five-second clip gives the source something to play, and it outlasts the checks that
		// follow a start.
		a.clip = new AudioClip { length = 5f };
		return a;
	}

	/// <summary>
	/// Makes a PlayAudio on its own object with a source and clip, already activated, for device
	/// fields typed as PlayAudio.
	/// </summary>
	static PlayAudio Audio(string name) {
		var p = Add<PlayAudio>(name);
		Sound(p.gameObject);
		Activate(p);
		return p;
	}

	/// <summary>
	/// Reads isPlaying from the AudioSource on the same object as the PlayAudio, which is where
	/// Audio put it.
	/// </summary>
	static bool Playing(PlayAudio p) { return p.GetComponent<AudioSource>().isPlaying; }

	static Material Mat(string name) { return new Material(Shader.Find("Standard")) { name = name }; }

	// ---- pong ----
	// The field is the board's Y-Z plane; the board is turned so that it lies in the world's X-Y plane,
	// facing the camera at z -5. Walls and cubes are on the bounce layer 8; the control panel (layer 0)
	// is a thin box between the camera and the field. The platform sits in the middle area (not turned),
	// so a press at world x moves it to x.
	static PongManager Pong(params int[] cubeScores) {
		Transform board = new GameObject("board").transform;
		board.rotation = Quaternion.Euler(0f, 90f, 0f);
		// The walls are not parented to the board, so these are world positions: top at y 5, sides
		// at x ±3.5, and the PongGameOver wall at y -1 below the platform. The first test expects
		// a ball that reaches PongGameOver to end the game.
		Box(Child("top", null, new Vector3(0f, 5f, 0f)).gameObject, new Vector3(8f, 0.2f, 1f));
		Box(Child("left", null, new Vector3(-3.5f, 2f, 0f)).gameObject, new Vector3(0.2f, 7f, 1f));
		Box(Child("right", null, new Vector3(3.5f, 2f, 0f)).gameObject, new Vector3(0.2f, 7f, 1f));
		Box(Child("PongGameOver", null, new Vector3(0f, -1f, 0f)).gameObject, new Vector3(8f, 0.2f, 1f));
		// The board is at the origin, so the ball starts at world (0, 0.5, 0). The mask 1 << 8 =
		// 256 selects layer 8 only.
		var ball = Add<PongBallController>("ball", board);
		ball.transform.localPosition = new Vector3(0f, 0.5f, 0f);
		ball.ballSpeed = 10f;
		ball.ballRadius = 0.2f;
		ball.bounceLayer = 1 << 8;
		// The middle area is left unrotated at the origin, so the platform's local x equals world
		// x.
		Transform middle = new GameObject("middleArea").transform;
		var platform = Add<PongPlatformController>("platform", middle);
		// The platform is 1.5 wide and sits on layer 8, so the ball bounces off it. A press at x
		// 2.5 covers x 1.75 to 3.25, which leaves x 0 open.
		Box(platform.gameObject, new Vector3(1.5f, 0.2f, 1f));
		var cubes = Add<PongCubesManager>("cubes");
		Material red = Mat("red");
		red.SetColor("_Color", Color.red);
		// With a single colour the first test expects each cube to give exactly its score: 50 for
		// cube 0.
		cubes.matsColor = new[] { red };
		var explosion = new GameObject("explosion");
		explosion.AddComponent<ParticleSystem>();
		explosion.AddComponent<AudioSource>();
		var all = new Component[cubeScores.Length];
		for (int i = 0; i < cubeScores.Length; i++) {
			var cube = Add<PongCube>("cube" + i, cubes.transform);
			// Cubes are spaced 2 apart at y 3. Cube 0 is straight above the ball. Its bottom face
			// is at 2.75, so the ball's top (0.5 + 0.2) rises 2.05 at speed 10 and hits it after
			// about 0.2 s.
			cube.transform.localPosition = new Vector3(2f * i, 3f, 0f);
			cube.explosion = explosion.transform;
			cube.score = cubeScores[i];
			// The renderer lets the tests see a hit cube hidden (renderer disabled) and a new game
			// show it again.
			cube.gameObject.AddComponent<MeshRenderer>();
			Box(cube.gameObject, new Vector3(1f, 0.5f, 1f));
			all[i] = cube;
		}
		var panel = Add<PanelGameControlls>("panel");
		// The panel box is 8 × 7 × 0.1 centred at (0, 2, -1). It covers x -4..4 and y -1.5..5.5
		// between the camera and the field, and its front face is at z -1.05, where the tests
		// press.
		panel.transform.position = new Vector3(0f, 2f, -1f);
		panel.colliderPanel = Box(panel.gameObject, new Vector3(8f, 7f, 0.1f), 0);
		panel.panelCanvas = panel.gameObject.AddComponent<GraphicRaycaster>();
		panel.isActive = true;
		// Tagging the camera MainCamera makes it Camera.main, which Press projects through.
		Camera camera = Child<Camera>("camera", null, new Vector3(0f, 1f, -5f));
		camera.tag = "MainCamera";
		var pm = Add<PongManager>("pong");
		pm.scoreText = Child<Text>("score");
		pm.scoreListText = Child<Text>("scoreList");
		pm.playGameText = Child<Text>("play");
		pm.playerScore = new GameObject("playerScore");
		pm.playerScoreList = new GameObject("playerScoreList");
		pm.starGameButton = new GameObject("startButton");
		pm.controlls = panel;
		pm.platform = platform;
		pm.ball = ball;
		pm.cubes = cubes;
		pm.middleArea = middle;
		// Cubes are activated first, then the ball, platform, cube manager, panel and game
		// manager. One frame then runs, so every part has started before startGame.
		Activate(all);
		Activate(ball, platform, cubes, panel, pm);
		Engine.RunFrames(1);
		return pm;
	}

	/// A mouse click on the screen point where the main camera sees the world point.
	static void Press(Vector3 world) {
		// Moves the world point into camera space and divides x and y by depth. The y value is
		// scaled by tan(fov / 2), and x additionally by the aspect ratio, giving -1..1 coordinates
		// that are mapped to pixels. For (2.5, 1, -1.05) the camera-space point is (2.5, 0, 3.95),
		// so the click lands on the screen's middle row, right of centre.
		Transform cam = Camera.main.transform;
		Vector3 l = Quaternion.Inverse(cam.rotation) * (world - cam.position);
		float tan = (float)System.Math.Tan(Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad);
		Input.SetMousePosition(new Vector3((l.x / l.z / (tan * Screen.width / Screen.height) + 1f) * 0.5f * Screen.width, (l.y / l.z / tan + 1f) * 0.5f * Screen.height, 0f));
		// The button is held for exactly one frame; the release takes effect with the next frame
		// the caller runs.
		Input.PressMouseButton(0);
		Engine.RunFrames(1);
		Input.ReleaseMouseButton(0);
	}

	[Fact]
	public void J29_Pong_BallBouncesScoresFollowsPressesAndEndsOnTheGameOverWall() {
		// Two cubes are worth 50 and 70. Before startGame the play text already shows the
		// localized play_game string.
		PongManager pm = Pong(50, 70);
		Assert.Equal(ltLoad.ltl.fcGT("play_game"), pm.playGameText.text);
		pm.startGame();
		Engine.RunSeconds(0.5f);   // up into cube 0 (0.2 s), down onto the platform (0.43 s), up again
		Assert.Equal(50, pm.score);
		Assert.Equal("Score: 50", pm.scoreText.text);
		// The hit cube's renderer is off. The ball has bounced off the platform and is rising
		// again, and play goes on.
		Assert.False(pm.cubes.cubes[0].GetComponent<Renderer>().enabled);
		Assert.True(pm.ball.direction.y > 0f && pm.isPlaying);

		// The press hits the panel face at x 2.5. Half a second later the platform has followed to
		// x 2.5, leaving the ball's path at x 0 uncovered.
		Press(new Vector3(2.5f, 1f, -1.05f));
		Engine.RunSeconds(0.5f);
		Assert.Equal(2.5f, pm.platform.transform.position.x, 2);
		Assert.True(pm.isPlaying);
		Engine.RunSeconds(0.5f);   // the ball comes down beside the platform onto the wall
		Assert.False(pm.isPlaying);
		Assert.False(pm.ball.gameObject.activeSelf);
		Assert.True(pm.starGameButton.activeSelf && pm.playerScoreList.activeSelf);
		// The ball stops before its centre passes the wall at y -1, and it is hidden.
		Assert.True(pm.ball.transform.position.y > -1f);
		// The table holds three scores, and the best one is saved under highScorePong0. The list
		// text starts with the localized your_score label followed by the score.
		Assert.Equal(new[] { 50, 0, 0 }, pm.highScore);
		Assert.Equal(50, PlayerPrefs.GetInt("highScorePong0"));
		Assert.StartsWith(ltLoad.ltl.fcGT("your_score") + "50", pm.scoreListText.text);
		Assert.Empty(Engine.errors);
	}

	[Theory]
	[InlineData(250, 300, 250, 200, true)]
	[InlineData(100, 300, 200, 100, false)]   // a tie does not enter, and the saved table is left alone
	public void Pong_LastCubeEndsTheGame_AndTheTableKeepsTheTopThree(int cubeScore, int first, int second, int third, bool saved) {
		// Seeds a saved table of 300, 200, 100. Pong runs a frame, in which the manager is
		// expected to read it.
		PlayerPrefs.SetInt("highScorePong0", 300);
		PlayerPrefs.SetInt("highScorePong1", 200);
		PlayerPrefs.SetInt("highScorePong2", 100);
		PongManager pm = Pong(cubeScore);
		// Clearing the saved scores after setup means the loop below sees only what the game
		// writes when it ends. A value of -1 means a key was not written again.
		PlayerPrefs.DeleteAll();
		pm.startGame();
		// With one cube, hitting it at about 0.2 s ends the game. In the first data row, 250 goes
		// between 300 and 200 and pushes out 100. In the second, 100 equals the third entry, so
		// the table is unchanged.
		Engine.RunSeconds(0.5f);
		Assert.False(pm.isPlaying);
		Assert.Equal(new[] { first, second, third }, pm.highScore);
		for (int i = 0; i < 3; i++) Assert.Equal(saved ? pm.highScore[i] : -1, PlayerPrefs.GetInt("highScorePong" + i, -1));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Pong_StartIsIgnoredWhilePlaying_AndANewGameResetsScoreCubesAndBall() {
		PongManager pm = Pong(50, 70);
		Material m = pm.cubes.matsColor[0];
		pm.cubes.matsColor = new[] { m, m, m, m, m };   // bonus 0-20 by colour
		Vector3 start = pm.ball.transform.position;
		pm.startGame();
		Engine.RunSeconds(0.5f);
		// A second start while playing must not reset the run: the score is still between 50 and
		// 70, not 0.
		pm.startGame();
		Assert.InRange(pm.score, 50, 70);
		// Moving the platform to x -2.5 clears the ball's path, so it falls onto the game-over
		// wall within the second.
		Press(new Vector3(-2.5f, 1f, -1.05f));
		Engine.RunSeconds(1f);
		Assert.False(pm.isPlaying);
		// A new game zeroes the score, puts the ball back at its start and shows it again, and
		// brings cube 0 back with its renderer and collider on.
		pm.startGame();
		Assert.Equal(0, pm.score);
		Assert.Equal(start, pm.ball.transform.position);
		Assert.True(pm.ball.gameObject.activeSelf);
		Assert.True(pm.cubes.cubes[0].GetComponent<Renderer>().enabled && pm.cubes.cubes[0].GetComponent<BoxCollider>().enabled);
		// 0.3 s is past the 0.2 s it takes to reach cube 0, so it scores again.
		Engine.RunSeconds(0.3f);
		Assert.InRange(pm.score, 50, 70);
		Assert.Empty(Engine.errors);
	}

	// ---- basketball hoop ----
	static BasketballHoop Hoop() {
		// One frame after activation the hoop has drawn its starting text.
		var hoop = Add<BasketballHoop>("hoop");
		hoop.textScore = Child<Text>("score");
		Activate(hoop);
		Engine.RunFrames(1);
		return hoop;
	}

	[Fact]
	public void J30_Hoop_PartsInOrderScoreOnePoint() {
		BasketballHoop hoop = Hoop();
		// The score text uses two digits on each side; a made basket counts on the right-hand
		// side.
		Assert.Equal("00 - 00", hoop.textScore.text);
		Transform ball = new GameObject("ball").transform;
		// The same ball touches parts 0, 1 and 2 in that order, which scores one point.
		for (int part = 0; part < 3; part++) hoop.OnTriggerWithPart(ball, part);
		Assert.Equal("00 - 01", hoop.textScore.text);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Hoop_PartsOutOfOrderOrTooLateDoNotScore() {
		BasketballHoop hoop = Hoop();
		// Each ball gets a separate record. skips misses part 1, noTop never touches part 0, and
		// late touches part 0, then waits past the record's lifetime before touching parts 1 and
		// 2.
		Transform skips = new GameObject("skips").transform, noTop = new GameObject("noTop").transform, late = new GameObject("late").transform;
		hoop.OnTriggerWithPart(skips, 0);
		hoop.OnTriggerWithPart(skips, 2);
		hoop.OnTriggerWithPart(noTop, 1);
		hoop.OnTriggerWithPart(noTop, 2);
		hoop.OnTriggerWithPart(late, 0);
		Engine.RunSeconds(0.6f);   // a ball's record lives 0.5 s
		hoop.OnTriggerWithPart(late, 1);
		hoop.OnTriggerWithPart(late, 2);
		Assert.Equal(0, hoop.score);
		Assert.Equal("00 - 00", hoop.textScore.text);
		// No record is left over once they have failed or expired.
		Assert.Empty(hoop.ballsInHoop);
		Assert.Empty(Engine.errors);
	}

	// ---- patch cable rack ----
	/// A pickable object at x with its pick trigger; the patch cable also has its cable parts.
	static objectToPick Item(string id, float x) {
		// The id serves both as the object's name and its idObjectName, which the HUD localizes
		// and the rack checks.
		var item = Add<objectToPick>(id);
		item.transform.position = new Vector3(x, 0f, 0f);
		item.idObjectName = id;
		var trigger = Child<pickObjectTrigger>("pickTrigger", item.transform);
		// The pick trigger is a sphere trigger under the item, so the player's capsule registers
		// when moved onto the item.
		trigger.gameObject.AddComponent<SphereCollider>().isTrigger = true;
		// Only the patch cable gets a PatchCableScript. Its model is itemRoot, and a hidden cable
		// mesh holds the two end points that plugging moves.
		if (id == "object_patch_cable") {
			var cable = item.gameObject.AddComponent<PatchCableScript>();
			cable.cableItem = item.transform;
			cable.itemRoot = Child("model", item.transform).gameObject;
			cable.cableMeshFilter = Child<MeshFilter>("cableRoot", item.transform);
			cable.cableRoot = cable.cableMeshFilter.transform;
			cable.cableRoot.gameObject.SetActive(false);
			cable.pointA = Child("pointA", cable.cableRoot);
			cable.pointB = Child("pointB", cable.cableRoot);
			cable.minCableLength = 2f;
		}
		Activate(item);
		return item;
	}

	/// The player walks into the item's trigger and presses the pick button.
	static void Pick(objectToPick item) {
		// Uses the first CapsuleCollider found, which in these tests is the player that Rack adds,
		// so Rack must run before Pick.
		Collider player = Object.FindObjectOfType<CapsuleCollider>();
		player.transform.position = item.transform.position;
		// One frame lets the trigger register the player before the pick button is pressed.
		Engine.RunFrames(1);
		item.fcButtonObjectToInventoty();
		// Moving the player back to z 20, far from items at x 5, takes it out of the trigger
		// again.
		player.transform.position = new Vector3(0f, 0f, 20f);
		Engine.RunFrames(1);
	}

	/// A rack with an In socket at x -0.25 and an Out socket at 0.25, both notifying the same receivers;
	/// the player (a capsule body tagged Player) with the hand inventory, and the HUD.
	static RackScript Rack(Receiver enter, Receiver exit) {
		Hud();
		// The player waits at z 20, away from the items. Because the body is kinematic, physics
		// leaves it where Pick places it.
		var body = Child<Rigidbody>("player", null, new Vector3(0f, 0f, 20f));
		body.isKinematic = true;
		body.tag = "Player";
		body.gameObject.AddComponent<CapsuleCollider>();
		var hand = Add<playerHandInventory>("hand");
		// The hand is found by its playerInventory tag; the rack also gets it directly.
		hand.tag = "playerInventory";
		var rack = Add<RackScript>("rack");
		rack.transform.position = new Vector3(0f, 1f, 0f);
		rack.inventory = hand;
		// The rack sits at y 1, so the sockets are at world (-0.25, 1, 0) and (0.25, 1, 0), 0.5
		// apart. That gap is the tube length the first rack test checks.
		rack.sockets = new SocketCable[2];
		for (int s = 0; s < 2; s++) {
			var socket = Add<SocketCable>(s == 0 ? "in" : "out", rack.transform);
			socket.transform.localPosition = new Vector3(s == 0 ? -0.25f : 0.25f, 0f, 0f);
			socket.plugType = s == 0 ? SocketType.In : SocketType.Out;
			socket.pointForCable = socket.transform;
			// Both sockets send to the same two receivers, so the counts add up over both sockets.
			socket.BothSideEnterT = enter.transform;
			socket.BothSideExitT = exit.transform;
			socket.soundPlugIn = Audio("plugSound" + s);
			socket.diodRenderer = socket.gameObject.AddComponent<MeshRenderer>();
			// The diode materials are kept distinct so the tests can check which one is shown with
			// Assert.Same.
			socket.dGreen = Mat("green");
			socket.dWhite = Mat("white");
			socket.dRed = Mat("red");
			rack.sockets[s] = socket;
		}
		// RacksRoot lists the single rack.
		var root = Add<RacksRoot>("racks");
		root.racks = new[] { rack };
		Activate(rack.sockets);
		Activate(hand, rack, root);
		Engine.RunFrames(1);
		return rack;
	}

	[Fact]
	public void J31_Rack_HeldCablePlugsIntoBothSockets_LightsAndNotifies_AndReturnsToTheHand() {
		Receiver enter = Rec(), exit = Rec();
		RackScript rack = Rack(enter, exit);
		objectToPick item = Item("object_patch_cable", 5f);
		PatchCableScript cable = item.GetComponent<PatchCableScript>();
		mainUIcontroll hud = Object.FindObjectOfType<mainUIcontroll>();
		SocketCable socketIn = rack.sockets[0], socketOut = rack.sockets[1];
		Pick(item);
		// After picking, the hand holds the cable and the HUD's middle text shows its localized
		// name.
		Assert.Same(item.gameObject, rack.inventory.inventoryObject);
		Assert.Equal(ltLoad.ltl.fcGT("object_patch_cable"), hud.inventoryMiddleText.text);

		// Plugging the In end empties the hand and clears the HUD text, and plays the plug sound.
		// It swaps the model for the cable mesh and puts point A on the socket.
		socketIn.plugUnplug();
		Assert.True(socketIn.isUsed && cable.isPluggedA);
		Assert.Equal(0, rack.inventory.inventoryCount);
		Assert.Equal("", hud.inventoryMiddleText.text);
		Assert.True(Playing(socketIn.soundPlugIn));
		Assert.True(cable.cableRoot.gameObject.activeInHierarchy && !cable.itemRoot.activeSelf);
		Assert.Equal(socketIn.transform.position, cable.pointA.position);

		// Three frames let the cable mesh be rebuilt once both ends are plugged. Both diodes turn
		// green, and the shared enter receiver has counted two calls by now.
		socketOut.plugUnplug();
		Engine.RunFrames(3);
		Assert.True(socketOut.isUsed && cable.isPluggedB);
		Assert.Same(socketIn.dGreen, socketIn.diodRenderer.sharedMaterial);
		Assert.Same(socketOut.dGreen, socketOut.diodRenderer.sharedMaterial);
		Assert.Equal(2, enter.count);
		Assert.Same(cable.m_Mesh, cable.cableMeshFilter.sharedMesh);
		Assert.True(cable.m_Mesh.triangles.Length > 0);
		Assert.Equal(0.5f + 2f * cable.cableRadius, cable.m_Mesh.bounds.size.x, 3);   // the tube runs from socket to socket

		// Unplugging only the Out end turns the In diode white and the Out diode red. The shared
		// exit receiver counts two calls for this one unplug.
		socketOut.plugUnplug();
		Engine.RunFrames(3);
		Assert.False(socketOut.isUsed || cable.isPluggedB);
		Assert.Same(socketIn.dWhite, socketIn.diodRenderer.sharedMaterial);
		Assert.Same(socketOut.dRed, socketOut.diodRenderer.sharedMaterial);
		Assert.Equal(2, exit.count);

		// Unplugging the last end returns the cable to the hand and clears the rack's cable. The
		// model is shown again, the mesh is hidden, and the HUD name is back.
		socketIn.plugUnplug();
		Assert.False(socketIn.isUsed || cable.isPluggedA);
		Assert.Same(item.gameObject, rack.inventory.inventoryObject);
		Assert.Null(rack.cable);
		Assert.True(cable.itemRoot.activeSelf && !cable.cableRoot.gameObject.activeSelf);
		Assert.Equal(ltLoad.ltl.fcGT("object_patch_cable"), hud.inventoryMiddleText.text);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Rack_CableWithOnlyItsOutEndPlugged_LoadsHangingAsItWasDrawn() {
		RackScript rack = Rack(Rec(), Rec());
		objectToPick item = Item("object_patch_cable", 5f);
		PatchCableScript cable = item.GetComponent<PatchCableScript>();
		// The cable is linked to its rack before it is saved and loaded.
		cable.desiredRack = rack;
		Pick(item);
		// Only the Out socket is plugged, so point A is not on a socket; the bounds of this drawn
		// mesh are the reference.
		rack.sockets[1].plugUnplug();
		Bounds drawn = cable.m_Mesh.bounds;
		// The state is saved to slot "1" and loaded back by message. Both plug flags and the mesh
		// bounds must come back unchanged.
		cable.fcSaveGame("1");
		cable.SendMessage("fcLoadGame", "1");
		Assert.True(cable.isPluggedB && !cable.isPluggedA);
		Assert.Equal(drawn, cable.m_Mesh.bounds);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Rack_RefusesAnEmptyHandAndAnObjectThatIsNotThePatchCable() {
		Receiver enter = Rec(), exit = Rec();
		RackScript rack = Rack(enter, exit);
		// A plug attempt with an empty hand leaves the socket free.
		rack.sockets[0].plugUnplug();
		Assert.False(rack.sockets[0].isUsed);
		objectToPick fuse = Item("object_fuse", 5f);
		// A fuse is picked, but its id is not object_patch_cable. The rack refuses it, keeps no
		// item or cable, and plays no sound.
		Pick(fuse);
		rack.sockets[0].plugUnplug();
		Assert.False(rack.sockets[0].isUsed);
		Assert.Same(fuse.gameObject, rack.inventory.inventoryObject);
		Assert.Null(rack.item);
		Assert.Null(rack.cable);
		Assert.False(Playing(rack.sockets[0].soundPlugIn));
		Assert.Empty(Engine.errors);
	}

	// ---- generator ----
	static GeneratorSmall Generator(Receiver on, Receiver off) {
		var g = Add<GeneratorSmall>("generator");
		// The generator reaches its on and off receivers through their transforms.
		g.OnGeneratorOn = on.transform;
		g.OnGeneratorOff = off.transform;
		g.soundsStart = Audio("start");
		g.soundsLoop = Audio("loop");
		g.soundsEnd = Audio("end");
		g.btnCanvasOnOff = new GameObject("button");
		// The on/off button starts hidden; plugging a fuse is what shows it.
		g.btnCanvasOnOff.SetActive(false);
		// The diode renderer starts without a material. The no-fuse test relies on it staying
		// null.
		g.diodeRenderer = g.gameObject.AddComponent<MeshRenderer>();
		g.matOn = Mat("on");
		g.matOff = Mat("off");
		Activate(g);
		Engine.RunFrames(1);
		return g;
	}

	[Fact]
	public void J32_Generator_WithFuseSwitchesOnAndOff() {
		Receiver on = Rec(), off = Rec();
		GeneratorSmall g = Generator(on, off);
		// The fuse must be plugged first; otherwise the button does nothing (see the next test).
		g.setFusePlugged();
		Assert.True(g.btnCanvasOnOff.activeSelf);
		// Switching on sets generatorON to 1, starts the start and loop sounds, shows matOn and
		// notifies the on receiver once. Switching off reverses all of these and plays the end
		// sound.
		g.btnGeneratorOnOff();
		Assert.Equal(1, g.generatorON);
		Assert.True(Playing(g.soundsStart) && Playing(g.soundsLoop));
		Assert.Same(g.matOn, g.diodeRenderer.sharedMaterial);
		Assert.Equal(1, on.count);
		g.btnGeneratorOnOff();
		Assert.Equal(0, g.generatorON);
		Assert.True(Playing(g.soundsEnd) && !Playing(g.soundsLoop));
		Assert.Same(g.matOff, g.diodeRenderer.sharedMaterial);
		Assert.Equal(1, off.count);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Generator_ButtonWithoutFuseDoesNothing() {
		Receiver on = Rec(), off = Rec();
		GeneratorSmall g = Generator(on, off);
		g.btnGeneratorOnOff();
		Assert.Equal(0, g.generatorON);
		Assert.False(Playing(g.soundsStart) || Playing(g.soundsLoop) || Playing(g.soundsEnd));
		Assert.Null(g.diodeRenderer.sharedMaterial);
		Assert.Equal(0, on.count + off.count);
		Assert.Empty(Engine.errors);
	}

	// ---- elevator ----
	[Fact]
	public void J33_Elevator_MovesBetweenThePointsOverTimeWithItsSounds() {
		var e = Add<Elevator>("elevator");
		// Point A is at y 5, point B at the origin, and the platform starts at A.
		e.pointA = Child("A", null, new Vector3(0f, 5f, 0f));
		e.pointB = Child("B");
		e.platform = Child("platform", null, new Vector3(0f, 5f, 0f));
		// The checks show moveSpeed 0.5 covering half of the 5-unit path per second: y 2.5 after 1
		// s, and 0 after 2.1 s.
		e.moveSpeed = 0.5f;
		e.elevatorStartAudioSource = Sound(new GameObject("start"));
		e.elevatorRuningAudioSource = Sound(new GameObject("running"));
		e.elevatorStopAudioSource = Sound(new GameObject("stop"));
		Activate(e);
		Engine.RunFrames(1);
		// Starting the move plays the start sound and the running loop together; the stop sound
		// waits for arrival.
		e.fcMoveToB();
		Assert.True(e.elevatorStartAudioSource.isPlaying && e.elevatorRuningAudioSource.isPlaying);
		Engine.RunSeconds(1f);
		Assert.Equal(2.5f, e.platform.position.y, 2);
		Assert.False(e.elevatorStopAudioSource.isPlaying);
		Engine.RunSeconds(1.1f);
		Assert.Equal(0f, e.platform.position.y, 3);
		// On arrival the movement is cleared, the running loop stops and the stop sound plays.
		Assert.Equal(MoveDirection.None, e.movement);
		Assert.True(e.elevatorStopAudioSource.isPlaying && !e.elevatorRuningAudioSource.isPlaying);
		e.fcMoveToA();
		Engine.RunSeconds(2.1f);
		Assert.Equal(5f, e.platform.position.y, 3);
		Assert.Empty(Engine.errors);
	}

	// ---- kick object ----
	[Fact]
	public void J34_Kick_EachKickMovesOneStep_TheLastHidesTheButtonAndNotifies() {
		Receiver done = Rec();
		var k = Add<KickObject>("kick");
		// The door starts at the origin, and the end point is 4 along x.
		k.kickObject = Child("door");
		k.kickBtn = new GameObject("button").transform;
		k.startKickPos = Child("start");
		k.endKickPos = Child("end", null, new Vector3(4f, 0f, 0f));
		k.OnKickDone = new[] { done.transform };
		// Two kicks split the path, so each kick moves the door 2: to x 2, then to x 4. The curve
		// rises linearly from 0 to 1.
		k.maxKickCount = 2;
		k.changePosition = true;
		k.kickPosByCurve = new AnimationCurve(new Keyframe(0f, 0f, 1f, 1f), new Keyframe(1f, 1f, 1f, 1f));
		Activate(k);
		Engine.RunFrames(1);
		// The kick is started by message, as an event sender would do.
		k.SendMessage("fcExucuteFunctions");
		k.SendMessage("fcExucuteFunctions");   // ignored while the kick runs
		// 0.2 s is enough for one step to finish.
		Engine.RunSeconds(0.2f);
		Assert.Equal(2f, k.kickObject.position.x, 3);
		Assert.True(k.kickBtn.gameObject.activeSelf);
		Assert.Equal(0, done.count);
		k.SendMessage("fcExucuteFunctions");
		Engine.RunSeconds(0.2f);
		Assert.Equal(4f, k.kickObject.position.x, 3);
		// After the last kick the button is hidden and the done receiver is notified once.
		Assert.False(k.kickBtn.gameObject.activeSelf);
		Assert.Equal(1, done.count);
		k.SendMessage("fcExucuteFunctions");   // no step left: ignored
		// Resetting the count allows kicking again.
		k.setCurrKickCountZero();
		k.SendMessage("fcExucuteFunctions");   // reversed since done: step 1 back to the start
		Engine.RunSeconds(0.2f);
		Assert.Equal(0f, k.kickObject.position.x, 3);
		Assert.Empty(Engine.errors);
	}

	// ---- add torque ----
	[Theory]
	[InlineData(0f, 20f)]
	[InlineData(-1f, -20f)]   // a body already turning the other way is pushed on in its own direction
	public void J35_AddTorque_SpinsTheBodyUpToItsCap(float spin, float expected) {
		var t = Add<AddTorque>("spinner");
		t.rig = t.gameObject.AddComponent<Rigidbody>();
		t.rig.useGravity = false;
		t.gameObject.AddComponent<BoxCollider>();
		// The angular velocity cap is 20.
		t.maxAngularVelocity = 20f;
		Activate(t);
		Engine.RunFrames(1);
		// The spin is set after the start-up frame so that start-up does not change it.
		t.rig.angularVelocity = new Vector3(0f, spin, 0f);
		// After one frame the body spins at the cap in its existing direction, with +20 when it
		// starts at rest. Its yaw has changed, so the body actually turned.
		t.addTorque();
		Engine.RunFrames(1);
		Assert.Equal(expected, t.rig.angularVelocity.y, 3);
		Assert.NotEqual(0f, t.transform.eulerAngles.y);
		Assert.Empty(Engine.errors);
	}

	// ---- object switch ----
	[Fact]
	public void J36_SetObjectActive_SwitchesItsListsOnAndOff() {
		var s = Add<SetObjectActive>("switch");
		GameObject on = new GameObject("on"), off = new GameObject("off");
		s.activeTrue = new[] { on };
		s.activeFalse = new[] { off };
		// With deactiveTrueOnStart, start-up turns the activeTrue list off and leaves the
		// activeFalse list alone.
		s.deactiveTrueOnStart = true;
		Activate(s);
		Engine.RunFrames(1);
		Assert.False(on.activeSelf);
		Assert.True(off.activeSelf);
		// The message turns the activeTrue list on and the activeFalse list off.
		s.SendMessage("fcSetActive");
		Assert.True(on.activeSelf);
		Assert.False(off.activeSelf);
		// The off object is turned back on so the next call visibly changes it.
		off.SetActive(true);
		// The checks show setObjectActive(false) turning the activeFalse list off while leaving
		// the activeTrue list on, and setObjectActive(true) keeping it on.
		s.setObjectActive(false);
		Assert.True(on.activeSelf);
		Assert.False(off.activeSelf);
		s.setObjectActive(true);
		Assert.True(on.activeSelf);
		Assert.Empty(Engine.errors);
	}
}
