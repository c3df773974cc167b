/*
 * Builds each object inactive, sets its fields, then Activate turns on the explosion, camera and
 * game trees, and one frame runs before startGame. The field lies in the x = 0 plane, and the
 * camera at x = -4 looks along +x through a thin panel collider at x = -1. On each fall of the
 * ball, one press goes to the panel point over the ball, which ScreenPoint turns into pixels. This
 * repeats until isPlaying ends or 5000 frames pass.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// The start: does the engine's part for the pong scene (what its scene file and the player loop would do),
// presses Play, presses the control panel where the ball comes down, and prints the scores when the game ends.
static class Program {
	/// <summary>
	/// Layer 8 holds everything the ball bounces off; the ball's mask is 1 &lt;&lt; 8 = 256, and
	/// the panel stays on layer 0, outside it.
	/// </summary>
	const int BounceLayer = 8;

	/// <summary>
	/// Returns the object already inactive and parented without keeping its world position, so
	/// localPosition is measured from the parent; a null parent leaves it at the root.
	/// </summary>
	static GameObject Make(string name, Transform parent, Vector3 localPosition) {
		var go = new GameObject(name);
		go.SetActive(false);
		go.transform.SetParent(parent, false);
		go.transform.localPosition = localPosition;
		return go;
	}

	static BoxCollider Box(GameObject go, Vector3 size, int layer) {
		go.layer = layer;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		return box;
	}

	static Material Colour(string name, Color color) {
		var material = new Material(Shader.Find("Standard")) { name = name };
		material.SetColor("_Color", color);
		return material;
	}

	// Screen point of a world point for the camera that looks along +x (the one built below).
	static Vector3 ScreenPoint(Camera camera, Vector3 world) {
		Vector3 local = Quaternion.Inverse(camera.transform.rotation) * (world - camera.transform.position);
		// Tangent of half the vertical field of view; for 60 degrees it is about 0.577.
		float tanHalf = Mathf.Sin(camera.fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
		float aspect = (float)Screen.width / Screen.height;
		// Perspective divide, then a map from -1..1 to pixels: a point dead ahead (local.x =
		// local.y = 0) lands at the screen's centre.
		return new Vector3((local.x / local.z / (tanHalf * aspect) + 1f) * 0.5f * Screen.width, (local.y / local.z / tanHalf + 1f) * 0.5f * Screen.height, 0f);
	}

	static void Main() {
		Engine.Reset();
		Transform game = Make("PongGame", null, Vector3.zero).transform;

		GameObject cameraObject = Make("Camera", null, new Vector3(-4f, 0.5f, 0f));
		cameraObject.tag = "MainCamera";
		cameraObject.transform.rotation = Quaternion.LookRotation(Vector3.right);
		Camera camera = cameraObject.AddComponent<Camera>();

		// The field lies in the game's Y-Z plane; the platform's area turns its local x onto the field's z.
		Transform middleArea = Make("MiddleArea", game, Vector3.zero).transform;
		// Turning -90 degrees about y sends local x to world +z, so the platform at local (1.5,
		// -1.2, 0) sits at world z = 1.5, y = -1.2.
		middleArea.localRotation = Quaternion.Euler(0f, -90f, 0f);
		Box(Make("WallLeft", game, new Vector3(0f, 1.5f, -2.5f)), new Vector3(1f, 7f, 0.2f), BounceLayer);
		Box(Make("WallRight", game, new Vector3(0f, 1.5f, 2.5f)), new Vector3(1f, 7f, 0.2f), BounceLayer);
		Box(Make("Ceiling", game, new Vector3(0f, 4.8f, 0f)), new Vector3(1f, 0.2f, 5f), BounceLayer);
		Box(Make("PongGameOver", game, new Vector3(0f, -2f, 0f)), new Vector3(1f, 0.2f, 5f), BounceLayer);

		GameObject ballObject = Make("Ball", game, Vector3.zero);
		PongBallController ball = ballObject.AddComponent<PongBallController>();
		ball.ballSpeed = 6f;
		ball.ballRadius = 0.2f;
		ball.bounceLayer = 1 << BounceLayer;
		ball.aBounce = ballObject.AddComponent<AudioSource>();

		GameObject platformObject = Make("Platform", middleArea, new Vector3(1.5f, -1.2f, 0f));
		Box(platformObject, new Vector3(1.2f, 0.2f, 1f), BounceLayer);
		PongPlatformController platform = platformObject.AddComponent<PongPlatformController>();

		GameObject explosion = Make("CubeExplosion", null, Vector3.zero);
		explosion.AddComponent<ParticleSystem>();
		explosion.AddComponent<AudioSource>();
		GameObject cubesObject = Make("Cubes", game, Vector3.zero);
		PongCubesManager cubes = cubesObject.AddComponent<PongCubesManager>();
		cubes.matsColor = new[] { Colour("Green", Color.green), Colour("Yellow", Color.yellow), Colour("Red", Color.red) };
		for (int i = 0; i < 3; i++) {
			// Cubes stack at y = 2.6, 3.2 and 3.8; all start with the first (green) material and
			// share one explosion object.
			GameObject cube = Make("Cube" + i, cubesObject.transform, new Vector3(0f, 2.6f + 0.6f * i, 0f));
			cube.AddComponent<MeshRenderer>().sharedMaterial = cubes.matsColor[0];
			Box(cube, new Vector3(1f, 0.4f, 1f), BounceLayer);
			cube.AddComponent<PongCube>().explosion = explosion.transform;
		}

		GameObject panelObject = Make("Panel", game, new Vector3(-1f, 1f, 0f));
		PanelGameControlls panel = panelObject.AddComponent<PanelGameControlls>();
		// 0.02 thick along x and 10 by 10 across the field, between the camera (x = -4) and the
		// field (x = 0), so a ray from the camera meets it first.
		panel.colliderPanel = Box(panelObject, new Vector3(0.02f, 10f, 10f), 0);
		panel.panelCanvas = panelObject.AddComponent<GraphicRaycaster>();

		GameObject managerObject = Make("PongManager", game, Vector3.zero);
		PongManager manager = managerObject.AddComponent<PongManager>();
		manager.scoreText = Make("Score", managerObject.transform, Vector3.zero).AddComponent<Text>();
		manager.scoreListText = Make("ScoreList", managerObject.transform, Vector3.zero).AddComponent<Text>();
		manager.playGameText = Make("PlayText", managerObject.transform, Vector3.zero).AddComponent<Text>();
		manager.playerScore = manager.scoreText.gameObject;
		manager.playerScoreList = manager.scoreListText.gameObject;
		manager.starGameButton = manager.playGameText.gameObject;
		manager.controlls = panel;
		manager.platform = platform;
		manager.ball = ball;
		manager.cubes = cubes;
		manager.middleArea = middleArea;

		foreach (Transform t in new[] { explosion.transform, cameraObject.transform, game }) Activate(t);
		// One frame runs before startGame, so the newly active components have had a frame.
		Engine.RunFrames(1);

		panel.setObjectActive(true);
		manager.startGame();
		Console.WriteLine("Pong: " + manager.playGameText.text + " pressed, " + cubes.cubes.Length + " cubes");
		bool pressedThisFall = false;
		int frames = 0;
		while (manager.isPlaying && frames < 5000) {
			bool falling = ball.direction.y < 0f;
			// Press only on the first falling frame; pressedThisFall follows falling, so it clears
			// as soon as the ball rises again.
			if (falling && !pressedThisFall) {
				// x = -1 is the panel's plane; the height is the platform's world y, and z follows
				// the ball.
				Vector3 target = new Vector3(-1f, platformObject.transform.position.y, ball.transform.position.z);
				Input.SetMousePosition(ScreenPoint(camera, target));
				Input.PressMouseButton(0);
				Console.WriteLine("press at z " + target.z.ToString("0.00") + " (platform at " + platformObject.transform.position.z.ToString("0.00") + ")");
			}
			pressedThisFall = falling;
			Engine.RunFrames(1);
			// Releasing after the frame keeps each press down for exactly one frame.
			Input.ReleaseMouseButton(0);
			frames++;
		}
		Console.WriteLine("Game over after " + (frames * Engine.FrameTime).ToString("0.00") + " s");
		Console.WriteLine(manager.scoreText.text);
		Console.WriteLine(manager.scoreListText.text);
		for (int i = 0; i < 3; i++) Console.WriteLine("highScorePong" + i + " = " + PlayerPrefs.GetInt("highScorePong" + i));
		foreach (Exception e in Engine.errors) Console.WriteLine("error: " + e.Message);
		// Exit code is 1 when the frame cap ended a game still playing or errors were recorded,
		// else 0.
		Environment.Exit(manager.isPlaying || Engine.errors.Count > 0 ? 1 : 0);
	}

	/// <summary>
	/// Switches on the object, then its children depth first, down the whole tree.
	/// </summary>
	static void Activate(Transform root) {
		root.gameObject.SetActive(true);
		foreach (Transform child in root) Activate(child);
	}
}
